using WelbeTec.DesignPattern;

public class RoundManager : MonoSingleton<RoundManager>
{
	public uint RemainValue { get; set; }

	private static UI001 LiveUI { get { return MonoSingleton<UIManager>.Inst.GetUIComponent((int)eUIID.Live) as UI001; } }

	public void EnableCountDown(bool isEnable)
	{
		UI001 ui = LiveUI;
		if (!ui) return;
		if (isEnable) ui.DoStartCountDown();
		else ui.DoStopCountDown();
	}

	// A stage with a limit gets GConst.ADDROUNDNUM more; false without a limit.
	public bool AddRemainValue()
	{
		if (Singleton<AnimalBoard>.Inst.NowStage.Condition.Kind == 0) return false;
		RemainValue += GConst.ADDROUNDNUM;
		ShowRemainValue();
		return true;
	}

	// The remaining count on UI001 when it is visible.
	public void ShowRemainValue()
	{
		if (MonoSingleton<UIManager>.Inst.IsUIVisible((int)eUIID.Live)) LiveUI.UpdateLimitNum(RemainValue);
	}
}
