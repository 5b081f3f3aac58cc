using System.Collections.Generic;

/// <summary>
/// The colour code put before each speaker's name in the cinematic subtitles.
/// </summary>
public static class ConversationsColors
{
	public static Dictionary<string, string> conversationsNames = new Dictionary<string, string>()
	{
		{ "Tealc", "C8A050" },
		{ "Oneill", "5AA0FF" },
		{ "Daniel", "70D070" },
		{ "Carter", "FF9040" },
		{ "Hammond", "D0D0D0" },
		{ "Sekhmet", "FF4040" },
		{ "Harriman", "A0A0FF" },
		{ "Jaffa", "E0C000" }
	};
}
