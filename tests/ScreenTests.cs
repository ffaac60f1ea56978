/*
 * Drives the game's screens and checks what each one shows. Labels, sprites, positions and
 * visibility are read by object path, and server requests are checked with Received. Each test
 * first sets up its own state: saved player data, a Facebook graph file, a firm, or a stage chosen
 * through Play. It then calls Start and Login in that order before working a screen. The private
 * helpers read a local position, click a child found by searching under a screen, and write
 * Facebook graph data.
 */
using System;
using System.IO;
using UnityEngine;
using WelbeTec.DesignPattern;
using Xunit;

// The screens UI001-UI007, each reached as the program reaches it.
public class ScreenTests : GameTest
{
	/// <summary>
	/// Returns localPosition, so the positions compared below are relative to each object's parent.
	/// </summary>
	private static Vector3 Position(string path)
	{
		return GameObject.Find(path).transform.localPosition;
	}

	/// <summary>
	/// Searches the children of the screen's own object by name and sends OnClick to the match.
	/// This reaches buttons that GameObject.Find returns null for by path, such as the hidden B03
	/// in the item test.
	/// </summary>
	private static void ClickChild(BaseUI ui, string name)
	{
		GameObjectUtil.FindChildGameObjectByName(ui.gameObject, name).SendMessage("OnClick");
	}

