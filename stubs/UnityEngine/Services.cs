// Stand-in for the Unity engine's services and the phone: time, input, logs, saved values, the application,
// web requests, GUI, Social, the Java bridge, and sound, pictures and text kept as state that the example prints.
using System;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;

		/// <summary>
		/// fixedTime simply returns time in this stub, unlike Unity, where it is the time at which
		/// the latest FixedUpdate began.
		/// </summary>
		public static float fixedTime
		{
			get { return time; }
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		internal static bool down, up;
		internal static KeyCode key;
		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// The button argument is ignored here, so every mouse button reads the same, unlike Unity,
		/// which reports only the button asked for.
		/// </summary>
		public static bool GetMouseButtonDown(int button)
		{
			return down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return up;
		}

		public static bool GetKeyDown(KeyCode code)
		{
			return key == code;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and are lost when the program ends, unlike Unity's
		/// PlayerPrefs, which keeps them between runs.
		/// </summary>
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	public static class Application
	{
		public static bool isEditor
		{
			get { return false; }
		}

		// The scene changes at the end of the frame.
		public static void LoadLevel(string name)
		{
			Console.WriteLine("LoadLevel " + name);
			Host.nextScene = name;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Host.quit = true;
		}
	}

	// A real HTTP GET, done before the constructor returns; HttpClient honours http_proxy.
	public class WWW
	{
		public string error, text;
		public bool isDone;
		public Texture2D texture;

		public WWW(string url)
		{
			try
			{
				using(HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
				{
					HttpResponseMessage response = client.GetAsync(url).Result;
					if(!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
					text = response.Content.ReadAsStringAsync().Result;
					texture = new Texture2D { name = url };
				}
			}
			catch(Exception e)
			{
				error = e.GetBaseException().Message;
			}
			isDone = true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class GUILayout
	{
		public static void Label(string text)
		{
			Host.gui.Add(text);
		}

		// True in the frame after the host clicks the button with this text.
		public static bool Button(string text)
		{
			Host.gui.Add("[" + text + "]");
			return Host.click == text;
		}

		/// <summary>
		/// Lays out nothing in this stub, whereas in Unity the controls up to EndHorizontal are
		/// placed side by side.
		/// </summary>
		public static void BeginHorizontal()
		{
		}

		public static void EndHorizontal()
		{
		}
	}

	public static class Social
	{
		public static ISocialPlatform Active;

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}
	}

	// The Java class on a phone: keeps its statics and prints each call.
	public class AndroidJavaObject
	{
		static Dictionary<string, object> statics = new Dictionary<string, object>();
		string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void SetStatic(string fieldName, object value)
		{
			statics[className + "." + fieldName] = value;
		}

		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("Java " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
			// The exit ad answers when the player closes it.
			if(methodName == "AdSplash") GameObject.Find((string)statics[className + ".ObjectName"]).SendMessage("AdFinish", "");
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = enabled;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Texture2D : Object
	{
	}

	public class Material
	{
		public Texture2D mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}

	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}
