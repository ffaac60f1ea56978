// Stand-in for Unity's engine: MonoBehaviour (messages by reflection, coroutines, invokes), Coroutine, WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		private static Dictionary<(Type, string), MethodInfo> mMethodDic = new Dictionary<(Type, string), MethodInfo>();
		internal bool mAwoken;
		internal bool mStarted;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { mRoutine = routine, mOwner = this };
			if (c.Step()) Engine.mCoList.Add(c);
			return c;
		}

		public void Invoke(string method, float time)
		{
			InvokeRepeating(method, time, 0);
		}

		public void InvokeRepeating(string method, float time, float repeatRate)
		{
			Engine.mCallList.Add(new Engine.Call { mOwner = this, mName = method, mTime = Time.time + time, mRepeat = repeatRate });
		}

		public void CancelInvoke(string method)
		{
			Engine.mCallList.RemoveAll(c => c.mOwner == this && c.mName == method);
		}

		// Calls the method of that name (public or not, inherited too) if there is one; with value when it takes a parameter.
		internal void Msg(string method, object value = null)
		{
			MethodInfo m;
			if (!mMethodDic.TryGetValue((GetType(), method), out m))
			{
				for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						x => x.Name == method && x.GetParameters().Length < 2);
				}
				mMethodDic[(GetType(), method)] = m;
			}
			// A thrown exception reaches the caller and ends the frame's step, whereas Unity logs
			// an exception from a message and carries on with the other scripts.
			if (m != null) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
		}

		internal override void Kill()
		{
			if (mAwoken) Msg("OnDestroy");
			base.Kill();
		}
	}

	public class Coroutine
	{
		internal IEnumerator mRoutine;
		internal MonoBehaviour mOwner;
		internal bool mDone;
		private object mWait;
		private float mUntil;

		internal bool Ready()
		{
			if (mWait is WaitForSeconds) return Time.Due(mUntil);
			if (mWait is WWW) return ((WWW)mWait).Wait();
			if (mWait is Coroutine) return ((Coroutine)mWait).mDone;
			return true;
		}

		// One step; false when the routine has ended.
		internal bool Step()
		{
			if (!mRoutine.MoveNext())
			{
				mDone = true;
				return false;
			}
			mWait = mRoutine.Current;
			if (mWait is WaitForSeconds) mUntil = Time.time + ((WaitForSeconds)mWait).mSeconds;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float mSeconds;

		public WaitForSeconds(float seconds)
		{
			mSeconds = seconds;
		}
	}
}
