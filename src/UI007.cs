/*
 * Shows the stage info panel before a stage: its targets, the player's counts of four items, the
 * stage level and a global ranking list. OnLoadComplete caches the widgets, and OnShow fills in
 * the stage data and requests the ranking for the current stage. ShowRankData builds one row per
 * rank and collects the social ids whose pictures are not yet cached, so FBManager can load them
 * in one batch and SetFBPic can apply them. DoStart spends power and starts the stage, or opens
 * UI012 when DecPower returns false.
 */
using System.Collections.Generic;
using WelbeTec.DesignPattern;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;


public class UI007:BaseUI
{
	private const int ITEMLABELNUM = 4;
	
	private GameObject mObjPfb;
	private GameObject mScrollView;
	private GameObject mStageInfoObj;
	private GameObject mStartBtn;
	private GameObject mCloseBtn;
	private UILabel mLevelLab;
	private UILabel mTargetStrLab;
	private UILabel mRankLab;
	private UIGrid mTargetGrid;
	
	/// <summary>
	/// Item ids shown in the four count slots, matched by position to mItemNumLabelAy.
	/// </summary>
	private int[] ITEMID = new int[]{1,2,4,5};
	/// <summary>
	/// These target arrays are filled in OnLoadComplete from children S01 to S04 of grid G2, with
	/// slot i taken from the child numbered i+1.
	/// </summary>
	private UISprite[] mTargetSprAy = new UISprite[ITEMLABELNUM];
	private UILabel[] mTargetLabAy = new UILabel[ITEMLABELNUM];
	private GameObject[] mTargetBoxAy = new GameObject[ITEMLABELNUM];
	
	private UILabel[] mItemNumLabelAy = new UILabel[ITEMLABELNUM];
	
	/// <summary>
	/// Number of rows built by the last ShowRankData call; HideAllItem uses it to hide them.
	/// </summary>
	private int mItemNum;
	
	/// <summary>
	/// Social ids that still need a picture, and the texture widget each picture should go into.
	/// Both are cleared at the start of each ShowRankData.
	/// </summary>
	private List<string> mIDList = new List<string>();
	private Dictionary<string, UITexture> mIDTextureDic = new Dictionary<string, UITexture>();


	//---------------------------------------------------------------
	//                         公有函数
	//---------------------------------------------------------------
	override protected void OnLoadComplete ()
	{
		Singleton<GTextConst>.Inst.LabelText("UI007/G01/L02", 269);//ランキング
		Singleton<GTextConst>.Inst.LabelText("UI007/G01/B03/L01", 16);//プレイ
		Singleton<GTextConst>.Inst.LabelText("UI007/G02/S03/L01", 17);//アイテム
		
		mObjPfb = GameObjectUtil.FindChildGameObjectByName(gameObject, "G001");
		mObjPfb.SetActive(false);
		mScrollView = GameObjectUtil.FindChildGameObjectByName(gameObject, "P01");
		mStageInfoObj = GameObjectUtil.FindChildGameObjectByName(gameObject, "G01");
		{
			GameObject child;
			for(int i = 0; i < ITEMLABELNUM; i++)
			{
				// Slot i is read from G1(i+1)/S01/L01, so i 0 comes from G11. When G1x or S01 is
				// missing, the slot stays null.
				child = GameObjectUtil.FindChildGameObjectByName(mStageInfoObj, string.Format("G1{0}", i+1));
				if(child == null)
				{
					continue;
				}
				child = GameObjectUtil.FindChildGameObjectByName(child, "S01");
				if(child == null)
				{
					continue;
				}
				child = GameObjectUtil.FindChildGameObjectByName(child, "L01");
				mItemNumLabelAy[i] = child.GetComponent<UILabel>();
			}
		}
		mTargetGrid = ComponentUtil.GetComponent<UIGrid>("UI007/G01/G2");
		for(int i = 0; i < ITEMLABELNUM; i++)
		{
			mTargetSprAy[i] = ComponentUtil.GetComponent<UISprite>(string.Format("UI007/G01/G2/S{0:00}/S01", i+1));
			mTargetLabAy[i] = ComponentUtil.GetComponent<UILabel>(string.Format("UI007/G01/G2/S{0:00}/L01", i+1));
			mTargetBoxAy[i] = GameObject.Find(string.Format("UI007/G01/G2/S{0:00}", i+1));
		}
		
		mLevelLab = ComponentUtil.GetComponent<UILabel>("UI007/G01/S02/L01");
		mTargetStrLab = ComponentUtil.GetComponent<UILabel>("UI007/G01/L01");
		
		
		mCloseBtn = GameObjectUtil.FindChildGameObjectByName(mStageInfoObj, "B01");
		mStartBtn = GameObjectUtil.FindChildGameObjectByName(mStageInfoObj, "B03");
		ComponentUtil.SetButtonClickEvt(this, "B01", "DoClose");
		ComponentUtil.SetButtonClickEvt(this, "B02", "DoHelp");
		ComponentUtil.SetButtonClickEvt(this, "B03", "DoStart");
	}
	
