/*
 * Shows a loading screen whose label reports progress as two numbers; OnLoadComplete caches that
 * label and sets a fixed caption, so SetLoadingProcess can only be used after loading completes.
 */
using WelbeTec.DesignPattern;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;





public class UI003:BaseUI
{
private UILabel mProcess ;


	//---------------------------------------------------------------
	//                             公有函数
	//---------------------------------------------------------------

	
	override protected void OnLoadComplete ()
	{
		InitData();
	}
	
	
	public override string ResName
	{
		get
		{
			return "UI003";
		}
	}
	
	
	public void SetLoadingProcess(int process,int all)
	{
		// Text entry 259 is used as a format string: for example, (3, 10) puts 3 into slot {0} and
		// 10 into slot {1}.
		mProcess.text = string.Format(Singleton<GTextConst>.Inst[259], process, all);
	}


	//---------------------------------------------------------------
	//                           私有函数
	//---------------------------------------------------------------

	private void InitData()
	{
		mProcess = ComponentUtil.GetComponent<UILabel>("UI003/L01");
		Singleton<GTextConst>.Inst.LabelText("UI003/L02", 287);
	}



}
