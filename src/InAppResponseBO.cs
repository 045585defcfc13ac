/*
 * Holds an in-app purchase response as four public fields.
 */
using UnityEngine;

public class InAppResponseBO  {

	public long gangId;
	public  string status;
	public int  gold ;
	public double CashInHand;

}
