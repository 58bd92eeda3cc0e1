// Test helpers: build the few scene objects a job looks up, start its script as the scene would,
// and play it through the engine stand-in's host side. Tests run one at a time (the engine is
// global).
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	static readonly StringWriter output = new StringWriter();

	static Play()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
		var tee = Console.Out;
		Console.SetOut(new Tee(tee, output));
	}

	/// <summary>A fresh scene at the level, no saved settings, and nothing printed yet.</summary>
	public static void Scene(int level, string name = "")
	{
		Host.LoadScene(level, name);
		PlayerPrefs.DeleteAll();
		output.GetStringBuilder().Clear();
	}

	/// <summary>What the game and the stand-ins printed since the scene was loaded.</summary>
	public static string Printed { get { return output.ToString(); } }

	/// <summary>The script on a new object, its fields set before Awake, as a scene sets them.</summary>
	public static T Script<T>(Action<T> fields = null, string name = null) where T : MonoBehaviour
	{
		var go = new GameObject(name ?? typeof(T).Name);
		go.SetActive(false);
		var script = go.AddComponent<T>();
		if (fields != null) fields(script);
		go.SetActive(true);
		return script;
	}

	/// <summary>An object with a unit box collider at a point, optionally tagged and parented.</summary>
	public static GameObject Obj(string name, float x, float y, string tag = null, GameObject parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<BoxCollider>();
		if (tag != null) go.tag = tag;
		return go;
	}

	public static void Frames(int n) { for (int i = 0; i < n; i++) Host.Step(); }

	/// <summary>A tap at a point: down for one frame, then up.</summary>
	public static void Tap(Vector3 at)
	{
		Host.TouchDown(at);
		Host.Step();
		Host.TouchUp();
		Host.Step();
	}

	/// <summary>A finger goes down at from, moves to to over the frames, stays there hold frames,
	/// then lifts.</summary>
	public static void Drag(Vector3 from, Vector3 to, int frames = 5, int hold = 0)
	{
		Host.TouchDown(from);
		Host.Step();
		for (int i = 1; i <= frames; i++)
		{
			Host.TouchMove(from + (to - from) * ((float)i / frames));
			Host.Step();
		}
		Frames(hold);
		Host.TouchUp();
		Host.Step();
	}

	class Tee : TextWriter
	{
		readonly TextWriter a, b;
		public Tee(TextWriter a, TextWriter b) { this.a = a; this.b = b; }
		public override System.Text.Encoding Encoding { get { return a.Encoding; } }
		public override void Write(char value) { a.Write(value); b.Write(value); }
		public override void Write(string value) { a.Write(value); b.Write(value); }
		public override void WriteLine(string value) { a.WriteLine(value); b.WriteLine(value); }
	}
}
