// Engine stand-in: input, immediate-mode GUI, screen, saved settings, resources, web requests and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape }
	public enum EventType { MouseDown, MouseUp, MouseDrag, Repaint, Used }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum RuntimePlatform { OSXEditor, WindowsPlayer, IPhonePlayer, Android }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// Touches and keys that the host hands in; positions are kept from the bottom left, as on the phone.
	public static class Input
	{
		static List<Touch> touches = new List<Touch>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		// The host's position is in screen pixels from the top left.
		public static void SetTouch(int fingerId, float x, float y, TouchPhase phase)
		{
			Touch t = new Touch { fingerId = fingerId, position = new Vector2(x, Screen.height - y), phase = phase };
			int index = touches.FindIndex(o => o.fingerId == fingerId);
			if (index < 0)
				touches.Add(t);
			else
				touches[index] = t;
		}

		public static void SetKey(KeyCode key) { keys.Add(key); }

		// The first finger also makes the GUI's mouse events.
		internal static List<Event> GUIEvents()
		{
			List<Event> events = new List<Event>();
			if (touches.Count > 0 && touches[0].phase != TouchPhase.Stationary)
			{
				Touch t = touches[0];
				EventType type = t.phase == TouchPhase.Began ? EventType.MouseDown : t.phase == TouchPhase.Moved ? EventType.MouseDrag : EventType.MouseUp;
				events.Add(new Event { type = type, mousePosition = new Vector2(t.position.x, Screen.height - t.position.y) });
			}
			events.Add(new Event { type = EventType.Repaint });
			return events;
		}

		internal static void EndFrame()
		{
			touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touches.Count; i++)
				touches[i] = new Touch { fingerId = touches[i].fingerId, position = touches[i].position, phase = TouchPhase.Stationary };
			// Keys are dropped at each frame's end here, so GetKey is true only until EndFrame,
			// whereas Unity's GetKey stays true for as long as the key is held.
			keys.Clear();
		}
	}

	public class Event
	{
		public static Event current;
		public EventType type;
		public Vector2 mousePosition;

		public bool isMouse
		{
			get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseDrag; }
		}

		public void Use() { type = EventType.Used; }
	}

	// Records what is drawn into the frame's draw list; a button is pressed by a mouse-up inside it.
	public static class GUI
	{
		internal static float angle;

		static void Record(string what, Rect position)
		{
			if (Event.current != null && Event.current.type == EventType.Repaint)
				Engine.drawn.Add(what + " " + position + (angle != 0 ? string.Format(" rotated {0:F1}", angle) : ""));
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill)
		{
			if (image)
				Record(image.name, position);
		}

		public static void Label(Rect position, string text)
		{
			Record("\"" + text + "\"", position);
		}

		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			Event e = Event.current;
			// Any mouse-up inside the rect presses the button wherever the press began, and
			// content and style are ignored; Unity also needs the mouse-down to have started on
			// that same button.
			if (e.type != EventType.MouseUp || !position.Contains(e.mousePosition))
				return false;
			e.Use();
			return true;
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			GUI.angle += angle;
		}
	}

	public class GUIContent
	{
		public static GUIContent none = new GUIContent();
	}

	public class GUIStyle
	{
		public static GUIStyle none = new GUIStyle();
	}

	public class GUISkin : Object
	{
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	// Ints kept in a file in the data folder.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static string FilePath { get { return Path.Combine(Engine.dataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath).Where(l => l.Contains('=')))
							values[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1));
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			// Each SetInt rewrites the whole file at once, whereas Unity keeps changes in memory
			// until PlayerPrefs.Save or the application quits.
			File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	// The art is missing: every path gives a blank placeholder named after it.
	public static class Resources
	{
		public static Object Load(string path, Type type)
		{
			// The type argument is ignored: a Texture2D comes back for any type and never null,
			// whereas Unity gives null where nothing of that type is at the path.
			return new Texture2D { name = path };
		}
	}

	// The servers are not reachable: a URL is answered from the file of the same name in the server folder.
	public class WWW
	{
		public string url;
		public string error;
		byte[] data = new byte[0];
		int startFrame;

		public WWW(string url)
		{
			this.url = url;
			startFrame = Engine.frameCount;
			string file = Path.GetFileName(new Uri(url).AbsolutePath);
			if (Engine.serverPath == null)
				error = "Couldn't resolve host '" + new Uri(url).Host + "'";
			else if (!File.Exists(Path.Combine(Engine.serverPath, file)))
				error = "404 Not Found";
			else
				data = File.ReadAllBytes(Path.Combine(Engine.serverPath, file));
		}

		int Received { get { return Math.Min(data.Length, (Engine.frameCount - startFrame) * Engine.bytesPerFrame); } }

		public bool isDone { get { return Engine.frameCount > startFrame && Received == data.Length; } }
		public float progress { get { return data.Length == 0 ? (isDone ? 1 : 0) : (float)Received / data.Length; } }
		public byte[] bytes { get { return isDone ? data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return new Texture2D { name = Path.GetFileName(url) }; } }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get; internal set; } = "";
		public static string persistentDataPath { get { return Engine.dataPath; } }

		public static void LoadLevel(string name)
		{
			Engine.LoadLater(name, null);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			Engine.LoadLater(name, operation);
			return operation;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}

		public static void Quit()
		{
			Debug.Log("Quit");
			Engine.quit = true;
		}
	}
}
