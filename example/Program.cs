// The start: does Unity's part for one of the game's scripts, and no more. It loads the script
// as its scene would (an object named after it, its public object and component fields given
// blank placeholders), steps frames at 30 a second, delivers each message and the back key at
// its time, and stops when the script loads another level or quits.
//   dotnet run --project example -- [Script] [seconds] [message[:arg]@time ...]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string script = args.Length > 0 ? args[0] : "Splash";
		float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 6;
		var type = typeof(GameManager).Assembly.GetType(script);
		if (type == null || !typeof(MonoBehaviour).IsAssignableFrom(type))
		{
			Console.Error.WriteLine("No script named " + script);
			return 2;
		}
		var messages = args.Skip(2).Select(Message.Parse).OrderBy(m => m.time).ToList();

		Host.LoadScene(Application.loadedLevel, script);
		int level = Application.loadedLevel;
		var go = new GameObject(script);
		go.SetActive(false);
		var behaviour = go.AddComponent(type);
		foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType == typeof(GameObject))
				field.SetValue(behaviour, new GameObject(field.Name));
			else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
				field.SetValue(behaviour, new GameObject(field.Name).AddComponent(field.FieldType));
		}
		go.SetActive(true);
		Console.WriteLine("Started " + script);

		while (Time.time < seconds - 1e-4)
		{
			foreach (var m in messages.Where(m => !m.sent && Time.time + 1e-4 >= m.time).ToList())
			{
				m.sent = true;
				if (m.name == "Escape") Host.HoldKey(KeyCode.Escape, true);
				else go.SendMessage(m.name, m.Argument());
			}
			Host.Step();
			Host.HoldKey(KeyCode.Escape, false);
			if (Application.loadedLevel != level || Host.QuitRequested) break;
		}
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Stopped at {0:F2} s, level {1}", Time.time, Application.loadedLevel));
		return 0;
	}

	class Message
	{
		public string name, arg;
		public float time;
		public bool sent;

		public static Message Parse(string text)
		{
			var at = text.LastIndexOf('@');
			var call = at < 0 ? text : text.Substring(0, at);
			var colon = call.IndexOf(':');
			return new Message
			{
				name = colon < 0 ? call : call.Substring(0, colon),
				arg = colon < 0 ? null : call.Substring(colon + 1),
				time = at < 0 ? 0 : float.Parse(text.Substring(at + 1), CultureInfo.InvariantCulture),
			};
		}

		/// <summary>An int, else the object of that name.</summary>
		public object Argument()
		{
			int i;
			if (arg == null) return null;
			if (int.TryParse(arg, out i)) return i;
			return GameObject.Find(arg);
		}
	}
}
