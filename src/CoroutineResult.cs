using UnityEngine;

// What CoroutineManager.StartCoroutineEx gives back: yield its coroutine to wait for the end.
public class CoroutineResult
{
	public Coroutine coroutine;
}
