using UnityEngine;

/// <summary>
/// AI settings of an enemy, read by HealthController when it calls for help.
/// </summary>
public class AIController : MonoBehaviour {
	public int batchId;
	public int batchIdForHelp;
	public bool canCallForHelp;
	public bool canGoForHelp;
	public bool helperIsDifferentBatch;
	public float minHealthForHelp;
}
