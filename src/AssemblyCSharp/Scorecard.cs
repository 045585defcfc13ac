namespace AssemblyCSharp
{
	/// <summary>
	/// The running mission's XP, kills and destruction score.
	/// </summary>
	public class Scorecard
	{
		static Scorecard instance;

		public int EnemiesKilled;
		int xp;
		int destructionScore;

		public static Scorecard GetInstance ()
		{
			if (instance == null)
				instance = new Scorecard ();
			return instance;
		}

		// Called once per enemy killed.
		public void AddXP (int xp)
		{
			this.xp += xp;
			EnemiesKilled++;
		}

		public void AddDestructionScore (int s)
		{
			destructionScore += s;
		}

		public int GetXP ()
		{
			return xp;
		}

		public int GetDestructionScore ()
		{
			return destructionScore;
		}

		public void Reset ()
		{
			EnemiesKilled = 0;
			xp = 0;
			destructionScore = 0;
		}
	}
}
