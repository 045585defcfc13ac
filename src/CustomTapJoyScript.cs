/*
 * Connects to Tapjoy when the object starts on Android, passing the app ID, the secret and a
 * logging flag from AdManager's constants. It subscribes to the plugin's connect success and
 * failure events while enabled and removes them when disabled, and both handlers only log the
 * result.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Tapjoy_Unity.Plugin;

public class CustomTapJoyScript : MonoBehaviour 
{
	static string ENABLE_LOGGING_ANDROID = "enable_logging";
	
	
	
	// Use this for initialization
	void Start ()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			// Attaches the current thread to the Java VM before any plugin call goes through JNI.
			AndroidJNI.AttachCurrentThread();
		}
		Dictionary<string, object> flags = new Dictionary<string, object>();
		// On any other platform the flags stay empty and no connect request is sent.
		if (Application.platform == RuntimePlatform.Android)
		{
			flags.Add(ENABLE_LOGGING_ANDROID, true);
			TapjoyPlugin.RequestTapjoyConnect(AdManager.TAPJOY_APP_ID, AdManager.TAPJOY_APP_SECRET_KEY, flags);
		}
	}
	
	void OnEnable()
	{
		TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
	}
	
	void OnDisable()
	{
		// Unsubscribing keeps the static plugin events from calling into a disabled or destroyed
		// object.
		TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
	}
	
	public void HandleTapjoyConnectSuccess()
	{
		Debug.Log("C#: HandleTapjoyConnectSuccess");
		
	}
	
	public void HandleTapjoyConnectFailed()
	{
		Debug.Log("C#: HandleTapjoyConnectFailed");
	}
}
