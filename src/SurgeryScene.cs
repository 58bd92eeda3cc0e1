/*
 * Runs a step-by-step procedure scene. Update checks the positions of dragged tools every frame
 * against fixed on-screen rectangles. On a hit, it starts a coroutine that plays the step's
 * animation and then rearranges the step buttons. Progress is kept in the static counter: each onX
 * handler checks it before sliding its tool in, and callEffect raises it as a step finishes.
 * Object tags also hold numeric state, so every tag read here must parse as an integer or
 * int.Parse throws.
 */
using System;
using System.Collections;
using UnityEngine;

public class SurgeryScene : MonoBehaviour
{
	/// <summary>
	/// True while the tool dialog is shown; onDialogBtn flips it, and toolboxEffect only gives its
	/// hint while it is false.
	/// </summary>
	private bool isToolDisplay = false;

	/// <summary>
	/// Acts as a 0.5 s lock while the dialog slides, so a second press during the slide does
	/// nothing.
	/// </summary>
	private bool displayDone = false;

	/// <summary>
	/// Step index shared by all handlers: 0 x-ray, 2 cotton, 3 cut, 4 stretch, 5 tweezer, 7 stitch.
	/// It is static, so it keeps its value across scene loads until initialized resets it to 0.
	/// </summary>
	public static int counter;

	/// <summary>
	/// Keeps the counter advance from 1 to 2 from being started again on later frames.
	/// </summary>
	private bool once;

	public GameObject injectionTool;

	public GameObject injectionToolRect;

	public GameObject injectionObj;

	/// <summary>
	/// Set when the injection animation ends; it gates onDialogBtn and the toolbox hint.
	/// </summary>
	private bool injectionDone;

	public GameObject cutTool;

	public GameObject cutToolRect;

	public GameObject cutObject;

	public GameObject dummyCuttObject;

	public GameObject stretchTool;

	public GameObject stretchToolRect;

	public GameObject stretchObject;

	public GameObject dummyStretch;

	public GameObject dummyStretch2;

	public tk2dSprite rectSpr;

	/// <summary>
	/// Filled with cut1 and cut2 in initialized; Update reads entries 0 and 1 directly.
	/// </summary>
	private ArrayList tweezerObjects;

	/// <summary>
	/// Number of pieces placed on the tray; the tweezer step ends when it reaches
	/// tweezerObjects.Count.
	/// </summary>
	private int tweezerObjDone;

	/// <summary>
	/// True while a piece is held and the tray is slid in; it switches Update from pick-up checks
	/// to drop checks.
	/// </summary>
	private bool trayVisiblel;

	/// <summary>
	/// Set on drop so a piece is not placed again during the 0.3 s before postTrayMove clears it.
	/// </summary>
	private bool objPlaced;

	public GameObject plaster;

	public GameObject dummyPlaster;

	public GameObject needle;

	public GameObject needleRect;

	public GameObject dummyCutStitch;

	public GameObject dummyBandage;
    /// <summary>
    /// Raised by each onX handler and by callEffect, and lowered when callEffect ends; onDialogBtn
    /// does nothing while it is set.
    /// </summary>
    public static bool isTaskPerforming = false;
	private void Start()
	{
        // Static fields survive scene loads, so it is cleared on every scene start.
        isTaskPerforming = false;
		GameObject.Find("stars").renderer.sortingOrder = 15;
		GameObject.Find("p1").renderer.sortingOrder = 115;
		// initialized runs synchronously up to its first yield, so tweezerObjects is built before
		// the first Update reads it.
		StartCoroutine(toolboxEffect());
		StartCoroutine(initialized());
		if (PlayerPrefsX.GetBool("removeads", true))
		{
			AdsController.showLeadboltAudioManually();
		}
	}

