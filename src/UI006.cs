/*
 * Shows a scrolling list of friends in one of three modes: the plain friend list, where entries
 * can be checked and removed, or one of two gift modes that list friends through the banana or
 * unlock id lists and send help mail to the checked ones. SetFunction picks the mode, sets the
 * buttons, icon and title, then rebuilds the rows through ShowFriendData, which hides every row
 * and reactivates one per entry via AddItem. Rows are clones of the template G00, named by index
 * and reused across rebuilds. Check-box clicks go to DoCheckClick, which toggles ids in
 * mSelectList, and the buttons then act on that selection.
 */
using System.Collections.Generic;
using WelbeTec.DesignPattern;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;


public class UI006:BaseUI
{
	private const int UIMODEFRIEND 		= 1;
	private const int UIMODEGIVE 		= 2;
	private const int UIMODEGIVE_UNLOCK = 3;
	/// <summary>
	/// Stays 0 until SetFunction runs; with 0, ShowFriendData matches no case and only hides rows.
	/// </summary>
	private int mUIMode;
	/// <summary>
	/// Holds the hidden template at index 0 followed by each cloned row, so ItemCount includes the
	/// template.
	/// </summary>
	private List<GameObject> mItemList = new List<GameObject>();
	private bool mIsCheckMode = false;

	private List<string> mSelectList = new List<string>();
	
	private UILabel mNumLabel;
	private UILabel mTitleLabel;
	private GameObject mObjPfb ;
	private GameObject mScrollView;
	private GameObject mNumInfoObj;
	private GameObject mNeedBtn;
	private GameObject mDelBtn;
	private GameObject mAddBtn;
	private UISprite mModeSprite;
	/// <summary>
	/// Check buttons in the order they were found: the template's first, then one per cloned row.
	/// HideAllItem and SetCheckMode use them by position.
	/// </summary>
	private List<GameObject> mToggleBtnList = new List<GameObject>();
	/// <summary>
	/// Set when help mail was sent in a gift mode, so that DoClose saves game data.
	/// </summary>
	private bool mIsSend = false;


	//---------------------------------------------------------------
	//                         公有函数
	//---------------------------------------------------------------
	override protected void OnShow(bool isShow)
	{
		if(isShow)
		{
			ShowFriendData();
		}
	}
	
	private void ShowAllFriendData()
	{
		int num = Singleton<GPlayer>.Inst.FriendNum;
		mNumLabel.text = num.ToString();
		for(int i = 0; i < num; i++)
		{
			AddItem(i, Singleton<GPlayer>.Inst.Friend(i));
		}
	}
	
