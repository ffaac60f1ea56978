// The start: a console program that plays the engine's part for the game's scripts, and no more.
using System;
using UnityEngine;
using WelbeTec.DesignPattern;

Host.Start(args.Length > 0 ? args[0] : "Main");
string line;
while (!Engine.IsQuit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	try
	{
		Console.Write(Host.Command(line));
	}
	catch (Exception e)
	{
		Console.WriteLine(e.Message);
	}
}
Host.Stop();

public static class Host
{
	// The game server stand-in, when GAME_SERVER is set.
	public static GameServer Server { get; private set; }

	// Makes the scene: "Main Camera" with the named script and what its scene would give it.
	public static void Start(string script)
	{
		Application.platform = RuntimePlatform.Android;
		string url = Environment.GetEnvironmentVariable("GAME_SERVER");
		if (!string.IsNullOrEmpty(url))
		{
			Server = new GameServer(url, GConst.GAME_VERSION_STRING, Environment.GetEnvironmentVariable("GAME_SERVER_DATA"));
			Server.Start();
		}
		GameObject camera = new GameObject("Main Camera");
		switch (script)
		{
		case "TestFB": camera.AddComponent<TestFB>(); break;
		case "TestMove": camera.AddComponent<TestMove>(); break;
		case "TestMusic":
			camera.AddComponent<AudioSource>();
			camera.AddComponent<TestMusic>().music = Resources.Load<AudioClip>("Sound/6");
			break;
		default: camera.AddComponent<Main>(); break;
		}
		Engine.Frame();
	}

	// One typed command, then a frame; `screen` answers what that frame showed.
	public static string Command(string line)
	{
		string[] word = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		string answer = "";
		switch (word.Length > 0 ? word[0] : "")
		{
		case "wait": Engine.Run(float.Parse(word[1])); break;
		case "stage": Singleton<AnimalBoard>.Inst.NowStageNo = int.Parse(word[1]); break;
		case "send":
			string[] call = word[2].Split(' ', 2);
			GameObject.Find(word[1]).SendMessage(call[0], call.Length > 1 ? Arg(call[1]) : null);
			break;
		case "type": GameObject.Find(word[1]).GetComponent<UILabel>().text = word.Length > 2 ? word[2] : ""; break;
		case "press": Engine.Press(line.Trim().Substring(6)); break;
		case "key": Engine.HoldKey(Enum.Parse<KeyCode>(word[1])); break;
		case "pause": Engine.Pause(true); break;
		case "resume": Engine.Pause(false); break;
		case "screen": case "": break;
		default: answer = "unknown command: " + word[0] + "\n"; break;
		}
		Engine.Frame();
		return word.Length > 0 && word[0] == "screen" ? Engine.Screen() + "\n" : answer;
	}

	public static void Stop()
	{
		Engine.Reset();
		if (Server != null) Server.Stop();
		Server = null;
	}

	// ARG as int, true/false or text.
	private static object Arg(string text)
	{
		int number;
		bool flag;
		if (int.TryParse(text, out number)) return number;
		if (bool.TryParse(text, out flag)) return flag;
		return text;
	}
}
