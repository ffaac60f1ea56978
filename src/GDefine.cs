/*
 * Shared enums and plain records: screen IDs, item kinds, publishers, load results, and the stage,
 * rank, friend and item data.
 */
using System;

public enum eUIID
{
	/// <summary>
	/// UIManager loads the view named "UI" plus the value in three digits: UI010 gives "UI010", and
	/// UI0101 (101) gives "UI101".
	/// </summary>
	UI001 = 1, UI002, UI003, UI004, UI005, UI006, UI007, UI008, UI009, UI010,
	UI012 = 12, UI013,
	UI021 = 21, UI022,
	UI029 = 29, UI030, UI031,
	UI033 = 33,
	UI0101 = 101,
	/// <summary>
	/// The aliases share values, so Live and UI001 are the same screen.
	/// </summary>
	Live = UI001,
	Loading = UI002,
	CentralMsgUI = UI010,
}

// Button index = value, item ID = value + 1.
public enum eItemType { Evolution, RandomThrow, Bomb, Lion, AddRound }

public enum eFirm { PeldaTro, DorveLia, Tw }

/// <summary>
/// Stored as an int in RMSDownloader.LoadKind.
/// </summary>
public enum eRMSLoadKind { Success, DownloadNewGame, VersionCheckError, LoadDataError }

public struct sCentralMsgContent
{
	public uint TextNo;
	public Action Act;
	public bool IsHappy;

	public sCentralMsgContent(bool isHappy)
	{
		TextNo = 0;
		Act = null;
		IsHappy = isHappy;
	}
}

public struct sStageValue
{
	public int Kind;
	public uint Value;
}

public struct sStageCondition
{
	public uint[] ScoreAy;
	public sStageValue Condition;
	public sStageValue[] TargetAy;
	public uint StringNo;
	public bool IsBoss;
}

public struct sRank
{
	public string Name;
	public int Score;
	public int HeadPic;
	public string SociaID;
}

public struct sFriend
{
	public string ID;
	public string Name;
	public int HeadPic;
}

public struct sItem
{
	public int ID;
	public int Num;
}
