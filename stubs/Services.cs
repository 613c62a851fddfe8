// Stand-in for the Unity engine's services (not rebuilt): Debug to the console, PlayerPrefs in memory,
// Application.internetReachability (the host may set it), WWW as a real HTTP GET, Social's local user,
// and the phone side (AndroidJavaObject, AndroidJavaClass), whose calls are logged.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return s_values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			s_values[key] = value;
		}

		public static string GetString(string key)
		{
			object value;
			return s_values.TryGetValue(key, out value) && value is string ? (string)value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			s_values[key] = value;
		}

		public static void DeleteAll()
		{
			s_values.Clear();
		}

		public static void Save()
		{
			// the values are kept in memory: nothing is written to disk
		}
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		/// <summary>
		/// Tests assign this to go offline; in Unity it is a read-only property.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	// A real HTTP GET; HttpClient honours the http_proxy setting
	public class WWW
	{
		static HttpClient s_client;
		Task<string> m_request;

		public WWW(string url)
		{
			if (s_client == null)
				s_client = new HttpClient();
			m_request = s_client.GetStringAsync(url);
		}

		public bool isDone
		{
			get { return m_request.IsCompleted; }
		}

		public string text
		{
			get { return m_request.IsCompletedSuccessfully ? m_request.Result : string.Empty; }
		}

		public string error
		{
			get { return m_request.IsFaulted ? m_request.Exception.InnerException.Message : null; }
		}
	}

	public class LocalUser
	{
		public string userName = string.Empty;
		public string id = string.Empty;
	}

	public static class Social
	{
		public static LocalUser localUser = new LocalUser();
	}

	// The phone side: each call is logged and returns
	public class AndroidJavaObject
	{
		protected string m_className;

		public AndroidJavaObject(string className)
		{
			m_className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaObject " + m_className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public override string ToString()
		{
			return m_className;
		}
	}

	// A Java class on the phone: a static field read stands for the phone's running object, the same on every read
	public class AndroidJavaClass : AndroidJavaObject
	{
		static Dictionary<string, AndroidJavaObject> s_statics = new Dictionary<string, AndroidJavaObject>();

		public AndroidJavaClass(string className) : base(className)
		{
		}

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			string key = m_className + "." + fieldName;
			if (!s_statics.ContainsKey(key))
				s_statics[key] = new AndroidJavaObject(key);
			return (T)s_statics[key];
		}
	}
}