	private void Update()
	{
		// Pick-up test: a piece is taken when the tweezer rect's position falls inside the piece's
		// bounds, with each bound halved and offset from the piece's position. A tag below 100
		// marks a piece that is still free.
		if (!trayVisiblel)
		{
			for (int i = 0; i < 2; i++)
			{
				GameObject piece = (GameObject)tweezerObjects[i];
				tk2dSprite pieceSprite = piece.GetComponent<tk2dSprite>();
				if (rectSpr.transform.position.x > pieceSprite.transform.position.x + pieceSprite.GetBounds().min.x / 2f && rectSpr.transform.position.y > pieceSprite.transform.position.y + pieceSprite.GetBounds().min.y / 2f && rectSpr.transform.position.x < pieceSprite.transform.position.x + pieceSprite.GetBounds().max.x / 2f && rectSpr.transform.position.y < pieceSprite.transform.position.y + pieceSprite.GetBounds().max.y / 2f && int.Parse(piece.tag) < 100)
				{
					// Adding 100 marks the piece as held, e.g. tag "2" becomes "102", so it fails
					// the below-100 test on later frames.
					piece.tag = "" + (int.Parse(piece.tag) + 100);
					piece.transform.localScale = new Vector2(0.7f, 0.7f);
					trayVisiblel = true;
					pieceSprite.transform.position = rectSpr.transform.position;
					pieceSprite.transform.parent = rectSpr.transform;
					// Slides the tray in so the held piece has somewhere to be dropped.
					iTween.MoveTo(GameObject.Find("tray"), iTween.Hash("x", 1.39f, "time", 0.5f, "easeType", iTween.EaseType.linear));
				}
			}
		}
		if (trayVisiblel)
		{
			for (int j = 0; j < 2; j++)
			{
				GameObject piece = (GameObject)tweezerObjects[j];
				// Drop test: a held piece whose position lies strictly between markers tp1 and tp2
				// is placed on the tray.
				if (piece.transform.position.x > GameObject.Find("tp1").transform.position.x && piece.transform.position.y > GameObject.Find("tp1").transform.position.y && piece.transform.position.x < GameObject.Find("tp2").transform.position.x && piece.transform.position.y < GameObject.Find("tp2").transform.position.y && int.Parse(piece.tag) > 100 && !objPlaced)
				{
					// Resets the tag to the slot number, 1 or 2, which is below 100 again.
					piece.tag = "" + (j + 1);
					Debug.Log("tag of object place" + piece.tag);
					piece.transform.parent = GameObject.Find("tray").transform;
					piece.transform.position = GameObject.Find("placePoint").transform.position;
					GameObject.Find("click").audio.Play();
					// Slides the tray back out, carrying the piece that is now parented to it.
					iTween.MoveTo(GameObject.Find("tray"), iTween.Hash("x", 3.71f, "time", 0.5f, "easeType", iTween.EaseType.linear));
					objPlaced = true;
					StartCoroutine(postTrayMove(piece));
				}
			}
		}
		// Each tool check below fires when the tool's rect lies strictly inside the rectangle from
		// c1 to c2 and its tag is "1". Setting the tag to "2" keeps it from firing again. The
		// injection also needs injuryImg to be tagged "100".
		if (injectionToolRect.transform.position.x > GameObject.Find("c1").transform.position.x && injectionToolRect.transform.position.y > GameObject.Find("c1").transform.position.y && injectionToolRect.transform.position.x < GameObject.Find("c2").transform.position.x && injectionToolRect.transform.position.y < GameObject.Find("c2").transform.position.y && int.Parse(injectionToolRect.tag) == 1 && GameObject.Find("injuryImg").tag == "100")
		{
			GameObject.Find("IT HURTS").GetComponent<AudioSource>().Play();
			injectionToolRect.tag = "2";
			// Removing Drag stops further dragging; the tool is then made fully transparent while
			// its animation object plays in its place.
			Destroy(injectionTool.GetComponent<Drag>());
			injectionTool.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
			injectionObj.SetActive(true);
			injectionObj.GetComponent<tk2dSpriteAnimator>().Play();
			StartCoroutine(postInjectionDone());
		}
		if (cutToolRect.transform.position.x > GameObject.Find("c1").transform.position.x && cutToolRect.transform.position.y > GameObject.Find("c1").transform.position.y && cutToolRect.transform.position.x < GameObject.Find("c2").transform.position.x && cutToolRect.transform.position.y < GameObject.Find("c2").transform.position.y && int.Parse(cutToolRect.tag) == 1)
		{
			GameObject.Find("cutSound").GetComponent<AudioSource>().Play();
			cutToolRect.tag = "2";
			Destroy(cutTool.GetComponent<Drag>());
			cutTool.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
			cutObject.SetActive(true);
			cutObject.GetComponent<tk2dSpriteAnimator>().Play();
			StartCoroutine(postCutAnim());
		}
		if (stretchToolRect.transform.position.x > GameObject.Find("c1").transform.position.x && stretchToolRect.transform.position.y > GameObject.Find("c1").transform.position.y && stretchToolRect.transform.position.x < GameObject.Find("c2").transform.position.x && stretchToolRect.transform.position.y < GameObject.Find("c2").transform.position.y && int.Parse(stretchToolRect.tag) == 1)
		{
			GameObject.Find("cutSound").GetComponent<AudioSource>().Play();
			stretchToolRect.tag = "2";
			Destroy(stretchTool.GetComponent<Drag>());
			stretchTool.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
			stretchObject.SetActive(true);
			stretchObject.GetComponent<tk2dSpriteAnimator>().Play();
			StartCoroutine(postStretchObject());
		}
		// The plaster is tested by its own position rather than by a separate rect, and a hit also
		// slides the tray out.
		if (plaster.transform.position.x > GameObject.Find("c1").transform.position.x && plaster.transform.position.y > GameObject.Find("c1").transform.position.y && plaster.transform.position.x < GameObject.Find("c2").transform.position.x && plaster.transform.position.y < GameObject.Find("c2").transform.position.y && int.Parse(plaster.tag) == 1)
		{
			GameObject.Find("cutSound").GetComponent<AudioSource>().Play();
			Debug.Log("halloous");
			plaster.tag = "2";
			Destroy(plaster.GetComponent<Drag>());
			plaster.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
			dummyPlaster.SetActive(true);
			iTween.MoveTo(GameObject.Find("tray"), iTween.Hash("x", 3.71f, "time", 0.5f, "easeType", iTween.EaseType.linear));
			StartCoroutine(postPlaster());
		}
		if (needleRect.transform.position.x > GameObject.Find("c1").transform.position.x && needleRect.transform.position.y > GameObject.Find("c1").transform.position.y && needleRect.transform.position.x < GameObject.Find("c2").transform.position.x && needleRect.transform.position.y < GameObject.Find("c2").transform.position.y && int.Parse(needleRect.tag) == 1)
		{
			needleRect.tag = "2";
			Destroy(needle.GetComponent<Drag>());
			needle.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
			dummyCutStitch.SetActive(true);
			// The stitch animation replaces the open cut, so both must not show at once.
			dummyCuttObject.SetActive(false);
			dummyCutStitch.GetComponent<tk2dSpriteAnimator>().Play();
			StartCoroutine(postStitch());
		}
		// The Android back key leaves for level 2, destroying the background sound object first.
		if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
		{
			Destroy(GameObject.Find("bgSound"));
			Application.LoadLevel(2);
		}
		// Once counter reaches 1, it is moved to 2 after 2 s, which unlocks onCotton.
		if (!once && counter == 1)
		{
			once = true;
			StartCoroutine(postCounter1());
		}
	}

