// Stand-in for UnityEngine.Application: scene loads are handed to the host.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static bool runInBackground { get; set; }

		public static int targetFrameRate { get; set; }

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.Korean; }
		}

		public static string dataPath
		{
			get { return System.AppContext.BaseDirectory; }
		}

		public static string persistentDataPath
		{
			get { return System.IO.Path.Combine(System.IO.Path.GetTempPath(), "player-data"); }
		}

		public static string streamingAssetsPath
		{
			get { return System.IO.Path.Combine(dataPath, "StreamingAssets"); }
		}

		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static LogCallback logCallbacks;

		// The callback hears every message Debug writes, from whatever thread writes it.
		public static void RegisterLogCallbackThreaded(LogCallback handler)
		{
			logCallbacks += handler;
		}

		internal static void Logged(object message, LogType type)
		{
			LogCallback handlers = logCallbacks;
			if (handlers != null)
				handlers(message == null ? "Null" : message.ToString(), Environment.StackTrace, type);
		}

		public static void LoadLevel(string name)
		{
			Host.RequestScene(name, false, null);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Host.RequestScene(name, false, op);
			return op;
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Host.RequestScene(name, true, op);
			return op;
		}

		public static bool CanStreamedLevelBeLoaded(string name)
		{
			return Host.SceneAvailable != null && Host.SceneAvailable(name);
		}

		public static void Quit()
		{
			Host.SceneRequested?.Invoke(null, false);
		}

		// Opens a web page in the device's browser: there is none here, so it is written to the console.
		public static void OpenURL(string url)
		{
			Debug.Log("Open URL: " + url);
		}

		// Calls a function of the web page that holds a web player: there is no page, so it is written to the console.
		public static void ExternalCall(string functionName, params object[] args)
		{
			Debug.Log("External call: " + functionName + "(" + string.Join(", ", args) + ")");
		}
	}
}
