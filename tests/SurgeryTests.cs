// The knee-surgery game: foot selection, storyboard, surgery, bone and drill
// puzzles, final scene, each started as its scene starts it and played through the host side.
using UnityEngine;
using Xunit;

/// <summary>
/// Facts for FootSelection, Storyboard, SurgeryScene, BonePuzzle, DrillPuzzle and FinalScene. Each
/// scene is built by hand from named objects at fixed coordinates, and each script gets its fields
/// before Awake through Play.Script. GameManager.Instance and the static SurgeryScene.counter and
/// isTaskPerforming outlive each fact, so every fact sets the values it relies on first.
/// </summary>
public class SurgeryTests
{
	static Vector3 P(float x, float y) { return new Vector3(x, y, 0); }
	/// <summary>
	/// The alpha of the object's tk2dSprite. This throws if the object has no sprite.
	/// </summary>
	static float Alpha(GameObject go) { return go.GetComponent<tk2dSprite>().color.a; }
	static bool Playing(string name) { return GameObject.Find(name).GetComponent<AudioSource>().isPlaying; }
	static void Tap(GameObject go) { Play.Tap(go.transform.position); }
	/// <summary>
	/// Five move frames from the object's position, then hold frames in place before the lift.
	/// </summary>
	static void DragOnto(GameObject go, Vector3 to, int hold = 0) { Play.Drag(go.transform.position, to, 5, hold); }

