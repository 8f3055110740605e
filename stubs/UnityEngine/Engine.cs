// Stands in for the Unity engine's player loop, host side: it empties the world and plays frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<AsyncOperation> s_Loads = new List<AsyncOperation>();

		// An empty world with the engine's defaults.
		public static void Reset()
		{
			GameObject.s_World.Clear();
			s_Loads.Clear();
			Time.deltaTime = 0;
			Time.time = 0;
			Time.timeScale = 1;
			Input.s_KeysDown = new KeyCode[0];
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.targetFrameRate = -1;
			Application.backgroundLoadingPriority = ThreadPriority.Normal;
			SystemInfo.processorCount = Environment.ProcessorCount;
		}

		// One frame of deltaTime seconds, with these keys pressed in it: Start once, Update, then the coroutines.
		public static void PlayFrame(float deltaTime, params KeyCode[] keys)
		{
			foreach (AsyncOperation load in s_Loads)
			{
				load.isDone = true;
			}
			s_Loads.Clear();
			Input.s_KeysDown = keys;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;

			List<MonoBehaviour> behaviours = Behaviours().Where(b => b.gameObject.active).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.m_Started))
			{
				behaviour.m_Started = true;
				Send(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.active))
			{
				Send(behaviour, "Update");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.active))
			{
				behaviour.StepCoroutines();
			}
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			return GameObject.s_World.SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList();
		}

		internal static void Send(Component component, string message)
		{
			MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
