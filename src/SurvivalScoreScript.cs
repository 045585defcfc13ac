using UnityEngine;
using AssemblyCSharp;

public class SurvivalScoreScript : MonoBehaviour {
	
	// Use this for initialization
	TextMesh txt;
	void Start () {
		txt = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		// Rewritten every frame from the current cash reward.
		txt.text = RewardSystem.GetInstance().GetCashReward(true).ToString();
	}
}
