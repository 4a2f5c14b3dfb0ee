// Engine stand-in: the frame loop that a host drives, the scenes it registers, messages and the engine's log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float step = 0.02f;
		public static int frameCount;
		public static bool quit;
		public static bool echo;
		public static string dataPath = ".";
		public static string serverPath;
		public static int bytesPerFrame = 64;

		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> log = new List<string>();
		public static List<string> drawn = new List<string>();

		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static string pendingScene;
		static AsyncOperation pendingLoad;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void Write(string line)
		{
			log.Add(line);
			if (echo)
				Console.WriteLine(line);
		}

		// Replaces every object of the scene with the ones that the scene's builder makes.
		public static void Load(string scene)
		{
			foreach (GameObject o in objects)
			{
				o.destroyed = true;
				foreach (Component c in o.components)
					c.destroyed = true;
			}
			objects.Clear();
			coroutines.Clear();
			Application.loadedLevelName = scene;
			scenes[scene]();
		}

		internal static void LoadLater(string scene, AsyncOperation operation)
		{
			if (!scenes.ContainsKey(scene))
			{
				Debug.LogError("Level '" + scene + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingScene = scene;
			pendingLoad = operation;
		}

		public static void Frame()
		{
			frameCount++;
			Time.Advance(step);

			List<MonoBehaviour> news;
			while ((news = Behaviours().Where(b => !b.started).ToList()).Count > 0)
			{
				foreach (MonoBehaviour b in news)
				{
					b.started = true;
					Call(b, "Start");
				}
			}

			if (Time.timeScale > 0)
			{
				// This stub runs FixedUpdate and one physics step exactly once per frame while
				// timeScale is above zero, whereas Unity runs as many fixed steps as fit the
				// elapsed time, which may be none or several.
				CallAll("FixedUpdate");
				foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
					body.Step(Time.fixedDeltaTime * Time.timeScale);
			}
			CallAll("Update");
			foreach (Coroutine c in coroutines.ToList())
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy)
					coroutines.Remove(c);
				else if (c.Ready())
					c.Resume();
			}
			CallAll("LateUpdate");

			foreach (Event e in Input.GUIEvents())
			{
				Event.current = e;
				if (e.type == EventType.Repaint)
					drawn.Clear();
				foreach (MonoBehaviour b in Behaviours())
				{
					GUI.angle = 0;
					Call(b, "OnGUI");
				}
			}
			Event.current = null;
			Input.EndFrame();

			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				Load(scene);
				if (pendingLoad != null)
					pendingLoad.isDone = true;
			}
		}

		// Trigger events go to the trigger's object with each enabled collider under the other object.
		public static void Trigger(GameObject trigger, GameObject other, bool enter)
		{
			if (!trigger.GetComponentsInChildren<Collider>().Any(c => c.enabled))
				return;
			// Only the trigger's object is told, unlike Unity, which sends trigger messages to
			// both objects.
			foreach (Collider c in other.GetComponentsInChildren<Collider>().Where(c => c.enabled))
				Send(trigger, enter ? "OnTriggerEnter" : "OnTriggerExit", c);
		}

		public static void Collide(GameObject body, GameObject other)
		{
			// Only body gets OnCollisionEnter here, unlike Unity, which sends it to both objects.
			Send(body, "OnCollisionEnter", new Collision(other));
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
					Call(b, method);
			}
		}

		// The most derived method of that name, of any access, with no parameter or one.
		static MethodInfo Find(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + parameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			}
			return methods[key] = found;
		}

		static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		internal static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = Find(b.GetType(), method, 0);
			if (m != null)
				Invoke(b, m, null);
		}

		internal static bool Send(GameObject target, string method, object value)
		{
			bool received = false;
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo m = Find(b.GetType(), method, 1);
				if (m != null && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
					Invoke(b, m, new object[] { value });
				else if ((m = Find(b.GetType(), method, 0)) != null)
					Invoke(b, m, null);
				received |= m != null;
			}
			return received;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Write("" + message);
		}

		public static void LogError(object message)
		{
			Engine.Write("Error: " + message);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float fixedTime { get; private set; }

		internal static void Advance(float step)
		{
			deltaTime = step * timeScale;
			time += deltaTime;
			// Here fixedTime moves by the frame's scaled step, while in Unity it moves by
			// fixedDeltaTime for each fixed step.
			fixedTime += deltaTime;
		}
	}
}
