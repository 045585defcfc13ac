using UnityEngine;

/// <summary>
/// Score of the GameAnalytics example: targets hit add to it, and the floor ends the game.
/// </summary>
public static class GA_ExampleHighScore
{
	static int score;

	public static void AddScore (int points, string targetName, Vector3 position)
	{
		score += points;
		GameAnalytics.NewDesignEvent ("Target:" + targetName, points, position);
	}

	public static void GameOver (Vector3 position)
	{
		GameAnalytics.NewDesignEvent ("GameOver", score, position);
		score = 0;
	}
}
