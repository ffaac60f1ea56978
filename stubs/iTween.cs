// Stand-in for iTween (tweens): linear MoveBy and ValueTo run by Update on Time.deltaTime.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	public string _name;
	private Hashtable mArgs;
	private bool mIsMove;
	private bool mIsPause;
	private float mTime;
	private float mPassed;
	private Vector3 mFrom;
	private Vector3 mBy;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	// "x", "y", "z": how far; "time".
	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween tw = Make(target, args, true);
		tw.mFrom = target.transform.localPosition;
		tw.mBy = new Vector3(Num(args, "x", 0), Num(args, "y", 0), Num(args, "z", 0));
	}

	// "from", "to", "time"; "onupdate" gets the value, "oncomplete" is sent at the end.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Make(target, args, false);
	}

	public static void Pause(GameObject target)
	{
		SetPause(target, true);
	}

	public static void Resume(GameObject target)
	{
		SetPause(target, false);
	}

	public static void StopByName(string name)
	{
		foreach (GameObject go in Engine.Objects(true))
		{
			foreach (Component c in go.mCompList.ToArray())
			{
				if (c is iTween && ((iTween)c)._name == name) Destroy(c);
			}
		}
	}

	private static iTween Make(GameObject target, Hashtable args, bool isMove)
	{
		iTween tw = target.AddComponent<iTween>();
		tw.mArgs = args;
		tw.mIsMove = isMove;
		tw._name = args["name"] as string;
		tw.mTime = Num(args, "time", 1);
		return tw;
	}

	private static void SetPause(GameObject target, bool isPause)
	{
		foreach (Component c in target.mCompList)
		{
			if (c is iTween) ((iTween)c).mIsPause = isPause;
		}
	}

	private static float Num(Hashtable args, string key, float value)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value;
	}

	private void Update()
	{
		if (mIsPause) return;
		mPassed += Time.deltaTime;
		float p = mTime > 0 ? Math.Min(mPassed / mTime, 1) : 1;
		// Progress is always linear; iTween eases by the easetype argument, whose default is not
		// linear.
		if (mIsMove) transform.localPosition = mFrom + mBy * p;
		else if (mArgs["onupdate"] != null)
		{
			float from = Num(mArgs, "from", 0);
			gameObject.SendMessage((string)mArgs["onupdate"], from + (Num(mArgs, "to", 0) - from) * p);
		}
		if (p < 1) return;
		if (mArgs["oncomplete"] != null) gameObject.SendMessage((string)mArgs["oncomplete"]);
		Destroy(this);
	}
}
