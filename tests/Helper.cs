// Builds a fresh game on the engine stand-in and drives it with the player's typed commands.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	public static string Root = FindRoot(AppContext.BaseDirectory);
	public static string GameServer = Path.Combine(Root, "stubs", "gameserver");

	static string FindRoot(string dir)
	{
		return Directory.Exists(Path.Combine(dir, "stubs", "gameserver")) ? dir : FindRoot(Path.GetDirectoryName(dir));
	}

	// The statics of the game and the stand-in as the program starts; collections start empty.
	static (FieldInfo field, object value)[] initial = typeof(MainGUI).Assembly.GetTypes().Concat(typeof(Engine).Assembly.GetTypes())
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic); })
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

	// A new run of the program: statics as at launch, an empty data folder with the given saved ints.
	public static string Reset(params string[] prefs)
	{
		foreach (var s in initial)
			s.field.SetValue(null, s.value is ICollection && !(s.value is Array) ? Activator.CreateInstance(s.value.GetType()) : s.value);
		string data = Path.Combine(Path.GetTempPath(), "rp-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		File.WriteAllLines(Path.Combine(data, "PlayerPrefs.txt"), prefs);
		Engine.dataPath = data;
		return data;
	}

	// The program as the player starts it, on the menu scene.
	public static void Start(string server = null, params string[] prefs)
	{
		Player.Setup(Reset(prefs), server ?? GameServer, "1280x800");
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands)
			Player.Run(c);
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("Error"));
	}

	public static bool Drawn(string texture)
	{
		return Engine.drawn.Any(d => d.StartsWith(texture + " "));
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	// An object as a scene would hold it, with the given components in order.
	public static GameObject Make(string name, params Type[] components)
	{
		GameObject o = new GameObject(name);
		foreach (Type t in components)
			o.AddComponent(t);
		return o;
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}
}
