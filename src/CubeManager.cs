using UnityEngine;
using WelbeTec.DesignPattern;

public class CubeManager : MonoSingleton<CubeManager>
{
	private const int CUBEKINDNUM = 6;

	// True while the board is settled.
	public bool IsFullEnd { get; set; } = true;
	public bool IsBonusTime { get; set; }
	public eItemType UsingItem { get; set; }
	public bool IsUseItem { get; set; }
	public bool IsThrowEnd { get; set; }
	// Kind of the next cube to throw.
	public int ThrowCubeKind { get; private set; }

	public void ResetFirstThrowCube()
	{
		ThrowCubeKind = Random.Range(0, CUBEKINDNUM);
		IsUseItem = false;
	}

	public void DoThrowComplete()
	{
		IsThrowEnd = false;
		RoundManager round = MonoSingleton<RoundManager>.Inst;
		// Throw-limit stage: one throw less.
		if (Singleton<AnimalBoard>.Inst.NowStage.Condition.Kind == 2 && round.RemainValue > 0)
		{
			round.RemainValue--;
			round.ShowRemainValue();
		}
	}
}
