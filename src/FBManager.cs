/*
 * Wraps the Facebook SDK: login stores the player's ID and picture, and friend pictures are cached
 * in mPicDic, which FriendPic reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WelbeTec.DesignPattern;

public class FBManager : Singleton<FBManager>
{
	private Dictionary<string, Texture2D> mPicDic = new Dictionary<string, Texture2D>();

	public string MyFBID;
	public Texture2D MyFBPic;

	/// <summary>
	/// `new` hides Singleton's Init, so instance creation still runs the empty base Init; FB.Init
	/// runs only when this is called.
	/// </summary>
	public new void Init()
	{
		FB.Init(OnInitComplete, OnHideUnity);
	}

	private void OnInitComplete()
	{
		Debug.Log("FB init done");
	}

	// The game stops while the SDK's overlay hides it.
	private void OnHideUnity(bool isGameShown)
	{
		Time.timeScale = isGameShown ? 1 : 0;
	}

	public void DoFBLogin()
	{
		FB.Login("public_profile,user_friends", OnLogin);
	}

	private void OnLogin(FBResult result)
	{
		MyFBID = FB.UserId;
		FB.API(MyFBID + "/picture", Facebook.HttpMethod.GET, r => MyFBPic = r.Texture);
	}

	// done gets the pictures once every ID has answered.
	public void LoadFriendsPic(List<string> ids, Action<object> done)
	{
		Dictionary<string, Texture2D> dic = new Dictionary<string, Texture2D>();
		// With an empty list no callback fires, so done is never called; a repeated ID is counted
		// twice but keeps one entry.
		int all = ids.Count, count = 0;
		foreach (string id in ids)
		{
			FB.API(id + "/picture", Facebook.HttpMethod.GET, r =>
			{
				dic[id] = mPicDic[id] = r.Texture;
				if (++count == all) done(dic);
			});
		}
	}

	public Texture2D FriendPic(string id)
	{
		Texture2D pic;
		// Gives null for an ID whose picture has not loaded yet.
		mPicDic.TryGetValue(id, out pic);
		return pic;
	}
}
