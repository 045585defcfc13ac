/*
 * Holds leaderboard data: size and type settings, the user's position and total count, remaining
 * seconds for the daily, weekly and monthly periods, a reward list per period, the listed gangs
 * and percentile thresholds. Every member is a get/set property over a private field with no
 * validation. The constructor creates the three reward lists and a field initializer creates the
 * gang list, so those four start empty rather than null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/*
  This file is for LeaderBoard any updation other then pass global(LeaderBoard)
 */
public class LeaderBoard
{

	public LeaderBoard()
	{
		WeeklyRewardLeaderBoard=new List<LeaderboarRewardBO>();
		dilyRewardLeaderBoard=new List<LeaderboarRewardBO>();
		MonthlyRewardLeaderBoard=new List<LeaderboarRewardBO>();
	}

	private int _limitSize;
	public int LimitSize
	{
		set{ this._limitSize=value;	}
		get{ return this._limitSize;}
	}

	private int _type;
	public int Type
	{
		set{ this._type=value;	}
		get{ return this._type;}


	}

	/// <summary>
	/// An untyped ArrayList beside the typed ListGang; nothing creates it here, so it is null until
	/// assigned, and items read from it need a cast.
	/// </summary>
	private ArrayList _arrListOfGangBO;
	public ArrayList ArrListOfGangBO
	{
		get 
		{

			return this._arrListOfGangBO;
	
		}
		set
		{
			this._arrListOfGangBO=value;
		}

	}

	private int _leaderBoardCategory;
	public int  leaderBoardCategory
	{
		get{ return this._leaderBoardCategory;}
		set{ this._leaderBoardCategory=value;}
	}
	private string _name;
	public string name
	{
		get{ return this._name;}
		set{ this._name=value;}
		
	}
	
	private int  _count;
	public int count
	{
		get{ return this._count;}
		set{ this._count=value;}
		
	}
	
	private int _UserPosition;
	public int UserPosition
	{
		get{ return this._UserPosition;}
		set{ this._UserPosition=value;}
		
	}

	/// <summary>
	/// A double, while UserPosition is an int.
	/// </summary>
	private double _totalUserCount;
	public double TotalUserCount
	{
		get{ return this._totalUserCount;}
		set{ this._totalUserCount=value;}
		
	}

	/// <summary>
	/// These remaining-time values are stored as given; nothing in this type counts them down.
	/// </summary>
	private double _WeeklyRemainingSeconds;
	public double WeeklyRemainingSeconds
	{
		set{ this._WeeklyRemainingSeconds=value;	}
		get{ return this._WeeklyRemainingSeconds;}			
		
	}

	private  double _dailyRemainingSeconds;
	public double dailyRemainingSeconds
	{
		set{ this._dailyRemainingSeconds=value;	}
		get{ return this._dailyRemainingSeconds;}			
		
	}

	private  double _MonthlyRemainingSeconds;
	public double MonthlyRemainingSeconds
	{
		set{ this._MonthlyRemainingSeconds=value;	}
		get{ return this._MonthlyRemainingSeconds;}			
		
	}



	private List<LeaderboarRewardBO> _dilyRewardLeaderBoard;
	public List<LeaderboarRewardBO> dilyRewardLeaderBoard 
	{
		get{ return this._dilyRewardLeaderBoard;}
		set{ this._dilyRewardLeaderBoard=value;}
		
	}


	private List<LeaderboarRewardBO> _WeeklyRewardLeaderBoard;
	public List<LeaderboarRewardBO> WeeklyRewardLeaderBoard 
	{
		get{ return this._WeeklyRewardLeaderBoard;}
		set{ this._WeeklyRewardLeaderBoard=value;}
		
	}

	private List<LeaderboarRewardBO> _MonthlyRewardLeaderBoard;
	public List<LeaderboarRewardBO> MonthlyRewardLeaderBoard 
	{
		get{ return this._MonthlyRewardLeaderBoard;}
		set{ this._MonthlyRewardLeaderBoard=value;}
		
	}



	private List<gangBO> _listGang=new List<gangBO>();
	public List<gangBO> ListGang 
	{
		get{ return this._listGang;}
		set{ this._listGang=value;}

	}

	/// <summary>
	/// The percentile thresholds are longs, wider than the int UserPosition.
	/// </summary>
	private long _Top1Percent;
	public long Top1Percent
	{
		get{ return this._Top1Percent;}
		set{ this._Top1Percent=value;}

	}

	private long _Top5Percent;
	public long Top5Percent
	{
		get{ return this._Top5Percent;}
		set{ this._Top5Percent=value;}
		
	}

	private long _Top20Percent;
	public long Top20Percent
	{
		get{ return this._Top20Percent;}
		set{ this._Top20Percent=value;}
		
	}

	private long _Top50Percent;
	public long Top50Percent
	{
		get{ return this._Top50Percent;}
		set{ this._Top50Percent=value;}
		
	}

}
