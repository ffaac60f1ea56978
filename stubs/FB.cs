// Stand-in for the Facebook SDK (sign-in): answers Graph paths from the JSON file named by FB_GRAPH.
using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST }
}

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Text;
	public string Error;
	public Texture2D Texture;
}

public static class FB
{
	public static string UserId { get; private set; }
	public static string AccessToken { get; private set; }
	public static bool IsLoggedIn { get { return UserId != null; } }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
	{
		onInitComplete();
	}

	// Signs in as the "me" entry's id with a fresh token.
	public static void Login(string scope, FacebookDelegate callback)
	{
		// scope is ignored and no dialog is shown, unlike the SDK, which asks the user for those
		// permissions.
		FBResult result = Answer("me");
		if (result.Error == null)
		{
			UserId = (string)JsonNode.Parse(result.Text)["id"];
			AccessToken = Guid.NewGuid().ToString("N");
			result.Text = new JsonObject { ["is_logged_in"] = true, ["user_id"] = UserId, ["access_token"] = AccessToken }.ToJsonString();
		}
		callback(result);
	}

	public static void Logout()
	{
		UserId = null;
		AccessToken = null;
	}

	/// <summary>
	/// method is ignored here; the SDK uses it to pick GET or POST.
	/// </summary>
	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback)
	{
		callback(Answer(query));
	}

	static FBResult Answer(string query)
	{
		string path = query.Split('?')[0].TrimStart('/');
		FBResult result = new FBResult();
		if (path.EndsWith("/picture"))
		{
			result.Texture = new Texture2D(1, 1) { name = path.Substring(0, path.Length - 8) };
			return result;
		}
		string file = Environment.GetEnvironmentVariable("FB_GRAPH");
		JsonNode node = File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file))[path] : null;
		if (node == null) result.Error = "Unknown Graph path: " + path;
		else result.Text = node.ToJsonString();
		return result;
	}
}
