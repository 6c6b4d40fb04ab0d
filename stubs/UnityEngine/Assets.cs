// Stand-in for the Unity engine (not the real engine): textures, text assets, audio, Resources.Load and WWW.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// Only the size is kept: read from a PNG header; false (and 0x0) for anything else.
		public bool LoadImage(byte[] data)
		{
			byte[] sig = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			bool png = data != null && data.Length >= 24;
			for (int i = 0; png && i < sig.Length; i++) png = data[i] == sig[i];
			width = png ? BigEndian(data, 16) : 0;
			height = png ? BigEndian(data, 20) : 0;
			return png;
		}

		static int BigEndian(byte[] d, int at) { return d[at] << 24 | d[at + 1] << 16 | d[at + 2] << 8 | d[at + 3]; }
	}

	public class RenderTexture : Texture
	{
		public int depth;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; } = "";
	}

	public class AudioClip : Object
	{
		internal AudioClip() { }
	}

	// Plays nothing.
	public class AudioSource : Behaviour
	{
		public void Stop() { }

		public void PlayOneShot(AudioClip clip) { }
	}

	public static class Resources
	{
		// A TextAsset from Resources/<path>.txt or .json beside the app, or null.
		public static Object Load(string path) { return LoadText(path); }

		// TextAsset as above; GameObject, AudioClip, Texture2D and other types: a blank placeholder named after path.
		public static T Load<T>(string path) where T : Object
		{
			Type type = typeof(T);
			if (type == typeof(TextAsset)) return (T)(Object)LoadText(path);
			Object asset;
			if (type == typeof(GameObject) || type == typeof(Object)) asset = new GameObject(path, false);
			else if (type == typeof(Texture2D) || type == typeof(Texture)) asset = new Texture2D(0, 0);
			else if (typeof(Component).IsAssignableFrom(type))
			{
				Debug.LogError("Resources.Load<" + type.Name + ">(\"" + path + "\"): components are not loaded by the stand-in.");
				return null;
			}
			else asset = (Object)Activator.CreateInstance(type, true);
			asset.name = path;
			return (T)asset;
		}

		static TextAsset LoadText(string path)
		{
			foreach (string ext in new[] { ".txt", ".json" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}
	}

	// A real HTTP GET on a background task; coroutines that yield it resume once isDone. Like Unity's WWW it
	// has no time-out of its own: a caller that wants one keeps its own clock.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

		volatile bool done;
		byte[] data = new byte[0];

		public readonly string url;
		public string error { get; private set; }
		public bool isDone { get { return done; } }
		public byte[] bytes { get { return data; } }

		public WWW(string url)
		{
			this.url = url;
			Task.Run(Fetch);
		}

		async Task Fetch()
		{
			try
			{
				using (HttpResponseMessage response = await client.GetAsync(url))
				{
					data = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) { error = e.Message; }
			finally { done = true; }
		}

		public string text
		{
			get
			{
				byte[] b = data;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(0, 0);
				t.LoadImage(data);
				t.name = url;
				return t;
			}
		}
	}
}
