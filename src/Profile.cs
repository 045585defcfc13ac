namespace Facebook
{
	/// <summary>
	/// A Facebook user as the game sees it.
	/// </summary>
	public class Profile
	{
		public string Id;
		public string FirstName;
		public string LastName;
	}
}