	// A scene object without a collider, optionally tagged, parented or inactive.
	static GameObject At(string name, float x, float y, string tag = null, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = P(x, y);
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// A collidable object with a white tk2dSprite at the given alpha, e.g. alpha 0 for a hidden
	/// image.
	/// </summary>
	static GameObject Sprite(string name, float x, float y, float alpha, GameObject parent = null)
	{
		var go = Play.Obj(name, x, y, null, parent);
		go.AddComponent<tk2dSprite>().color = new Color(1, 1, 1, alpha);
		return go;
	}

	// A dragged tool with its hit rect at its tip, tagged "1" (armed).
	static GameObject Tool(string name, float x, float y, out GameObject rect)
	{
		var tool = Play.Obj(name, x, y);
		tool.AddComponent<Drag>();
		rect = At(name + "Rect", x, y, "1", tool);
		return tool;
	}

	// A rubbing tool that shows its target sprite.
	static DragAlphaINCMulti Rubber(string name, float x, float y, GameObject target, string particle)
	{
		// Each rubber has one target sprite, a particle object at its own point and an alphaValue
		// of 0.25.
		var tool = Play.Obj(name, x, y).AddComponent<DragAlphaINCMulti>();
		tool.targetSprites = new[] { target.GetComponent<tk2dSprite>() };
		tool.particle = At(particle, x, y);
		tool.alphaValue = 0.25f;
		return tool;
	}

	// The bone puzzle on its own object at height y: piece i below outline i.
	static BonePuzzle Bones(GameObject plaster, float y)
	{
		Sprite("bigBone", 5, -5, 0);
		var puzzle = Play.Script<BonePuzzle>(b => b.plaster = plaster, "bonePuzzle");
		puzzle.transform.position = P(0, y);
		for (int i = 1; i < 7; i++)
		{
			Play.Obj("boneP" + i, i - 3.5f, y - 1.8f, "" + i, puzzle.gameObject).AddComponent<Drag>();
			At("dummyP" + i, i - 3.5f, y + 1.5f, "" + i, puzzle.gameObject);
		}
		return puzzle;
	}

	static void PlaceBone(int piece, int outline)
	{
		// Piece and outline numbers may differ, which is how a wrong placement is tried.
		DragOnto(GameObject.Find("boneP" + piece), GameObject.Find("dummyP" + outline).transform.position);
	}

	// The drill puzzle: pieces boneN below outlines dummyN, the drill machine (its collider off
	// until the pieces are placed) with its nail target, and the surgery objects it gives back.
	GameObject machine, stretchTool, stretch2, dummyPlaster;

	DrillPuzzle Drills()
	{
		// counter is set to 6 before the scene loads; a finished drill puzzle is expected to reach
		// 7.
		SurgeryScene.counter = 6;
		Play.Scene(4, "Surgery");
		machine = Play.Obj("boneNMachine", 3, -3);
		machine.AddComponent<Drag>();
		// With its collider off, the machine cannot be dragged until the pieces are placed; the
		// drill fact checks that it stays at (3, -3).
		machine.collider.enabled = false;
		At("drillNailRect", 3, -3, null, machine).AddComponent<tk2dSprite>();
		stretchTool = At("stretchTool", 0, 0.5f);
		stretchTool.AddComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		var stretchObj = At("stretchObject", 0.2f, 0.2f, active: false);
		stretch2 = At("dummyStretch2", 0, 0);
		dummyPlaster = At("dummyPlaster", 0, 0);
		var puzzle = Play.Script<DrillPuzzle>(d => { d.stretchTool = stretchTool; d.stretchObject = stretchObj; d.dummyStretch2 = stretch2; d.dummyPlaster = dummyPlaster; }, "drillPuzzle");
		// Four pieces at x = i - 2.5, from -1.5 to 1.5, at y -2, with outlines above them at 1.5.
		for (int i = 1; i < 5; i++)
		{
			Play.Obj("boneN" + i, i - 2.5f, -2, "" + i, puzzle.gameObject).AddComponent<Drag>();
			At("dummyN" + i, i - 2.5f, 1.5f, "" + i, puzzle.gameObject);
		}
		// The frame lets the puzzle's start run before the caller touches anything.
		Play.Frames(1);
		return puzzle;
	}

	static GameObject Outline(int i) { return GameObject.Find("dummyN" + i); }

	// The surgery scene: tools off screen at the left, their buttons in the tool dialog, the
	// injection box c1..c2 around the origin, the tray off screen at the right.
	SurgeryScene scene;
	GameObject dialog, dialogBtn, xray, cotton, knife, stretch, tweezer, stitch;
	GameObject injTool, injObj, xrayTool, xrayImg, cottonTool, spritKnee, cutTool, cutObj, cutOpen, stretchObj, twizer, cut1, cut2, tray, plaster, needle, stitchAnim, bandage;

	/// <summary>
	/// Sets the mold, istouchUp, bonePlaceDone false, counter 9 and isTaskPerforming true. After
	/// one frame the mold-1 fact reads counter 0 and isTaskPerforming false, so starting the scene
	/// sets them back.
	/// </summary>
	void Surgery(int mold)
	{
		GameManager.Instance.moldSelected = mold;
		GameManager.Instance.istouchUp = true;
		GameManager.Instance.bonePlaceDone = false;
		SurgeryScene.counter = 9;
		SurgeryScene.isTaskPerforming = true;
		Play.Scene(4, "Surgery");
		// c1 and c2 are the corners (-1, -1) and (1, 1) of the injection box around the origin.
		At("c1", -1, -1);
		At("c2", 1, 1);
		At("btn3", 6, -2);
		At("loc1", 6, -1);
		// The injury image starts opaque and tagged "100". The cotton step is expected to fade it
		// to 0.
		Sprite("injuryImg", 5, 5, 1).tag = "100";
		GameObject injRect, cutRect, stretchRect, needleRect;
		injTool = Tool("injectionTool", -3, 2, out injRect);
		injObj = At("injectionObj", 0, 0);
		cutTool = Tool("cutTool", -4.53f, 0, out cutRect);
		cutObj = At("cutObject", 0, 0, active: false);
		cutOpen = At("dummyCuttObject", 0, 0, active: false);
		stretchTool = Tool("stretchTool", -4.53f, 0.5f, out stretchRect);
		stretchObj = At("stretchObject", 0, 0, active: false);
		stretch2 = At("dummyStretch2", 0, 0);
		twizer = Play.Obj("twizerTool", -4.53f, -0.5f);
		twizer.AddComponent<Drag>();
		var tip = At("tip", -4.53f, -0.5f, null, twizer).AddComponent<tk2dSprite>();
		// The two cut pieces carry tags "1" and "2". While the tweezer holds one, its tag reads
		// "10" followed by its own tag.
		cut1 = At("cut1", 0.5f, 1.5f, "1");
		cut2 = At("cut2", 0.5f, -1.5f, "2");
		// The tray at x 3.71 has corner points tp1 and tp2 half a unit either side, plus its
		// placePoint in the middle.
		tray = At("tray", 3.71f, 0);
		At("tp1", 3.21f, -0.5f, null, tray);
		At("tp2", 4.21f, 0.5f, null, tray);
		At("placePoint", 3.71f, 0, null, tray);
		// The plaster is draggable and tagged "1", but stays inactive until the bone puzzle shows
		// it.
		plaster = Play.Obj("plaster", -1.5f, -3, "1");
		plaster.AddComponent<Drag>();
		plaster.SetActive(false);
		dummyPlaster = At("dummyPlaster", 0, 0, active: false);
		needle = Tool("stitchTool", -4.53f, 0, out needleRect);
		stitchAnim = At("dummyCutStitch", 0, 0, active: false);
		bandage = At("dummyBandage", 0, 0, active: false);
		// The scene script has to exist before Button, which sends every tap to scene.gameObject.
		scene = Play.Script<SurgeryScene>(s =>
		{
			s.injectionTool = injTool; s.injectionToolRect = injRect; s.injectionObj = injObj;
			s.cutTool = cutTool; s.cutToolRect = cutRect; s.cutObject = cutObj; s.dummyCuttObject = cutOpen;
			s.stretchTool = stretchTool; s.stretchToolRect = stretchRect; s.stretchObject = stretchObj; s.dummyStretch2 = stretch2;
			s.rectSpr = tip; s.plaster = plaster; s.dummyPlaster = dummyPlaster;
			s.needle = needle; s.needleRect = needleRect; s.dummyCutStitch = stitchAnim; s.dummyBandage = bandage;
		}, "SurgeryScene");
		// The closed dialog sits at x -4.04; the facts read x 0.03 once it is open.
		dialog = At("dialog", -4.04f, 4);
		dialogBtn = Button("dialogBtn", "onDialogBtn", 4, null);
		xray = Button("xray", "onXray", -7.04f, dialog);
		cotton = Button("cotton", "onCotton", -6.04f, dialog);
		knife = Button("knife", "onCutTool", -5.04f, dialog);
		stretch = Button("stretch", "onStretchTool", -4.04f, dialog);
		tweezer = Button("tweezer", "onTwizerTool", -3.04f, dialog);
		stitch = Button("stitch", "onStitch", -2.04f, dialog);
		xrayImg = Sprite("xrayImg", 2.5f, 3, 0);
		var x = Rubber("xrayTool", -4.53f, 3, xrayImg, "xrayLight");
		x.effectButton = xray;
		xrayTool = x.gameObject;
		// The knee over the middle, its collider around the origin, where a collider that is off lies.
		spritKnee = Sprite("spritKnee", 0.9f, 0, 0);
		spritKnee.GetComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		// Cotton tells the scene with "postCotonDone". Its collider stays off until the cotton
		// button opens the tool.
		var c = Rubber("cottonTool", -4.53f, -3, spritKnee, "spritCotton");
		c.targetObject = scene.gameObject;
		c.messageName = "postCotonDone";
		cottonTool = c.gameObject;
		cottonTool.collider.enabled = false;
	}

	GameObject Button(string name, string message, float x, GameObject parent)
	{
		// Every button sits at y 4, and a tap sends its message to the scene by name.
		var b = Play.Obj(name, x, 4, null, parent).AddComponent<tk2dButton>();
		b.targetObject = scene.gameObject;
		b.messageNameTD = message;
		return b.gameObject;
	}

	void Inject()
	{
		// From the injection tool's point to the origin, then 2.1 seconds for the injection to
		// finish.
		Play.Drag(P(-3, 2), P(0, 0));
		Host.Run(2.1f);
	}

	void OpenTool(GameObject button)
	{
		Tap(button);
		// A tap and then 0.6 seconds for the dialog or tool to move.
		Host.Run(0.6f);
	}

	[Fact]
	public void FootSelectionSetsTheMoldAndOpensTheStoryboard()
	{
		GameManager.Instance.moldSelected = 0;
		GameManager.Instance.i_SceneNo = 0;
		Play.Scene(2, "FootSelection");
		var feet = Play.Script<FootSelection>();
		Play.Frames(1);
		// One frame in, i_SceneNo is 2 and the ad interstitial set-up has been printed.
		Assert.Equal(2, GameManager.Instance.i_SceneNo);
		Assert.Contains("Ads: InitializeAdmobInterstitial", Play.Printed);
		// Button 3 sets mold 3 and loads level 3 after 0.6 seconds.
		feet.SendMessage("btnEvents", 3);
		Host.Run(0.6f);
		Assert.Equal(3, GameManager.Instance.moldSelected);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Empty(Host.Errors);

		// The surgery's back press is still held when the foot selection starts: it stays.
		Play.Scene(2, "FootSelection");
		Host.HoldKey(KeyCode.Escape, true);
		Host.Step();
		Play.Script<FootSelection>();
		Play.Frames(3);
		Host.HoldKey(KeyCode.Escape, false);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void StoryboardKeepsTheChosenBackdropsThenWindsToTheSurgery()
	{
		GameManager.Instance.moldSelected = 2;
		Play.Scene(3, "Storyboard");
		var backdrops = new GameObject[8];
		// Builds bg1, bg1-2, bg2, bg2-2 and so on. Index i maps to backdrop i / 2 + 1, with odd
		// indices taking "-2".
		for (int i = 0; i < 8; i++) backdrops[i] = At("bg" + (i / 2 + 1) + (i % 2 == 1 ? "-2" : ""), 0, 0);
		var board = Play.Script<Storyboard>();
		Play.Frames(1);
		// With mold 2, only indices 2 and 3 (bg2 and bg2-2) stay active.
		for (int i = 0; i < 8; i++) Assert.Equal(i / 2 == 1, backdrops[i].activeSelf);
		Assert.Equal(6, GameObject.Find("tear22").renderer.sortingOrder);
		// postCompleted plays "flip" and "IT HURTS" and only mold 2's tears, tear2 and tear22.
		board.SendMessage("postCompleted");
		Assert.True(Playing("flip") && Playing("IT HURTS"));
		Assert.True(GameObject.Find("tear2").particleSystem.isPlaying && GameObject.Find("tear22").particleSystem.isPlaying);
		Assert.False(GameObject.Find("tear1").particleSystem.isPlaying || GameObject.Find("tear11").particleSystem.isPlaying);
		Host.Run(2.1f);
		Assert.True(Playing("SPIN"));
		// After 2.1 seconds the wind transition to scene 4 is printed while level 3 is still
		// loaded. Level 4 loads 2 seconds later.
		Assert.Contains("wind transition to scene 4", Play.Printed);
		Assert.Equal(3, Application.loadedLevel);
		Host.Run(2f);
		Assert.Equal(4, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SurgeryOfMoldOneGoesFromTheInjectionToTheFinalScene()
	{
		Surgery(1);
		var bones = Bones(plaster, -9);
		Play.Frames(1);
		// counter 9 and isTaskPerforming true from Surgery both read as reset after one frame.
		Assert.Equal(0, SurgeryScene.counter);
		Assert.False(SurgeryScene.isTaskPerforming || injObj.activeSelf || stretch2.activeSelf);

		Play.Drag(P(-3, 2), P(0, 0));
		Assert.True(Playing("IT HURTS") && injObj.activeSelf && injObj.GetComponent<tk2dSpriteAnimator>().Playing);
		// The injection tool is hidden at alpha 0 while injObj animates. After 2.1 seconds the
		// tool is back at 1 and injObj is off.
		Assert.Equal(0f, Alpha(injTool));
		Host.Run(2.1f);
		Assert.False(injObj.activeSelf);
		Assert.Equal(1f, Alpha(injTool));

		OpenTool(dialogBtn);
		// Checked to three decimals: x 0.03 means the dialog is open.
		Assert.Equal(0.03f, dialog.transform.position.x, 3);

		OpenTool(xray);
		Assert.True(SurgeryScene.isTaskPerforming);
		DragOnto(xrayTool, xrayImg.transform.position, 5);
		Assert.Equal(1f, Alpha(xrayImg));
		// counter reads 1 as soon as the x-ray image reaches alpha 1, and 2 after 2.1 seconds,
		// when the light stops.
		Assert.Equal(1, SurgeryScene.counter);
		Host.Run(2.1f);
		Assert.Equal(2, SurgeryScene.counter);
		Assert.Equal(0f, Alpha(spritKnee));
		Assert.False(GameObject.Find("xrayLight").particleSystem.isPlaying);

		OpenTool(cotton);
		DragOnto(cottonTool, spritKnee.transform.position, 5);
		// Right after the drag, the cotton tool no longer has its DragAlphaINCMulti.
		Assert.Null(cottonTool.GetComponent<DragAlphaINCMulti>());
		Host.Run(2f);
		// Cotton leaves counter at 3 and both the knee and the injury image at alpha 0.
		Assert.Equal(3, SurgeryScene.counter);
		Assert.Equal(0f, Alpha(spritKnee));
		Assert.Equal(0f, Alpha(GameObject.Find("injuryImg")));
		Assert.False(GameObject.Find("spritCotton").particleSystem.isPlaying);

		OpenTool(knife);
		DragOnto(cutTool, P(0, 0));
		Assert.True(Playing("cutSound") && cutObj.activeSelf);
		Host.Run(2.1f);
		// The cut brings counter to 4, swaps the cut animation for the open cut and stops cutObj.
		Assert.Equal(4, SurgeryScene.counter);
		Assert.True(cutOpen.activeSelf);
		Assert.False(cutObj.activeSelf);
		Host.Run(1f);

		OpenTool(stretch);
		DragOnto(stretchTool, P(0, 0.5f));
		Assert.True(stretchObj.activeSelf);
		Host.Run(2.1f);
		Assert.Equal(5, SurgeryScene.counter);
		// Stretching brings counter to 5 and puts "stars" at (6, -1), the point of loc1.
		Assert.Equal(P(6, -1), GameObject.Find("stars").transform.position);
		Assert.True(stretch2.activeSelf);
		Assert.False(stretchObj.activeSelf);

		OpenTool(tweezer);
		// Each piece is picked up, then dropped on the tray with a "click". Its tag returns to the
		// plain value, and 0.4 seconds later it is hidden.
		foreach (var piece in new[] { cut1, cut2 })
		{
			string tag = piece.tag;
			DragOnto(twizer, piece.transform.position);
			Assert.Equal("10" + tag, piece.tag);
			Host.Run(0.6f);
			DragOnto(twizer, tray.transform.position);
			Assert.True(Playing("click"));
			Assert.Equal(tag, piece.tag);
			Host.Run(0.4f);
			Assert.False(piece.activeSelf);
		}
		Host.Run(3f);
		// Once both pieces are gone, counter is 6, the tweezer is back at x -4.53 and the bone
		// puzzle has risen from y -9 to 0.
		Assert.Equal(6, SurgeryScene.counter);
		Assert.Equal(-4.53f, twizer.transform.position.x, 3);
		Assert.Equal(0f, bones.transform.position.y, 3);

		// All six bones go on their own outlines. The plaster shows 0.6 seconds later and is laid
		// at the origin.
		for (int i = 1; i < 7; i++) PlaceBone(i, i);
		Host.Run(0.6f);
		Assert.True(plaster.activeSelf);
		DragOnto(plaster, P(0, 0));
		Assert.True(dummyPlaster.activeSelf);
		Assert.Equal(0f, Alpha(plaster));
		Host.Run(1.5f);
		// The plaster step ends at counter 7, with the stretch objects and plaster overlay off and
		// the stretch tool back at alpha 1.
		Assert.Equal(7, SurgeryScene.counter);
		Assert.False(dummyPlaster.activeSelf || stretch2.activeSelf || stretchObj.activeSelf);
		Assert.Equal(1f, Alpha(stretchTool));
		Host.Run(1f);

		OpenTool(stitch);
		DragOnto(needle, P(0, 0));
		// The stitch animation plays and the open cut goes away. The bandage shows after 6.1
		// seconds, with level 4 still loaded.
		Assert.True(stitchAnim.activeSelf && stitchAnim.GetComponent<tk2dSpriteAnimator>().Playing);
		Assert.False(cutOpen.activeSelf);
		Host.Run(6.1f);
		Assert.True(bandage.activeSelf);
		Assert.Equal(4, Application.loadedLevel);
		Host.Run(3f);
		// Level 5, the final scene, loads 3 seconds after the bandage.
		Assert.Equal(5, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BonePuzzleTakesEachPieceOnItsOwnOutlineThenShowsThePlaster()
	{
		GameManager.Instance.bonePlaceDone = false;
		Play.Scene(4, "Surgery");
		var plaster = At("plaster", -1.5f, -3, active: false);
		var puzzle = Bones(plaster, 0);
		Play.Frames(1);
		// Piece 1 on outline 2 keeps its tag "1" and leaves outline 2 at alpha 0, so a piece
		// counts only on its own outline.
		PlaceBone(1, 2);
		Assert.Equal("1", GameObject.Find("boneP1").tag);
		Assert.Equal(0f, Alpha(GameObject.Find("dummyP2")));
		for (int i = 1; i < 7; i++) PlaceBone(i, i);
		for (int i = 1; i < 7; i++)
		{
			// When all six are placed, each outline shows at alpha 1, each piece is hidden at
			// alpha 0, and bigBone is at 1.
			Assert.Equal(1f, Alpha(GameObject.Find("dummyP" + i)));
			Assert.Equal(0f, Alpha(GameObject.Find("boneP" + i)));
		}
		Assert.Equal(1f, Alpha(GameObject.Find("bigBone")));
		// bonePlaceDone is still false right after the last piece and turns true within 0.6
		// seconds, together with the plaster.
		Assert.False(GameManager.Instance.bonePlaceDone);
		Host.Run(0.6f);
		Assert.True(GameManager.Instance.bonePlaceDone);
		Assert.True(plaster.activeSelf);
		Host.Run(1.5f);
		// 1.5 seconds later the puzzle has moved down to y -9 and the tray sits at x 1.39.
		Assert.Equal(-9f, puzzle.transform.position.y, 3);
		Assert.Equal(1.39f, GameObject.Find("tray").transform.position.x, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DrillPuzzlePlacesAndDrillsFourPiecesThenGivesBackTheStretchTool()
	{
		var puzzle = Drills();
		// The machine's collider is off at this point, so this drag leaves it at (3, -3).
		DragOnto(machine, Outline(1).transform.position);
		Assert.Equal(P(3, -3), machine.transform.position);
		// Pieces go on mirrored outlines: piece 1 on outline 4, piece 4 on outline 1. Each outline
		// i still becomes "10" followed by i at alpha 1.
		for (int i = 1; i < 5; i++) DragOnto(GameObject.Find("boneN" + i), Outline(5 - i).transform.position);
		for (int i = 1; i < 5; i++)
		{
			Assert.Equal("10" + i, Outline(i).tag);
			Assert.Equal(1f, Alpha(Outline(i)));
		}
		Host.Run(1.1f);
		// After 1.1 seconds the drill runs over outline 1, starts its sound and nail animation,
		// and sets the tag from "101" to "1".
		DragOnto(machine, Outline(1).transform.position);
		Assert.True(Playing("Electric Drill 02") && GameObject.Find("drillNail").GetComponent<tk2dSpriteAnimator>().Playing);
		Assert.Equal("1", Outline(1).tag);
		for (int i = 2; i < 5; i++) DragOnto(machine, Outline(i).transform.position);
		for (int i = 1; i < 5; i++) Assert.Equal("" + i, Outline(i).tag);
		// With all four drilled, counter is 7 and the puzzle is at y -9 after 3 seconds. The
		// stretch tool is back at x -4.53 one second later.
		Host.Run(3f);
		Assert.Equal(7, SurgeryScene.counter);
		Assert.Equal(-9f, puzzle.transform.position.y, 3);
		Assert.False(stretch2.activeSelf || dummyPlaster.activeSelf);
		Assert.Equal(1f, Alpha(stretchTool));
		Host.Run(1f);
		Assert.Equal(-4.53f, stretchTool.transform.position.x, 3);
		Assert.False(Playing("Electric Drill 02"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FinalSceneShowsTheCharacterSwapsTheAmbulancesAndGoesHome()
	{
		GameManager.Instance.moldSelected = 3;
		Play.Scene(5, "Final");
		var characters = new GameObject[5];
		// Index 0 stays null; characters 1 to 4 are built, and mold 3 leaves only character3
		// active.
		for (int i = 1; i < 5; i++) characters[i] = At("character" + i, 0, 0);
		var a1 = At("ambulance1", -0.7254804f, -1);
		var a2 = At("ambulance2", 5, -1);
		var home = At("home", 5, 3);
		var music = At("bgSound", 0, 0);
		var final = Play.Script<FinalScene>();
		Play.Frames(1);
		for (int i = 1; i < 5; i++) Assert.Equal(i == 3, characters[i].activeSelf);
		Host.Run(1f);
		// After 1 second, home has moved to x 1.61 and the tires are not yet running.
		Assert.Equal(1.61f, home.transform.position.x, 3);
		Assert.False(GameObject.Find("tire1").GetComponent<iTween>().isRunning);

		// The first onAmbulance starts the tires. The second sends ambulance1 to x -5 and brings
		// ambulance2 to the first one's x. The third swaps them back and stops the tires.
		final.SendMessage("onAmbulance");
		Host.Run(0.5f);
		Assert.True(GameObject.Find("tire1").GetComponent<iTween>().isRunning);
		final.SendMessage("onAmbulance");
		Host.Run(1.6f);
		Assert.Equal(-5f, a1.transform.position.x, 3);
		Assert.Equal(-0.7254804f, a2.transform.position.x, 3);
		final.SendMessage("onAmbulance");
		Host.Run(2.1f);
		Assert.Equal(-0.7254804f, a1.transform.position.x, 3);
		Assert.Equal(5f, a2.transform.position.x, 3);
		Assert.False(GameObject.Find("tire1").GetComponent<iTween>().isRunning);

		// Button 1 destroys bgSound at once, so the destroyed object compares equal to null. Level
		// 1 loads on the next frame.
		final.SendMessage("btnEvents", 1);
		Assert.True(music == null);
		Play.Frames(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AToolButtonWorksOnlyAtItsStep()
	{
		Surgery(1);
		Play.Frames(1);
		Inject();
		OpenTool(dialogBtn);
		// Before the x-ray step, each other tool button is tapped. None of the tools leaves x
		// -4.53, and no task starts.
		foreach (var button in new[] { cotton, knife, stretch, tweezer, stitch }) Tap(button);
		Host.Run(0.6f);
		foreach (var tool in new[] { cottonTool, cutTool, stretchTool, twizer, needle })
			Assert.Equal(-4.53f, tool.transform.position.x, 3);
		Assert.False(SurgeryScene.isTaskPerforming);
		OpenTool(xray);
		// The x-ray button moves its tool to x -1.5 and starts a task.
		Assert.Equal(-1.5f, xrayTool.transform.position.x, 3);
		Assert.True(SurgeryScene.isTaskPerforming);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheToolDialogOpensOnlyAfterTheInjectionAndNotDuringATask()
	{
		Surgery(1);
		Play.Frames(1);
		// Before the injection the dialog button does nothing, so the dialog stays at -4.04.
		OpenTool(dialogBtn);
		Assert.Equal(-4.04f, dialog.transform.position.x, 3);
		Inject();
		OpenTool(dialogBtn);
		Assert.Equal(0.03f, dialog.transform.position.x, 3);
		OpenTool(xray);
		// During the x-ray task, the dialog button leaves the dialog where it is. After the task
		// it closes back to -4.04.
		OpenTool(dialogBtn);
		Assert.Equal(0.03f, dialog.transform.position.x, 3);
		DragOnto(xrayTool, xrayImg.transform.position, 5);
		Host.Run(1.9f);
		OpenTool(dialogBtn);
		Assert.Equal(-4.04f, dialog.transform.position.x, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void APlacedPieceCountsOnce()
	{
		// Bone puzzle: piece 1 laid on its outline a second time is not a second piece.
		GameManager.Instance.bonePlaceDone = false;
		Play.Scene(4, "Surgery");
		var plaster = At("plaster", -1.5f, -3, active: false);
		Bones(plaster, 0);
		Play.Frames(1);
		// Piece 1 is placed, dragged back near its start and placed again, then pieces 2 to 5
		// follow. That makes five distinct pieces out of six, so bigBone stays at 0 and the
		// plaster stays off.
		PlaceBone(1, 1);
		DragOnto(GameObject.Find("boneP1"), P(-2.5f, -1.8f));
		PlaceBone(1, 1);
		for (int i = 2; i < 6; i++) PlaceBone(i, i);
		Host.Run(1.5f);
		Assert.Equal(0f, Alpha(GameObject.Find("bigBone")));
		Assert.False(plaster.activeSelf || GameManager.Instance.bonePlaceDone);
		Assert.Empty(Host.Errors);

		// Drill puzzle: the drill passed again over a drilled outline does not drill another.
		Drills();
		for (int i = 1; i < 5; i++) DragOnto(GameObject.Find("boneN" + i), Outline(i).transform.position);
		Host.Run(1.1f);
		// The drill passes over outline 1 four times, leaving to a point below it between passes.
		// Only outline 1 is drilled: counter stays 6, outline 2 stays "102" and the stretch tool
		// stays hidden.
		for (int k = 0; k < 4; k++)
		{
			DragOnto(machine, Outline(1).transform.position);
			DragOnto(machine, P(-1.5f, 0));
		}
		Host.Run(3.5f);
		Assert.Equal(6, SurgeryScene.counter);
		Assert.Equal("1", Outline(1).tag);
		Assert.Equal("102", Outline(2).tag);
		Assert.Equal(0f, Alpha(stretchTool));
		Assert.Empty(Host.Errors);
	}
}
