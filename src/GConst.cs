using System;

public static class GConst
{
	// Publisher from the setting GAME_FIRM; PeldaTro when unset.
	public static eFirm GAME_FIRM = Enum.TryParse(Environment.GetEnvironmentVariable("GAME_FIRM"), out eFirm firm) ? firm : eFirm.PeldaTro;
	public const string GAME_VERSION_STRING = "1.0.0";
	public const int MAXPOWER = 5;
	// Seconds for one power back.
	public const int POWERTIME = 600;
	public const uint ADDROUNDNUM = 5;
}
