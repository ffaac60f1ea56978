/*
 * Tracks each screen's view by ID: OpenUI builds it on first use and calls the BaseUI hooks,
 * CloseUI hides it, and DestroyUI drops it so that the next open builds it afresh. Other classes
 * ask it whether a screen is visible and for the screen's script.
 */
using System.Collections.Generic;
using UnityEngine;
using WelbeTec.DesignPattern;

// Opens the screens: the view "UI{id:000}" from Resources, made once and kept until DestroyUI.
public class UIManager : MonoSingleton<UIManager>
{
	private Dictionary<int, GameObject> mUIDic = new Dictionary<int, GameObject>();

	public void OpenUI(int id)
	{
		bool isNew = !mUIDic.ContainsKey(id);
		if (isNew)
		{
			string name = string.Format("UI{0:000}", id);
			GameObject go = Instantiate(Resources.Load<GameObject>(name)) as GameObject;
			// The exact name lets paths such as "UI010/L01" match in GameObject.Find.
			go.name = name;
			mUIDic.Add(id, go);
		}
		mUIDic[id].SetActive(true);
		// Placeholder views carry no screen script.
		BaseUI ui = GetUIComponent(id);
		if (!ui) return;
		// LoadComplete runs only for a new view; Show(true) runs on every open, even for a screen
		// that is already visible.
		if (isNew) ui.LoadComplete();
		ui.Show(true);
	}

	public void CloseUI(int id)
	{
		// Closing a hidden or unknown screen does nothing.
		if (!IsUIVisible(id)) return;
		BaseUI ui = GetUIComponent(id);
		if (ui) ui.Show(false);
		mUIDic[id].SetActive(false);
	}

	public void DestroyUI(int id)
	{
		if (!mUIDic.ContainsKey(id)) return;
		Destroy(mUIDic[id]);
		mUIDic.Remove(id);
	}

	public bool IsUIVisible(int id)
	{
		return mUIDic.ContainsKey(id) && mUIDic[id].activeSelf;
	}

	public BaseUI GetUIComponent(int id)
	{
		return mUIDic.ContainsKey(id) ? mUIDic[id].GetComponent<BaseUI>() : null;
	}

	public void OpenUI010(uint no)
	{
		Singleton<CentralMsgSys>.Inst.ShowCentralMsg(no);
	}

	// UI021 (buy) and UI029 (boss) are placeholders here: their scripts are not in this program.
	public void OpenUI021(int id, System.Action act)
	{
		OpenUI((int)eUIID.UI021);
	}

	public void OpenUI029(int stageNo)
	{
		OpenUI((int)eUIID.UI029);
	}

	public void HandleSetName(string name)
	{
		Singleton<GPlayer>.Inst.Data.Name = name;
		Singleton<GameDataManager>.Inst.Save();
		// Destroyed, not closed, so a later open rebuilds the name screen from scratch.
		DestroyUI((int)eUIID.UI004);
		OpenUI((int)eUIID.UI008);
	}

	public void HandleTimeUpdate()
	{
		foreach (GameObject go in mUIDic.Values)
		{
			BaseUI ui = go.GetComponent<BaseUI>();
			// Only active views that carry a screen script get the update.
			if (go.activeSelf && ui) ui.OnUpdateInfo();
		}
	}

	public void SetStageTargetGridSprite(UISprite sprite, int kind)
	{
		// Kind 3 gives "target03", and kind 12 gives "target12".
		sprite.spriteName = string.Format("target{0:00}", kind);
	}

	public void SetHeadPicSprite(UISprite sprite, int kind)
	{
		sprite.spriteName = string.Format("head{0:00}", kind);
	}

	public void SetUITexture(GameObject go, Texture2D texture)
	{
		SetUITexture(go.GetComponent<UITexture>(), texture);
	}

	public void SetUITexture(UITexture uiTexture, Texture2D texture)
	{
		uiTexture.mainTexture = texture;
	}
}
