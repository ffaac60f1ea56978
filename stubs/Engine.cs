// Stand-in for Unity's engine: the host side (not Unity API) that runs frames and gives the host's input and screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Call
		{
			internal MonoBehaviour mOwner;
			internal string mName;
			internal float mTime;
			internal float mRepeat;
		}

		internal static List<GameObject> mRootList = new List<GameObject>();
		internal static List<Coroutine> mCoList = new List<Coroutine>();
		internal static List<Call> mCallList = new List<Call>();
		internal static List<string> mGuiList = new List<string>();
		internal static List<string> mPressList = new List<string>();
		internal static List<KeyCode> mKeyList = new List<KeyCode>();

		public static bool IsQuit;

		// Start once, Update, coroutines, due invokes, OnGUI, then time advances one frame. The frame's
		// presses and keys are used up even when a script throws.
		public static void Frame()
		{
			try
			{
				Step();
			}
			finally
			{
				mPressList.Clear();
				mKeyList.Clear();
				Time.time += Time.deltaTime;
			}
		}

		private static void Step()
		{
			Time.deltaTime = Time.timeScale / 30f;
			List<MonoBehaviour> all = Behaviours();
			foreach (MonoBehaviour b in all)
			{
				if (!Live(b) || b.mStarted) continue;
				b.mStarted = true;
				b.Msg("Start");
			}
			foreach (MonoBehaviour b in all) if (Live(b)) b.Msg("Update");
			foreach (Coroutine c in mCoList.ToArray())
			{
				if (!c.mOwner || c.Ready() && !c.Step()) mCoList.Remove(c);
			}
			foreach (Call c in mCallList.ToArray())
			{
				if (!c.mOwner) mCallList.Remove(c);
				if (!mCallList.Contains(c) || !Time.Due(c.mTime)) continue;
				if (c.mRepeat > 0) c.mTime += c.mRepeat;
				else mCallList.Remove(c);
				c.mOwner.Msg(c.mName);
			}
			mGuiList.Clear();
			foreach (MonoBehaviour b in all) if (Live(b)) b.Msg("OnGUI");
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 30); i > 0; i--) Frame();
		}

		public static void Press(string caption)
		{
			mPressList.Add(caption);
		}

		public static void HoldKey(KeyCode key)
		{
			mKeyList.Add(key);
		}

		public static void Pause(bool isPause)
		{
			foreach (MonoBehaviour b in Behaviours()) b.Msg("OnApplicationPause", isPause);
		}

		// For tests: the scene destroyed, timers and GUI cleared, time back to 0.
		public static void Reset()
		{
			foreach (GameObject go in mRootList.ToArray()) Object.Destroy(go);
			mCoList.Clear();
			mCallList.Clear();
			mGuiList.Clear();
			mPressList.Clear();
			mKeyList.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			IsQuit = false;
		}

		// A line per active object: its path, its position unless zero, its components; then the last frame's GUI items.
		public static string Screen()
		{
			IEnumerable<string> lines = Objects(false).Select(g =>
			{
				string pos = g.transform.localPosition.ToString();
				return Path(g) + (pos == "(0, 0, 0)" ? "" : " at " + pos) + string.Concat(g.mCompList.Select(c => " " + c));
			});
			return string.Join("\n", lines.Concat(mGuiList));
		}

		private static string Path(GameObject go)
		{
			Transform p = go.transform.parent;
			return p == null ? go.name : Path(p.gameObject) + "/" + go.name;
		}

		private static bool Live(MonoBehaviour b)
		{
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		private static List<MonoBehaviour> Behaviours()
		{
			return Objects(false).SelectMany(g => g.mCompList).OfType<MonoBehaviour>().ToList();
		}

		// The scene's objects depth-first: the active ones, or all.
		internal static List<GameObject> Objects(bool all)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in mRootList) Collect(go, all, list);
			return list;
		}

		private static void Collect(GameObject go, bool all, List<GameObject> list)
		{
			if (!all && !go.activeSelf) return;
			list.Add(go);
			foreach (Transform t in go.transform.mChildList) Collect(t.gameObject, all, list);
		}
	}
}
