/*
 * Shows a panel of fixed captions from the text table and turns off board stage control while the
 * panel is visible. Button B01 closes the panel through UIManager.
 */
using WelbeTec.DesignPattern;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;





public class UI005:BaseUI
{
	//---------------------------------------------------------------
	//                             公有函数
	//---------------------------------------------------------------

	
	override protected void OnLoadComplete ()
	{
		ComponentUtil.SetButtonClickEvt(this, "B01", "DoClose");

		// Each group from G02 to G05 takes a heading and two lines of text; entry 219 is used in
		// both G02 and G03.
		Singleton<GTextConst>.Inst.LabelText("UI005/S03/L01", 8);
		Singleton<GTextConst>.Inst.LabelText("UI005/G02/L01", 148);
		Singleton<GTextConst>.Inst.LabelText("UI005/G02/L02", 218);
		Singleton<GTextConst>.Inst.LabelText("UI005/G02/L03", 219);
		
		Singleton<GTextConst>.Inst.LabelText("UI005/G03/L01", 151);
		Singleton<GTextConst>.Inst.LabelText("UI005/G03/L02", 220);
		Singleton<GTextConst>.Inst.LabelText("UI005/G03/L03", 219);
		
		Singleton<GTextConst>.Inst.LabelText("UI005/G04/L01", 149);
		Singleton<GTextConst>.Inst.LabelText("UI005/G04/L02", 221);
		Singleton<GTextConst>.Inst.LabelText("UI005/G04/L03", 222);
		
		Singleton<GTextConst>.Inst.LabelText("UI005/G05/L01", 152);
		Singleton<GTextConst>.Inst.LabelText("UI005/G05/L02", 223);
		Singleton<GTextConst>.Inst.LabelText("UI005/G05/L03", 224);
	}

	/// <summary>
	/// Stage control is switched off on show and back on on hide, so the two branches must stay
	/// paired or board input stays blocked.
	/// </summary>
	override protected void OnShow(bool isShow)
	{
		if(isShow)
		{
			Singleton<AnimalBoard>.Inst.StageControlEnable(false);
		}
		else
		{
			Singleton<AnimalBoard>.Inst.StageControlEnable(true);
		}
	}

	
	public override string ResName
	{
		get
		{
			return "UI005";
		}
	}
	
	

	
	
	//---------------------------------------------------------------
	//                           私有函数
	//---------------------------------------------------------------

	public void DoClose()
	{
		// Button B01 reaches this method by name, as registered in OnLoadComplete.
		MonoSingleton<UIManager>.Inst.CloseUI((int)eUIID.UI005);
	}





}
