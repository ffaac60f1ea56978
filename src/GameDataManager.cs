/*
 * Loads and saves the whole player record as a single JSON file.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using WelbeTec.DesignPattern;

// GPlayer.Data kept as JSON in persistentDataPath.
public class GameDataManager : Singleton<GameDataManager>
{
	private const string FILENAME = "player.json";

	private static string FilePath { get { return Path.Combine(Application.persistentDataPath, FILENAME); } }

	public void Load()
	{
		GPlayer player = Singleton<GPlayer>.Inst;
		player.IsDataError = false;
		if (!File.Exists(FilePath))
		{
			// A missing file means a new player, not an error, so IsDataError stays false.
			player.InitData(false);
			return;
		}
		sPlayerData data = null;
		try
		{
			data = JsonConvert.DeserializeObject<sPlayerData>(File.ReadAllText(FilePath));
		}
		catch (Exception)
		{
		}
		// Unreadable: a new player's data, so the game can go on.
		player.IsDataError = data == null;
		// Covers both a parse exception and a file that holds JSON null.
		if (data == null) player.InitData(false);
		else player.Data = data;
	}

	public void Save()
	{
		// The directory may not exist yet on the first save.
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FilePath, JsonConvert.SerializeObject(Singleton<GPlayer>.Inst.Data));
	}

	public static void SetFBData(bool isFBData)
	{
		Singleton<GPlayer>.Inst.Data.IsFBData = isFBData;
		Singleton<GameDataManager>.Inst.Save();
	}
}
