using System.Collections;
using System.Collections.Generic;
using WelbeTec.DesignPattern;

public class GData : Singleton<GData>
{
	private Dictionary<int, sStageCondition> mStageDic = new Dictionary<int, sStageCondition>();

	public void LoadConstData()
	{
		Singleton<GTextConst>.Inst.Load();
	}

	// Stage table: a header line, then No, Score1-3, CondKind, CondValue, T1-T4 Kind/Value, StringNo, Boss.
	public IEnumerator LoadData()
	{
		string[] lineAy = Singleton<RMS>.Inst.RD.GetData("Stage").Split('\n');
		for (int i = 1; i < lineAy.Length; i++)
		{
			string[] colAy = lineAy[i].TrimEnd('\r').Split('\t');
			if (colAy.Length < 16) continue;
			uint[] vAy = new uint[16];
			for (int j = 0; j < 16; j++) vAy[j] = uint.Parse(colAy[j]);
			sStageCondition data = new sStageCondition();
			data.ScoreAy = new uint[] { vAy[1], vAy[2], vAy[3] };
			data.Condition = Value(vAy, 4);
			data.TargetAy = new sStageValue[4];
			for (int j = 0; j < 4; j++) data.TargetAy[j] = Value(vAy, 6 + j * 2);
			data.StringNo = vAy[14];
			data.IsBoss = vAy[15] != 0;
			mStageDic[(int)vAy[0]] = data;
		}
		yield return null;
	}

	private static sStageValue Value(uint[] vAy, int i)
	{
		sStageValue v = new sStageValue();
		v.Kind = (int)vAy[i];
		v.Value = vAy[i + 1];
		return v;
	}

	public sStageCondition StageCondition(int stageNo)
	{
		return mStageDic[stageNo];
	}
}
