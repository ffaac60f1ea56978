/*
 * Holds the player's sPlayerData and friend list in memory: items, power with its regain clock,
 * and friend IDs filtered against those already used. GameDataManager loads and saves Data, and
 * Protocol fills in the ID, name and friends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WelbeTec.DesignPattern;

public class GPlayer : Singleton<GPlayer>
{
	private List<sFriend> mFriendList = new List<sFriend>();

	public sPlayerData Data { get; set; }
	public bool IsDataError { get; set; }
	public string ID { get { return Data.ID; } }
	public string Name { get { return Data.Name ?? string.Empty; } }
	public int Money { get { return Data.Money; } }
	public bool IsBGMEnable { get { return Data.IsBGMEnable; } set { Data.IsBGMEnable = value; } }
	public bool IsAudioEnable { get { return Data.IsAudioEnable; } set { Data.IsAudioEnable = value; } }

	protected override void Init()
	{
		// Runs on first Inst, so Data is never null afterwards.
		InitData(false);
	}

	private static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

	// A new player's data.
	public void InitData(bool isSave)
	{
		Data = new sPlayerData();
		// Three each of item IDs 1, 2, 4 and 5; ID 3 starts absent, so ItemNum(3) gives 0.
		Data.ItemAy = new sItem[] { Item(1), Item(2), Item(4), Item(5) };
		Data.Power = GConst.MAXPOWER;
		Data.PowerTime = Now;
		if (isSave) Singleton<GameDataManager>.Inst.Save();
	}

	private static sItem Item(int id)
	{
		sItem item = new sItem();
		item.ID = id;
		item.Num = 3;
		return item;
	}

	public int ItemNum(int id)
	{
		foreach (sItem item in Data.ItemAy)
		{
			if (item.ID == id) return item.Num;
		}
		return 0;
	}

	public void DelItem(int id, int num)
	{
		for (int i = 0; i < Data.ItemAy.Length; i++)
		{
			// Every entry with that ID is reduced; an absent ID changes nothing.
			if (Data.ItemAy[i].ID == id) Data.ItemAy[i].Num -= num;
		}
	}

	// One power back per GConst.POWERTIME since PowerTime, up to MAXPOWER.
	public void AdjPower()
	{
		// Counts whole periods only: with Power 2 and 1300 s passed, n = 2, so Power becomes 4 and
		// PowerTime moves on 1200 s, keeping the 100 s toward the next point.
		long n = (Now - Data.PowerTime) / GConst.POWERTIME;
		if (Data.Power + n >= GConst.MAXPOWER)
		{
			// Reaching the cap restarts the clock and drops any leftover seconds.
			Data.Power = GConst.MAXPOWER;
			Data.PowerTime = Now;
		}
		else
		{
			Data.Power += (int)n;
			Data.PowerTime += n * GConst.POWERTIME;
		}
	}

	public bool DecPower()
	{
		if (Data.Power <= 0) return false;
		// Leaving the maximum: the time to the next power starts now.
		if (Data.Power >= GConst.MAXPOWER) Data.PowerTime = Now;
		Data.Power--;
		return true;
	}

	public void SetFriendList(List<sFriend> list)
	{
		mFriendList = list;
	}

	public int FriendNum { get { return mFriendList.Count; } }

	public sFriend Friend(int index)
	{
		return mFriendList[index];
	}

	public sFriend Friend(string id)
	{
		// An unknown ID gives a default sFriend with a null ID.
		return mFriendList.Find(f => f.ID == id);
	}

	public string GetFriendID(int index)
	{
		return mFriendList[index].ID;
	}

	public void DelFriend(string id)
	{
		mFriendList.RemoveAll(f => f.ID == id);
	}

	// Friends' IDs not in the given list.
	private List<string> OtherIDs(List<string> idList)
	{
		// Built anew on each call, in friend-list order, so a count and the index calls agree only
		// while both lists stay unchanged.
		return mFriendList.FindAll(f => !idList.Contains(f.ID)).ConvertAll(f => f.ID);
	}

	public int SendBananaNum { get { return OtherIDs(Data.InvitePowerIDs).Count; } }

	public string BananaList(int index)
	{
		return OtherIDs(Data.InvitePowerIDs)[index];
	}

	public int SendUnlockNum { get { return OtherIDs(Data.UseUnlockIDs).Count; } }

	public string UnlockIDList(int index)
	{
		return OtherIDs(Data.UseUnlockIDs)[index];
	}

	public void AddInvitePowerID(string id)
	{
		Data.InvitePowerIDs.Add(id);
	}

	public void AddUseUnlockID(string id)
	{
		Data.UseUnlockIDs.Add(id);
	}

	public Texture2D GetFriendTexture(string id)
	{
		return Singleton<FBManager>.Inst.FriendPic(id);
	}
}
