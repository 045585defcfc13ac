/*
 * Defines three data holders: a leaderboard news entry, a leaderboard reward entry, and a server
 * response status with an int-keyed info dictionary. The two leaderboard types are only private
 * fields behind get/set properties, with no validation or defaults beyond the language's.
 * ResponseStatus creates its dictionary in the constructor, so info is not null on a new instance.
 */
using System.Collections.Generic;
using System;

public class LeaderBoardNewsBo{

private int _id;
public int id
{
	set{ this._id=value;	}
	get{ return this._id;}
		

	}

	
	private int _gangid;

	public int gangid {
	
		set{ this._gangid=value;	}
		get{ return this._gangid;}
	}
	
	private int _sent;

	public int sent {
		
		set{ this._sent=value;	}
		get{ return this._sent;}
	}

	private  string _news;
	public string news {
		
		set{ this._news=value;	}
		get{ return this._news;}
	}
	/// <summary>
	/// Until set, this holds DateTime.MinValue, the default for the struct.
	/// </summary>
	private DateTime _datetime;
	public DateTime datetime {
		
		set{ this._datetime=value;	}
		get{ return this._datetime;}
	}

	private int _gold;
	public int gold {		
		set{ this._gold=value;	}
		get{ return this._gold;}
	}

	private double _cash;
	public double cash {
		
		set{ this._cash=value;	}
		get{ return this._cash;}
	}
	
	/// <summary>
	/// Stored as a double, unlike the integer Category on the reward type, so comparisons with
	/// whole numbers involve a conversion.
	/// </summary>
	private double _newscategory;
	public double newscategory {
		
		set{ this._newscategory=value;	}
		get{ return this._newscategory;}
	}


	private string _newsTitle;
	public string newsTitle {
		
		set{ this._newsTitle=value;	}
		get{ return this._newsTitle;}
	}

	private int  _itemid;
	public int itemid {
		
		set{ this._itemid=value;	}
		get{ return this._itemid;}
	}

}




public class LeaderboarRewardBO
{
	
	private int _id;

	public int id
	{
		set{ this._id=value;	}
		get{ return this._id;}
		
		
	}
	
	private int _leaderboardType;
	
	public int leaderboardType {
		
		set{ this._leaderboardType=value;	}
		get{ return this._leaderboardType;}
	}
	
	private int _Category;
	
	public int Category {
		
		set{ this._Category=value;	}
		get{ return this._Category;}
	}
	
	private int _gold;
	
	public int gold {
		
		set{ this._gold=value;	}
		get{ return this._gold;}
	}
	
	private int  _position;
	
	public int position {
		
		set{ this._position=value;	}
		get{ return this._position;}
	}



	/// <summary>
	/// Spelled discription here; the property name must match wherever entries are filled or read.
	/// </summary>
	private  string _discription;
	public string discription {
		
		set{ this._discription=value;	}
		get{ return this._discription;}
	}


	private  double _cash;
	public double cash {
		
		set{ this._cash=value;	}
		get{ return this._cash;}
	}



	private int  _itemid;
	public int itemid {
		
		set{ this._itemid=value;	}
		get{ return this._itemid;}
	}

}



///
///This class is used to wrap the response from server into a class notation
///
public  class ResponseStatus
{
private string Status;
/// <summary>
/// A public field, so callers can replace or clear the dictionary the constructor created; keys are
/// integers, not strings.
/// </summary>
public Dictionary<int,string> info;

/// <summary>
/// Only info is created here; the status text stays null until the status property is set.
/// </summary>
public ResponseStatus()
	{
		info=new Dictionary<int,string>();
	}
public string status 
{
get { return Status;}
set { Status=value;}
}

}