	public override string ResName
	{
		get
		{
			return "UI007";
		}
	}

    override protected void OnShow(bool isShow)
    {
        if (isShow)
		{
			ShowTargetData();
			ShowItemNum();
			mLevelLab.text 	= Singleton<GTextConst>.Inst[14, Singleton<AnimalBoard>.Inst.NowStageNo];
			// The close button stays hidden until NewHandManager's step reaches ENDSTEP.
			if(MonoSingleton<NewHandManager>.Inst.Step < NewHandManager.ENDSTEP)
			{
				mCloseBtn.SetActive(false);
			}
			else
			{
				mCloseBtn.SetActive(true);
			}
			// The ranking rows are not filled here; ShowRankData fills them when it is given the
			// list.
			MonoSingleton<Protocol>.Inst.SendGlobalRank(Singleton<AnimalBoard>.Inst.NowStageNo);
		}
    }
	
	private void ShowTargetData()
	{
		sStageCondition data = Singleton<GData>.Inst.StageCondition(Singleton<AnimalBoard>.Inst.NowStageNo);
		// A stage whose condition kind is 0 keeps whatever targets were shown before.
		if(data.Condition.Kind == 0)
		{
			return;
		}
		mTargetStrLab.text = Singleton<GTextConst>.Inst[data.StringNo];
		for(int i = 0; i < ITEMLABELNUM; i ++)
		{
			// Targets with kind 0 or less hide their box, and Reposition afterwards closes the
			// gaps in the grid.
			if(data.TargetAy[i].Kind > 0)
			{
				mTargetBoxAy[i].SetActive(true);
				MonoSingleton<UIManager>.Inst.SetStageTargetGridSprite(mTargetSprAy[i], data.TargetAy[i].Kind);
				mTargetLabAy[i].text = data.TargetAy[i].Value.ToString();
			}
			else
			{
				mTargetBoxAy[i].SetActive(false);
			}
		}
		mTargetGrid.Reposition();
	}
	
	private void ShowItemNum()
	{
		for(int i = 0; i < ITEMLABELNUM; i ++)
		{
			mItemNumLabelAy[i].text = Singleton<GPlayer>.Inst.ItemNum(ITEMID[i]).ToString();
		}
	}
	
