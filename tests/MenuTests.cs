// Splash, main menu, rating dialog, station selection, store and share panel,
// each started as its scene starts it and driven through the host side.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Regex.Escape makes dots, parentheses and quotes literal, so this returns the number of
	/// non-overlapping copies of part in everything printed so far.
	/// </summary>
	static int Count(string part) { return Regex.Matches(Play.Printed, Regex.Escape(part)).Count; }

	/// <summary>
	/// Passes when actual is within 0.001 of expected on either side; for example -1.9855 passes
	/// for -1.98513.
	/// </summary>
	static void Near(float expected, float actual) { Assert.InRange(actual, expected - 0.001f, expected + 0.001f); }

	/// <summary>
	/// Compares only x and y, each through Near; z is never checked.
	/// </summary>
	static void At(Vector3 expected, GameObject go)
	{
		Near(expected.x, go.transform.position.x);
		Near(expected.y, go.transform.position.y);
	}

	[Fact]
	public void SplashCountsLaunchSpawnsSquishableInsectsAndLoadsMenu()
	{
		Play.Scene(0, "Splash");
		// Set before the script starts. After one step the splash is expected to have raised the
		// count from 2 to 3.
		PlayerPrefs.SetInt("rating_dialog", 2);
		var p = Enumerable.Range(1, 11).Select(k => new GameObject("p" + k)).ToArray();
		// Eleven spawn parents p1..p11 lie along y 3 at x = 2k - 10, so from -10 for k 0 up to 10
		// for k 10.
		for (int k = 0; k < p.Length; k++) p[k].transform.position = new Vector3(k * 2 - 10, 3, 0);
		// gm1 lies below the spawn row. Insects walk towards it, which is why the test checks that
		// y drops below 3.
		new GameObject("gm1").transform.position = new Vector3(0, -3, 0);
		var wall = new GameObject("wall").AddComponent<tk2dSprite>();
		var stars = new GameObject("starsOnKill");
		var squish = new GameObject("squishSound");
		var sparkle = new GameObject("sparkle");
		Play.Script<Splash>();
		Host.Step();
		Assert.Equal(3, PlayerPrefs.GetInt("rating_dialog"));
		Assert.Equal(20, stars.renderer.sortingOrder);
		// Collects every child of the p parents, hidden ones included, so a squished insect still
		// counts; the 2 after the first squish relies on this.
		Func<GameObject[]> insects = () => p.SelectMany(q => q.transform.Cast<Transform>()).Select(t => t.gameObject).ToArray();

		// No insect exists 0.55 s in, and exactly one exists by about 0.65 s.
		Host.Run(0.55f);
		Assert.Empty(insects());
		Host.Run(0.1f);
		var insect = Assert.Single(insects());
		Assert.Equal("insect1", insect.name);
		// The tag holds the insect's type n, from 1 to 4. It picks both the sprite from the wall's
		// collection and the walking clip "insect" + n.
		int n = int.Parse(insect.tag);
		Assert.InRange(n, 1, 4);
		Assert.Equal(wall.Collection.GetSpriteIdByName("insect" + n), insect.GetComponent<tk2dSprite>().spriteId);
		Assert.Equal("insect" + n, insect.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);

		// It walks towards gm1 until tapped, then stays squished where it was.
		Host.Run(0.3f);
		var walked = insect.transform.position;
		Assert.True(walked.y < 3);
		// A tap plays the squish sound and switches to the clip "insect n_n", for example
		// "insect3_3" for type 3.
		Play.Tap(walked);
		var tapped = insect.transform.position;
		Assert.True(squish.audio.isPlaying);
		var animator = insect.GetComponent<tk2dSpriteAnimator>();
		Assert.Equal("insect" + n + "_" + n, animator.CurrentClip.name);
		Assert.True(animator.Playing);
		// The squished insect stays visible for 0.4 s and is hidden by 0.5 s. Then the stars burst
		// where it was tapped and the sparkle sound plays.
		Host.Run(0.4f);
		Assert.True(insect.activeSelf);
		Assert.False(stars.particleSystem.isPlaying);
		Host.Run(0.1f);
		Assert.False(insect.activeSelf);
		Assert.Equal(tapped, insect.transform.position);
		Assert.Equal(tapped, stars.transform.position);
		Assert.True(stars.particleSystem.isPlaying);
		Assert.True(sparkle.audio.isPlaying);
		Assert.Equal(2, insects().Length);

		// About 4.85 s in, scene 0 is still loaded with eight insects, the eighth due at 4.8 s.
		// 0.1 s later the menu, scene 1, has loaded.
		Host.Run(3.4f);
		Assert.Equal(0, Application.loadedLevel);
		// One every 0.6 s, each under one of p1..p11 and of a type 1..4.
		Assert.Equal(8, insects().Length);
		Assert.All(insects(), i => Assert.InRange(int.Parse(i.tag), 1, 4));
		Host.Run(0.1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}

	static MainMenu Menu(GameObject character = null)
	{
		// Play.Script's callback sets character before Awake; when none is passed, a fresh
		// "character" object is used.
		return Play.Script<MainMenu>(m => m.character = character ?? new GameObject("character"));
	}

	[Fact]
	public void MainMenuIntroRateDialogAdsBackKeyAndPlay()
	{
		Play.Scene(1, "MainMenu");
		// Entering the menu is expected to reset i_SceneNo from 11 to 1 on the first step.
		GameManager.Instance.i_SceneNo = 11;
		GameManager.Instance.onceLaterPressed = false;
		// Launch count 3 with "later" not yet pressed is the case that shows the rating dialog.
		PlayerPrefs.SetInt("rating_dialog", 3);
		var dialog = Play.Obj("RatingDialog", 6, 6);
		var character = new GameObject("character");
		character.SetActive(false);
		var menu = Menu(character);
		Host.Step();
		Assert.Equal(1, GameManager.Instance.i_SceneNo);
		Assert.Equal(1, Count("Ads: ShowAdmobInterstitial"));
		Assert.Equal(1, Count("Flurry event \"MainMenu Scene\""));

		// The character stays hidden for 1.85 s and appears by 1.95 s.
		Host.Run(1.85f);
		Assert.False(character.activeSelf);
		Host.Run(0.1f);
		Assert.True(character.activeSelf);
		Host.Run(0.1f);
		// By about 2.05 s the dialog has moved from (6, 6) to near the centre.
		At(new Vector3(-0.1140528f, -0.2920271f, 0), dialog);
		// By about 4.55 s the title, the play button and the four lower buttons have slid to their
		// resting x or y.
		Host.Run(2.5f);
		Near(-1.98513f, GameObject.Find("title").transform.position.x);
		Near(-2.09f, GameObject.Find("play").transform.position.x);
		foreach (var b in new[] { "store", "morefun", "removeads", "restore" })
			Near(-1.869743f, GameObject.Find(b).transform.position.y);
		Assert.True(GameObject.Find("ping").audio.isPlaying);
		Assert.Equal(0, Count("Ads: HideAdmob"));

		// Ads removed by a purchase while the menu is open: the banner is hidden once.
		PlayerPrefsX.SetBool("removeads", false);
		// Three frames pass, yet the banner hide is logged only once, not once per frame.
		Play.Frames(3);
		Assert.Equal(1, Count("Ads: HideAdmob"));

		// The back key asks the phone's exit alert; its answer comes back as exitGame.
		Host.HoldKey(KeyCode.Escape, true);
		Play.Frames(2);
		Host.HoldKey(KeyCode.Escape, false);
		// The alert is only logged. QuitRequested turns true only when exitGame receives "yes"
		// through SendMessage.
		Assert.Equal(1, Count(".showAlert(exitGame, MainMenu, Are you sure you want to exit ?)"));
		Assert.False(Host.QuitRequested);
		GameObject.Find("MainMenu").SendMessage("exitGame", "yes");
		Assert.True(Host.QuitRequested);

		// Button 2 waits between 0.85 and 0.95 s before loading scene 2.
		menu.SendMessage("btnEvents", 2);
		Host.Run(0.85f);
		Assert.Equal(1, Application.loadedLevel);
		Host.Run(0.1f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MainMenuRateDialogOnlyOnThirdLaunchesBeforeLaterAndNoAdsOnceRemoved()
	{
		// Launch 4: no dialog. Ads removed before: the banner is hidden once and no interstitial.
		Play.Scene(1, "MainMenu");
		GameManager.Instance.onceLaterPressed = false;
		// removeads is false before start, so the expected result is one hide, no interstitial and
		// no menu analytics event.
		PlayerPrefs.SetInt("rating_dialog", 4);
		PlayerPrefsX.SetBool("removeads", false);
		var dialog = Play.Obj("RatingDialog", 6, 6);
		Menu();
		Host.Run(2.5f);
		// Staying at (6, 6) means the dialog never slid in.
		At(new Vector3(6, 6, 0), dialog);
		Assert.Equal(1, Count("Ads: HideAdmob"));
		Assert.Equal(0, Count("Ads: ShowAdmobInterstitial"));
		Assert.Equal(0, Count("MainMenu Scene"));
		Assert.Empty(Host.Errors);

		// Launch 6 after "later" was pressed: no dialog.
		Play.Scene(1, "MainMenu");
		GameManager.Instance.onceLaterPressed = true;
		PlayerPrefs.SetInt("rating_dialog", 6);
		dialog = Play.Obj("RatingDialog", 6, 6);
		Menu();
		Host.Run(2.5f);
		At(new Vector3(6, 6, 0), dialog);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MainMenuMoreFunRestoreAndStore()
	{
		Play.Scene(1, "MainMenu");
		GameManager.Instance.restoreButtonClicked = false;
		var menu = Menu();
		Host.Step();
		// Button 1 logs MoreFun once and is still in scene 1 a full second later.
		menu.SendMessage("btnEvents", 1);
		Host.Run(1);
		Assert.Equal(1, Count("MoreFun"));
		Assert.Equal(1, Application.loadedLevel);

		// With the network reported down, restore shows the connectivity dialog, never calls the
		// restore API, and leaves restoreButtonClicked false.
		TestingSDK.networkConnectedForTests = false;
		menu.SendMessage("restore");
		Assert.Equal(1, Count("showMessageDialog \"Internet connectivity problem!\""));
		Assert.Equal(0, Count("restoreCompletedTransactions"));
		Assert.False(GameManager.Instance.restoreButtonClicked);
		TestingSDK.networkConnectedForTests = true;
		menu.SendMessage("restore");
		// Online, restore is called and the flag is set. The dialog count staying at 1 shows that
		// no second message appeared.
		Assert.Equal(1, Count("StoreKit: restoreCompletedTransactions"));
		Assert.True(GameManager.Instance.restoreButtonClicked);
		Assert.Equal(1, Count("showMessageDialog"));
		TestingSDK.networkConnectedForTests = null;

		// Button 11 uses the same 0.85 to 0.95 s delay and loads the store, scene 11.
		menu.SendMessage("btnEvents", 11);
		Host.Run(0.85f);
		Assert.Equal(1, Application.loadedLevel);
		Host.Run(0.1f);
		Assert.Equal(11, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void RatingDialogMailRateAndClose()
	{
		Play.Scene(1, "MainMenu");
		// The script runs on an object named "RatingDialog", placed at (1, 2) so its slide out can
		// be measured.
		var rating = Play.Script<Rating>(null, "RatingDialog");
		rating.transform.position = new Vector3(1, 2, 0);
		Host.Step();

		GameManager.Instance.onceLaterPressed = false;
		// Each choice sets onceLaterPressed. Mail opens a mailto link with a subject, and 0.6 s
		// later the dialog sits at x -6 with its y unchanged.
		rating.SendEmail();
		Assert.True(GameManager.Instance.onceLaterPressed);
		Assert.Matches(@"Application\.OpenURL: mailto:[^@\s]+@[^?\s]+\?subject=Feeback&body=\r?\n", Play.Printed);
		Host.Run(0.6f);
		At(new Vector3(-6, 2, 0), rating.gameObject);

		GameManager.Instance.onceLaterPressed = false;
		// Put back at (1, 2) so the second slide starts from the same point.
		rating.transform.position = new Vector3(1, 2, 0);
		rating.rateUs();
		Assert.True(GameManager.Instance.onceLaterPressed);
		// RatingDate must parse as a DateTime from the last minute, allowing one second ahead.
		var rated = DateTime.Parse(PlayerPrefs.GetString("RatingDate"));
		Assert.InRange(rated, DateTime.Now.AddMinutes(-1), DateTime.Now.AddSeconds(1));
		Assert.Matches(@"Application\.OpenURL: https://play\.google\.com/store/apps/details\?id=\S+", Play.Printed);
		Host.Run(0.6f);
		At(new Vector3(-6, 2, 0), rating.gameObject);

		GameManager.Instance.onceLaterPressed = false;
		// The dialog object already compares equal to null afterwards, through Unity's overloaded
		// ==.
		rating.destroyDialog();
		Assert.True(GameManager.Instance.onceLaterPressed);
		Assert.True(rating.gameObject == null);
		Assert.Empty(Host.Errors);
	}

	// The selection screen: its station buttons under "buttons" touch onSelection, as in the scene.
	static GameObject[] Selection(out SelectionScene scene, out tk2dCamera cam)
	{
		// Five stations sit 2 apart from x -4 to 4 under "buttons". Each has a target "<name>P" at
		// (i - 2, 1), where the camera heads when that station is chosen; for example sinkP is at
		// (-2, 1).
		var camera = new GameObject("tk2dCamera");
		cam = camera.AddComponent<tk2dCamera>();
		var buttons = new GameObject("buttons");
		var names = new[] { "sink", "oven", "fridge", "table", "stove" };
		var stations = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			stations[i] = Play.Obj(names[i], i * 2 - 4, 0, null, buttons);
			new GameObject(names[i] + "P").transform.position = new Vector3(i - 2, 1, 0);
		}
		new GameObject("lock1");
		new GameObject("lock2");
		// Buttons are added after the script exists so each can target it. sendObject passes the
		// touched station along with onSelection.
		scene = Play.Script<SelectionScene>();
		foreach (var s in stations)
		{
			var b = s.AddComponent<tk2dButton>();
			b.targetObject = scene.gameObject;
			b.messageNameTD = "onSelection";
			b.sendObject = true;
		}
		return stations;
	}

	[Fact]
	public void SelectionShowsUnlockedStationsAndZoomsIntoTheChosenOne()
	{
		Play.Scene(2, "SelectionScene");
		// Table cleared and seconed_level_lock false: lock2 is hidden, while lock1 stays until
		// forth_level_lock is also false.
		GameManager.Instance.tableSceneCleared = true;
		PlayerPrefsX.SetBool("seconed_level_lock", false);
		SelectionScene scene;
		tk2dCamera cam;
		var stations = Selection(out scene, out cam);
		var tableSprite = stations[3].AddComponent<tk2dSprite>();
		tableSprite.Collection.GetSpriteIdByName("Kitchen_Table_Button1");
		var lock1 = GameObject.Find("lock1");
		var lock2 = GameObject.Find("lock2");
		Host.Step();
		Assert.True(lock1.activeSelf);
		Assert.False(lock2.activeSelf);
		// Every station gets a BlinkEffect, and the cleared table shows its second sprite.
		Assert.All(stations, s => Assert.NotNull(s.GetComponent<BlinkEffect>()));
		Assert.Equal(tableSprite.Collection.GetSpriteIdByName("Kitchen_Table_Button2"), tableSprite.spriteId);
		Assert.NotEqual(0, tableSprite.spriteId);
		Assert.Equal(1, Count("Ads: ShowLeadboltInterstitial"));
		Assert.Equal(1, Count("Ads: InitializeAdmobInterstitial"));
		Assert.Equal(1, Count("Flurry event \"Selection Scene\""));

		// The stove is bought while the screen is open.
		PlayerPrefsX.SetBool("forth_level_lock", false);
		// A single step is enough for the open screen to notice the new key and hide lock1.
		Host.Step();
		Assert.False(lock1.activeSelf);

		// Choosing the sink moves the camera to sinkP at (-2, 1) with zoom between 1.3 and 2.2
		// after 1.5 s. The zoom passes 4 before the sink level, scene 8, loads within 12 s.
		Play.Tap(stations[0].transform.position);
		Host.Run(1.5f);
		At(new Vector3(-2, 1, 0), cam.gameObject);
		Assert.InRange(cam.ZoomFactor, 1.3f, 2.2f);
		Host.Run(12, () => Application.loadedLevel != 2);
		Assert.Equal(8, Application.loadedLevel);
		Assert.True(cam.ZoomFactor > 4);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SelectionLockedStationOpensStoreOnlyFirstChoiceCountsAndBackKey()
	{
		Play.Scene(2, "SelectionScene");
		// With removeads false, neither an ad line nor the analytics event is printed.
		PlayerPrefsX.SetBool("removeads", false);
		SelectionScene scene;
		tk2dCamera cam;
		var stations = Selection(out scene, out cam);
		var locks = new[] { GameObject.Find("lock1"), GameObject.Find("lock2") };
		Host.Step();
		// With no lock keys set, both locks show.
		Assert.All(locks, l => Assert.True(l.activeSelf));
		Assert.DoesNotContain("Ads:", Play.Printed);
		Assert.DoesNotContain("Selection Scene", Play.Printed);

		// The locked stove goes to the store; the oven touched after it is ignored.
		Play.Tap(stations[4].transform.position);
		Play.Tap(stations[1].transform.position);
		// The locked stove leads to the store, scene 11, with the camera over stoveP at (2, 1).
		Host.Run(12, () => Application.loadedLevel != 2);
		Assert.Equal(11, Application.loadedLevel);
		At(new Vector3(2, 1, 0), cam.gameObject);
		Assert.Empty(Host.Errors);

		// The locked sink too.
		Play.Scene(2, "SelectionScene");
		stations = Selection(out scene, out cam);
		Host.Step();
		// In a fresh scene with no keys set, the sink counts as locked too.
		Play.Tap(stations[0].transform.position);
		Host.Run(12, () => Application.loadedLevel != 2);
		Assert.Equal(11, Application.loadedLevel);
		Assert.Empty(Host.Errors);

		Play.Scene(2, "SelectionScene");
		Selection(out scene, out cam);
		Host.Step();
		// Escape returns to the main menu, scene 1, after one step.
		Host.HoldKey(KeyCode.Escape, true);
		Host.Step();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// An unset key reads true, so everything stays locked until a purchase writes false.
	/// </summary>
	static bool Locked(string key) { return PlayerPrefsX.GetBool(key, true); }

	[Fact]
	public void StoreRefusesUnpaidPurchaseUnlocksBoughtOneAndGoesBack()
	{
		Play.Scene(11, "StoreScene");
		// Clears the simulated purchases so the store starts with nothing owned.
		GoogleIAB.resetForTests();
		// Coming from selection (scene 2), the store destroys storeSound within three frames;
		// coming from the menu it keeps it.
		GameManager.Instance.i_SceneNo = 2;
		var sound = new GameObject("storeSound");
		var store = Play.Script<SSTouchScript>();
		Play.Frames(3);
		Assert.True(sound == null);
		// Start queries the inventory once and finds no purchases among four products.
		Assert.Equal(1, Count("Billing: queryInventory"));
		Assert.Equal(1, Count("total purchases: 0, total skus: 4"));

		// An unpaid buy-all fails, logs one failure and writes none of the three keys.
		store.Buy_All_ButtonClick();
		Play.Frames(2);
		Assert.Equal(1, Count("purchaseFailedEvent"));
		Assert.DoesNotContain(new[] { "seconed_level_lock", "forth_level_lock", "removeads" }, PlayerPrefs.HasKey);

		// Marking one sku as bought makes the next purchase succeed, and it unlocks only
		// seconed_level_lock.
		GoogleIAB.markBoughtForTests("pkw_unlock_second_level");
		store.BuySecondLevel();
		Play.Frames(2);
		Assert.False(Locked("seconed_level_lock"));
		Assert.True(Locked("forth_level_lock"));
		Assert.True(Locked("removeads"));

		// Back returns to the scene stored in i_SceneNo, here 2.
		store.onBackButton();
		Host.Step();
		Assert.Equal(2, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StoreUnlocksEachBoughtProductAndOwnedOnesFoundAtStart()
	{
		// Owned before the store opens: the inventory unlocks them. From the menu the sound stays.
		Play.Scene(11, "StoreScene");
		GoogleIAB.resetForTests();
		// Products owned before start are unlocked by the inventory query alone, without any
		// button press.
		GoogleIAB.markBoughtForTests("pkw_unlock_all");
		GoogleIAB.markBoughtForTests("pkw_removeads");
		GameManager.Instance.i_SceneNo = 1;
		var sound = new GameObject("storeSound");
		var store = Play.Script<SSTouchScript>();
		Play.Frames(3);
		Assert.True(sound != null);
		Assert.False(Locked("seconed_level_lock"));
		Assert.False(Locked("forth_level_lock"));
		Assert.False(Locked("removeads"));
		store.backButton();
		Host.Step();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Host.Errors);

		// Opens a fresh store and lets it read the inventory before marking the sku bought, so
		// only the pressed button's purchase can unlock. Each key must be unlocked exactly when it
		// is listed.
		Action<Action<SSTouchScript>, string, string[]> buy = (press, sku, unlocked) =>
		{
			Play.Scene(11, "StoreScene");
			GoogleIAB.resetForTests();
			var s = Play.Script<SSTouchScript>();
			Play.Frames(3);
			GoogleIAB.markBoughtForTests(sku);
			press(s);
			Play.Frames(2);
			foreach (var key in new[] { "seconed_level_lock", "forth_level_lock", "removeads" })
				Assert.Equal(!unlocked.Contains(key), Locked(key));
			Assert.Empty(Host.Errors);
		};
		// Unlocking all opens both level keys but leaves removeads set.
		buy(s => s.Buy_All_ButtonClick(), "pkw_unlock_all", new[] { "seconed_level_lock", "forth_level_lock" });
		buy(s => s.BuyForthLevel(), "pkw_unlock_forth_level", new[] { "forth_level_lock" });
		buy(s => s.onRemoveAds(), "pkw_removeads", new[] { "removeads" });
		// Cleared again so later tests see no owned products.
		GoogleIAB.resetForTests();
	}

	static FSCMainScript Panel(out GameObject buttons, out GameObject btn)
	{
		// buttons and FinalSceneObject exist before the panel starts, and btn is handed in before
		// Awake. The step then runs the panel's first frame.
		buttons = new GameObject("buttons");
		new GameObject("FinalSceneObject");
		var b = btn = new GameObject("btn");
		var panel = Play.Script<FSCMainScript>(f => f.btn = b);
		Host.Step();
		return panel;
	}

	/// <summary>
	/// Where captures are written; each capture check deletes it first.
	/// </summary>
	static string Screenshot { get { return Path.Combine(Application.persistentDataPath, "screenshot.png"); } }

	[Fact]
	public void SharePanelSlidesCapturesSharesMasksAndLeaves()
	{
		// Logged out first so the login below starts from nothing.
		FB.Logout();
		Play.Scene(9, "AllOverKitchenScene");
		GameManager.Instance.isDialogVisible = false;
		GameObject buttons, btn;
		var panel = Panel(out buttons, out btn);
		Assert.Same(panel, FSCMainScript.Instance);
		var slide = GameObject.Find("FinalSceneObject");

		// onBtn hides btn. The panel reaches x -1.39 after 0.6 s, is still between -1.3 and -0.1
		// at 5.4 s, and is back at 0 by 5.6 s with btn shown again.
		panel.SendMessage("onBtn");
		Assert.False(btn.activeSelf);
		Host.Run(0.6f);
		Near(-1.39f, slide.transform.position.x);
		Host.Run(4.8f);
		Assert.InRange(slide.transform.position.x, -1.3f, -0.1f);
		Assert.False(btn.activeSelf);
		Host.Run(0.2f);
		Near(0, slide.transform.position.x);
		Assert.True(btn.activeSelf);
		// The ad shows on the first slide only; a second slide leaves the count at 1.
		Assert.Equal(1, Count("Ads: ShowChartboost"));
		panel.SendMessage("onBtn");
		Host.Run(5.6f);
		Assert.True(btn.activeSelf);
		Assert.Equal(1, Count("Ads: ShowChartboost"));

		// Capture: the buttons leave the picture; the phone saves it and calls back.
		File.Delete(Screenshot);
		// Capture hides the buttons and writes the image file before returning, so it can be read
		// back before the callback.
		panel.SendMessage("CaptureButtonUp");
		Assert.False(buttons.activeSelf);
		var png = File.ReadAllBytes(Screenshot);
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
		Assert.Equal("IHDR", System.Text.Encoding.ASCII.GetString(png, 12, 4));
		// The callback saves to the persistent data path, shows a toast and brings the buttons
		// back.
		panel.SendMessage("screenShotCapture");
		Assert.Equal(1, Count(".savePhoto(" + Application.persistentDataPath + ")"));
		Assert.Equal(1, Count(".showToast(Wallpaper personalized successfully !)"));
		Assert.True(buttons.activeSelf);

		// Facebook: init, login, the screenshot posted with its message, a toast, logout.
		panel.SendMessage("CallFBInit");
		// Init logs in at once. The next step posts the image with a message ending in the store
		// link, shows a toast and logs out.
		Assert.True(FB.IsLoggedIn);
		Host.Step();
		Assert.Matches(@"Facebook: API \{""path"":""me/photos"",""method"":""POST"",""fields"":\{""image"":""<png, \d+ bytes>"",""message"":""[^""]+https://play\.google\.com/store/apps/details\?id=\S+""\}\}", Play.Printed);
		Assert.Equal(1, Count(".showToast(Photo posted successfully !)"));
		Assert.False(FB.IsLoggedIn);
		Assert.True(buttons.activeSelf);

		// The mask is eaten only inside its rectangle.
		new GameObject("DepthMask").AddComponent<Eaten>();
		// The template's own Awake has already counted, so made is reset here and only clones
		// count.
		Eaten.made = 0;
		// The points at x -1.6 and 2 (y 0) and at y 3.8 and -2.6 (x 0) all fall outside the mask
		// area. None makes a mask and no sound plays.
		foreach (var outside in new[] { new Vector2(-1.6f, 0), new Vector2(2, 0), new Vector2(0, 3.8f), new Vector2(0, -2.6f) })
			panel.AddMask(outside.x, outside.y);
		Assert.Equal(0, Eaten.made);
		Assert.False(GameObject.Find("EatSound").audio.isPlaying);
		// A point inside makes one clone exactly there and plays the eat sound.
		panel.AddMask(1.5f, 3.5f);
		Assert.Equal(1, Eaten.made);
		At(new Vector3(1.5f, 3.5f, 0), GameObject.Find("DepthMask(Clone)"));
		Assert.True(GameObject.Find("EatSound").audio.isPlaying);

		var bg = new GameObject("bgSound");
		// Event 1 in the kitchen scene destroys bgSound and loads scene 1 on the next step.
		panel.SendMessage("eventHandler", 1);
		Assert.True(bg == null);
		Host.Step();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}

	class Eaten : MonoBehaviour
	{
		/// <summary>
		/// Counts Awake calls, which also run for every clone made from the object.
		/// </summary>
		public static int made;
		void Awake() { made++; }
	}

	[Fact]
	public void SharePanelFridgePlacesNoAdOnceRemovedNoCaptureUnderDialogAndOtherLevelsKeepMusic()
	{
		Play.Scene(4, "FridgeScene");
		PlayerPrefsX.SetBool("removeads", false);
		// With a dialog open, capture is skipped but still logged.
		GameManager.Instance.isDialogVisible = true;
		GameObject buttons, btn;
		var panel = Panel(out buttons, out btn);
		var slide = GameObject.Find("FinalSceneObject");
		panel.SendMessage("onBtn");
		// In the fridge scene the panel stops at x 0.9 at 0.6 s and at 2.423413 by 5.7 s, other
		// positions than in the kitchen scene.
		Host.Run(0.6f);
		Near(0.9f, slide.transform.position.x);
		Host.Run(5.1f);
		Near(2.423413f, slide.transform.position.x);
		Assert.True(btn.activeSelf);
		// With removeads false, no ad shows on the slide.
		Assert.Equal(0, Count("ShowChartboost"));

		// A dialog is open: no capture, but the events are logged.
		File.Delete(Screenshot);
		panel.CaptureButtonUp();
		Assert.False(File.Exists(Screenshot));
		Assert.True(buttons.activeSelf);
		Assert.Equal(1, Count("Flurry event \"Capture\""));
		// The Facebook button closes the dialog state and asks the phone for the network.
		panel.FacebookButtonUp();
		Assert.False(GameManager.Instance.isDialogVisible);
		Assert.Equal(1, Count(".isNetworkOnline()"));
		// With the dialog flag cleared, the next capture writes the file.
		panel.CaptureButtonUp();
		Assert.True(File.Exists(Screenshot));

		var bg = new GameObject("bgSound");
		// Event 3 outside the kitchen scene keeps bgSound and loads scene 3.
		panel.SendMessage("eventHandler", 3);
		Assert.True(bg != null);
		Host.Step();
		Assert.Equal(3, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}
}
