// Stand-in for Unity's engine: WWW, an HTTP GET or POST (or a file:// read) done in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		private static HttpClient mClient = new HttpClient();
		private Task mTask;
		public string text = "";
		public string error;
		public Texture2D texture;

		public WWW(string url, byte[] postData = null)
		{
			mTask = Task.Run(() => Load(url, postData));
		}

		public bool isDone { get { return mTask.IsCompleted; } }

		// A coroutine waiting on it: frames take no real time, so the frame waits for the answer.
		internal bool Wait()
		{
			mTask.Wait();
			return true;
		}

		private async Task Load(string url, byte[] postData)
		{
			try
			{
				if (url.StartsWith("file://")) text = File.ReadAllText(url.Substring(7));
				else
				{
					ByteArrayContent content = postData == null ? null : new ByteArrayContent(postData);
					if (content != null) content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
					HttpResponseMessage r = content == null ? await mClient.GetAsync(url) : await mClient.PostAsync(url, content);
					text = await r.Content.ReadAsStringAsync();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				if (error == null) texture = new Texture2D(1, 1) { name = url };
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}
}
