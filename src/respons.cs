using System.Collections.Generic;

/// <summary>
/// The "Response" object of the game server's answer.
/// </summary>
public class respons
{
	public Dictionary<string, string> Response;
}
