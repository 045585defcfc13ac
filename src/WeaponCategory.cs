/*
 * Groups weapon entries in lists under string keys. WeaponInfo copies are memberwise, and since
 * every field is a value type or string, a copy shares no mutable state.
 */
using System;
using System.Collections.Generic;

public class WeaponCategory
{
	public Dictionary<string, List<WeaponInfo>> weaponList;

	public WeaponCategory(){
		weaponList = new Dictionary<string, List<WeaponInfo>> ();
	}
}

public class WeaponInfo : ICloneable
{
	public long id;
	public string name;
	public double count;
	public int type;
	public int  cash_god;
	public double buyingAmount;
	public int discount;
	public double discountedbuyingAmount;


	/// <summary>
	/// Returns object, so callers cast; ShallowCopy does the same with the cast built in.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone();
	}

	//Shallow copy
	public WeaponInfo ShallowCopy()
	{
		return (WeaponInfo)this.MemberwiseClone();
	}



}