	private void AddItem(int rank, sRank data)
	{
		// Rank 1 gives G001. An existing child with that name is reused; otherwise the template is
		// cloned and placed 105 units per rank below it, so rank 1 sits at the template's height
		// and rank 3 sits 210 below.
		string itemName = string.Format("G{0:000}", rank);
		GameObject itemObj = GameObjectUtil.FindChildGameObjectByName(mScrollView, itemName);
		if(itemObj == null)
		{
			itemObj = Instantiate(mObjPfb) as GameObject;
			itemObj.name = itemName;
			itemObj.transform.parent = mScrollView.transform;
			itemObj.transform.localScale = new Vector3(1, 1, 1);

			TransformUtil.SetLocalPositionY(itemObj.transform,mObjPfb.transform.localPosition.y - 105*(rank-1) );
	
		}
		itemObj.SetActive(true);
		
		SetRank(itemObj, rank);
		SetName(itemObj, data.Name);
		SetScore(itemObj, data.Score);
		SetHeadPic(itemObj, data.HeadPic);

		// Pictures are handled only when both the player's and the row's social ids are non-empty;
		// the player's own row uses MyFBPic directly.
		if(!string.IsNullOrEmpty(Singleton<FBManager>.Inst.MyFBID)&& !string.IsNullOrEmpty(data.SociaID))
		{

			if(data.SociaID == Singleton<FBManager>.Inst.MyFBID)
			{
				MonoSingleton<UIManager>.Inst.SetUITexture(GameObjectUtil.FindChildGameObjectByName(itemObj, "T01"), Singleton<FBManager>.Inst.MyFBPic);
			}
			else
			{
				Texture2D texture = Singleton<GPlayer>.Inst.GetFriendTexture(data.SociaID);
				// An uncached friend picture is queued together with its texture widget;
				// ShowRankData hands the queue to FBManager after all rows are built.
				if(texture == null)
				{
					mIDList.Add(data.SociaID);
					GameObject textureObj = GameObjectUtil.FindChildGameObjectByName(itemObj, "T01");
					if(textureObj)
					{
						mIDTextureDic.Add(data.SociaID, textureObj.GetComponent<UITexture>());
					}
				}
				else
				{
					MonoSingleton<UIManager>.Inst.SetUITexture(GameObjectUtil.FindChildGameObjectByName(itemObj, "T01"), texture);
				}
			}
		}
	}
	
	private void HideAllItem()
	{
		// Runs before mItemNum is replaced, so it hides the rows of the previous list, from G001
		// up to G(mItemNum).
		for(int i = 1; i <= mItemNum; i++)
		{
			string itemName = string.Format("G{0:000}", i);
			GameObject child = GameObjectUtil.FindChildGameObjectByName(mScrollView, itemName);
			if(child != null)
			{
				child.SetActive(false);
			}
		}
	}
	
	private void SetRank(GameObject itemObj, int rank)
	{
		GameObject obj = GameObjectUtil.FindChildGameObjectByName(itemObj, "S01");
		UISprite rankSprite = obj.GetComponent<UISprite>();
		obj = GameObjectUtil.FindChildGameObjectByName(itemObj, "L03");
		UILabel label = obj.GetComponent<UILabel>();
		obj.SetActive(false);

		// Ranks 1 to 3 get sprites icon011 to icon013 and hide the number label; any other rank,
		// for example 7, gets icon014 with the number 7 shown.
		switch(rank)
		{
		case 1:
			rankSprite.spriteName = "icon011";
			break;
		case 2:
			rankSprite.spriteName = "icon012";
			break;
		case 3:
			rankSprite.spriteName = "icon013";
			break;
		default:
			rankSprite.spriteName = "icon014";
			label.text = rank.ToString();
			obj.SetActive(true);
			break;
		}
	}
	
	private void SetName(GameObject itemObj, string name)
	{
		GameObject obj = GameObjectUtil.FindChildGameObjectByName(itemObj, "L01");
		UILabel label = obj.GetComponent<UILabel>();
		label.text = name ;
	}
	
	private void SetScore(GameObject itemObj, int score)
	{
		GameObject obj = GameObjectUtil.FindChildGameObjectByName(itemObj, "L02");
		UILabel label = obj.GetComponent<UILabel>();
		label.text = score.ToString();
	}
	
