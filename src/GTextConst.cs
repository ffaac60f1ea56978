/*
 * Numbered texts and banned words loaded from Resources; a lookup by number gives an empty string
 * when that number is absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WelbeTec.DesignPattern;

public class GTextConst : Singleton<GTextConst>
{
	private Dictionary<uint, string> mTextDic = new Dictionary<uint, string>();
	private List<string> mIllegalList = new List<string>();

	public string this[uint no]
	{
		get
		{
			string text;
			return mTextDic.TryGetValue(no, out text) ? text : string.Empty;
		}
	}

	public string this[uint no, params object[] args]
	{
		// Goes through string.Format, so a missing text formats to an empty string.
		get { return string.Format(this[no], args); }
	}

	public void LabelText(string path, uint no)
	{
		UILabel label = ComponentUtil.GetComponent<UILabel>(path);
		if (label) label.text = this[no];
	}

	public bool IsIllegalText(string text)
	{
		// Case-insensitive substring match: any banned word anywhere inside the text counts.
		return mIllegalList.Exists(w => text.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0);
	}

	// Text: "no<TAB>text" a line; IllegalText: a word a line.
	public void Load()
	{
		mTextDic.Clear();
		foreach (string line in Lines("Text"))
		{
			string[] colAy = line.Split('\t');
			// Only the first two tab columns are read; a repeated number keeps the last line, and
			// a line without a tab throws.
			mTextDic[uint.Parse(colAy[0])] = colAy[1];
		}
		mIllegalList = Lines("IllegalText");
	}

	private static List<string> Lines(string name)
	{
		List<string> list = new List<string>();
		foreach (string line in Resources.Load<TextAsset>(name).text.Split('\n'))
		{
			string s = line.TrimEnd('\r');
			if (s.Length > 0) list.Add(s);
		}
		return list;
	}
}
