// Stand-in for the Unity engine (UnityEngine): analytics, the social platform interfaces, and the
// Android JNI bridge (the device stand-in: the app's files folder is Application.persistentDataPath).
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		// Every custom event sent, in order (nothing leaves the machine).
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Events = new List<KeyValuePair<string, IDictionary<string, object>>>();

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
		{
			IDictionary<string, object> copy = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
			Events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, copy));
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static UnityEngine.SocialPlatforms.ISocialPlatform Active { get; set; }
	}

	public struct jvalue
	{
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public IntPtr GetRawObject()
		{
			return new IntPtr(1);
		}

		// Static fields that hold objects (e.g. UnityPlayer.currentActivity) answer a stand-in object.
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (typeof(FieldType) == typeof(AndroidJavaObject))
				return (FieldType)(object)new AndroidJavaObject(fieldName);
			return default(FieldType);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public static class AndroidJNIHelper
	{
		internal static readonly List<string> methods = new List<string>();

		// A method id is its name's place in the list, counted from 1.
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature = "")
		{
			int i = methods.IndexOf(methodName);
			if (i < 0)
			{
				methods.Add(methodName);
				i = methods.Count - 1;
			}
			return new IntPtr(i + 1);
		}
	}

	public static class AndroidJNI
	{
		public static IntPtr FindClass(string name)
		{
			return new IntPtr(1);
		}

		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			return new IntPtr(1);
		}

		// File.getAbsolutePath answers the app's files folder; other string methods answer null.
		public static string CallStringMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			int i = methodID.ToInt32() - 1;
			bool path = i >= 0 && i < AndroidJNIHelper.methods.Count && AndroidJNIHelper.methods[i] == "getAbsolutePath";
			return path ? Application.persistentDataPath : null;
		}
	}
}