	/// <summary>
	/// After the 2 s injection animation, shows the tool again, slides it off to x -4.53 and sets
	/// injectionDone, which unlocks the dialog button and the toolbox hint.
	/// </summary>
	private IEnumerator postInjectionDone()
	{
		yield return new WaitForSeconds(2f);
		injectionObj.SetActive(false);
		injectionTool.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
		iTween.MoveTo(injectionTool, iTween.Hash("x", -4.53f, "time", 1f));
		injectionDone = true;
	}

	private IEnumerator postCounter1()
	{
		yield return new WaitForSeconds(2f);
		counter = 2;
	}

	/// <summary>
	/// Waits 6 s for the stitch animation, plays the bandage, slides the dialog to x -5.03, then
	/// loads level 5 after 3 s more.
	/// </summary>
	private IEnumerator postStitch()
	{
		yield return new WaitForSeconds(6f);
		dummyBandage.SetActive(true);
		dummyBandage.GetComponent<tk2dSpriteAnimator>().Play();
		iTween.MoveTo(GameObject.Find("dialog"), iTween.Hash("x", -5.03f, "time", 0.5f, "easeType", iTween.EaseType.easeInOutElastic));
		yield return new WaitForSeconds(3f);
		Application.LoadLevel(5);
	}

	/// <summary>
	/// With moldSelected 1, plays the stretch clip "stretchR" over the plaster, brings the stretch
	/// tool back at the animation's spot, slides it off and raises counter, e.g. from 6 to 7, which
	/// unlocks onStitch. Any other mold drops the drill puzzle instead.
	/// </summary>
	private IEnumerator postPlaster()
	{
		yield return new WaitForSeconds(0.5f);
		if (GameManager.Instance.moldSelected == 1)
		{
			dummyStretch2.SetActive(false);
			stretchObject.SetActive(true);
			stretchObject.GetComponent<tk2dSpriteAnimator>().Play("stretchR");
			yield return new WaitForSeconds(0.3f);
			dummyPlaster.SetActive(false);
			yield return new WaitForSeconds(0.5f);
			stretchTool.transform.position = stretchObject.transform.position;
			stretchObject.SetActive(false);
			stretchTool.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
			iTween.MoveTo(stretchTool, iTween.Hash("x", -4.53f, "time", 1f));
			counter++;
		}
		else
		{
			iTween.MoveTo(GameObject.Find("drillPuzzle"), iTween.Hash("y", -0.5f, "time", 1f, "easeType", iTween.EaseType.easeInElastic));
		}
	}

