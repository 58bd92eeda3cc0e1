// Stand-in for Unity's engine (UnityEngine): the player loop. This one class is not Unity API:
// it is the host side that a scene and a device would drive (load a scene, step frames, touch,
// hold a key), used by the start (example/) and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly HashSet<string> logged = new HashSet<string>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static double time;
		internal static int frame;
		internal static int pendingLevel = -1;
		internal static bool quit, touching;
		static bool touchDown, touchUp;
		static GameObject pressed;

		/// <summary>Every error logged so far (caught exceptions and Debug.LogError).</summary>
		public static readonly List<string> Errors = new List<string>();
		/// <summary>True once the game called Application.Quit.</summary>
		public static bool QuitRequested { get { return quit; } }

		/// <summary>Empties the scene and sets the level, as Unity does when it loads a scene; static
		/// state stays.</summary>
		public static void LoadScene(int index, string name)
		{
			Errors.Clear();
			logged.Clear();
			Clear(index, name);
		}

		static void Clear(int index, string name)
		{
			foreach (var go in objects.ToArray())
				if (go.transform.parent == null) go.DestroyTree(true);
			objects.Clear();
			routines.Clear();
			Input.held.Clear();
			Input.down.Clear();
			pressed = null;
			touching = touchDown = touchUp = false;
			pendingLevel = -1;
			quit = false;
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
		}

		/// <summary>One frame: input, Start, Update, coroutines, end of frame, then a pending level
		/// load.</summary>
		public static void Step(float seconds = 1f / 30)
		{
			frame++;
			time += seconds;
			Time.deltaTime = seconds;
			DeliverTouch();
			foreach (var mb in Behaviours())
				if (!mb.started && Live(mb)) { mb.started = true; Call(mb, "Start"); }
			foreach (var mb in Behaviours())
				if (mb.started && Live(mb)) Call(mb, "Update");
			foreach (var r in routines.ToArray())
				if (!r.done && !r.endOfFrame && (r.waitingOn != null ? r.waitingOn.done
					: r.resumeAt >= 0 ? time + 1e-6 >= r.resumeAt : frame >= r.resumeFrame))
					Advance(r);
			foreach (var r in routines.ToArray())
				if (!r.done && r.endOfFrame) Advance(r);
			Input.down.Clear();
			routines.RemoveAll(r => r.done);
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				Clear(level, level == Application.loadedLevel ? Application.loadedLevelName : "");
			}
		}

		/// <summary>Steps frames of 1/30 s for the given time; stops early if stop says so.</summary>
		public static void Run(float seconds, Func<bool> stop = null)
		{
			for (double end = time + seconds - 1e-6; time < end;)
			{
				Step();
				if (stop != null && stop()) return;
			}
		}

		/// <summary>A finger goes down at a world point: the object whose collider is under it gets
		/// OnMouseDown in the next frame, then OnMouseDrag each frame while held.</summary>
		public static void TouchDown(Vector3 point) { Input.mousePosition = point; touchDown = true; touching = true; }
		public static void TouchMove(Vector3 point) { Input.mousePosition = point; }
		public static void TouchUp() { touchUp = true; touching = false; }

		/// <summary>Holds a key down (GetKeyDown is true in the first frame) or lets it go.</summary>
		public static void HoldKey(KeyCode key, bool held)
		{
			if (held && Input.held.Add(key)) Input.down.Add(key);
			if (!held) Input.held.Remove(key);
		}

		static void DeliverTouch()
		{
			if (touchDown)
			{
				touchDown = false;
				pressed = HitTest(Input.mousePosition);
				if (pressed != null) pressed.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			}
			if (pressed != null && (touching || touchUp)) pressed.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
			if (touchUp)
			{
				touchUp = false;
				if (pressed != null) pressed.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
				pressed = null;
			}
		}

		/// <summary>The nearest object (lowest z, then the shallowest) whose enabled collider holds the
		/// point in x and y.</summary>
		static GameObject HitTest(Vector3 p)
		{
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Collider>()
					.Where(c => c.enabled && !c.destroyed && Covers(c.bounds, p)).Take(1).Select(c => go))
				.OrderBy(go => go.transform.position.z).ThenBy(Depth).FirstOrDefault();
		}

		static bool Covers(Bounds b, Vector3 p) { return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y; }
		static int Depth(GameObject go) { int d = 0; for (var t = go.transform.parent; t != null; t = t.parent) d++; return d; }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		internal static void Enable(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable");
		}

		internal static void Disable(MonoBehaviour mb)
		{
			Call(mb, "OnDisable");
			StopCoroutines(mb);
		}

		internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
		{
			string key = type.FullName + "." + name + withArgument;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
			{
				var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToList();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == (withArgument ? 1 : 0)) ?? candidates.FirstOrDefault();
			}
			return methods[key] = found;
		}

		/// <summary>Calls a callback of the behaviour if it has one.</summary>
		internal static void Call(MonoBehaviour mb, string name)
		{
			var m = FindMethod(mb.GetType(), name, false);
			if (m != null) Invoke(mb, m, m.GetParameters().Length == 0 ? new object[0] : new object[] { null });
		}

		/// <summary>Invokes a method; an IEnumerator result is started as a coroutine. An exception is
		/// logged, as Unity's player does, and play goes on.</summary>
		internal static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				var result = m.Invoke(mb, args);
				if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException, mb.GetType().Name + "." + m.Name); }
			catch (ArgumentException e) { LogException(e, mb.GetType().Name + "." + m.Name); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Coroutine { routine = routine, owner = owner };
			routines.Add(r);
			Advance(r);
			return r;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var r in routines) if (r.owner == (object)owner) r.done = true;
		}

		static void Advance(Coroutine r)
		{
			r.endOfFrame = false;
			r.waitingOn = null;
			r.resumeAt = -1;
			try
			{
				if (!r.routine.MoveNext()) { r.done = true; return; }
			}
			catch (Exception e)
			{
				r.done = true;
				LogException(e, r.owner.GetType().Name + " coroutine");
				return;
			}
			var current = r.routine.Current;
			if (current is WaitForSeconds) r.resumeAt = time + ((WaitForSeconds)current).seconds;
			else if (current is WaitForEndOfFrame) r.endOfFrame = true;
			else if (current is Coroutine) r.waitingOn = (Coroutine)current;
			r.resumeFrame = frame + 1;
		}

		static void LogException(Exception e, string where)
		{
			var frameLine = (e.StackTrace ?? "").Split('\n').FirstOrDefault() ?? "";
			LogError(e.GetType().Name + ": " + e.Message + " in " + where + " " + frameLine.Trim());
		}

		/// <summary>Prints an error once, not every frame, and keeps it in Errors.</summary>
		internal static void LogError(string message)
		{
			if (!logged.Add(message)) return;
			Errors.Add(message);
			Console.WriteLine("Error: " + message);
		}
	}
}