	private void SetHeadPic(GameObject itemObj, int kind)
	{
		GameObject obj = GameObjectUtil.FindChildGameObjectByName(itemObj, "S02");
		UISprite sprite = obj.GetComponent<UISprite>();
		MonoSingleton<UIManager>.Inst.SetHeadPicSprite(sprite, kind);
	}

	private void SetFBPic(object obj)
	{
		// Callback passed to LoadFriendsPic. Its argument is cast to a map from social id to
		// texture, and only ids queued in mIDTextureDic are applied.
		Dictionary<string, Texture2D> idPicDic = (Dictionary<string, Texture2D>)obj;
		if(idPicDic.Count == 0)
		{
			return;
		}

		foreach(KeyValuePair<string, Texture2D> pair in idPicDic)
		{
			if(mIDTextureDic.ContainsKey(pair.Key))
			{
				MonoSingleton<UIManager>.Inst.SetUITexture(mIDTextureDic[pair.Key], pair.Value);
			}
		}
	}


	//---------------------------------------------------------------
	//                         私有函数
	//---------------------------------------------------------------

	private void DoClose()
	{
		MonoSingleton<UIManager>.Inst.CloseUI((int)eUIID.UI007);
	}
	
	private void DoHelp()
	{
		MonoSingleton<UIManager>.Inst.OpenUI((int)eUIID.UI005);
	}
	
	private void DoStart()
	{
		// When there is a data error, central message 309 is shown and the stage does not start.
		if(Singleton<GPlayer>.Inst.IsDataError)
		{
			Singleton<CentralMsgSys>.Inst.ShowCentralMsg(309);
			return;
		}
		// When DecPower returns true, the start is sent, UI007, UI008 and UI009 close, UI001 opens
		// and board control is disabled. Boss stages then open UI029 with the stage number, and
		// other stages reopen UI009.
		if(Singleton<GPlayer>.Inst.DecPower())
		{
			MonoSingleton<Protocol>.Inst.SendStartStage(Singleton<AnimalBoard>.Inst.NowStageNo);
			MonoSingleton<UIManager>.Inst.CloseUI((int)eUIID.UI007);
			MonoSingleton<UIManager>.Inst.CloseUI((int)eUIID.UI008);
			MonoSingleton<UIManager>.Inst.CloseUI((int)eUIID.UI009);
			MonoSingleton<UIManager>.Inst.OpenUI((int)eUIID.UI001);

			Singleton<AnimalBoard>.Inst.StageControlEnable(false);
			if(Singleton<AnimalBoard>.Inst.IsBossStage)
			{
				MonoSingleton<UIManager>.Inst.OpenUI029(Singleton<AnimalBoard>.Inst.NowStageNo);
			}
			else
			{
				MonoSingleton<UIManager>.Inst.OpenUI((int)eUIID.UI009);
			}
		}
		else
		{
			// When DecPower returns false, this panel closes and UI012 opens.
			MonoSingleton<UIManager>.Inst.CloseUI((int)eUIID.UI007);
			MonoSingleton<UIManager>.Inst.OpenUI((int)eUIID.UI012);
		}
	}
	
	
	
	public void ShowRankData(List<sRank> datas)
	{
		HideAllItem();
		mItemNum = datas.Count;
		mIDList.Clear();
		mIDTextureDic.Clear();
		for(int i = 0; i < mItemNum; i++)
		{
			// Ranks start at 1, so list position i becomes rank i+1.
			AddItem(i+1, datas[i]);
		}
		if(mIDList.Count > 0)
		{
			Singleton<FBManager>.Inst.LoadFriendsPic(mIDList, SetFBPic);
		}
	}
	
	/// <summary>
	/// Exposes the stage info group and its start button, both found in OnLoadComplete, to other
	/// code.
	/// </summary>
	public GameObject StageInfoObj
	{
		get
		{
			return mStageInfoObj;
		}
	}
	public GameObject StartBtn
	{
		get
		{
			return mStartBtn;
		}
	}
}
