// The oven, fridge, fridge top and whole-kitchen levels, played from the chair tap to their end
// with touches through Drag (scenes built by LevelScene), and the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests for the OvenScene, FridgeScene, FridgeTopScene and AllOverKithcensCENE scripts. Each fact
/// builds a scene, starts the script and checks tags, active flags and the level loaded at the end.
/// Going by the assertions, a target's tag reads "1" while pending, "2" while being rubbed and
/// "100" when done.
/// </summary>
public class OvenFridgeKitchenLevelTests
{
	/// <summary>
	/// Shared setup: istouchUp is set before the scene loads, and the scene is named after the
	/// script type. The ice and the kitchen's buttons and dialog are added before Start so the
	/// script can find them. The chair tap comes one frame after start, and the started script is
	/// returned.
	/// </summary>
	static T Level<T>(int level, int tools, bool ice) where T : MonoBehaviour
	{
		GameManager.Instance.istouchUp = true;
		Play.Scene(level, typeof(T).Name);
		LevelScene.Build(tools: tools);
		// Only the four-tool kitchen fact passes ice as false; every other level gets two ice
		// objects for stage 0.
		if (ice) LevelScene.Extra("iceObjects", 2);
		// Only the whole-kitchen script gets the five station buttons and one dialog.
		if (typeof(T) == typeof(AllOverKithcensCENE))
		{
			LevelScene.Extra("buttonsS", new[] { "sink", "oven", "fridge", "table", "stove" });
			LevelScene.Extra("dialog", 1);
		}
		var script = LevelScene.Start<T>(0.25f);
		Play.Frames(1);
		LevelScene.TapChair();
		return script;
	}

	// Garbage into the basket, then the ice is hammered and each dirt stage scrubbed with its tool.
	static void IceAndScrub()
	{
		// Every garbage object has to be inactive after binning, before any tool stage is checked.
		LevelScene.BinAll();
		Assert.All(LevelScene.Garbage, g => Assert.False(g.activeSelf));
		// Stage 0 hammers the two ice objects. After 2.1 seconds of host time, both ice objects
		// and tool 0 must be inactive.
		LevelScene.Stage(0, LevelScene.Extras["iceObjects"]);
		Host.Run(2.1f);
		Assert.All(LevelScene.Extras["iceObjects"], g => Assert.False(g.activeSelf));
		Assert.False(LevelScene.Tools[0].activeSelf);
		// Stages 1 to 4 run in this order, each tool on its own target group. Tool 4 finishing the
		// cracks is the last step here.
		LevelScene.Stage(1, LevelScene.Webs);
		LevelScene.Stage(2, LevelScene.Dust);
		LevelScene.Stage(3, LevelScene.Windows);
		LevelScene.Stage(4, LevelScene.Cracks);
		Assert.All(LevelScene.Webs.Concat(LevelScene.Dust).Concat(LevelScene.Windows).Concat(LevelScene.Cracks),
			g => Assert.Equal("100", g.tag));
		Assert.False(LevelScene.Tools[4].activeSelf);
	}

	// After the cracks the shelf rises and its items become draggable onto their slots.
	static void PlaceShelf()
	{
		// Each item carries Drag once the cracks are done. The 0.6 wait comes before any placing.
		Assert.All(LevelScene.Items, g => Assert.NotNull(g.GetComponent<Drag>()));
		Host.Run(0.6f);
		LevelScene.PlaceAll();
		Assert.All(LevelScene.Items, g => Assert.False(g.activeSelf));
		// A filled slot shows at full alpha 1 while its item is hidden.
		Assert.All(LevelScene.Slots, g => Assert.Equal(1f, g.GetComponent<tk2dSprite>().color.a));
	}

