using WelbeTec.DesignPattern;

// The new-hand guide; its own screen is not in this program.
public class NewHandManager : MonoSingleton<NewHandManager>
{
	public const int ENDSTEP = 20;

	public int Step { get; set; }

	public bool InNewHand(int stageNo)
	{
		return stageNo == 1 && Step < ENDSTEP;
	}

	public void StartStep(int step)
	{
		Step = step;
		Singleton<GPlayer>.Inst.Data.NewHandStep = step;
	}
}
