using System;
using System.IO;
using UnityEngine;
using WelbeTec.DesignPattern;
using Xunit;

// The game's rules: star slots, add-round, power, saving, login answers, the version check.
public class RuleTests : GameTest
{
	[Fact]
	public void FirstStarTakesSlotOneForARatioBetweenTwoAndAHalfAndFivePercent()
	{
		Play(5);
		// After Play(5), the stage command and reopening UI001 make the game screen lay out stage
		// 2's stars; Vector3 has no Equals override, so Assert.Equal compares the exact floats
		// field by field.
		Do("stage 2");
		MonoSingleton<UIManager>.Inst.OpenUI((int)eUIID.UI001);
		Assert.Equal(new Vector3(-57, 25, 0), GameObject.Find("UI001/G03/S01/S01").transform.localPosition);
		Assert.Equal(new Vector3(-71, 30, 0), GameObject.Find("UI001/G03/S01/S02").transform.localPosition);
	}

	[Fact]
	public void AddRoundIsKeptInAStageWithoutALimit()
	{
		Play(5);
		Do("stage 3");
		MonoSingleton<UIManager>.Inst.OpenUI((int)eUIID.UI001);
		Click("UI001/G04/B05");
		Assert.Equal(3, Player.ItemNum(5));
	}

	[Fact]
	public void PowerComesBackOnePerPeriodUpToTheMaximumAndRunsOut()
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		Player.Data.Power = 1;
		// Two and a half periods back from power 1: the two whole periods add 2, giving 3, and the
		// half period left over is kept, so PowerTime ends about half a period before now, with 2
		// seconds of slack for the clock.
		Player.Data.PowerTime = now - 2 * GConst.POWERTIME - GConst.POWERTIME / 2;
		Player.AdjPower();
		Assert.Equal(3, Player.Data.Power);
		Assert.InRange(now - Player.Data.PowerTime, GConst.POWERTIME / 2 - 2, GConst.POWERTIME / 2 + 2);
		// Ten periods would add 10, but power stops at MAXPOWER.
		Player.Data.PowerTime = now - 10 * GConst.POWERTIME;
		Player.AdjPower();
		Assert.Equal(GConst.MAXPOWER, Player.Data.Power);
		Player.Data.Power = 0;
		Assert.False(Player.DecPower());
		Assert.Equal(0, Player.Data.Power);
	}

	[Fact]
	public void SavedPlayerComesBackAndACorruptSaveStopsTheStageStart()
	{
		Saved("p100", "Ann");
		Player.Data.Money = 7;
		Singleton<GameDataManager>.Inst.Save();
		Player.InitData(false);
		Singleton<GameDataManager>.Inst.Load();
		Assert.Equal("Ann", Player.Name);
		Assert.Equal(7, Player.Money);
		Assert.False(Player.IsDataError);
		// With invalid JSON in the save file, the next start and login set IsDataError, the stage
		// start is refused with the UI010 message, and power stays full.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "player.json"), "{broken");
		Start();
		Login();
		Assert.True(Player.IsDataError);
		Assert.Equal("", Player.Name);
		MonoSingleton<UIManager>.Inst.OpenUI((int)eUIID.UI007);
		Click("UI007/G01/B03");
		Assert.Equal("Saved data is broken: the stage cannot start.", Label("UI010/L01"));
		Assert.Equal(GConst.MAXPOWER, Player.Data.Power);
	}

	[Fact]
	public void LoginTakesTheServersNameAndCreateGivesAnID()
	{
		Saved("p101", "");
		Start();
		Login();
		Assert.Equal("Bob", Player.Name);
		Assert.True(Visible(eUIID.UI008));
		Host.Stop();
		Saved("", "Zed");
		Start();
		Login();
		Assert.True(Received("Create"));
		Assert.NotEqual("", Player.ID);
		Assert.Contains(Player.ID, File.ReadAllText(Path.Combine(Application.persistentDataPath, "player.json")));
	}

	[Fact]
	public void AnotherVersionStopsTheLoginAndAMissingTableIsALoadError()
	{
		string url = FreeUrl();
		using (GameServer server = new GameServer(url, "0.9"))
		{
			server.Start();
			// The game starts without a server, then GAME_SERVER points at one that answers
			// version 0.9; Received stays empty because the version request is a GET, which Answer
			// never records.
			Start(withServer: false);
			Environment.SetEnvironmentVariable("GAME_SERVER", url);
			Login();
			Assert.Equal("A new version is out. Please download it.", Label("UI010/L01"));
			Assert.True(Visible(eUIID.UI002));
			Assert.Empty(server.Received);
		}
		Host.Stop();
		Start();
		RMSDownloader loader = Singleton<RMS>.Inst.RD;
		loader.IsUseLocalData = false;
		CoroutineManager.StartCoroutineEx(loader.StartLoad());
		Do("wait 0.2");
		Assert.Equal((int)eRMSLoadKind.LoadDataError, loader.LoadKind);
		Assert.False(Visible(eUIID.UI003));
	}
}