	/// <summary>
	/// Common ending: the "LEVEL COMPLETE" sound is playing at once, and 2.1 seconds later the
	/// given level is loaded with nothing in Host.Errors.
	/// </summary>
	static void EndsAt(int level)
	{
		Assert.True(GameObject.Find("LEVEL COMPLETE").audio.isPlaying);
		Host.Run(2.1f);
		Assert.Equal(level, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OvenPlaysToTheWholeKitchen()
	{
		// The oven's items never get Drag, so this level ends without a shelf step and goes to
		// level 9.
		Level<OvenScene>(10, 5, true);
		IceAndScrub();
		Assert.All(LevelScene.Items, g => Assert.Null(g.GetComponent<Drag>()));
		EndsAt(9);
	}

	[Fact]
	public void FridgePlaysToTheFridgeTop()
	{
		// The fridge (level 4) leads to level 5, which is the level the fridge-top fact starts
		// from.
		Level<FridgeScene>(4, 5, true);
		IceAndScrub();
		PlaceShelf();
		EndsAt(5);
	}

	[Fact]
	public void FridgeTopPlaysToTheWholeKitchen()
	{
		// The fridge top ends at level 9, the same level the oven ends at.
		Level<FridgeTopScene>(5, 5, true);
		IceAndScrub();
		PlaceShelf();
		EndsAt(9);
	}

	// Half-rubs target 1, then slides tool k straight onto target 0: target 1 is pending again and
	// the effects go on with target 0.
	static void SlideToAnother(GameObject[] targets, int k, string sound)
	{
		// Grabs tool k and holds it one step over target 1, which leaves target 1 half rubbed. The
		// tool then moves to target 0 without lifting.
		LevelScene.Grab(k);
		LevelScene.MoveTip(targets[1].transform.position);
		LevelScene.Hold(() => false, 1);
		LevelScene.MoveTip(targets[0].transform.position, 1);
		Play.Frames(2);
		// Two frames after the slide, target 1's tag is back to "1". Target 0 is "2", and both the
		// given sound and "waterParticles" keep playing.
		Assert.Equal("1", targets[1].tag);
		Assert.Equal("2", targets[0].tag);
		Assert.True(GameObject.Find(sound).audio.isPlaying);
		Assert.True(GameObject.Find("waterParticles").particleSystem.isPlaying);
		LevelScene.Lift();
	}

	[Fact]
	public void FridgeTopSlidingToAnotherWebOrCrackKeepsRubbing()
	{
		Level<FridgeTopScene>(5, 5, true);
		LevelScene.BinAll();
		LevelScene.Stage(0, LevelScene.Extras["iceObjects"]);
		// WaitForTool must return true before the slide. The webs are not staged; they are slid
		// across and then scrubbed.
		Assert.True(LevelScene.WaitForTool(1));
		SlideToAnother(LevelScene.Webs, 1, "rubbing");
		LevelScene.Scrub(1, LevelScene.Webs);
		LevelScene.Stage(2, LevelScene.Dust);
		LevelScene.Stage(3, LevelScene.Windows);
		Assert.True(LevelScene.WaitForTool(4));
		// The crack slide uses tool 4 and expects the "WOOD CRACK -- 03" sound instead of
		// "rubbing".
		SlideToAnother(LevelScene.Cracks, 4, "WOOD CRACK -- 03");
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WholeKitchenShowsTheStations()
	{
		// Level 9 with four tools and no ice. Here the items are placed first, and stages 0 to 3
		// take webs, dust, windows and cracks.
		Level<AllOverKithcensCENE>(9, 4, false);
		var buttons = LevelScene.Extras["buttonsS"];
		Assert.All(buttons, b => Assert.False(b.activeSelf));
		LevelScene.PlaceAll();
		Assert.All(LevelScene.Slots, g => Assert.Equal("100", g.tag));
		LevelScene.BinAll();
		LevelScene.Stage(0, LevelScene.Webs);
		LevelScene.Stage(1, LevelScene.Dust);
		LevelScene.Stage(2, LevelScene.Windows);
		// The station buttons stay hidden through the first three stages.
		Assert.All(buttons, b => Assert.False(b.activeSelf));
		LevelScene.Stage(3, LevelScene.Cracks);
		Assert.False(LevelScene.Tools[3].activeSelf);
		// All buttons show only once the cracks are done and tool 3 is off. Level 9 stays loaded.
		Assert.All(buttons, b => Assert.True(b.activeSelf));
		Assert.Equal(9, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FridgeCountsEachCrackOnce()
	{
		GameManager.Instance.istouchUp = true;
		Play.Scene(4, "FridgeScene");
		// Only cracks and the shelf: the empty stages before them are open at once, with tool 0.
		LevelScene.Build(items: 1, garbage: 0, webs: 0, dust: 0, windows: 0, cracks: 2, tools: 1);
		LevelScene.Start<FridgeScene>(0.25f);
		Play.Frames(1);
		var cracks = LevelScene.Cracks;
		LevelScene.Scrub(0, cracks[0]);
		Assert.Equal("100", cracks[0].tag);
		// Rubbing the finished crack again counts nothing.
		LevelScene.Grab(0);
		LevelScene.MoveTip(cracks[0].transform.position);
		LevelScene.Hold(() => false, 10);
		LevelScene.Lift();
		Assert.Equal("100", cracks[0].tag);
		Assert.Equal("1", cracks[1].tag);
		Assert.True(LevelScene.Tools[0].activeSelf);
		Assert.Null(LevelScene.Items[0].GetComponent<Drag>());
		// Sliding off a half-rubbed crack sets it back to pending, its lost alpha kept.
		LevelScene.Grab(0);
		LevelScene.MoveTip(cracks[1].transform.position);
		Play.Frames(1);
		// One frame over crack 1 marks it "2" while it is being rubbed.
		Assert.Equal("2", cracks[1].tag);
		// A point away from both cracks, reached without lifting.
		LevelScene.MoveTip(new Vector3(-9, 20, 0));
		Assert.Equal("1", cracks[1].tag);
		// The alpha must stay between 0.01 and 0.76: partly faded, neither cleared nor restored.
		Assert.InRange(cracks[1].GetComponent<tk2dSprite>().color.a, 0.01f, 0.76f);
		LevelScene.Lift();
		// The second crack ends the stage.
		LevelScene.Scrub(0, cracks[1]);
		// Finishing crack 1 turns tool 0 off and gives the shelf item its Drag.
		Assert.False(LevelScene.Tools[0].activeSelf);
		Assert.NotNull(LevelScene.Items[0].GetComponent<Drag>());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WholeKitchenStationLoadsItsLevelOrTheStore()
	{
		// Sink and stove each go to level 11 unless their named pref is set false, which gives 8
		// and 6. Oven, fridge and table go to 10, 4 and 3.
		var cases = new[] {
			new { station = "sink", unlock = "", level = 11 },
			new { station = "sink", unlock = "seconed_level_lock", level = 8 },
			new { station = "stove", unlock = "", level = 11 },
			new { station = "stove", unlock = "forth_level_lock", level = 6 },
			new { station = "oven", unlock = "", level = 10 },
			new { station = "fridge", unlock = "", level = 4 },
			new { station = "table", unlock = "", level = 3 },
		};
		foreach (var c in cases)
		{
			Play.Scene(9, "AllOverKithcensCENE");
			LevelScene.Extra("dialog", 1);
			// Play.Scene has just cleared every pref, so at most the one named key is set. An
			// empty unlock sets none.
			if (c.unlock != "") PlayerPrefsX.SetBool(c.unlock, false);
			var kitchen = Play.Script<AllOverKithcensCENE>();
			Play.Frames(1);
			// onSelection receives a new GameObject whose name is the station.
			kitchen.gameObject.SendMessage("onSelection", new GameObject(c.station));
			// Runs at most 15 seconds, stopping as soon as the loaded level is no longer 9.
			Host.Run(15, () => Application.loadedLevel != 9);
			// The failure message names the station, the unlock key and the level that loaded.
			Assert.True(c.level == Application.loadedLevel, c.station + " " + c.unlock + ": " + Application.loadedLevel);
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void WholeKitchenBackKeyFailsToTheMenu()
	{
		Play.Scene(9, "AllOverKithcensCENE");
		LevelScene.Extra("dialog", 1);
		Play.Script<AllOverKithcensCENE>();
		Play.Frames(1);
		// Escape is held one frame and then released. The "LEVEL FAIL" sound is playing at once,
		// and level 1 loads within 1.1 seconds.
		Host.HoldKey(KeyCode.Escape, true);
		Play.Frames(1);
		Host.HoldKey(KeyCode.Escape, false);
		Assert.True(GameObject.Find("LEVEL FAIL").audio.isPlaying);
		Host.Run(1.1f, () => Application.loadedLevel != 9);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}
}
