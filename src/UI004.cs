/*
 * Lets the player enter a name. On load it fills static captions, shows the player ID and a
 * placeholder name, and binds button B01 to DoStart, which checks the entered name and sends it.
 */
using WelbeTec.DesignPattern;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;





public class UI004:BaseUI
{
	private UILabel mNameLabel;

	//---------------------------------------------------------------
	//                             公有函数
	//---------------------------------------------------------------

	
	override protected void OnLoadComplete ()
	{
		Singleton<GTextConst>.Inst.LabelText("UI004/S03/L01", 3);//输入你的名字
		Singleton<GTextConst>.Inst.LabelText("UI004/S01/L01", 4);//识别码
		Singleton<GTextConst>.Inst.LabelText("UI004/S01/L02", 5);//玩家
		Singleton<GTextConst>.Inst.LabelText("UI004/B01/L01", 7);//输入名字
		mNameLabel = ComponentUtil.GetComponent<UILabel>("UI004/S04/L01");
		if(mNameLabel)
		{
			// DoStart compares the label against this same entry 6 to tell that no name was typed.
			mNameLabel.text = Singleton<GTextConst>.Inst[6];
		}


		UILabel label = ComponentUtil.GetComponent<UILabel>("UI004/S01/L03");
		if(label)
		{
			label.text = Singleton<GPlayer>.Inst.Data.ID;
		}

		ComponentUtil.SetButtonClickEvt(this, "B01", "DoStart");
	}
	
	
	public override string ResName
	{
		get
		{
			return "UI004";
		}
	}
	
	
	//---------------------------------------------------------------
	//                           私有函数
	//---------------------------------------------------------------

	private void DoStart()
	{
		// The name is refused with central message 320 if it still equals the placeholder,
		// contains any space, or IsIllegalText flags it.
		if(mNameLabel.text == Singleton<GTextConst>.Inst[6]||mNameLabel.text.IndexOf(" ") > -1 
			||Singleton<GTextConst >.Inst.IsIllegalText(mNameLabel.text))
		{
			Singleton<CentralMsgSys>.Inst.ShowCentralMsg(320, false);
			return;
		}

		// When SendSetPlayerName returns null, the name is passed straight to
		// UIManager.HandleSetName.
		if(MonoSingleton<Protocol>.Inst.SendSetPlayerName(mNameLabel.text)==null)
		{
			MonoSingleton<UIManager>.Inst.HandleSetName(mNameLabel.text);
		}
	}




}
