namespace AssemblyCSharp
{
	/// <summary>
	/// The running mission's rewards.
	/// </summary>
	public class RewardSystem
	{
		public const int WIN_BONUS = 100;

		static RewardSystem instance;

		public static RewardSystem GetInstance ()
		{
			if (instance == null)
				instance = new RewardSystem ();
			return instance;
		}

		public int GetCashReward (bool won)
		{
			return Constants.currentCash;
		}

		// XP plus destruction score, and WIN_BONUS for a won mission.
		public int GetMissionScore (bool won)
		{
			Scorecard card = Scorecard.GetInstance ();
			return card.GetXP () + card.GetDestructionScore () + (won ? WIN_BONUS : 0);
		}
	}
}