	/// <summary>
	/// Runs once per placed piece: shows stars at the piece, then after 0.3 s hides it and clears
	/// trayVisiblel and objPlaced so the next piece can be picked up.
	/// </summary>
	private IEnumerator postTrayMove(GameObject obj)
	{
		tweezerObjDone++;
		GameObject.Find("stars").transform.position = obj.transform.position;
		GameObject.Find("stars").particleSystem.Play();
		yield return new WaitForSeconds(0.3f);
		obj.SetActive(false);
		trayVisiblel = false;
		objPlaced = false;
		// With both pieces placed, the tweezer step ends: the tweezer loses Drag and slides off,
		// btn5 moves to btn3's spot, callEffect raises counter, and btn6 moves up to loc1.
		if (tweezerObjDone == tweezerObjects.Count)
		{
			yield return new WaitForSeconds(0.5f);
			// Any moldSelected below 4 takes this branch and raises the bone puzzle; 4 and above
			// show the plaster and slide the tray in for it.
			if (GameManager.Instance.moldSelected == 1 || GameManager.Instance.moldSelected < 4)
			{
				Destroy(GameObject.Find("twizerTool").GetComponent<Drag>());
				iTween.MoveTo(GameObject.Find("twizerTool"), iTween.Hash("x", -4.53f, "time", 1f));
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(GameObject.Find("bonePuzzle"), iTween.Hash("y", 0f, "time", 1.5f, "easeType", iTween.EaseType.easeInOutElastic));
				iTween.MoveTo(GameObject.Find("btn5"), iTween.Hash("position", GameObject.Find("btn3").transform.position, "time", 1f, "easeType", iTween.EaseType.linear, "delay", 0.5f));
				StartCoroutine(callEffect(GameObject.Find("btn5")));
				iTween.MoveTo(GameObject.Find("btn6"), iTween.Hash("position", GameObject.Find("loc1").transform.position, "time", 0.5f, "easeType", iTween.EaseType.linear, "delay", 0.7f));
			}
			else
			{
				Destroy(GameObject.Find("twizerTool").GetComponent<Drag>());
				iTween.MoveTo(GameObject.Find("twizerTool"), iTween.Hash("x", -4.53f, "time", 1f));
				yield return new WaitForSeconds(0.5f);
				plaster.SetActive(true);
				iTween.MoveTo(GameObject.Find("tray"), iTween.Hash("x", 1.39f, "time", 0.5f, "easeType", iTween.EaseType.linear));
				iTween.MoveTo(GameObject.Find("btn5"), iTween.Hash("position", GameObject.Find("btn3").transform.position, "time", 1f, "easeType", iTween.EaseType.linear, "delay", 0.5f));
				StartCoroutine(callEffect(GameObject.Find("btn5")));
				iTween.MoveTo(GameObject.Find("btn6"), iTween.Hash("position", GameObject.Find("loc1").transform.position, "time", 0.5f, "easeType", iTween.EaseType.linear, "delay", 0.7f));
			}
		}
	}