	override protected void OnLoadComplete ()
	{
		Singleton<GTextConst>.Inst.LabelText("UI006/P02/B02/L01", 82);
		
		mNumInfoObj = GameObjectUtil.FindChildGameObjectByName(gameObject, "S04");
		mNumLabel = ComponentUtil.GetComponent<UILabel>("UI006/S04/L02");
		mTitleLabel = ComponentUtil.GetComponent<UILabel>("UI006/S03/L01");
		mModeSprite = ComponentUtil.GetComponent<UISprite>("UI006/S05");
		mObjPfb = GameObjectUtil.FindChildGameObjectByName(gameObject, "G00");
		// The template's check button gets a UIBtnMsg registered with index 0 before any cloning,
		// so clones start with a handler bound to DoCheckClick.
		GameObject checkBtn = GameObjectUtil.FindChildGameObjectByName(mObjPfb, "B01");
		if(checkBtn != null)
		{
			mToggleBtnList.Add(checkBtn);
			UIBtnMsg msg = checkBtn.AddComponent<UIBtnMsg>();
			msg.SetOnClickFunction(gameObject, "DoCheckClick", 0);
		}
		mObjPfb.SetActive(false);
		mItemList.Add(mObjPfb);
		mScrollView = GameObjectUtil.FindChildGameObjectByName(gameObject, "P01");
		ComponentUtil.SetButtonClickEvt(this, "B01", "DoClose");
		
		mNeedBtn = ComponentUtil.SetButtonClickEvt(this, "B02", "DoNeedHelp");
		mDelBtn = ComponentUtil.SetButtonClickEvt(this, "B03", "DoDelFriend");
		mAddBtn = ComponentUtil.SetButtonClickEvt(this, "B04", "DoAddFriend");
	}
	
	
	public override string ResName
	{
		get
		{
			return "UI006";
		}
	}
	
	
	
	
	public void ShowFriendData()
	{
		HideAllItem();
		// In gift modes, each row index points into BananaList or UnlockIDList, and the value
		// found there is used to fetch the friend. DoCheckClick maps clicks back through the same
		// lists.
		switch(mUIMode)
		{
		case UIMODEFRIEND:
			ShowAllFriendData();
			break;
		case UIMODEGIVE:
			int num = Singleton<GPlayer>.Inst.SendBananaNum;
			for(int i = 0; i < num; i++)
			{
				AddItem(i, Singleton<GPlayer>.Inst.Friend(Singleton<GPlayer>.Inst.BananaList(i)));
			}
			break;
		case UIMODEGIVE_UNLOCK:
			num = Singleton<GPlayer>.Inst.SendUnlockNum;
			for(int i = 0; i < num; i++)
			{
				AddItem(i, Singleton<GPlayer>.Inst.Friend(Singleton<GPlayer>.Inst.UnlockIDList(i)));
			}
			break;
		}
	}
	
	public void SetFunction(int kind)
	{
		// All three buttons are shown and the selection is cleared first; each mode then hides
		// what it does not use.
		mIsSend = false;
		mNeedBtn.SetActive(true);
		mDelBtn.SetActive(true);
		mAddBtn.SetActive(true);
		mSelectList.Clear();
		switch(kind)
		{
		case UIMODEGIVE:
			{
				mUIMode = kind;

				mDelBtn.SetActive(false);
				mAddBtn.SetActive(false);
				SetModeSprite(31); //ばなな
				SetNumInfoVisible(false);
				SetCheckMode(true);
				SetTitleLabel(80); //プレゼントで助けよう
				mNumLabel.text = "0";
			}
			break;
		case UIMODEGIVE_UNLOCK:
			{
				mUIMode = kind;

				mDelBtn.SetActive(false);
				mAddBtn.SetActive(false);
				SetModeSprite(31); //ばなな
				SetNumInfoVisible(false);
				SetCheckMode(true);
				SetTitleLabel(80); //プレゼントで助けよう
				mNumLabel.text = "0";
			}
			break;
		// Any kind other than the two gift modes, including 1, falls to the plain friend list.
		// That list hides B02 and leaves check mode off.
		default:
			{
				mUIMode = UIMODEFRIEND;
				
				mNeedBtn.SetActive(false);
				SetModeSprite(32); //かいだん
				SetCheckMode(false);
				SetNumInfoVisible(true);
				SetTitleLabel(9); //友達リスト
				mNumLabel.text = Singleton<GPlayer>.Inst.FriendNum.ToString();
			}
			break;
		}
		ShowFriendData();
	}

	private int ItemCount
	{
		get
		{
			return mItemList.Count;
		}
	}

	private void SetModeSprite(int kind)
	{
		if(mModeSprite == null)
		{
			return;
		}
		// For example, kind 31 gives the sprite name icon031 and kind 32 gives icon032.
		mModeSprite.spriteName = string.Format("icon{0:000}", kind);
		mModeSprite.MakePixelPerfect();
	}
	
	private void SetTitleLabel(uint no)
	{
		if(mTitleLabel == null)
		{
			return;
		}
		mTitleLabel.text = Singleton<GTextConst>.Inst[no];
	}
	
	private void SetNumInfoVisible(bool tf)
	{
		if(mNumInfoObj == null)
		{
			return;
		}
		mNumInfoObj.SetActive(tf);
	}

