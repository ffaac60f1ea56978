/*
 * Checks the server's version string, then fetches each table in TABLEAY into mDataDic, from the
 * server or from Resources, while UI003 shows progress. LoadKind reports the result, and each
 * Version* method shows the message for one failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WelbeTec;
using WelbeTec.DesignPattern;

public class RMSDownloader
{
	private static readonly string[] TABLEAY = { "Stage" };
	private Dictionary<string, string> mDataDic = new Dictionary<string, string>();

	public bool IsUseLocalData;
	public int LoadKind;

	public IEnumerator StartLoad()
	{
		LoadKind = (int)eRMSLoadKind.Success;
		string path = RMSGlobal.ServerPath;
		if (string.IsNullOrEmpty(path))
		{
			// No server: recorded as a version error, but loading still goes on.
			LoadKind = (int)eRMSLoadKind.VersionCheckError;
		}
		else
		{
			WWW www = new WWW(path + "Version");
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				LoadKind = (int)eRMSLoadKind.VersionCheckError;
			}
			else if (www.text != GConst.GAME_VERSION_STRING)
			{
				// A version mismatch stops here, before any table is loaded.
				LoadKind = (int)eRMSLoadKind.DownloadNewGame;
				yield break;
			}
		}
		UIManager ui = MonoSingleton<UIManager>.Inst;
		ui.OpenUI((int)eUIID.UI003);
		UI003 loading = ui.GetUIComponent((int)eUIID.UI003) as UI003;
		for (int i = 0; i < TABLEAY.Length; i++)
		{
			string text = null;
			if (IsUseLocalData)
			{
				TextAsset asset = Resources.Load<TextAsset>(TABLEAY[i]);
				if (asset) text = asset.text;
			}
			else
			{
				WWW www = new WWW(path + TABLEAY[i]);
				yield return www;
				if (string.IsNullOrEmpty(www.error)) text = www.text;
			}
			if (text == null)
			{
				LoadKind = (int)eRMSLoadKind.LoadDataError;
				// Stops at the first missing table; the tables already read are kept.
				break;
			}
			mDataDic[TABLEAY[i]] = text;
			loading.SetLoadingProcess(i + 1, TABLEAY.Length);
		}
		// Closed on success and on error alike.
		ui.CloseUI((int)eUIID.UI003);
	}

	public string GetData(string name)
	{
		// Throws for a table that was not loaded.
		return mDataDic[name];
	}

	public void VersionDownloadNewGame()
	{
		Singleton<CentralMsgSys>.Inst.ShowCentralMsg(321, false);
	}

	public void VersionCheckError()
	{
		Singleton<CentralMsgSys>.Inst.ShowCentralMsg(322, false);
	}

	public void VersionLoadDataError()
	{
		Singleton<CentralMsgSys>.Inst.ShowCentralMsg(323, false);
	}
}
