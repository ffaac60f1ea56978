using System.Collections;
using WelbeTec.DesignPattern;

// Runs coroutines for callers that are not MonoBehaviours.
public class CoroutineManager : MonoSingleton<CoroutineManager>
{
	public static CoroutineResult StartCoroutineEx(IEnumerator routine)
	{
		CoroutineResult result = new CoroutineResult();
		result.coroutine = MonoSingleton<CoroutineManager>.Inst.StartCoroutine(routine);
		return result;
	}
}
