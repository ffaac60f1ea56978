/*
 * Sends commands to the game server as JSON in a WWW POST and applies the answers to GPlayer, the
 * save file and the screens. Send builds the body and starts WaitAnswer as a coroutine on this
 * object; a handler runs only after a reply without error, so failed requests are dropped. With no
 * server path nothing is sent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using WelbeTec;
using WelbeTec.DesignPattern;

// Each Send* POSTs {"Cmd":name,"ID":player id,...} to the server; answers are handled in a coroutine.
public class Protocol : MonoSingleton<Protocol>
{
	public bool SendLogin()
	{
		// False only when there is no server path; the login result arrives later in OnLogin.
		return Send("Login", OnLogin) != null;
	}

	public void SendCreate()
	{
		Send("Create", OnCreate);
	}

	public WWW SendSetPlayerName(string name)
	{
		return Send("SetPlayerName", answer => MonoSingleton<UIManager>.Inst.HandleSetName((string)answer["Name"]), "Name", name);
	}

	public void SendFriendsList()
	{
		Send("FriendsList", answer => Singleton<GPlayer>.Inst.SetFriendList(answer["Friends"].ToObject<List<sFriend>>()));
	}

	public void SendGlobalRank(int stage)
	{
		Send("GlobalRank", OnGlobalRank, "Stage", stage);
	}

	public void SendPolling()
	{
		Send("Polling", null);
	}

	public void SendSetAccount()
	{
		Send("SetAccount", null, "SociaID", Singleton<FBManager>.Inst.MyFBID);
	}

	public void SendDelItem(int id, int num)
	{
		Send("DelItem", null, "ItemID", id, "Num", num);
	}

	public void SendDelFriend(string[] ids)
	{
		Send("DelFriend", null, "IDs", ids);
	}

	public void SendHelpMail(int mode, string[] ids)
	{
		Send("HelpMail", null, "Mode", mode, "IDs", ids);
	}

	public void SendStartStage(int stage)
	{
		Send("StartStage", null, "Stage", stage);
	}

	// kv: field name, value, ...; null when there is no server.
	private WWW Send(string cmd, Action<JObject> onAnswer, params object[] kv)
	{
		string path = RMSGlobal.ServerPath;
		if (string.IsNullOrEmpty(path)) return null;
		JObject msg = new JObject();
		msg["Cmd"] = cmd;
		// Empty until a login or create answer has set the ID.
		msg["ID"] = Singleton<GPlayer>.Inst.ID;
		for (int i = 0; i < kv.Length; i += 2)
		{
			// Pairs become fields: SendDelItem(2, 1) sends
			// {"Cmd":"DelItem","ID":...,"ItemID":2,"Num":1}; a null value becomes JSON null.
			msg[(string)kv[i]] = kv[i + 1] == null ? JValue.CreateNull() : JToken.FromObject(kv[i + 1]);
		}
		WWW www = new WWW(path, Encoding.UTF8.GetBytes(msg.ToString(Formatting.None)));
		StartCoroutine(WaitAnswer(www, onAnswer));
		return www;
	}

	private IEnumerator WaitAnswer(WWW www, Action<JObject> onAnswer)
	{
		yield return www;
		// A reply that is not valid JSON throws here, inside the coroutine.
		if (onAnswer != null && string.IsNullOrEmpty(www.error)) onAnswer(JObject.Parse(www.text));
	}

	private void OnLogin(JObject answer)
	{
		GPlayer player = Singleton<GPlayer>.Inst;
		player.Data.ID = (string)answer["ID"];
		player.Data.Name = (string)answer["Name"];
		// The data is saved before the screen opens; an empty name leads to UI004, any other to
		// UI008, and HandleSetName later goes from UI004 to UI008.
		Singleton<GameDataManager>.Inst.Save();
		MonoSingleton<UIManager>.Inst.OpenUI((int)(player.Name == string.Empty ? eUIID.UI004 : eUIID.UI008));
	}

	private void OnCreate(JObject answer)
	{
		Singleton<GPlayer>.Inst.Data.ID = (string)answer["ID"];
		Singleton<GameDataManager>.Inst.Save();
	}

	private void OnGlobalRank(JObject answer)
	{
		UIManager ui = MonoSingleton<UIManager>.Inst;
		// Ranks that arrive while UI007 is not visible are discarded.
		if (ui.IsUIVisible((int)eUIID.UI007))
		{
			(ui.GetUIComponent((int)eUIID.UI007) as UI007).ShowRankData(answer["Ranks"].ToObject<List<sRank>>());
		}
	}
}
