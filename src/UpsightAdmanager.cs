/*
 * Keeps one persistent object that starts Upsight with the Android token and secret, reports an
 * app open at start and after each resume, and sends the placement requests that
 * AdManager.ShowPHContent forwards to it.
 */
using UnityEngine;


public class UpsightAdmanager : MonoBehaviour {

	public string androidAppToken;
	public string androidAppSecret;

	public string iosAppToken;
	public string iosAppSecret;

	
	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(gameObject);
		Upsight.init(androidAppToken, androidAppSecret);
		Upsight.requestAppOpen();
	}
	
	public void SendContentRequest(string placement)
	{
		Upsight.sendContentRequest(placement, true, true);
		Debug.Log("+++++++++++++++++++++++++++++++++++++ showing UpSight Placement : " + placement);

	}

	void OnApplicationPause(bool pauseStatus)
	{
		if(!pauseStatus)
		{
			Upsight.requestAppOpen();
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
