// Stand-in for the Google Play Games plugin's BasicApi namespace, which the game imports but does
// not use.
namespace GooglePlayGames.BasicApi {

	public class Placeholder {
	}
}
