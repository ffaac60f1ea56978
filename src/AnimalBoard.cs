/*
 * Holds the current stage number and the board's input flag; NowStage looks its row up in GData on
 * every access, so that stage number must be loaded first.
 */
using WelbeTec.DesignPattern;

public class AnimalBoard : Singleton<AnimalBoard>
{
	public int NowStageNo { get; set; } = 1;

	// The board's input switch.
	public bool IsControlEnable { get; private set; } = true;

	public sStageCondition NowStage { get { return Singleton<GData>.Inst.StageCondition(NowStageNo); } }

	public bool IsBossStage { get { return NowStage.IsBoss; } }

	// The stage's limit count into RoundManager.
	public void SetStageInfo()
	{
		MonoSingleton<RoundManager>.Inst.RemainValue = NowStage.Condition.Value;
	}

	public void StageControlEnable(bool isEnable)
	{
		IsControlEnable = isEnable;
	}
}
