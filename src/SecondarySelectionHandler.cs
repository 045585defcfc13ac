/// <summary>
/// Secondary weapons of the 2D levels: row id - 1 holds { name, cash price } of weapon id.
/// </summary>
public static class SecondarySelectionHandler
{
	public static string[,] WeaponsDetail = {
		{ "RocketI", "500" }, { "Wingmen", "800" }, { "SpleenvilleBlaster", "6000" }, { "LaserPallets", "1200" },
		{ "WarriorWeapon", "7000" }, { "TrackerGun", "1600" }, { "AlienTotem", "8000" }, { "DiamondShot", "2000" },
		{ "FlameThrower", "2500" }, { "LazerTracker", "3000" }, { "TwinLaser", "3500" }, { "GreenWave", "4000" },
		{ "LaserWall", "4500" }, { "LaserBurst", "5000" }, { "Lazer", "5500" }, { "Shield", "300" }
	};
}
