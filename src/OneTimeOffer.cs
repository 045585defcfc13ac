/// <summary>
/// Names the one-time offers, which also serve as parts of PlayerPreferenceManager keys.
/// </summary>
public class OneTimeOffer
{
	public enum OneTimeOfferEnum { ONE_TIME_AP3D_ROCKET_INTERMEDIATE, ONE_TIME_AP3D_HELI_KAWASAKI }
}
