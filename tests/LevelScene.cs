// Test helper for the cleaning levels (TableScene, SinkScene, StoveScene, StoveTop, OvenScene,
// FridgeScene, FridgeTopScene, AllOverKithcensCENE): builds the named parents a level's
// initializeObjects reads, starts the level script, and plays it with touches through Drag.
// Layout: everything lies at y >= 3, clear of the origin where inactive objects and disabled
// colliders have their empty bounds. Index i of every list sits in column x = 8 + 2.5 i, so an item
// dragged straight up to its slot crosses nothing else. Rows (world y, parents at the origin):
// crackObjects 3, wipeWindoObjects 6, dustRemveObjects 9, spiderWebOjects 12, garabageObjects 15
// (the basket at x 5.43 in that row), tapObjects 18, setUpObjects 24, settledObjects 30 (the
// scripts move these two parents by up to 5 in y), extras from 36 up, 4 apart. Tool k of toolBox
// starts at (-9, 3 + 3k) and slides in to x -3.07; it lies in front (z -1) so a touch on it takes
// it even over a target; its child 0 (body) and that child's child 0 (tip) lie on it at z 0.
using System;
using System.Collections.Generic;
using UnityEngine;

static class LevelScene
{
	public const float ToolX = -3.06631f;

	public static GameObject Chair, Basket, MovePoint, EndMovePoint;
	public static GameObject[] Taps, Items, Slots, Garbage, Webs, Dust, Windows, Cracks, Tools;
	public static readonly Dictionary<string, GameObject[]> Extras = new Dictionary<string, GameObject[]>();
	static int extraRows;
	static Vector3 finger;
	static int held = -1;

	public static float Column(int i) { return 8 + 2.5f * i; }

	/// <summary>Builds the level's objects in the current scene (call Play.Scene first). taps: the
	/// pending items after the chair in tapObjects (child 1 on, tagged "1").</summary>
	public static void Build(int items = 2, int garbage = 2, int webs = 2, int dust = 2, int windows = 2, int cracks = 2, int tools = 4, int taps = 1)
	{
		Extras.Clear();
		extraRows = 0;
		held = -1;
		var tapParent = new GameObject("tapObjects");
		Chair = Play.Obj("chair", Column(0), 18, "1", tapParent);
		Chair.AddComponent<tk2dSprite>();
		Taps = Row(tapParent, taps, 18, "1", 1, 1);
		Items = Row(new GameObject("setUpObjects"), items, 24, "1", 1);
		Slots = Row(new GameObject("settledObjects"), items, 30, "1", 0);
		Garbage = Row(new GameObject("garabageObjects"), garbage, 15, "1", 1);
		Webs = Row(new GameObject("spiderWebOjects"), webs, 12, "1", 1);
		Dust = Row(new GameObject("dustRemveObjects"), dust, 9, "1", 1);
		Windows = Row(new GameObject("wipeWindoObjects"), windows, 6, "1", 1);
		Cracks = Row(new GameObject("crackObjects"), cracks, 3, "1", 1);
		Basket = new GameObject("basket");
		Basket.transform.position = new Vector3(5.433948f, 15, 0);
		Play.Obj("basketIdle", 5.433948f, 15, null, Basket).AddComponent<tk2dSprite>();
		Play.Obj("basketOpen", 5.433948f, 15, null, Basket).AddComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		MovePoint = new GameObject("movePoint");
		MovePoint.transform.position = new Vector3(3.433948f, 17, 0);
		EndMovePoint = new GameObject("endMovePoint");
		EndMovePoint.transform.position = new Vector3(3.433948f, 15.5f, 0);
		var box = new GameObject("toolBox");
		Tools = new GameObject[tools];
		for (int k = 0; k < tools; k++)
		{
			var tool = Play.Obj("tool" + k, -9, 3 + 3 * k, null, box);
			tool.transform.position = new Vector3(-9, 3 + 3 * k, -1);
			tool.AddComponent<Drag>();
			var body = Play.Obj("body" + k, -9, 3 + 3 * k, null, tool);
			body.AddComponent<tk2dSpriteAnimator>();
			Play.Obj("tip" + k, -9, 3 + 3 * k, null, body);
			Tools[k] = tool;
		}
	}

	/// <summary>A further named parent with count children (a row of its own), e.g. iceObjects,
	/// screwObjects; kept in Extras[parent].</summary>
	public static GameObject[] Extra(string parent, int count, string tag = "1", float alpha = 1)
	{
		var names = new string[count];
		for (int i = 0; i < count; i++) names[i] = parent + i;
		return Extra(parent, names, tag, alpha);
	}