	/// <summary>
	/// After 2 s, swaps the stretch animation for its resting image and resizes the tweezer
	/// button's collider to 1 by 1. callEffect on btn4 then raises counter from 4 to 5, which
	/// unlocks onTwizerTool.
	/// </summary>
	private IEnumerator postStretchObject()
	{
		yield return new WaitForSeconds(2f);
		GameObject.Find("tweezer").GetComponent<BoxCollider>().size = new Vector2(1f, 1f);
		dummyStretch2.SetActive(true);
		stretchObject.SetActive(false);
		// Button shuffle shared by the post-step coroutines: the finished step's button moves to
		// btn3's position, and the remaining buttons shift to loc1, loc2 and loc3.
		iTween.MoveTo(GameObject.Find("btn4"), iTween.Hash("position", GameObject.Find("btn3").transform.position, "time", 1f, "easeType", iTween.EaseType.linear, "delay", 0.5f));
		StartCoroutine(callEffect(GameObject.Find("btn4")));
		iTween.MoveTo(GameObject.Find("btn5"), iTween.Hash("position", GameObject.Find("loc1").transform.position, "time", 0.5f, "easeType", iTween.EaseType.linear, "delay", 0.7f));
		iTween.MoveTo(GameObject.Find("btn6"), iTween.Hash("position", GameObject.Find("loc2").transform.position, "time", 0.5f, "easeType", iTween.EaseType.linear, "delay", 0.8f));
	}

	/// <summary>
	/// Leaves the open cut image in place of the animation and slides the knife off. callEffect on
	/// btn1 raises counter from 3 to 4, which unlocks onStretchTool.
	/// </summary>
	private IEnumerator postCutAnim()
	{
		yield return new WaitForSeconds(2f);
		dummyCuttObject.SetActive(true);
		cutObject.SetActive(false);
		cutTool.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
		iTween.MoveTo(cutTool, iTween.Hash("x", -4.53f, "time", 1f));
		iTween.MoveTo(GameObject.Find("btn1"), iTween.Hash("position", GameObject.Find("btn3").transform.position, "time", 1f, "easeType", iTween.EaseType.linear, "delay", 0.5f));
		StartCoroutine(callEffect(GameObject.Find("btn1")));
		iTween.MoveTo(GameObject.Find("btn4"), iTween.Hash("position", GameObject.Find("loc1").transform.position, "time", 0.5f, "easeType", iTween.EaseType.linear, "delay", 0.7f));
		iTween.MoveTo(GameObject.Find("btn5"), iTween.Hash("position", GameObject.Find("loc2").transform.position, "time", 0.5f, "easeType", iTween.EaseType.linear, "delay", 0.8f));
		iTween.MoveTo(GameObject.Find("btn6"), iTween.Hash("position", GameObject.Find("loc3").transform.position, "time", 1.3f, "easeType", iTween.EaseType.linear));
	}

