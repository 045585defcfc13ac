// Stand-in for the Chartboost ads plugin: the game only imports its namespace.
namespace ChartboostSDK {

	public class Chartboost {
	}
}