	/// <summary>A further named parent whose children have the given names (e.g. buttonsS).</summary>
	public static GameObject[] Extra(string parent, string[] names, string tag = "1", float alpha = 1)
	{
		float y = 36 + 4 * extraRows++;
		var p = new GameObject(parent);
		var row = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			row[i] = Play.Obj(names[i], Column(i), y, tag, p);
			row[i].AddComponent<tk2dSprite>().color = new Color(1, 1, 1, alpha);
		}
		return Extras[parent] = row;
	}

	static GameObject[] Row(GameObject parent, int count, float y, string tag, float alpha, int first = 0)
	{
		var row = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			row[i] = Play.Obj(parent.name + i, Column(first + i), y, tag, parent);
			row[i].AddComponent<tk2dSprite>().color = new Color(1, 1, 1, alpha);
		}
		return row;
	}

	/// <summary>Starts the level script T as its scene would: basket and alphaValue set before
	/// Awake, and the chair's button sending onChair to it.</summary>
	public static T Start<T>(float alphaValue = 0.1f, Action<T> fields = null) where T : MonoBehaviour
	{
		var script = Play.Script<T>(s =>
		{
			typeof(T).GetField("basket").SetValue(s, Basket);
			typeof(T).GetField("alphaValue").SetValue(s, alphaValue);
			if (fields != null) fields(s);
		});
		var button = Chair.AddComponent<tk2dButton>();
		button.targetObject = script.gameObject;
		button.messageNameTD = "onChair";
		return script;
	}

	public static void TapChair() { Play.Tap(Chair.transform.position); }

	/// <summary>Drags each item straight onto its slot (same index), where the slot is now.</summary>
	public static void PlaceAll()
	{
		for (int i = 0; i < Items.Length; i++) Place(i);
	}

	public static void Place(int i) { Play.Drag(Items[i].transform.position, Slots[i].transform.position); }

	/// <summary>Waits for the basket to slide in, drags each garbage item into it, then waits for
	/// the throws to end.</summary>
	public static void BinAll()
	{
		Host.Run(1, () => Basket.transform.position.x == 3.433948f);
		for (int i = 0; i < Garbage.Length; i++) Bin(i);
		Host.Run(1.2f);
	}

	/// <summary>Drags garbage item i into the basket (no wait).</summary>
	public static void Bin(int i) { Play.Drag(Garbage[i].transform.position, Basket.transform.GetChild(0).position); }

	/// <summary>Runs until tool k has slid in (at most max seconds); true if it has.</summary>
	public static bool WaitForTool(int k, float max = 5)
	{
		Func<bool> ready = () => Tools[k].activeInHierarchy && Tools[k].transform.position.x == ToolX;
		Host.Run(max, ready);
		return ready();
	}

	/// <summary>Puts a finger on tool k (one frame).</summary>
	public static void Grab(int k)
	{
		held = k;
		finger = Tools[k].transform.position;
		Host.TouchDown(finger);
		Host.Step();
	}

	/// <summary>Moves the held finger so the tool's tip goes to the point, over the frames.</summary>
	public static void MoveTip(Vector3 to, int frames = 2)
	{
		var tip = Tools[held].transform.GetChild(0).GetChild(0).position;
		var from = finger;
		var end = finger + (to - tip);
		for (int i = 1; i <= frames; i++)
		{
			finger = from + (end - from) * ((float)i / frames);
			Host.TouchMove(finger);
			Host.Step();
		}
	}

	/// <summary>Holds still until the condition holds or max frames pass; the frames held.</summary>
	public static int Hold(Func<bool> until, int max = 300)
	{
		int n = 0;
		while (n < max && !until()) { Host.Step(); n++; }
		return n;
	}

	public static void Lift()
	{
		Host.TouchUp();
		Host.Step();
		held = -1;
	}

	/// <summary>Scrubs each target with tool k: grab the tool, put its tip on the target, hold until
	/// the target is done (tag "100"), lift.</summary>
	public static void Scrub(int k, params GameObject[] targets)
	{
		foreach (var t in targets)
		{
			Grab(k);
			MoveTip(t.transform.position);
			Hold(() => t.tag == "100");
			Lift();
		}
	}

	/// <summary>Waits for tool k to slide in, then scrubs the targets with it.</summary>
	public static void Stage(int k, params GameObject[] targets)
	{
		WaitForTool(k);
		Scrub(k, targets);
	}
}