	private void HideAllItem()
	{
		int num = ItemCount;
		if(num == 0)
		{
			return;
		}
		for(int i = 0; i < num; i ++)
		{
			// Rows are only hidden and their check boxes unchecked; nothing is destroyed, so
			// AddItem can reuse rows by name.
			if(mItemList[i])
			{
				mItemList[i].SetActive(false);
			}
			if(i < mToggleBtnList.Count)
			{
				UIToggle toggle = mToggleBtnList[i].GetComponent<UIToggle>();
				if(toggle)
				{
					toggle.value = false;
				}
			}
		}

	}

	private void SetCheckMode(bool tf)
	{
		// Only the friend list relabels B03 and B04, because the gift modes hide those buttons.
		if(mUIMode == UIMODEFRIEND)
		{
			if(tf)
			{
				Singleton<GTextConst>.Inst.LabelText("UI006/P02/B03/L01", 157);//キャンセル
				Singleton<GTextConst>.Inst.LabelText("UI006/P02/B04/L01", 158);//決定
			}
			else
			{
				Singleton<GTextConst>.Inst.LabelText("UI006/P02/B03/L01", 11); //削除
				Singleton<GTextConst>.Inst.LabelText("UI006/P02/B04/L01", 12); //追加
			}
		}

		int num = mToggleBtnList.Count;
		if( num > 0)
		{
			for(int i = 0 ; i < num; i++)
			{
				// Leaving check mode also unchecks every box, so no stale tick shows when the
				// boxes reappear.
				if(!tf)
				{
					UIToggle toggle = mToggleBtnList[i].GetComponent<UIToggle>();
					if(toggle)
					{
						toggle.value = tf;
					}
				}
				mToggleBtnList[i].SetActive(tf);
			}
		}
		
		mIsCheckMode = tf;
	}

	private void AddItem(int index, sFriend data)
	{
		// Index 3 gives G03. A child with that name under P01 is reused; otherwise the template is
		// cloned.
		string itemName = string.Format("G{0:00}", index);
		GameObject itemObj = GameObjectUtil.FindChildGameObjectByName(mScrollView, itemName);
		if(itemObj == null)
		{
			itemObj = Instantiate(mObjPfb) as GameObject;
			itemObj.name = itemName;
			itemObj.transform.parent = mScrollView.transform;
			itemObj.transform.localScale = new Vector3(1, 1, 1);
			
			// Rows are stacked 105 units apart below the template; for example, index 2 sits 210
			// below it.
			TransformUtil.SetLocalPositionY(itemObj.transform,mObjPfb.transform.localPosition.y - 105*index );

			GameObject checkBtn = GameObjectUtil.FindChildGameObjectByName(itemObj, "B01");
			if(checkBtn != null)
			{
				mToggleBtnList.Add(checkBtn);
				// The click handler is rebound to this row's index only when index is at least
				// ItemCount, which counts the template and the rows already added.
				if(index >= ItemCount)
				{
					UIBtnMsg msg = checkBtn.GetComponent<UIBtnMsg>();
					msg.SetOnClickFunction(gameObject, "DoCheckClick", index);
				}
			}
			
			mItemList.Add(itemObj);
		}
		itemObj.SetActive(true);
		
		SetName(itemObj, data.Name);
		SetHeadPic(itemObj, data.HeadPic);
		GameObject textureObj = GameObjectUtil.FindChildGameObjectByName(itemObj, "T01");
		if(textureObj != null)
		{
			// A friend picture is set only when FBManager holds a non-empty MyFBID.
			if(!string.IsNullOrEmpty(Singleton<FBManager>.Inst.MyFBID))
			{
				Texture2D texture = Singleton<GPlayer>.Inst.GetFriendTexture(data.ID);
				MonoSingleton<UIManager>.Inst.SetUITexture(textureObj, texture);
			}
		}
	}
	
