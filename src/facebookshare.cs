using UnityEngine;

public class facebookshare : MonoBehaviour {
	public GameObject FB_Login_Button;
	public GameObject FB_share_Button;
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Exactly one of the login and share buttons is left active. If Facebook is not yet
	/// initialized, they are set only once init calls back.
	/// </summary>
	public void updateButtons()
	{
		FacebookManager fbMgr = FacebookManager.Instance;
		if(!fbMgr.InitCalled)
		{
			fbMgr.Initialize(
				delegate{ 
				if(fbMgr.LoggedIn){
					FB_Login_Button.SetActive(false);
					FB_share_Button.SetActive(true);
				}
				else{
					FB_Login_Button.SetActive(true);
					FB_share_Button.SetActive(false);
				}
			});
		}
		else
		{
			if(fbMgr.LoggedIn){
				FB_Login_Button.SetActive(false);
				FB_share_Button.SetActive(true);
			}
			else{
				FB_Login_Button.SetActive(true);
				FB_share_Button.SetActive(false);
			}
		}
		
	}	

	// Update is called once per frame
	void Update () {
	
	}

	public void onFBLoginButtonPressed(){
		FacebookManager.Instance.Login( "public_profile,user_friends,publish_actions", 
		                               delegate{
			// Success is checked again here, so share is re-entered only when logged in. This
			// keeps share and login from looping.
			if(FacebookManager.Instance.LoggedIn){
				OnFacebookLogin();
			}
		},
		                               delegate(string reason) {
			Debug.Log("Login Failed: "+reason);
		});
	}
	
	void OnFacebookLogin ()
	{
        OnFBSharePressed();
	}

	public void OnFBSharePressed(){
		//if we're not logged in, do login, and then on login call this again so that this time we're logged in, 
		//and do the share stuff
		if(!FacebookManager.Instance.LoggedIn){
			onFBLoginButtonPressed();
		}else{

			FacebookManager.Instance.PostToWall (AssemblyCSharp.RewardSystem.GetInstance().GetMissionScore(true), PreferenceManager.GetCurrentLevelNumber());
		}
	}
}
