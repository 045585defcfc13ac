/// <summary>
/// Outcome of a server call, as reported to callbacks.
/// </summary>
public static class ServerConstants
{
	public enum ResponceStatusCodes { Success, Failure }
}
