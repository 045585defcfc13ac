/// <summary>
/// Holds scene names as string constants, with Arsenal the only one.
/// </summary>
public static class GameData
{
	public static class Scene
	{
		public const string Arsenal = "Arsenal";
	}
}
