// The table, sink, stove and stove top cleaning levels, played from their start to their end
// through Drag, and the stage rules the eight levels share.
using UnityEngine;
using Xunit;
using L = LevelScene;

public class LevelTests
{
	static bool Playing(string sound) { return GameObject.Find(sound).audio.isPlaying; }

	static void Fresh(int level, string name)
	{
		// Set before Play.Scene so the level's start-up already sees istouchUp true.
		GameManager.Instance.istouchUp = true;
		Play.Scene(level, name);
	}

	[Fact]
	public void TableClearedFlagsItAndLeadsToKitchen()
	{
		// Cleared first so the later check proves this run set the flag.
		GameManager.Instance.tableSceneCleared = false;
		TableStarted();
		Assert.Contains("Table Scene", Play.Printed);
		L.TapChair();
		// The chair tap fades the chair to alpha 0, and the pending tap item is still fully shown.
		Assert.Equal(0, L.Chair.GetComponent<tk2dSprite>().color.a);
		Assert.Equal(1, L.Taps[0].GetComponent<tk2dSprite>().color.a);
		L.PlaceAll();
		Assert.True(Playing("itemPlacing"));
		// Placing hides each item and brings its slot, built at alpha 0, up to alpha 1.
		Assert.All(L.Items, i => Assert.False(i.activeSelf));
		Assert.All(L.Slots, s => Assert.Equal(1, s.GetComponent<tk2dSprite>().color.a));
		L.BinAll();
		Assert.All(L.Garbage, g => Assert.False(g.activeSelf));
		L.Stage(0, L.Webs);
		L.Stage(1, L.Dust);
		L.Stage(2, L.Windows);
		L.Stage(3, L.Cracks);
		Assert.All(L.Cracks, c => Assert.Equal("100", c.tag));
		Assert.True(GameManager.Instance.tableSceneCleared);
		Assert.True(Playing("LEVEL COMPLETE"));
		// 2.1 s covers the wait between the level-complete jingle and loading scene 9.
		Host.Run(2.1f);
		Assert.Equal(9, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}

	/// <summary>Sink and stove top start placing on their own after a second and end with the
	/// windows, their cracks left as they are.</summary>
	static void PlaySinkLike<T>(int level) where T : MonoBehaviour
	{
		Fresh(level, typeof(T).Name);
		// Three tools only, since these levels stop after the window stage.
		L.Build(tools: 3);
		L.Start<T>();
		// Without a chair tap, 1.6 s is enough for the slots to drop by 1.85, so slot 0 sits at 30
		// - 1.85 = 28.15. PlaceAll drags to wherever the slots are now.
		Host.Run(1.6f);
		Assert.Equal(30 - 1.85f, L.Slots[0].transform.position.y, 3);
		L.PlaceAll();
		Assert.True(Playing("ping"));
		L.BinAll();
		L.Stage(0, L.Webs);
		L.Stage(1, L.Dust);
		L.Stage(2, L.Windows);
		// The crack row is never scrubbed, so its tags stay "1", and tool 2 is put away once the
		// windows are done.
		Assert.All(L.Cracks, c => Assert.Equal("1", c.tag));
		Assert.False(L.Tools[2].activeSelf);
		Assert.True(Playing("LEVEL COMPLETE"));
		Host.Run(2.1f);
		Assert.Equal(9, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SinkEndsWithWindowsAndLeadsToKitchen() { PlaySinkLike<SinkScene>(8); }

	[Fact]
	public void StoveTopEndsWithWindowsAndLeadsToKitchen() { PlaySinkLike<StoveTop>(7); }

	[Fact]
	public void StoveFitsPartsThenScrewsAndLeadsToStoveTop()
	{
		Fresh(6, "StoveScene");
		L.Build();
		// Screws start at alpha 0 in their own row at y 36, and the last crack stage is expected
		// to bring them to 1.
		var screws = L.Extra("screwObjects", 2, "1", 0);
		L.Start<StoveScene>();
		Play.Frames(2);
		// Two frames in, the cracks are hidden. They come back only after the parts are placed.
		Assert.All(L.Cracks, c => Assert.False(c.activeSelf));
		L.TapChair();
		L.BinAll();
		L.Stage(0, L.Webs);
		L.Stage(1, L.Dust);
		L.Stage(2, L.Windows);
		// 0.6 s after the window stage, item 0 has dropped by 1.75 to y 22.25.
		Host.Run(0.6f);
		Assert.Equal(24 - 1.75f, L.Items[0].transform.position.y, 3);
		L.PlaceAll();
		Assert.True(Playing("ScrewSound"));
		Assert.All(L.Slots, s => Assert.False(s.activeSelf));
		Assert.All(L.Cracks, c => Assert.True(c.activeSelf));
		L.Stage(3, L.Cracks);
		// Besides the tag that Stage waits for, each crack's sprite is expected to shrink to an x
		// scale of 0 or less.
		Assert.All(L.Cracks, c => Assert.True(c.GetComponent<tk2dSprite>().scale.x <= 0));
		Assert.All(screws, s => Assert.Equal(1, s.GetComponent<tk2dSprite>().color.a));
		Assert.True(Playing("LEVEL COMPLETE"));
		Host.Run(2.1f);
		// The stove leads to scene 7, the stove top, rather than to the kitchen.
		Assert.Equal(7, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}

	/// <summary>A table level started, its chair not yet tapped.</summary>
	static void TableStarted()
	{
		Fresh(3, "TableScene");
		L.Build();
		L.Start<TableScene>();
		// Two frames let the level script's start-up run before any touch.
		Play.Frames(2);
	}

	/// <summary>A table level played up to the web stage, its first tool in.</summary>
	static void TableAtWebs()
	{
		TableStarted();
		L.TapChair();
		L.PlaceAll();
		L.BinAll();
		Assert.True(L.WaitForTool(0));
	}

	static Vector3 At(GameObject g) { return g.transform.position; }

	[Fact]
	public void StageWaitsForTheOneBefore()
	{
		TableStarted();
		// Before the chair tap, a drag onto a slot snaps item 0 back to its column, and the slot
		// keeps tag "1".
		Play.Drag(At(L.Items[0]), At(L.Slots[0]));
		Assert.Equal(new Vector3(L.Column(0), 24, 0), At(L.Items[0]));
		Assert.Equal("1", L.Slots[0].tag);
		L.TapChair();
		L.Place(0);
		// While item 1 is still unplaced, garbage dragged onto the basket returns to its column in
		// row 15.
		Play.Drag(At(L.Garbage[0]), At(L.Basket));
		Assert.Equal(new Vector3(L.Column(0), 15, 0), At(L.Garbage[0]));
		L.Place(1);
		L.BinAll();
		Assert.True(L.WaitForTool(0));
		L.Scrub(0, L.Webs[0]);
		// With web 1 still untouched, 20 frames of tool 0 on the dust change nothing, and tool 1
		// stays out at x -9.
		L.Grab(0);
		L.MoveTip(At(L.Dust[0]));
		L.Hold(() => false, 20);
		L.Lift();
		Assert.Equal("1", L.Dust[0].tag);
		Assert.Equal(1, L.Dust[0].GetComponent<tk2dSprite>().color.a);
		Assert.Equal(-9, L.Tools[1].transform.position.x);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TargetCountsOnce()
	{
		TableStarted();
		L.TapChair();
		L.PlaceAll();
		// Binning only one of the two garbage items and waiting 3 s leaves tool 0 out: the web
		// stage needs every item binned.
		Host.Run(0.6f);
		L.Bin(0);
		Host.Run(3);
		Assert.Equal(-9, L.Tools[0].transform.position.x);
		L.Bin(1);
		Assert.True(L.WaitForTool(0));
		L.Grab(0);
		L.MoveTip(At(L.Webs[0]));
		// Holding the tip 30 more frames on a web already tagged "100" must not count it again.
		// Tool 1 stays out while web 1 is pending.
		L.Hold(() => L.Webs[0].tag == "100");
		L.Hold(() => false, 30);
		L.Lift();
		Host.Run(1);
		Assert.True(L.Tools[0].activeSelf);
		Assert.Equal("1", L.Webs[1].tag);
		Assert.Equal(-9, L.Tools[1].transform.position.x);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SlidingOffResetsATargetAndLiftingDoesNot()
	{
		TableAtWebs();
		var web = L.Webs[0];
		// 1.5 above the web and short of the garbage row at 15, so the tip touches nothing there.
		var clear = At(web) + new Vector3(0, 1.5f, 0);
		L.Grab(0);
		L.MoveTip(At(web));
		L.Hold(() => false, 3);
		// While rubbing, the web is tagged "2", the particles and the rubbing sound run, and its
		// alpha drops.
		Assert.Equal("2", web.tag);
		Assert.True(GameObject.Find("waterParticles").particleSystem.isPlaying);
		Assert.True(Playing("rubbing"));
		float alpha = web.GetComponent<tk2dSprite>().color.a;
		Assert.True(alpha < 1);
		// Sliding off resets the tag to "1" but keeps the alpha already reached, and stops the
		// effects.
		L.MoveTip(clear, 1);
		Assert.Equal("1", web.tag);
		Assert.Equal(alpha, web.GetComponent<tk2dSprite>().color.a);
		Assert.False(GameObject.Find("waterParticles").particleSystem.isPlaying);
		Assert.False(Playing("rubbing"));
		L.MoveTip(At(web), 1);
		Assert.Equal("2", web.tag);
		// The finger slides off and leaves the screen in the same frame.
		Host.TouchMove(clear);
		Host.TouchUp();
		Host.Step();
		Play.Frames(2);
		Assert.Equal("2", web.tag);
		Assert.False(GameObject.Find("waterParticles").particleSystem.isPlaying);
		Assert.False(Playing("rubbing"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BackKeyPlaysFailAndLeavesForKitchen()
	{
		Fresh(6, "StoveScene");
		L.Build();
		// Made before the script starts, so the back key can be seen destroying it.
		var music = new GameObject("bgSound");
		L.Start<StoveScene>();
		Play.Frames(2);
		// One step with Escape down plays the fail jingle and destroys bgSound, which then
		// compares equal to null.
		Host.HoldKey(KeyCode.Escape, true);
		Host.Step();
		Assert.True(Playing("LEVEL FAIL"));
		Assert.True(music == null);
		// The jingle, once over, does not start again while the key stays down.
		GameObject.Find("LEVEL FAIL").audio.Stop();
		Play.Frames(3);
		Host.HoldKey(KeyCode.Escape, false);
		Assert.False(Playing("LEVEL FAIL"));
		// The kitchen, scene 9, loads between 1.8 and 2.0 s after the key.
		Host.Run(1.8f);
		Assert.Equal(6, Application.loadedLevel);
		Host.Run(0.2f);
		Assert.Equal(9, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}
}