	/// <summary>
	/// Swaps the knee sprite for mold 2, starts indC bobbing in a loop toward 0.8 below this
	/// object's y, builds the tweezer list, resets counter, and slides the light and the knee in.
	/// </summary>
	private IEnumerator initialized()
	{
		if (GameManager.Instance.moldSelected == 2)
		{
			GameObject.Find("knee").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("knee").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("knee-2"));
		}
		injectionObj.SetActive(false);
		iTween.MoveTo(GameObject.Find("indC"), iTween.Hash("y", gameObject.transform.position.y - 0.8f, "time", 1.5f, "loopType", iTween.LoopType.loop));
		tweezerObjects = new ArrayList();
		// i takes the values 1 and 2, so the list holds cut1 and cut2, matching the two-entry
		// loops in Update.
		for (int i = 1; i < 3; i++)
		{
			GameObject piece = GameObject.Find("cut" + i);
			Debug.Log("name" + piece.transform.name);
			tweezerObjects.Add(piece);
		}
		dummyStretch2.SetActive(false);
		counter = 0;
		iTween.MoveTo(GameObject.Find("light"), iTween.Hash("position", GameObject.Find("lightPos").transform.position, "time", 1f, "easeType", iTween.EaseType.easeInOutElastic));
		iTween.MoveTo(GameObject.Find("knee"), iTween.Hash("x", 0.9065003f, "time", 1.5f, "easeType", iTween.EaseType.linear, "delay", 0.5f));
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("flip").GetComponent<AudioSource>().Play();
		GameObject.Find("indC").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
	}

	/// <summary>
	/// Every 5 s, while the dialog is hidden and not sliding and the injection is done, wobbles
	/// dialogBtn for 1 s with stars and the bell. It then starts a fresh copy of itself, so the
	/// cycle repeats for as long as the component runs.
	/// </summary>
	private IEnumerator toolboxEffect()
	{
		yield return new WaitForSeconds(5f);
		if (!isToolDisplay && !displayDone && injectionDone)
		{
			GameObject.Find("stars").transform.position = GameObject.Find("dialogBtn").transform.position;
			GameObject.Find("stars").particleSystem.Play();
			GameObject.Find("bell").audio.Play();
			iTween.RotateTo(GameObject.Find("dialogBtn"), iTween.Hash("z", 5, "speed", 50f, "loopType", iTween.LoopType.loop));
			yield return new WaitForSeconds(1f);
			iTween.Stop(GameObject.Find("dialogBtn"));
			// The looping tween is stopped first, then rotation snaps back to 0 at a very high
			// speed.
			iTween.RotateTo(GameObject.Find("dialogBtn"), iTween.Hash("z", 0, "speed", 12000f));
		}
		StartCoroutine(toolboxEffect());
	}

	/// <summary>
	/// Toggles the dialog in to x 0.03 or out to x -4.04. displayDone blocks presses during the 0.5
	/// s slide, and nothing happens before injectionDone or while a task is running.
	/// </summary>
	private IEnumerator onDialogBtn()
	{
		if (injectionDone && !isTaskPerforming)
		{
			if (!isToolDisplay && !displayDone)
			{
				isToolDisplay = true;
				displayDone = true;
				iTween.MoveTo(GameObject.Find("dialog"), iTween.Hash("x", 0.03f, "time", 0.5f, "easeType", iTween.EaseType.easeInOutElastic));
				yield return new WaitForSeconds(0.5f);
				displayDone = false;
			}
			else if (isToolDisplay && !displayDone)
			{
				isToolDisplay = false;
				displayDone = true;
				iTween.MoveTo(GameObject.Find("dialog"), iTween.Hash("x", -4.04f, "time", 0.5f, "easeType", iTween.EaseType.easeInOutElastic));
				yield return new WaitForSeconds(0.5f);
				displayDone = false;
			}
		}
	}

	/// <summary>
	/// Each onX handler below acts only at its own counter step: it marks a task as running,
	/// disables its own button and slides its tool in.
	/// </summary>
	private void onXray()
	{
        
		if (counter == 0)
		{
            isTaskPerforming = true;
			destroyButton(GameObject.Find("xray"));
			iTween.MoveTo(GameObject.Find("xrayTool"), iTween.Hash("x", -1.5f, "time", 0.5f));
		}
	}

	private IEnumerator onCotton()
	{
		if (counter == 2)
		{
            isTaskPerforming = true;
			destroyButton(GameObject.Find("cotton"));
			iTween.MoveTo(GameObject.Find("cottonTool"), iTween.Hash("x", -0.93f, "time", 0.5f));
			iTween.MoveTo(GameObject.Find("bowl"), iTween.Hash("x", -0.93f, "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			// The cotton tool's collider is enabled only after the 0.5 s slide ends.
			GameObject.Find("cottonTool").GetComponent<BoxCollider>().enabled = true;
			yield return new WaitForSeconds(0.5f);
		}
	}

	private void onCutTool()
	{
		if (counter == 3)
		{
            isTaskPerforming = true;
			destroyButton(GameObject.Find("knife"));
			iTween.MoveTo(GameObject.Find("cutTool"), iTween.Hash("x", -1.5f, "time", 0.5f));
		}
	}

	private void onStretchTool()
	{
		if (counter == 4)
		{
            isTaskPerforming = true;
			destroyButton(GameObject.Find("stretch"));
			iTween.MoveTo(GameObject.Find("stretchTool"), iTween.Hash("x", -1.5f, "time", 0.5f));
		}
	}

	private void onTwizerTool()
	{
		if (counter == 5)
		{
            isTaskPerforming = true;
			destroyButton(GameObject.Find("tweezer"));
			iTween.MoveTo(GameObject.Find("twizerTool"), iTween.Hash("x", -1.5f, "time", 0.5f));
		}
	}

	private void onStitch()
	{
		if (counter == 7)
		{
            isTaskPerforming = true;
			destroyButton(GameObject.Find("stitch"));
			iTween.MoveTo(GameObject.Find("stitchTool"), iTween.Hash("x", -1.5f, "time", 0.5f));
		}
	}

	/// <summary>
	/// Marks a step as finished. It raises counter by one, plays the success sound, the stars and
	/// the bell, wobbles obj for 1.8 s and snaps it upright. It clears isTaskPerforming only at the
	/// end, so the dialog stays locked during the effect.
	/// </summary>
	public static IEnumerator callEffect(GameObject obj)
	{
		GameObject.Find("GREAT").GetComponent<AudioSource>().Play();
        isTaskPerforming = true;
		counter++;
		GameObject.Find("stars").transform.position = obj.transform.position;
		GameObject.Find("stars").particleSystem.Play();
		GameObject.Find("bell").audio.Play();
		iTween.RotateTo(obj, iTween.Hash("z", 5, "speed", 50f, "loopType", iTween.LoopType.loop));
		yield return new WaitForSeconds(1.8f);
		iTween.Stop(obj);
		iTween.RotateTo(obj, iTween.Hash("z", 0, "speed", 12000f));
        isTaskPerforming = false;
	}

	/// <summary>
	/// Removing both the button component and its collider leaves the button unpressable.
	/// </summary>
	private void destroyButton(GameObject obj)
	{
		Destroy(obj.GetComponent<tk2dButton>());
		Destroy(obj.GetComponent<BoxCollider>());
	}

	/// <summary>
	/// Finishes the cotton step: resizes the knife button's collider, hides the injury image, stops
	/// the spray particles, removes the cotton drag and slides the cotton and bowl off. callEffect
	/// on btn2 raises counter from 2 to 3 for onCutTool, while spritKnee fades from 0.75 to 0 alpha
	/// in steps.
	/// </summary>
	private IEnumerator postCotonDone(tk2dSprite spr)
	{
		GameObject.Find("knife").GetComponent<BoxCollider>().size = new Vector2(1f, 1f);
		GameObject.Find("injuryImg").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
		GameObject.Find("spritCotton").particleSystem.Stop();
		Destroy(GameObject.Find("cottonTool").GetComponent<DragAlphaINCMulti>());
		iTween.MoveTo(GameObject.Find("cottonTool"), iTween.Hash("x", -4.53f, "time", 1f));
		iTween.MoveTo(GameObject.Find("bowl"), iTween.Hash("x", -4.53f, "time", 1f));
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("spritKnee").transform.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.75f);
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(GameObject.Find("btn2"), iTween.Hash("position", GameObject.Find("btn3").transform.position, "time", 1f, "easeType", iTween.EaseType.linear, "delay", 0.5f));
		StartCoroutine(callEffect(GameObject.Find("btn2")));
		iTween.MoveTo(GameObject.Find("btn1"), iTween.Hash("position", GameObject.Find("loc1").transform.position, "time", 0.5f, "easeType", iTween.EaseType.linear, "delay", 0.7f));
		iTween.MoveTo(GameObject.Find("btn4"), iTween.Hash("position", GameObject.Find("loc2").transform.position, "time", 0.5f, "easeType", iTween.EaseType.linear, "delay", 0.8f));
		iTween.MoveTo(GameObject.Find("btn5"), iTween.Hash("position", GameObject.Find("loc3").transform.position, "time", 1.3f, "easeType", iTween.EaseType.linear));
		GameObject.Find("spritKnee").transform.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.5f);
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("spritKnee").transform.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.25f);
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("spritKnee").transform.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
	}
}
