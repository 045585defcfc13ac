using System;
using UnityEngine;

/// <summary>
/// Fuel for playing, stored with the time of its last refill so it also refills while the game is
/// closed: one unit every REFILL_SECONDS up to MAX_FUEL.
/// </summary>
public class FuelManager : MonoBehaviour {

	// Two plays a tank, so at half a tank the refill countdown reaches its last minute.
	public const int MAX_FUEL = 2;
	public const int FUEL_PER_PLAY = 1;
	public const float REFILL_SECONDS = 600f;
	const string FUEL_KEY = "Fuel";
	const string TIME_KEY = "FuelRefillTime";

	public static float FuelPercentage {
		get { return Settle () / (float)MAX_FUEL; }
	}

	// Seconds until the tank is full, 0 when it is.
	public static float RemainingSeconds {
		get {
			int fuel = Settle ();
			if (fuel >= MAX_FUEL)
				return 0f;
			return (MAX_FUEL - fuel) * REFILL_SECONDS - (float)(DateTime.UtcNow - LastRefill ()).TotalSeconds;
		}
	}

	public static bool HasEnoughFuelToPlay () {
		return Settle () >= FUEL_PER_PLAY;
	}

	public static void UseFuel () {
		int fuel = Settle ();
		// A full tank starts its refill clock now.
		if (fuel >= MAX_FUEL)
			Save (fuel - FUEL_PER_PLAY, DateTime.UtcNow);
		else
			PlayerPrefs.SetInt (FUEL_KEY, Mathf.Max (0, fuel - FUEL_PER_PLAY));
	}

	public static void FillFuel () {
		Save (MAX_FUEL, DateTime.UtcNow);
	}

	public void FillFuelInstanceBased () {
		FillFuel ();
	}

	// Adds the units refilled since the stored time and moves that time on by them.
	static int Settle () {
		int fuel = PlayerPrefs.GetInt (FUEL_KEY, MAX_FUEL);
		if (fuel >= MAX_FUEL)
			return fuel;
		DateTime last = LastRefill ();
		int units = (int)((DateTime.UtcNow - last).TotalSeconds / REFILL_SECONDS);
		if (units > 0) {
			fuel = Mathf.Min (MAX_FUEL, fuel + units);
			Save (fuel, last.AddSeconds (units * REFILL_SECONDS));
		}
		return fuel;
	}

	static DateTime LastRefill () {
		long ticks;
		if (long.TryParse (PlayerPrefs.GetString (TIME_KEY, ""), out ticks))
			return new DateTime (ticks, DateTimeKind.Utc);
		return DateTime.UtcNow;
	}

	static void Save (int fuel, DateTime refillTime) {
		PlayerPrefs.SetInt (FUEL_KEY, fuel);
		PlayerPrefs.SetString (TIME_KEY, refillTime.Ticks.ToString ());
	}
}
