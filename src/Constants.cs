using System.Text;

/// <summary>
/// Tags of the 3D levels and the rewards of the running mission.
/// </summary>
public static class Constants
{
	public const string TANK3D_TAG_PLAYER = "Player";
	public const string TANK3D_TAG_ENEMY = "EnemyTank";
	public const string TANK3D_TAG_SAM = "SAM";
	public const string TANK3D_TAG_AIRATTACK = "AirAttack";

	// Cash and gold earned by kills in the running mission.
	public static int currentCash;
	public static int currentCoin;

	/// <summary>
	/// Word-wraps text to lines of at most lineLength characters; a longer word gets a line of its own.
	/// </summary>
	public static string ResolveTextSize (string input, int lineLength)
	{
		StringBuilder result = new StringBuilder();
		int lineStart = 0;
		foreach (string word in input.Split(' ')) {
			if (result.Length > lineStart && result.Length - lineStart + 1 + word.Length > lineLength) {
				result.Append('\n');
				lineStart = result.Length;
			} else if (result.Length > lineStart) {
				result.Append(' ');
			}
			result.Append(word);
		}
		return result.ToString();
	}
}
