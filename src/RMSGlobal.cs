using System;

namespace WelbeTec
{
	public static class RMSGlobal
	{
		private static string mServerPath;

		public static void SetServerPath(string path)
		{
			mServerPath = path;
		}

		// The setting GAME_SERVER wins over the publisher's host.
		public static string ServerPath
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("GAME_SERVER");
				return string.IsNullOrEmpty(env) ? mServerPath : env;
			}
		}
	}
}
