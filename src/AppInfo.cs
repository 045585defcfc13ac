/*
 * Holds app metadata as get/set properties over private fields. The constructor sets the three
 * integers to zero and the market URL to an empty string, while the update flag, message and reset
 * flag stay null until assigned.
 */
using UnityEngine;

public  class AppInfo {

	private string appURL;
	private int 
		_appId,_appType,
		_latestBuildNumber;
	
	public  AppInfo()
	{		
		appId=0;
		_appType=0;
		_latestBuildNumber=0;
		appURL=string.Empty;
	}
	public int appId{
		
		get{ return _appId;}
		set{ _appId=value;}
	}
	public int appType{

		get{ return _appType;}
		set{ _appType=value;}
	}
	public int latestBuildNumber{

		get{ return _latestBuildNumber;}
		set{ _latestBuildNumber=value;}
	}
	public string marketURL{

		get{ return appURL;}
		set{ appURL=value;}
	}

	/// <summary>
	/// The update and reset flags are held as strings, not bools.
	/// </summary>
	private string _isUpdateAvailable;

	public string isUpdateAvailable{
			
		get{ return _isUpdateAvailable;}
		set{ _isUpdateAvailable=value;}
	}

	private string _alertMessage;

	public string message{
		
		get{ return _alertMessage;}
		set{ _alertMessage=value;}
	}

	private string _clearList;

	public string isResetLocalLists{
		
		get{ return _clearList;}
		set{ _clearList=value;}
	}

	}
