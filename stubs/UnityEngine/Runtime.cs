// Stands in for the Unity engine: time, input, the application, loading, logging and the device.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public enum KeyCode
	{
		Escape,
		Menu
	}

	public static class Input
	{
		internal static KeyCode[] s_KeysDown = new KeyCode[0];

		public static bool GetKeyDown(KeyCode key)
		{
			return Array.IndexOf(s_KeysDown, key) >= 0;
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android
	}

	public enum ThreadPriority
	{
		BelowNormal,
		Normal
	}

	// There are no scenes: a load is done on the next frame.
	public class AsyncOperation
	{
		public bool isDone;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate = -1;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			AsyncOperation load = new AsyncOperation();
			Engine.s_Loads.Add(load);
			return load;
		}

		// Sends OnApplicationQuit to every behaviour.
		public static void Quit()
		{
			foreach (MonoBehaviour behaviour in Engine.Behaviours())
			{
				Engine.Send(behaviour, "OnApplicationQuit");
			}
		}
	}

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

	public static class Resources
	{
		// Nothing is held in memory here, so there is nothing to free.
		public static void UnloadAsset(Object assetToUnload)
		{
		}
	}

	public static class SystemInfo
	{
		// The machine's; the host may set it to play another device.
		public static int processorCount = Environment.ProcessorCount;
	}
}
