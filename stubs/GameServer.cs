// Stand-in for the game server: the game's protocol on a loopback HttpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public class GameServer : IDisposable
{
	public List<string> Received = new List<string>();
	private HttpListener mListener = new HttpListener();
	private string mVersion;
	private JsonArray mPlayerAy;
	private Dictionary<string, HashSet<string>> mDeletedDic = new Dictionary<string, HashSet<string>>();

	public GameServer(string prefix, string version, string dataFile = null)
	{
		mListener.Prefixes.Add(prefix);
		mVersion = version;
		mPlayerAy = dataFile == null ? new JsonArray() : JsonNode.Parse(File.ReadAllText(dataFile))["Players"].AsArray();
	}

	public void Start()
	{
		mListener.Start();
		Task.Run(Loop);
	}

	public void Stop() { mListener.Close(); }

	public void Dispose() { Stop(); }

	private void Loop()
	{
		while (mListener.IsListening)
		{
			HttpListenerContext c;
			try { c = mListener.GetContext(); } catch { return; }
			string type = "application/json", text;
			if (c.Request.HttpMethod == "GET")
			{
				type = "text/plain";
				text = c.Request.Url.AbsolutePath.EndsWith("Version") ? mVersion : "";
				if (text == "") c.Response.StatusCode = 404;
			}
			else
			{
				try { text = Answer(JsonNode.Parse(new StreamReader(c.Request.InputStream).ReadToEnd())).ToJsonString(); }
				catch (Exception) { text = "{\"Result\":1}"; }
			}
			byte[] body = Encoding.UTF8.GetBytes(text);
			c.Response.ContentType = type;
			c.Response.OutputStream.Write(body, 0, body.Length);
			c.Response.Close();
		}
	}

	private JsonObject Answer(JsonNode q)
	{
		string cmd = (string)q["Cmd"], id = (string)q["ID"];
		lock (Received) Received.Add(cmd);
		JsonObject a = new JsonObject { ["Result"] = 0 };
		JsonNode me = mPlayerAy.FirstOrDefault(p => (string)p["ID"] == id);
		switch (cmd)
		{
			case "Login":
				me = me ?? NewPlayer();
				a["ID"] = V(me, "ID");
				a["Name"] = V(me, "Name");
				break;
			case "Create":
				a["ID"] = V(NewPlayer(), "ID");
				break;
			case "SetPlayerName":
				me["Name"] = (string)q["Name"];
				a["Name"] = V(me, "Name");
				break;
			case "FriendsList":
				a["Friends"] = new JsonArray(mPlayerAy.Where(p => p != me && !Deleted(id).Contains((string)p["ID"]))
					.Select(p => new JsonObject { ["ID"] = V(p, "ID"), ["Name"] = V(p, "Name"), ["HeadPic"] = V(p, "HeadPic") }).ToArray());
				break;
			case "DelFriend":
				foreach (JsonNode n in q["IDs"].AsArray()) Deleted(id).Add((string)n);
				break;
			case "GlobalRank":
				string stage = q["Stage"].ToString();
				a["Ranks"] = new JsonArray(mPlayerAy.Where(p => p["Scores"]?[stage] != null).OrderByDescending(p => (long)p["Scores"][stage])
					.Select(p => new JsonObject { ["Name"] = V(p, "Name"), ["Score"] = V(p["Scores"], stage), ["HeadPic"] = V(p, "HeadPic"), ["SociaID"] = V(p, "SociaID") }).ToArray());
				break;
			case "DelItem": case "Polling": case "SetAccount": case "HelpMail": case "StartStage":
				break;
			default:
				a["Result"] = 1;
				break;
		}
		return a;
	}

	private static JsonNode V(JsonNode node, string key) { return node[key]?.DeepClone(); }

	private JsonNode NewPlayer()
	{
		JsonObject p = new JsonObject { ["ID"] = Guid.NewGuid().ToString("N").Substring(0, 8), ["Name"] = "", ["HeadPic"] = 0, ["SociaID"] = "", ["Scores"] = new JsonObject() };
		mPlayerAy.Add(p);
		return p;
	}

	private HashSet<string> Deleted(string id)
	{
		if (!mDeletedDic.TryGetValue(id, out HashSet<string> set)) mDeletedDic[id] = set = new HashSet<string>();
		return set;
	}
}
