/*
 * Runs an action once after a delay, using a coroutine that waits and then invokes it.
 */
using UnityEngine;
using System.Collections;
using WelbeTec.DesignPattern;
using System;

public class CountDownManager : MonoSingleton<CountDownManager> {
    public void AddCountDownEvent(float second, Action act)
    {
        CoroutineManager.StartCoroutineEx(DoCountDown(second, act));
    }

    private IEnumerator DoCountDown(float second, Action act)
    {
        // WaitForSeconds uses scaled time, so Main's Time.timeScale of 0 also stalls these
        // countdowns.
        yield return new WaitForSeconds(second);
        act.Invoke();
    }
}
