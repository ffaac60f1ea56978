using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using WelbeTec.DesignPattern;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: a new save folder and new singletons, the scene made by the start (example/Host), the log kept.
public abstract class GameTest : IDisposable
{
	protected StringWriter Log = new StringWriter();

	protected GameTest()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		foreach (Type t in typeof(GPlayer).Assembly.GetTypes())
		{
			Type b = t.BaseType;
			if (b != null && b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Singleton<>))
				b.GetField("mInst", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}
		GConst.GAME_FIRM = eFirm.PeldaTro;
		Console.SetOut(Log);
	}

	public void Dispose()
	{
		Host.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
	}

	protected static string FreeUrl()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return "http://127.0.0.1:" + port + "/";
	}

	// The start, with its server stand-in (players of example/players.json) or with no server.
	protected static void Start(string script = "Main", bool withServer = true)
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", withServer ? FreeUrl() : null);
		Environment.SetEnvironmentVariable("GAME_SERVER_DATA", Path.Combine(AppContext.BaseDirectory, "players.json"));
		Host.Start(script);
	}

	protected static string Do(string command)
	{
		return Host.Command(command);
	}

	protected static void Click(string path)
	{
		Do("send " + path + " OnClick");
	}

	protected static string Label(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	protected static string SpriteName(string path)
	{
		return GameObject.Find(path).GetComponent<UISprite>().spriteName;
	}

	protected static bool Visible(eUIID id)
	{
		return MonoSingleton<UIManager>.Inst.IsUIVisible((int)id);
	}

	protected static T Screen<T>(eUIID id) where T : BaseUI
	{
		return MonoSingleton<UIManager>.Inst.GetUIComponent((int)id) as T;
	}

	protected static bool Received(string cmd)
	{
		lock (Host.Server.Received) return Host.Server.Received.Contains(cmd);
	}

	protected static GPlayer Player { get { return Singleton<GPlayer>.Inst; } }

	// A saved player, as an earlier run left it.
	protected static void Saved(string id, string name, int newHandStep = 20)
	{
		Player.Data.ID = id;
		Player.Data.Name = name;
		Player.Data.NewHandStep = newHandStep;
		Singleton<GameDataManager>.Inst.Save();
	}

	// Title screen, 360 login, loading, login.
	protected static void Login()
	{
		Click("UI002/G01/B01");
		Do("wait 0.5");
	}

	// A returning player (guide done) on the game screen of a stage, started from the stage info screen.
	protected static UI001 Play(int stageNo)
	{
		Saved("p100", "Ann");
		Start();
		Login();
		Do("stage " + stageNo);
		MonoSingleton<UIManager>.Inst.OpenUI((int)eUIID.UI007);
		Click("UI007/G01/B03");
		return Screen<UI001>(eUIID.UI001);
	}
}
