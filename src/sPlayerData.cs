/*
 * Saved player record; it is a class, so GPlayer's setters change the shared instance, and the
 * field initializers give a new player's defaults.
 */
using System.Collections.Generic;

// The player's saved data.
public class sPlayerData
{
	public string ID = string.Empty;
	public string Name = string.Empty;
	public int NewHandStep;
	public sItem[] ItemAy = new sItem[0];
	public int Money;
	public int Power;
	// Unix seconds.
	public long PowerTime;
	public bool IsBGMEnable = true;
	public bool IsAudioEnable = true;
	public bool IsFBData;
	public List<string> InvitePowerIDs = new List<string>();
	public List<string> UseUnlockIDs = new List<string>();
}