	/// <summary>
	/// Writes the JSON to fb.json under the persistent data path, creating the folder if needed,
	/// and points FB_GRAPH at that file. Both tests that use it call it before Start, and their
	/// Facebook logins then report ID 100.
	/// </summary>
	private static void FBGraph(string json)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		string file = Path.Combine(Application.persistentDataPath, "fb.json");
		File.WriteAllText(file, json);
		Environment.SetEnvironmentVariable("FB_GRAPH", file);
	}

	[Fact]
	public void NewPlayerLoadsLogsInAndEntersAName()
	{
		Start();
		Login();
		// With no saved player, Login passes through the loading screen UI003 to the name screen
		// UI004, which shows the player's ID.
		UI003 loading = Screen<UI003>(eUIID.UI003);
		Assert.Equal("1/1", GameObjectUtil.FindChildGameObjectByName(loading.gameObject, "L01").GetComponent<UILabel>().text);
		// The loading label ended at 1/1 and the screen has closed again; a new player sends the
		// Login request.
		Assert.False(Visible(eUIID.UI003));
		Assert.True(Received("Login"));
		Assert.Equal(Player.ID, Label("UI004/S01/L03"));
		Do("type UI004/S04/L01 Zed");
		Click("UI004/B01");
		// The short wait lets the name request finish before UI008, the stored name and
		// player.json are checked.
		Do("wait 0.1");
		Assert.True(Visible(eUIID.UI008));
		Assert.True(Received("SetPlayerName"));
		Assert.Equal("Zed", Player.Name);
		Assert.Contains("\"Zed\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "player.json")));
		Assert.True(ComponentUtil.GetComponent<Main>("Main Camera").IsGameStart);
		Assert.False(Singleton<PluginMgr>.Inst.IsShowBanner);
	}

	[Fact]
	public void ReturningPlayerReachesTheWorldMapAndAsksForFriends()
	{
		// With saved data the start skips the Login request and goes straight to UI008. It asks
		// for friends, polling and account instead, and FriendNum comes from that friend list.
		Saved("p100", "Ann");
		Start();
		Login();
		Assert.True(Visible(eUIID.UI008));
		Assert.False(Received("Login"));
		Assert.True(Received("FriendsList") && Received("Polling") && Received("SetAccount"));
		Assert.Equal(2, Player.FriendNum);
	}

	[Fact]
	public void FacebookButtonLogsInAndKeepsTheFlag()
	{
		// The Facebook button B02 on the title screen appears for this firm; with the default firm
		// in StartTests it is absent.
		GConst.GAME_FIRM = eFirm.DorveLia;
		FBGraph("{\"me\":{\"id\":\"100\",\"name\":\"Ann\"}}");
		Start();
		Assert.NotNull(GameObject.Find("UI002/G01/B02"));
		Click("UI002/G01/B02");
		// A successful login removes the button and marks the player data as Facebook data. The
		// picture is named after the ID 100 from the graph file.
		Assert.Null(GameObject.Find("UI002/G01/B02"));
		Assert.Equal("100", Singleton<FBManager>.Inst.MyFBID);
		Assert.Equal("100", Singleton<FBManager>.Inst.MyFBPic.name);
		Assert.True(Player.Data.IsFBData);
	}

	[Fact]
	public void NameEntryRefusesThePlaceholderSpacesAndIllegalWordsAndNeedsNoServer()
	{
		// Without a server, the start shows UI033 and the version message. That message must be
		// closed before UI004 is opened by hand.
		Start(withServer: false);
		Login();
		Assert.True(Visible(eUIID.UI033));
		Assert.Equal("The version cannot be checked.", Label("UI010/L01"));
		Click("UI010/B01");
		MonoSingleton<UIManager>.Inst.OpenUI((int)eUIID.UI004);
		// A null entry leaves the field untouched, so the first pass submits the placeholder; the
		// next two submit a name with a space and one holding a refused word. Each gets the same
		// message, which is closed before the next try.
		foreach (string name in new string[] { null, "Z ed", "xAdminx" })
		{
			if (name != null) Do("type UI004/S04/L01 " + name);
			Click("UI004/B01");
			Assert.Equal("That name cannot be used.", Label("UI010/L01"));
			Click("UI010/B01");
		}
		// The accepted name moves to UI008 at once, without the wait that the server test needs.
		Do("type UI004/S04/L01 Zed");
		Click("UI004/B01");
		Assert.True(Visible(eUIID.UI008));
		Assert.False(Visible(eUIID.UI004));
		Assert.Equal("Zed", Player.Name);
	}

	[Fact]
	public void GameScreenShowsTheStageGoalsStarsLimitAndItems()
	{
		// Play(5) starts stage 5: UI009 opens, StartStage is sent and one power is spent, hence
		// MAXPOWER - 1.
		UI001 ui = Play(5);
		Assert.True(Visible(eUIID.UI009));
		Assert.True(Received("StartStage"));
		Assert.Equal(GConst.MAXPOWER - 1, Player.Data.Power);
		Assert.Equal("Throws", Label("UI001/G02/S06/L01"));
		Assert.Equal("icon166 icon168 icon166", SpriteName("UI001/G02/S06/S01") + " " + SpriteName("UI001/G02/S06/S02") + " " + SpriteName("UI001/G02/S06/S03"));
		Assert.Equal("target04", SpriteName("UI001/G03/S14/S02"));
		Assert.Equal("5", Label("UI001/G03/S14/L01"));
		Assert.Equal(new Vector3(-111, 37, 0), Position("UI001/G03/S01/S01"));
		Assert.Equal(new Vector3(-181, 42, 0), Position("UI001/G03/S01/S02"));
		Assert.Equal(new Vector3(-328, 28, 0), Position("UI001/G03/S01/S03"));
		// L002 holds the count for the B02 item: 3 here, and 2 after B02 is used in the item test.
		Assert.Equal("3", Label("L002"));
		// B03 is not active in this stage, so GameObject.Find returns null for it.
		Assert.Null(GameObject.Find("UI001/G04/B03"));
		// A score of 4000 changes the first two star sprites and sets bar S04 to half.
		ui.SetScoreLabel(4000);
		Assert.Equal("icon035 icon035 icon034", SpriteName("UI001/G03/S01/S01") + " " + SpriteName("UI001/G03/S01/S02") + " " + SpriteName("UI001/G03/S01/S03"));
		Assert.Equal(0.5f, GameObject.Find("UI001/G03/S01/S04").GetComponent<UISprite>().fillAmount);
	}

	[Fact]
	public void CountdownTimesOutAfterFiveSecondsUnlessOptionsPauseIt()
	{
		UI001 ui = Play(5);
		// The throw is marked as ended before the countdown is enabled.
		MonoSingleton<CubeManager>.Inst.IsThrowEnd = true;
		MonoSingleton<RoundManager>.Inst.EnableCountDown(true);
		Do("wait 1");
		// One of the five seconds has run when Escape opens the options screen UI031. While it is
		// open, five more seconds pass without a timeout.
		Do("key Escape");
		Assert.True(Visible(eUIID.UI031));
		Do("wait 5");
		Assert.False(ui.IsCountDownTimeOut);
		// After resuming and waiting 2 more seconds, about 3 of the 5 have run. The fill of
		// S05/S01 therefore lies near the remaining 2/5 = 0.4.
		ui.DoPauseCountDown(false);
		Do("wait 2");
		Assert.InRange(GameObject.Find("UI001/S05/S01").GetComponent<UISprite>().fillAmount, 0.3f, 0.45f);
		Do("wait 2");
		// Two more seconds make five, so the countdown times out and the fill resets to 1. One
		// throw is spent, leaving 19 of the stage's 20.
		Assert.True(ui.IsCountDownTimeOut);
		Assert.Equal(1f, GameObject.Find("UI001/S05/S01").GetComponent<UISprite>().fillAmount);
		Assert.Equal(19u, MonoSingleton<RoundManager>.Inst.RemainValue);
		Assert.Equal("icon175", SpriteName("UI001/G02/S06/S03"));
	}

	[Fact]
	public void ItemButtonsUseToggleCapAndBuyByTheirRules()
	{
		UI001 ui = Play(5);
		CubeManager cube = MonoSingleton<CubeManager>.Inst;
		// B01 toggles its item: the first click turns it on with effect E042, the second turns it
		// off.
		Click("UI001/G04/B01");
		Assert.True(cube.IsUseItem);
		Assert.NotNull(GameObject.Find("UI001/G04/B01/E042"));
		Click("UI001/G04/B01");
		Assert.False(cube.IsUseItem);
		// B02 is used at once rather than toggled. The count drops to 2, DelItem is sent and sound
		// 24 plays.
		Click("UI001/G04/B02");
		Assert.False(cube.IsUseItem);
		Assert.Equal("2", Label("L002"));
		Assert.True(Received("DelItem"));
		Assert.Contains("PlayOneShot 24", Log.ToString());
		// AddRound's cap starts at -1 and never reaches 0: all three are used, 5 throws each.
		for (int i = 0; i < 3; i++) Click("UI001/G04/B05");
		// The stage's 20 throws plus 3 x 5 give 35, and item 5 is then used up.
		Assert.Equal(35u, MonoSingleton<RoundManager>.Inst.RemainValue);
		Assert.Equal(0, Player.ItemNum(5));
		// With none left, a click opens UI013; once Money is 10, the same click opens UI021
		// instead.
		Click("UI001/G04/B05");
		Assert.True(Visible(eUIID.UI013));
		Player.Data.Money = 10;
		Click("UI001/G04/B05");
		Assert.True(Visible(eUIID.UI021));
		// Bomb's cap is 0: refused with message 203, though it becomes the item in use.
		Player.Data.ItemAy = new sItem[] { new sItem { ID = 3, Num = 1 } };
		ClickChild(ui, "B03");
		Assert.Equal("No more of this item in this stage.", Label("UI010/L01"));
		Assert.Equal(eItemType.Bomb, cube.UsingItem);
		Assert.Equal(1, Player.ItemNum(3));
	}

	[Fact]
	public void HelpTurnsTheBoardOffWhileOpen()
	{
		Play(5);
		// Control is switched on first, so the checks show Help turning it off and closing Help
		// turning it back on.
		Singleton<AnimalBoard>.Inst.StageControlEnable(true);
		Click("UI001/B08");
		Assert.Equal("Help", Label("UI005/S03/L01"));
		Assert.False(Singleton<AnimalBoard>.Inst.IsControlEnable);
		Click("UI005/B01");
		Assert.False(Visible(eUIID.UI005));
		Assert.True(Singleton<AnimalBoard>.Inst.IsControlEnable);
	}

	[Fact]
	public void FriendListDeletesInCheckModeAndSendsInItsSendModes()
	{
		Saved("p100", "Ann");
		Start();
		Login();
		// UI006 is opened by hand and its mode is set with SetFunction: 1 lists friends with
		// deletion, while 2 and 3 send.
		MonoSingleton<UIManager>.Inst.OpenUI((int)eUIID.UI006);
		UI006 ui = Screen<UI006>(eUIID.UI006);
		ui.SetFunction(1);
		Assert.Equal("Friend list", Label("UI006/S03/L01"));
		Assert.Equal("2", Label("UI006/S04/L02"));
		Assert.Equal("Cid", Label("UI006/P01/G01/L01"));
		// B03 enters check mode and relabels B04 as OK. Checking Cid's row and pressing B04 sends
		// DelFriend, leaves p101 first and removes row G01.
		Click("UI006/P02/B03");
		Assert.Equal("OK", Label("UI006/P02/B04/L01"));
		Click("UI006/P01/G01/B01");
		Click("UI006/P02/B04");
		Assert.True(Received("DelFriend"));
		Assert.Equal("p101", Player.GetFriendID(0));
		Assert.Null(GameObject.Find("UI006/P01/G01"));
		ui.SetFunction(2);
		// In mode 2, choosing row G00 and pressing B02 sends HelpMail, and SendBananaNum stays 0.
		Click("UI006/P01/G00/B01");
		Click("UI006/P02/B02");
		Assert.True(Received("HelpMail"));
		Assert.Equal(0, Player.SendBananaNum);
		// In mode 3 nothing is chosen, so B02 is refused with a message; B01 then closes the
		// screen.
		ui.SetFunction(3);
		Assert.Equal("Bob", Label("UI006/P01/G00/L01"));
		Click("UI006/P02/B02");
		Assert.Equal("Choose a friend first.", Label("UI010/L01"));
		Click("UI006/B01");
		Assert.False(Visible(eUIID.UI006));
	}

	[Fact]
	public void StageInfoShowsGoalsItemsAndTheServerRankingWithPictures()
	{
		FBGraph("{\"me\":{\"id\":\"100\",\"name\":\"Ann\"}}");
		Saved("p100", "Ann", 0);
		Start();
		Login();
		// The Facebook login supplies IDs for the ranking pictures, and the short wait lets the
		// ranking arrive before the checks.
		Singleton<FBManager>.Inst.DoFBLogin();
		MonoSingleton<UIManager>.Inst.OpenUI((int)eUIID.UI007);
		Do("wait 0.1");
		Assert.Equal("Stage 1", Label("UI007/G01/S02/L01"));
		Assert.Equal("Learn to throw: reach the goals.", Label("UI007/G01/L01"));
		Assert.Equal("3", Label("UI007/G01/G2/S01/L01"));
		Assert.Null(GameObject.Find("UI007/G01/G2/S02"));
		Assert.Equal("3", Label("UI007/G01/G14/S01/L01"));
		Assert.Null(GameObject.Find("UI007/G01/B01"));
		// Bob's row with 900 comes first and Ann's with 500 second. Each row's texture is named
		// after that friend's Facebook ID.
		Assert.Equal("Bob 900 icon011", Label("UI007/P01/G001/L01") + " " + Label("UI007/P01/G001/L02") + " " + SpriteName("UI007/P01/G001/S01"));
		Assert.Equal("Ann 500 icon012", Label("UI007/P01/G002/L01") + " " + Label("UI007/P01/G002/L02") + " " + SpriteName("UI007/P01/G002/S01"));
		Assert.Equal("101", GameObject.Find("UI007/P01/G001/T01").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("100", GameObject.Find("UI007/P01/G002/T01").GetComponent<UITexture>().mainTexture.name);
	}

	[Fact]
	public void StageStartOpensTheBossScreenAndRefusesWithoutPower()
	{
		// Stage 6 opens UI029 in place of UI009.
		UI001 ui = Play(6);
		Assert.True(Visible(eUIID.UI029));
		Assert.False(Visible(eUIID.UI009));
		// With no power, B03 on the stage info screen opens UI012 and closes UI007 instead of
		// starting the stage.
		Player.Data.Power = 0;
		MonoSingleton<UIManager>.Inst.OpenUI((int)eUIID.UI007);
		Click("UI007/G01/B03");
		Assert.True(Visible(eUIID.UI012));
		Assert.False(Visible(eUIID.UI007));
	}
}
