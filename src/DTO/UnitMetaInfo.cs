namespace DTO
{
	/// <summary>
	/// Inspector data of a boss part (TankPartCollision.mMetaIfo); it holds no values yet.
	/// </summary>
	[System.Serializable]
	public class UnitMetaInfo
	{
	}
}