	private void SetName(GameObject itemObj, string name)
	{
		GameObject obj = GameObjectUtil.FindChildGameObjectByName(itemObj, "L01");
		UILabel label = obj.GetComponent<UILabel>();
		label.text = name ;
	}
	
	
	private void SetHeadPic(GameObject itemObj, int kind)
	{
		GameObject obj = GameObjectUtil.FindChildGameObjectByName(itemObj, "S01");
		UISprite sprite = obj.GetComponent<UISprite>();
		MonoSingleton<UIManager>.Inst.SetHeadPicSprite(sprite, kind);
	}


	//---------------------------------------------------------------
	//                         私有函数
	//---------------------------------------------------------------

	private void DoClose()
	{
		// Closing always drops check mode and the selection, so the next opening starts with
		// nothing checked.
		SetCheckMode(false);
		mSelectList.Clear();
		if(mUIMode != UIMODEFRIEND&&mIsSend)
		{
			Singleton<GameDataManager>.Inst.Save();
			mIsSend = false;
		}
		MonoSingleton<UIManager>.Inst.CloseUI((int)eUIID.UI006);
	}
	
	private void DoAddFriend()
	{
		// In check mode this button, relabelled by SetCheckMode, removes every checked friend
		// locally, sends one SendDelFriend with all their ids, and returns to the plain list; with
		// nothing checked it does nothing. Outside check mode it opens UI022.
		if(mIsCheckMode)
		{
			int num = mSelectList.Count;
			if(num == 0)
			{
				return;
			}
			for(int i = 0; i < num; i++)
			{
				Singleton<GPlayer>.Inst.DelFriend(mSelectList[i]);
			}
			MonoSingleton<Protocol>.Inst.SendDelFriend(mSelectList.ToArray());
			mSelectList.Clear();
			SetCheckMode(false);
			ShowFriendData();
		}
		else
		{
			MonoSingleton<UIManager>.Inst.OpenUI((int)eUIID.UI022);
		}
	}
	
	private void DoDelFriend()
	{
		// Toggles check mode; leaving it also forgets any checked ids.
		if(mIsCheckMode)
		{
			mSelectList.Clear();
			SetCheckMode(false);
		}
		else
		{
			SetCheckMode(true);
		}
	}
	
	private void DoNeedHelp()
	{
		// With nothing checked, UI010 opens with entry 216 and nothing is sent.
		int num = mSelectList.Count;
		if(num == 0)
		{
			MonoSingleton<UIManager>.Inst.OpenUI010(216);
			return;
		}

		string[] ids = mSelectList.ToArray();
		switch(mUIMode)
		{
		case UIMODEGIVE:
			mIsSend = true;
			for(int i = 0; i < num; i++)
			{
				Singleton<GPlayer>.Inst.AddInvitePowerID(ids[i]);
			}
			break;
		case UIMODEGIVE_UNLOCK:
			mIsSend = true;
			for(int i = 0; i < num; i++)
			{
				Singleton<GPlayer>.Inst.AddUseUnlockID(ids[i]);
			}
			break;
		default:
			return;
		}
		// Rebuilding unchecks every box through HideAllItem, and clearing the selection afterwards
		// keeps the boxes and mSelectList in step.
		MonoSingleton<Protocol>.Inst.SendHelpMail(mUIMode, ids);
		ShowFriendData();
		mSelectList.Clear();
	}
	
	private void DoCheckClick(GameObject button)
	{
		// The row index stored in the button's UIBtnMsg is turned into an id through the same
		// source the current mode used to build its rows.
		int index = button.GetComponent<UIBtnMsg>().Index;
		string id;
		switch(mUIMode)
		{
		case UIMODEGIVE:
			id = Singleton<GPlayer>.Inst.BananaList(index);
			break;
		case UIMODEGIVE_UNLOCK:
			id = Singleton<GPlayer>.Inst.UnlockIDList(index);
			break;
		default:
			id = Singleton<GPlayer>.Inst.GetFriendID(index);
			break;
		}
		// A second click on the same id removes it, mirroring the check box state.
		if(mSelectList.IndexOf(id) < 0)
		{
			mSelectList.Add(id);
		}
		else
		{
			mSelectList.Remove(id);
		}
	}

}
