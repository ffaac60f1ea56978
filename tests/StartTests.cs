/*
 * Screens are checked through the text that Do("screen") returns, where each entry carries a path,
 * a component and its text, or a button or label. Side effects are checked through the Log text,
 * such as sound calls with their volume and each exit dialog. Scene tests pass a scene name and
 * false to Start. TestFB writes its graph files and sets FB_GRAPH before that call, and clears the
 * variable at the end.
 */
using System;
using System.IO;
using UnityEngine;
using WelbeTec.DesignPattern;
using Xunit;

// Main's startup, back key and pause; the message queue, the countdown helper and the three test scripts.
public class StartTests : GameTest
{
	[Fact]
	public void StartupShowsTheTitleScreenWithSoundAndHidesFacebookForPeldaTro()
	{
		Start();
		string screen = Do("screen");
		// With no firm set, the Facebook button B02 is absent, and the start sound plays at volume
		// 1.
		Assert.Contains("UI002/G01/B01/L01 UILabel \"Start\"", screen);
		Assert.Contains("UI002/L01 UILabel \"1.0.0\"", screen);
		Assert.DoesNotContain("UI002/G01/B02", screen);
		Assert.Contains("PlayOneShot 6 volume 1", Log.ToString());
	}

	[Fact]
	public void BackKeyOpensTheExitDialogOnceButNotInTheGuideAndItsAnswerCancelsOrQuits()
	{
		Start();
		// Before NewHandManager.Step is set to 20, the key opens no exit dialog. After that, two
		// presses in a row log only one dialog; Cancel closes it and the next press logs a second.
		Do("key Escape");
		Assert.DoesNotContain("exit dialog", Log.ToString());
		MonoSingleton<NewHandManager>.Inst.Step = 20;
		Do("key Escape");
		Do("key Escape");
		Assert.Contains("button: Cancel", Do("screen"));
		Do("press Cancel");
		Do("key Escape");
		// Split yields one more part than there are matches, hence Length - 1.
		Assert.Equal(2, Log.ToString().Split("exit dialog").Length - 1);
		Do("press Exit");
		Assert.True(Engine.IsQuit);
	}

	[Fact]
	public void ResumeAfterThePlayerStartedGivesPowerBack()
	{
		Saved("p100", "Ann");
		Start();
		Login();
		// PowerTime is moved back by two full refill periods plus 10 seconds. On resume two points
		// return, 1 + 2 = 3, while pause and resume set timeScale to 0 and 1.
		Player.Data.Power = 1;
		Player.Data.PowerTime -= 2 * GConst.POWERTIME + 10;
		Do("pause");
		Assert.Equal(0f, Time.timeScale);
		Do("resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(3, Player.Data.Power);
	}

	[Fact]
	public void QueuedMessagesShowOneAfterAnotherAndRunTheirAction()
	{
		Start();
		bool isDone = false;
		// Three messages are queued at once and shown in the order given. The second message's
		// action runs only when that message is closed.
		Singleton<CentralMsgSys>.Inst.ShowCentralMsg(320, false);
		Singleton<CentralMsgSys>.Inst.ShowCentralMsg(216, () => isDone = true);
		Singleton<CentralMsgSys>.Inst.ShowCentralMsg(203);
		Assert.Equal("That name cannot be used.", Label("UI010/L01"));
		Assert.Equal("face02", SpriteName("UI010/S01"));
		Click("UI010/B01");
		Assert.Equal("Choose a friend first.", Label("UI010/L01"));
		Assert.False(isDone);
		Click("UI010/B01");
		Assert.True(isDone);
		Assert.Equal("No more of this item in this stage.", Label("UI010/L01"));
		Click("UI010/B01");
		Assert.False(Visible(eUIID.CentralMsgUI));
	}

	[Fact]
	public void CountDownEventRunsWhenItsTimeIsUp()
	{
		Start();
		bool isDone = false;
		// The event is due after 1 second: it has not run at 0.9 and has run by 1.1.
		MonoSingleton<CountDownManager>.Inst.AddCountDownEvent(1f, () => isDone = true);
		Do("wait 0.9");
		Assert.False(isDone);
		Do("wait 0.2");
		Assert.True(isDone);
	}

	[Fact]
	public void TestMoveMovesTheCameraDownLinearlyInHalfASecond()
	{
		Start("TestMove", false);
		Transform camera = GameObject.Find("Main Camera").transform;
		Do("wait 0.2");
		// At 0.2 s the camera is already partway down. After 0.7 s in all, y is compared to four
		// decimal places and no iTween component is left on the camera.
		Assert.InRange(camera.localPosition.y, -0.2f, -0.15f);
		Do("wait 0.5");
		Assert.Equal(-0.35416666f, camera.localPosition.y, 4);
		Assert.Null(camera.gameObject.GetComponent<iTween>());
	}

	[Fact]
	public void TestMusicPlaysItsClipAtSevenTenths()
	{
		Start("TestMusic", false);
		Do("press sound play");
		// This scene plays the clip at volume 0.7, against 1 at startup.
		Assert.Contains("PlayOneShot 6 volume 0.7", Log.ToString());
	}

	[Fact]
	public void TestFBLogsInShowsTheNameAndPagesThroughFriends()
	{
		string dir = Application.persistentDataPath;
		Directory.CreateDirectory(dir);
		string page1 = Path.Combine(dir, "p1.json"), page2 = Path.Combine(dir, "p2.json"), page3 = Path.Combine(dir, "p3.json");
		string friends = "{\"data\":[{\"id\":\"101\",\"name\":\"Bob\"}],\"paging\":{\"next\":\"file://" + page2 + "\"}}";
		File.WriteAllText(page1, friends);
		File.WriteAllText(page2, "{\"data\":[{\"id\":\"102\",\"name\":\"Cid\"}],\"paging\":{\"previous\":\"file://" + page1 + "\",\"next\":\"file://" + page3 + "\"}}");
		File.WriteAllText(page3, "{\"data\":[]}");
		File.WriteAllText(Path.Combine(dir, "fb.json"), "{\"me\":{\"id\":\"100\",\"name\":\"Ann\"},\"me/friends\":" + friends + "}");
		Environment.SetEnvironmentVariable("FB_GRAPH", Path.Combine(dir, "fb.json"));
		Start("TestFB", false);
		// After login, the first page offers Next but not Previous.
		Do("press Login");
		string screen = Do("screen");
		Assert.Contains("label: My ID : 100", screen);
		Assert.Contains("label: My Name : Ann", screen);
		Assert.Contains("button: Next", screen);
		Assert.DoesNotContain("button: Previous", screen);
		Do("press Next");
		Do("wait 0.1");
		screen = Do("screen");
		Assert.Contains("button: Previous", screen);
		Assert.Contains("ID:102, Name:Cid", Log.ToString());
		// A page with no paging block leaves both buttons as they were.
		Do("press Next");
		Do("wait 0.1");
		screen = Do("screen");
		Assert.Contains("button: Next", screen);
		Assert.Contains("button: Previous", screen);
		// Previous follows the links still held from page 2 back to page 1, which has no previous
		// link, so its button disappears.
		Do("press Previous");
		Do("wait 0.1");
		Assert.DoesNotContain("button: Previous", Do("screen"));
		Do("press Logout");
		// Logout empties the ID, and the appended newline lets the check match even when this
		// label ends the dump.
		Assert.Contains("label: My ID : \n", Do("screen") + "\n");
		// FB_GRAPH is cleared so that later tests do not read these files.
		Environment.SetEnvironmentVariable("FB_GRAPH", null);
	}
}
