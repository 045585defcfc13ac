using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// This class contains top level structure of the response received from server for 
/// corresponsing API call. It also includes individual instances of all the classes present at
/// lower layer or hierarchy of the response.
/// </summary>
public class FinalServerResponse {

	/// <summary>
	/// The constructor creates this with an empty Response dictionary, so it is never null unless a
	/// caller replaces it.
	/// </summary>
	private respons _ServerResponse;

	public FinalServerResponse(){
		_ServerResponse=new respons();
		_ServerResponse.Response=new  Dictionary<string, string>();

	}

	public respons ServerResponse {

		get { return _ServerResponse;}
		set { _ServerResponse = value;}
	}
}
