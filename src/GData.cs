/*
 * Parses the downloaded "Stage" table, tab-separated, into sStageCondition rows keyed by stage
 * number, for AnimalBoard and others to read.
 */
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
		// Row 0 is the header. Rows with fewer than 16 columns, such as a trailing empty line, are
		// skipped; a repeated stage number keeps the last row.
		for (int i = 1; i < lineAy.Length; i++)
		{
			string[] colAy = lineAy[i].TrimEnd('\r').Split('\t');
			if (colAy.Length < 16) continue;
			uint[] valueAy = new uint[16];
			for (int j = 0; j < 16; j++) valueAy[j] = uint.Parse(colAy[j]);
			sStageCondition data = new sStageCondition();
			data.ScoreAy = new uint[] { valueAy[1], valueAy[2], valueAy[3] };
			data.Condition = Value(valueAy, 4);
			data.TargetAy = new sStageValue[4];
			// Targets take the column pairs 6-7, 8-9, 10-11 and 12-13; j = 2 reads Kind from
			// column 10 and Value from column 11.
			for (int j = 0; j < 4; j++) data.TargetAy[j] = Value(valueAy, 6 + j * 2);
			data.StringNo = valueAy[14];
			data.IsBoss = valueAy[15] != 0;
			mStageDic[(int)valueAy[0]] = data;
		}
		yield return null;
	}

	private static sStageValue Value(uint[] valueAy, int i)
	{
		sStageValue value = new sStageValue();
		value.Kind = (int)valueAy[i];
		value.Value = valueAy[i + 1];
		return value;
	}

	public sStageCondition StageCondition(int stageNo)
	{
		// Throws for a stage number the table did not have.
		return mStageDic[stageNo];
	}
}
