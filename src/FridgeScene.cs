/*
 * Runs a staged fridge-cleaning level. At start, the children of several named scene containers
 * are gathered into lists. Each frame, Update opens a stage only when the previous stage's counter
 * equals its list's Count. The sequence runs as follows: a tap handled by onChair; garbage dragged
 * into the basket; ice struck with a tool; spider webs, dust, wipe and crack patches rubbed away
 * by successive tools; then set-up items dragged onto settled slots, after which the next scene
 * loads. Tags hold per-object state: '1' is pending, '2' is being rubbed and '100' is done. Hint
 * coroutines keep rescheduling themselves and flash particle1 at the first pending object of their
 * stage.
 */
using UnityEngine;
using System.Collections;
using Prime31.TransitionKit;
public class FridgeScene : MonoBehaviour
{
	/// <summary>
	/// Each list holds one container's direct children in hierarchy order. setUpObjects and
	/// setteldObjects are paired by index. toolsArray is indexed by toolsCounter, so its order must
	/// be ice, spider, dust, wipe, crack to match the stages that use it.
	/// </summary>
	ArrayList setUpObjects, setteldObjects, tapObjects, spiderObjects, garbageObjects, dustRemoverObjects, wipeWindowObjects, crackObjects, toolsArray, iceObjects;
	/// <summary>
	/// Stage counters rise by one as an object of their list reaches tag '100'. A stage counts as
	/// complete when its counter equals its list's Count, so an empty list is complete from the
	/// first frame. toolsCounter goes from 0 to 4 across the ice, spider, dust and wipe
	/// completions, so toolBox needs at least five children.
	/// </summary>
	int setUpCounter, tapObject, spiderObject, garbageCounter, dustCounter, wipeCounter, crackCounter,iceCounter,toolsCounter;
	public GameObject basket;
	/// <summary>
	/// Alpha taken off a rubbed sprite on each frame it overlaps the tool tip. With 0.02, an opaque
	/// sprite reaches 0 after about 50 frames of contact and is marked done on the next overlapping
	/// frame, so rubbing speed depends on frame rate.
	/// </summary>
	public float alphaValue;
	/// <summary>
	/// Tracks whether waterParticles is running (plus the tool's animator in the dust, wipe and
	/// crack stages). It is shared by every rubbing stage, so Play and Stop are called only on a
	/// change.
	/// </summary>
	bool isPlaying;
	void Start ()
	{
		// A higher sortingOrder draws above lower orders in the same sorting layer, so these
		// effects appear over sprites with lower orders.
		GameObject.Find ("particle1").renderer.sortingOrder=20;
		GameObject.Find ("particle2").renderer.sortingOrder=20;
		GameObject.Find ("waterParticles").renderer.sortingOrder=50;
		// Start runs before the first Update, so the lists that Update and the tap hint read are
		// already filled.
		initializeObjects ();
		StartCoroutine (ToastForTapObjects ());
		// Ads and the analytics event run when the stored 'removeads' flag is true, and also when
		// it was never saved, because the default passed is true.
		if (PlayerPrefsX.GetBool ("removeads", true)) {
			AdsController.showLeadboltAudioManually();
			FlurryAgent.Instance.logEvent("Fridge Scene");
		}
		
	}

	/// <summary>
	/// Lets the struck block fall for two seconds, then flashes particle1 at it, hides it and plays
	/// the sparkle sound. Update has already tagged it '100', so it is never counted twice.
	/// </summary>
	IEnumerator postIceObjects (GameObject obj)
	{
		yield return new WaitForSeconds (2);
		StartCoroutine (startParticle2 (obj));
		obj.SetActive(false);
		GameObject.Find ("sparkle").audio.Play ();
	}

	/// <summary>
	/// Flashes particle1 at the first garbage item still tagged '1', then starts a fresh copy of
	/// itself five seconds later. Once nothing is pending, each round only waits.
	/// </summary>
	IEnumerator ToastForGarbageObjects ()
	{
		int i = 0;
		while (i < garbageObjects.Count) {	
			GameObject gm1 = (GameObject)garbageObjects [i];
			if (gm1.tag.Equals ("1")) {		
				StartCoroutine (startParticle2 (gm1));
				break;
			} 
			i++;
		}
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForGarbageObjects ());
	}

	void Update ()
	{	

		// An item counts when its collider overlaps the basket's first child while still tagged
		// '1'. Retagging it '100' at once stops the same overlap from counting it again on later
		// frames while it animates.
		for (int i=0; i<garbageObjects.Count; i++) {
			GameObject gm = (GameObject)garbageObjects [i];
			if (gm.collider.bounds.Intersects (basket.transform.GetChild (0).transform.gameObject.collider.bounds) && gm.tag.Equals ("1")) {
				gm.tag = "100";
				GameObject.Find("item_trash").audio.Play();
				// Hides basket child 0 and shows child 1 until postToyAdjustment swaps them back.
				basket.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSprite> ().color =new Color(1,1,1,0);
				basket.transform.GetChild (1).transform.gameObject.GetComponent<tk2dSprite> ().color =new Color(1,1,1,1);
				Destroy(gm.GetComponent<Drag>());
				// garbageCounter is not raised here; postToyAdjustment raises it only after the
				// item's animation has finished.
				StartCoroutine (postToyAdjustment (gm));
			}
		}

		// Ice stage, open once the last garbage animation has raised garbageCounter. Hits are
		// tested against the active tool's first grandchild. Ice colliders are switched on only at
		// the end of postToyAdjustment.
		if (garbageCounter == garbageObjects.Count) {
			for (int p = 0; p < iceObjects.Count; p++) {
				GameObject gm = (GameObject)iceObjects [p];
				GameObject gm1 = (GameObject)toolsArray [toolsCounter];
				if (gm.collider.bounds.Intersects (gm1.transform.GetChild (0).transform.gameObject.transform.GetChild (0).transform.gameObject.collider.bounds) && gm.tag.Equals ("1")) {
					gm.tag = "100";
					GameObject.Find("iceSound").audio.Play();
					iceCounter++;
					Debug.Log("counter  is "+iceCounter+ "and objects is "+iceObjects.Count);
					// Lower mass, no drag and gravity make the struck block drop before
					// postIceObjects hides it.
					gm.GetComponent<Rigidbody>().mass=0.5f;
					gm.GetComponent<Rigidbody>().drag=0;
					gm.GetComponent<Rigidbody>().useGravity=true;
					StartCoroutine(postIceObjects(gm));
					// When the last block is struck, the ice tool is hidden, toolsCounter moves
					// from 0 to 1, the spider tool slides in and the web hint starts.
					if (iceCounter == iceObjects.Count) {
						gm1.SetActive (false);
						toolsCounter++;
						toolView ();
						StartCoroutine (ToastForSpiderObjects ());
					}
				}
			}
		}
		
		
		// Final stage, open once the crack stage is done. Each set-up item is tested only against
		// the settled slot at the same index, so both containers need matching child order, and
		// settledObjects needs at least as many children.
		if (crackCounter == crackObjects.Count) {
			for (int i=0; i<setUpObjects.Count; i++) {
				GameObject gm = (GameObject)setUpObjects [i];
				GameObject gm1 = (GameObject)setteldObjects [i];
				if (gm.collider.bounds.Intersects (gm1.collider.bounds) && gm.tag.Equals ("1")) {
					GameObject.Find("ping").audio.Play();
					setUpCounter++;
					// Both sides get '100' so neither can match again. The item is hidden, and the
					// slot keeps its own RGB but becomes fully opaque.
					gm1.tag = "100";
					gm.tag = "100";
					Destroy (gm.GetComponent<Drag> ());
					gm.SetActive (false);
					gm.GetComponent<tk2dSprite>().color =new Color(1,1,1,0);
					gm1.GetComponent<tk2dSprite> ().color = new Color(gm1.GetComponent<tk2dSprite>().color.r,gm1.GetComponent<tk2dSprite>().color.g,gm1.GetComponent<tk2dSprite>().color.b,1);
					// After the last match, the wind transition plays, the dish slides back down
					// and FwdSceneNavigation loads the next scene after its two-second sound.
					if (setUpCounter == setteldObjects.Count) {
						StartCoroutine (loadtitle ());
						Debug.Log ("hua so hua0");
						iTween.MoveTo (GameObject.Find ("dish"), iTween.Hash ("y", -1.884439f, "time", 0.5f));
						StartCoroutine (FwdSceneNavigation ());
					}
				} 
			}
		}
	
	

		// Spider stage. While the tool's first grandchild overlaps a web tagged '1' or '2', the
		// web is tagged '2' and loses alphaValue per frame. Once its alpha is at or below 0, a
		// later overlapping frame tags it '100' and counts it. This gate stays true for the rest
		// of the level, so finished webs skip rubbing but still reach the release checks below.
		if (iceCounter == iceObjects.Count) {
			for (int p = 0; p < spiderObjects.Count; p++) {
				GameObject gm = (GameObject)spiderObjects [p];
				GameObject gm1 = (GameObject)toolsArray [toolsCounter];
				if (gm.collider.bounds.Intersects (gm1.transform.GetChild (0).transform.gameObject.transform.GetChild (0).transform.gameObject.collider.bounds)) {
					if (gm.tag.Equals ("1") || gm.tag.Equals ("2")) {
						if (gm.GetComponent<tk2dSprite> ().color.a <= 0) {
							gm.tag = "100";
							if (isPlaying) {
								isPlaying = false;
								GameObject.Find ("waterParticles").particleSystem.Stop ();
							}
							if(GameObject.Find("rubbing").audio.isPlaying)
							{
								GameObject.Find("rubbing").audio.Stop();
							}
							spiderObject++;
							// Completing the webs moves toolsCounter from 1 to 2, starts the dust
							// hint, hides the spider tool and slides the dust tool in.
							if (spiderObject == spiderObjects.Count) {
								toolsCounter++;
								StartCoroutine (ToastForDustObjects ());
								gm1.SetActive (false);
								toolView ();
							} 
						} else {
							gm.tag = "2";
							// The water effect follows the tool tip while it rubs.
							GameObject.Find ("waterParticles").transform.position = gm1.transform.GetChild (0).transform.gameObject.transform.GetChild (0).transform.position;
							gm.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, gm.GetComponent<tk2dSprite> ().color.a - alphaValue);
							if (!isPlaying) {
								isPlaying = true;
								GameObject.Find ("waterParticles").particleSystem.Play ();
							}
							if(!GameObject.Find("rubbing").audio.isPlaying)
							{
								GameObject.Find("rubbing").audio.Play();
							}
						} 
						// continue skips the release checks below for this web, so a web being
						// rubbed keeps its effects running.
						continue;
					} 
				}
				// Reached for every object not rubbed this frame. On touch-up the effects stop.
				// Otherwise, they stop when a web tagged '2' no longer overlaps the tool's first
				// child. Here the web keeps tag '2'.
				if (GameManager.Instance.istouchUp) {
					if (isPlaying) {
						isPlaying = false;
						GameObject.Find ("waterParticles").particleSystem.Stop ();
						gm1.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Stop ();
					}
					if(GameObject.Find("rubbing").audio.isPlaying)
					{
						GameObject.Find("rubbing").audio.Stop();
					}
				} else if (!gm.collider.bounds.Intersects (gm1.transform.GetChild (0).transform.gameObject.collider.bounds) && gm.tag.Equals ("2")) {
					if (isPlaying) {
						isPlaying = false;
						GameObject.Find ("waterParticles").particleSystem.Stop ();
					}
					if(GameObject.Find("rubbing").audio.isPlaying)
					{
						GameObject.Find("rubbing").audio.Stop();
					}
				
				}
			}
		}
		// Dust stage, using the same rubbing rule as the webs. In addition, the tool's tk2d
		// animator plays while rubbing and is reset to its first frame when a patch finishes.
		if (spiderObject == spiderObjects.Count) {
			for (int i = 0; i < dustRemoverObjects.Count; i++) {
				GameObject gm = (GameObject)dustRemoverObjects [i];
				GameObject gm1 = (GameObject)toolsArray [toolsCounter];
				if (gm.collider.bounds.Intersects (gm1.transform.GetChild (0).transform.gameObject.transform.GetChild (0).transform.gameObject.collider.bounds)) {
					if (gm.tag.Equals ("1") || gm.tag.Equals ("2")) {
						if (gm.GetComponent<tk2dSprite> ().color.a <= 0) {
							gm.tag = "100";
							if (isPlaying) {
								isPlaying = false;
								gm1.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().StopAndResetFrame ();		
								GameObject.Find ("waterParticles").particleSystem.Stop ();
							}
							if(GameObject.Find("rubbing").audio.isPlaying)
							{
								GameObject.Find("rubbing").audio.Stop();
							}
							dustCounter++;
							// Completion runs the wind transition, moves toolsCounter from 2 to 3,
							// starts the wipe hint and brings in the wipe tool.
							if (dustCounter == dustRemoverObjects.Count) {
								StartCoroutine (loadtitle ());
								toolsCounter++;
								StartCoroutine (ToastForDustWipeObjects ());
								gm1.SetActive (false);
								toolView ();
							} 
						} else {
							gm.tag = "2";
							GameObject.Find ("waterParticles").transform.position = gm1.transform.GetChild (0).transform.gameObject.transform.GetChild (0).transform.position;
							gm.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, gm.GetComponent<tk2dSprite> ().color.a -alphaValue);
							if (!isPlaying) {
								isPlaying = true;
								gm1.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Play ();		
								GameObject.Find ("waterParticles").particleSystem.Play ();
							}
							if(!GameObject.Find("rubbing").audio.isPlaying)
							{
								GameObject.Find("rubbing").audio.Play();
							}
						} 
						continue;
					} 
				}
				if (GameManager.Instance.istouchUp) {
					if (isPlaying) {
						isPlaying = false;
						gm1.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Stop ();
						GameObject.Find ("waterParticles").particleSystem.Stop ();
					}
					if(GameObject.Find("rubbing").audio.isPlaying)
					{
						GameObject.Find("rubbing").audio.Stop();
					}
				} else if (!gm.collider.bounds.Intersects (gm1.transform.GetChild (0).transform.gameObject.collider.bounds) && gm.tag.Equals ("2")) {
					// Moving off a half-cleaned patch returns it to '1'. The hints skip tag '2',
					// so this lets the patch be flashed again.
					gm.tag = "1";
					if (isPlaying) {
						isPlaying = false;
						gm1.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Stop ();
						GameObject.Find ("waterParticles").particleSystem.Stop ();
					}
					if(GameObject.Find("rubbing").audio.isPlaying)
					{
						GameObject.Find("rubbing").audio.Stop();
					}
				}
			
			}
		}
		// Wipe stage, mirroring the dust stage with the DUSTING sound instead of rubbing.
		if (dustCounter == dustRemoverObjects.Count) {
			for (int i = 0; i < wipeWindowObjects.Count; i++) {
				GameObject gm = (GameObject)wipeWindowObjects [i];
				GameObject gm1 = (GameObject)toolsArray [toolsCounter];
				if (gm.collider.bounds.Intersects (gm1.transform.GetChild (0).transform.gameObject.transform.GetChild (0).transform.gameObject.collider.bounds)) {
					if (gm.tag.Equals ("1") || gm.tag.Equals ("2")) {
						if (gm.GetComponent<tk2dSprite> ().color.a <= 0) {
							gm.tag = "100";
							if (isPlaying) {
								isPlaying = false;
								gm1.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().StopAndResetFrame ();		
								GameObject.Find ("waterParticles").particleSystem.Stop ();
							}
							if (GameObject.Find("DUSTING").audio.isPlaying)
							{
								GameObject.Find("DUSTING").audio.Stop();		
							}
							wipeCounter++;
							// Completion moves toolsCounter from 3 to 4, which selects the crack
							// tool, and starts the crack hint.
							if (wipeCounter == wipeWindowObjects.Count) {
								StartCoroutine (loadtitle ());
								toolsCounter++;
								StartCoroutine (ToastForCrackObjects ());
								gm1.SetActive (false);
								toolView ();
							} 
						} else {
							gm.tag = "2";
							GameObject.Find ("waterParticles").transform.position = gm1.transform.GetChild (0).transform.gameObject.transform.GetChild (0).transform.position;
							gm.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, gm.GetComponent<tk2dSprite> ().color.a - alphaValue);
							if (!isPlaying) {
								isPlaying = true;
								gm1.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Play ();		
								GameObject.Find ("waterParticles").particleSystem.Play ();
							}
							if (!GameObject.Find("DUSTING").audio.isPlaying)
							{
								GameObject.Find("DUSTING").audio.Play();		
							}
						} 
						continue;
					} 
				}
				if (GameManager.Instance.istouchUp) {
					if (isPlaying) {
						isPlaying = false;
						gm1.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Stop ();
						GameObject.Find ("waterParticles").particleSystem.Stop ();
					}
					if(GameObject.Find("DUSTING").audio.isPlaying)
					{
						GameObject.Find("DUSTING").audio.Stop();	
					}
				} else if (!gm.collider.bounds.Intersects (gm1.transform.GetChild (0).transform.gameObject.collider.bounds) && gm.tag.Equals ("2")) {
					gm.tag = "1";
					if (isPlaying) {
						isPlaying = false;
						gm1.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Stop ();
						GameObject.Find ("waterParticles").particleSystem.Stop ();
					}
					if(GameObject.Find("DUSTING").audio.isPlaying)
					{
						GameObject.Find("DUSTING").audio.Stop();
					}
				}
			
			}
		}
		// Crack stage, using tool 4 and the WOOD CRACK sound. Completion does not advance
		// toolsCounter, so the earlier stages' gates, which still run, keep indexing a valid tool.
		if (wipeCounter == wipeWindowObjects.Count) {
			for (int i = 0; i < crackObjects.Count; i++) {
				GameObject gm = (GameObject)crackObjects [i];
				GameObject gm1 = (GameObject)toolsArray [toolsCounter];
				if (gm.collider.bounds.Intersects (gm1.transform.GetChild (0).transform.gameObject.transform.GetChild (0).transform.gameObject.collider.bounds)) {
					if (gm.tag.Equals ("1") || gm.tag.Equals ("2")) {
						if (gm.GetComponent<tk2dSprite> ().color.a <= 0) {
							gm.tag = "100";
							if (isPlaying) {
								isPlaying = false;
								gm1.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().StopAndResetFrame ();		
								GameObject.Find ("waterParticles").particleSystem.Stop ();
							}
							if(GameObject.Find("WOOD CRACK -- 02").audio.isPlaying)
							{
								GameObject.Find("WOOD CRACK -- 02").audio.Stop();
							}
							crackCounter++;
							if (crackCounter == crackObjects.Count) {
								StartCoroutine (loadtitle ());
								gm1.SetActive (false);
								// The setUpObjects container and the dish slide up to y 2.83. Each
								// set-up item gets a Drag component and a trigger collider before
								// the drag hint starts.
								iTween.MoveTo (GameObject.Find ("setUpObjects"), iTween.Hash ("y", 2.83f, "time", 0.5f));
								iTween.MoveTo (GameObject.Find ("dish"), iTween.Hash ("y", 2.83f, "time", 0.5f));
								for (int j=0; j<setUpObjects.Count; j++) {
									GameObject gm2 = (GameObject)setUpObjects [j];
									gm2.AddComponent<Drag> ();
									gm2.GetComponent<BoxCollider>().isTrigger = true;
								}
								StartCoroutine (ToastForDragObjects ());
							} 
						} else {
							gm.tag = "2";
							GameObject.Find ("waterParticles").transform.position = gm1.transform.GetChild (0).transform.gameObject.transform.GetChild (0).transform.position;
							gm.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, gm.GetComponent<tk2dSprite> ().color.a - alphaValue);
							if (!isPlaying) {
								isPlaying = true;
								gm1.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Play ();		
								GameObject.Find ("waterParticles").particleSystem.Play ();
							}
							if (!GameObject.Find("WOOD CRACK -- 02").audio.isPlaying)
							{
								GameObject.Find("WOOD CRACK -- 02").audio.Play();
							}
						} 
						continue;
					} 
				}
				if (GameManager.Instance.istouchUp) {
					if (isPlaying) {
						isPlaying = false;
						gm1.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Stop ();
						GameObject.Find ("waterParticles").particleSystem.Stop ();
					}
					if (GameObject.Find("WOOD CRACK -- 02").audio.isPlaying)
					{
						GameObject.Find("WOOD CRACK -- 02").audio.Stop();
					}
				} else if (!gm.collider.bounds.Intersects (gm1.transform.GetChild (0).transform.gameObject.collider.bounds) && gm.tag.Equals ("2")) {
					gm.tag = "1";
					if (isPlaying) {
						isPlaying = false;
						gm1.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Stop ();
						GameObject.Find ("waterParticles").particleSystem.Stop ();
					}
					if (GameObject.Find("WOOD CRACK -- 02").audio.isPlaying)
					{
						GameObject.Find("WOOD CRACK -- 02").audio.Stop();
					}
					
				}
			
			}
		}
		// GetKeyDown is true only in the frame the key goes down, so holding it starts one navigation.
		if(Application.platform==RuntimePlatform.Android &&  Input.GetKeyDown(KeyCode.Escape)){
			StartCoroutine(backSceneNavigation());
		}
	}
	
	/// <summary>
	/// Destroys the background music object, plays the fail sound and, after two seconds, loads
	/// build index 9.
	/// </summary>
	IEnumerator backSceneNavigation ()
	{
		GameObject.Destroy(GameObject.Find("bgSound"));
		GameObject.Find("LEVEL FAIL").audio.Play();
		yield return new WaitForSeconds(2);
		Application.LoadLevel (9);		
	}
	/// <summary>
	/// Works like backSceneNavigation but plays the complete sound and loads build index 5.
	/// </summary>
	IEnumerator FwdSceneNavigation ()
	{
		GameObject.Destroy(GameObject.Find("bgSound"));
		GameObject.Find("LEVEL COMPLETE").audio.Play();
		yield return new WaitForSeconds(2);
		Application.LoadLevel (5);
		
	}
	/// <summary>
	/// Animates a binned item. After 0.1 s it moves linearly to movePoint over 0.5 s while turning
	/// toward z 900, then moves to endMovePoint over 0.5 s. It then bursts particle1 at the item,
	/// hides it and restores the basket sprites.
	/// </summary>
	IEnumerator postToyAdjustment (GameObject obj)
	{
		yield return new WaitForSeconds (0.1f);
		iTween.MoveTo (obj, iTween.Hash ("position", GameObject.Find ("movePoint").transform.position, "time", 0.5f, "easeType", iTween.EaseType.linear));
		iTween.RotateTo (obj, iTween.Hash ("z", 900, "speed", 130f));
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (obj, iTween.Hash ("position", GameObject.Find ("endMovePoint").transform.position, "time", 0.5f, "easeType", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.5f);
		GameObject.Find ("particle1").transform.position = obj.transform.position;
		GameObject.Find ("particle1").particleSystem.Play ();
		obj.SetActive (false);
		basket.transform.GetChild (1).transform.gameObject.GetComponent<tk2dSprite> ().color =new Color(1,1,1,0);
		basket.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSprite> ().color =new Color(1,1,1,1);
		// Counting here, about 1.1 s after the drop, is what opens the ice stage, so that stage
		// waits for the last item's animation to finish.
		garbageCounter++;
		// After the last item, the basket slides off to x -5.43, toolView brings in tool 0, and
		// the ice colliders disabled in initializeObjects are enabled.
		if (garbageCounter == garbageObjects.Count) {
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(basket, iTween.Hash("x", -5.433948f, "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			toolView ();
			int i=0;
			while (i<iceObjects.Count) {
				GameObject gm = (GameObject)iceObjects [i];
				gm.GetComponent<BoxCollider>().enabled=true;
				i++;

			}
		}
	}
	
	/// <summary>
	/// Slides the tool at toolsCounter to x -0.7127 over 0.5 s. Stage completions raise
	/// toolsCounter before calling, so the next tool moves in. An index past the end of toolsArray
	/// throws.
	/// </summary>
	void toolView ()
	{
		iTween.MoveTo ((GameObject)toolsArray [toolsCounter], iTween.Hash ("x", -0.7126963f, "time", 0.5f));
	}
	/// <summary>
	/// Copies each container's direct children into its list. Every container name must exist in
	/// the scene, because the result of Find is dereferenced at once.
	/// </summary>
	void initializeObjects ()
	{
		tapObjects = new ArrayList ();
		for (int i = 0; i<(GameObject.Find ("tapObjects").transform.childCount); i++) {
			GameObject gm = (GameObject.Find ("tapObjects")).transform.GetChild (i).transform.gameObject;
			tapObjects.Add (gm);
		}
		setUpObjects = new ArrayList ();
		for (int i = 0; i<(GameObject.Find ("setUpObjects").transform.childCount); i++) {
			GameObject gm = (GameObject.Find ("setUpObjects")).transform.GetChild (i).transform.gameObject;
			setUpObjects.Add (gm);
		}
		setteldObjects = new ArrayList ();
		for (int i = 0; i<(GameObject.Find ("settledObjects").transform.childCount); i++) {
			GameObject gm = (GameObject.Find ("settledObjects")).transform.GetChild (i).transform.gameObject;
			setteldObjects.Add (gm);
		}
		spiderObjects = new ArrayList ();
		for (int i = 0; i<(GameObject.Find ("spiderWebOjects").transform.childCount); i++) {
			GameObject gm = (GameObject.Find ("spiderWebOjects")).transform.GetChild (i).transform.gameObject;
			spiderObjects.Add (gm);
		}
		garbageObjects = new ArrayList ();
		for (int i = 0; i<(GameObject.Find ("garabageObjects").transform.childCount); i++) {
			GameObject gm = (GameObject.Find ("garabageObjects")).transform.GetChild (i).transform.gameObject;
			garbageObjects.Add (gm);
		}
		dustRemoverObjects = new ArrayList ();
		for (int i = 0; i<(GameObject.Find ("dustRemveObjects").transform.childCount); i++) {
			GameObject gm = (GameObject.Find ("dustRemveObjects")).transform.GetChild (i).transform.gameObject;
			dustRemoverObjects.Add (gm);
		}
		toolsArray = new ArrayList ();
		for (int i = 0; i<(GameObject.Find ("toolBox").transform.childCount); i++) {
			GameObject gm = (GameObject.Find ("toolBox")).transform.GetChild (i).transform.gameObject;
			toolsArray.Add (gm);
		}
		wipeWindowObjects = new ArrayList ();
		for (int i = 0; i<(GameObject.Find ("wipeWindoObjects").transform.childCount); i++) {
			GameObject gm = (GameObject.Find ("wipeWindoObjects")).transform.GetChild (i).transform.gameObject;
			wipeWindowObjects.Add (gm);
		}
		crackObjects = new ArrayList ();
		for (int i = 0; i<(GameObject.Find ("crackObjects").transform.childCount); i++) {
			GameObject gm = (GameObject.Find ("crackObjects")).transform.GetChild (i).transform.gameObject;
			crackObjects.Add (gm);
		}
		iceObjects = new ArrayList ();
		for (int i = 0; i<(GameObject.Find ("iceObjects").transform.childCount); i++) {
			GameObject gm = (GameObject.Find ("iceObjects")).transform.GetChild (i).transform.gameObject;
			iceObjects.Add (gm);
			// Ice starts with its colliders off so the tool cannot strike it before the garbage
			// stage ends.
			gm.GetComponent<BoxCollider>().enabled=false;
		}
	}
	
	/// <summary>
	/// Tap hint every 15 s, scanning from index 1, so child 0 is never flashed. It starts
	/// startParticle on the first pending child and then sets the child's alpha to 0.25. One second
	/// later, startParticle drops the alpha to 0 unless the child was tagged '100' in the meantime.
	/// </summary>
	IEnumerator ToastForTapObjects ()
	{
		int i = 1;
		while (i < tapObjects.Count) {	
			GameObject gm1 = (GameObject)tapObjects [i];
			if (gm1.tag.Equals ("1")) {
				StartCoroutine (startParticle (gm1));
				gm1.GetComponent<tk2dSprite> ().color = new Color (gm1.GetComponent<tk2dSprite> ().color.r, gm1.GetComponent<tk2dSprite> ().color.g, gm1.GetComponent<tk2dSprite> ().color.b, 0.25f);
				break;
			} 
			i++;
		}
		yield return new WaitForSeconds (15);
		StartCoroutine (ToastForTapObjects ());
	}
	/// <summary>
	/// Drag hint every five seconds. It flashes the first settled slot still tagged '1' at alpha
	/// 0.4, which startParticle clears to 0 a second later unless the slot was filled in the
	/// meantime.
	/// </summary>
	IEnumerator ToastForDragObjects ()
	{
		int i = 0;
		while (i < setUpObjects.Count) {
			GameObject gm = (GameObject)setUpObjects [i];
			GameObject gm1 = (GameObject)setteldObjects [i];
			if (gm1.tag.Equals ("1")) {	
				StartCoroutine (startParticle (gm1));
				gm1.GetComponent<tk2dSprite> ().color = new Color(gm1.GetComponent<tk2dSprite>().color.r,gm1.GetComponent<tk2dSprite>().color.g,gm1.GetComponent<tk2dSprite>().color.b,0.4f);
				break;
			} 
			i++;
		}
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForDragObjects ());
	}
	
	/// <summary>
	/// Five-second hint loop for webs, started when the ice stage completes. Webs tagged '2' are
	/// skipped.
	/// </summary>
	IEnumerator ToastForSpiderObjects ()
	{
		int i = 0;
		while (i < spiderObjects.Count) {	
			GameObject gm1 = (GameObject)spiderObjects [i];
			if (gm1.tag.Equals ("1")) {		
				StartCoroutine (startParticle2 (gm1));
				break;
			} 
			i++;
		}
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForSpiderObjects ());
	}
	/// <summary>
	/// Five-second hint loop for crack patches, started when the wipe stage completes.
	/// </summary>
	IEnumerator ToastForCrackObjects ()
	{
		int i = 0;
		while (i < crackObjects.Count) {	
			GameObject gm1 = (GameObject)crackObjects [i];
			if (gm1.tag.Equals ("1")) {		
				StartCoroutine (startParticle2 (gm1));
				break;
			} 
			i++;
		}
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForCrackObjects ());
	}
	
	/// <summary>
	/// Five-second hint loop for dust patches, started when the web stage completes.
	/// </summary>
	IEnumerator ToastForDustObjects ()
	{
		int i = 0;
		while (i < dustRemoverObjects.Count) {	
			GameObject gm1 = (GameObject)dustRemoverObjects [i];
			if (gm1.tag.Equals ("1")) {		
				StartCoroutine (startParticle2 (gm1));
				break;
			} 
			i++;
		}
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForDustObjects ());
	}
	
	/// <summary>
	/// Five-second hint loop for wipe patches, started when the dust stage completes.
	/// </summary>
	IEnumerator ToastForDustWipeObjects ()
	{
		int i = 0;
		while (i < wipeWindowObjects.Count) {	
			GameObject gm1 = (GameObject)wipeWindowObjects [i];
			if (gm1.tag.Equals ("1")) {		
				StartCoroutine (startParticle2 (gm1));
				break;
			} 
			i++;
		}
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForDustWipeObjects ());
	}
	
	/// <summary>
	/// Handles the tap stage. It tags the first two tapObjects children '100', hides child 0, shows
	/// child 1, and removes child 0's tk2dButton and BoxCollider. It then runs the transition,
	/// slides the basket to x -0.84, gives each garbage item a Drag component and starts the
	/// garbage hint. tapObjects needs at least two children.
	/// </summary>
	void onChair ()
	{
		if ((GameObject.Find ("tapObjects")).transform.GetChild (0).transform.gameObject != null) {
			(GameObject.Find ("tapObjects")).transform.GetChild (0).transform.gameObject.tag = "100";
			(GameObject.Find ("tapObjects")).transform.GetChild (1).transform.gameObject.tag = "100";
			(GameObject.Find ("tapObjects")).transform.GetChild (0).transform.gameObject.GetComponent<tk2dSprite> ().color =new Color(1,1,1,0);
			(GameObject.Find ("tapObjects")).transform.GetChild (1).transform.gameObject.GetComponent<tk2dSprite> ().color =new Color(1,1,1,1);
			Destroy ((GameObject.Find ("tapObjects")).transform.GetChild (0).transform.gameObject.GetComponent<tk2dButton> ());
			Destroy ((GameObject.Find ("tapObjects")).transform.GetChild (0).transform.gameObject.GetComponent<BoxCollider> ());
			StartCoroutine (loadtitle ());
			iTween.MoveTo (basket, iTween.Hash ("x", -0.8438945f, "time", 0.5f));
			for (int i=0; i<garbageObjects.Count; i++) {
				GameObject gm2 = (GameObject)garbageObjects [i];
				gm2.AddComponent<Drag> ();
			}
			StartCoroutine (ToastForGarbageObjects ());
		}
	}
	/// <summary>
	/// Plays a one-second TransitionKit wind transition with nextScene set to -1. Callers start
	/// this coroutine without yielding on it, so the waits after it delay nothing.
	/// </summary>
	IEnumerator loadtitle ()
	{		
		Prime31.TransitionKit.WindTransition wind = new Prime31.TransitionKit.WindTransition(){nextScene = -1,duration = 1f,size = 0.5f};
		TransitionKit.instance.transitionWithDelegate( wind );
		yield return new WaitForSeconds (1.5f);
		yield return new WaitForSeconds (5.5f);
		
	}
	/// <summary>
	/// Drops gm to y -1.96 with an elastic ease over 0.5 s, holds for three seconds, then moves it
	/// to y -2.84 over 0.3 s.
	/// </summary>
	IEnumerator dialogEffect (GameObject gm)
	{
		iTween.MoveTo (gm, iTween.Hash ("y", -1.959673f, "time", 0.5f, "easeType", iTween.EaseType.easeInElastic));
		yield return new WaitForSeconds (3);
		iTween.MoveTo (gm, iTween.Hash ("y", -2.839831f, "time", 0.3f, "easeType", iTween.EaseType.linear));
	}
	/// <summary>
	/// Moves the single shared particle1 to gm and plays it, so a later call pulls it away from an
	/// earlier target. After one second, gm becomes fully transparent unless it is tagged '100'.
	/// </summary>
	IEnumerator startParticle (GameObject gm)
	{
		GameObject.Find ("particle1").transform.position = gm.transform.position;
		GameObject.Find ("particle1").particleSystem.Play ();
		yield return new WaitForSeconds (1);
		if(!gm.tag.Equals("100"))
		{
			gm.GetComponent<tk2dSprite> ().color = new Color (gm.GetComponent<tk2dSprite> ().color.r, gm.GetComponent<tk2dSprite> ().color.g, gm.GetComponent<tk2dSprite> ().color.b, 0f);
		}
	}

	
	/// <summary>
	/// Moves and plays particle1 at gm like startParticle, but leaves gm's colour unchanged.
	/// </summary>
	IEnumerator startParticle2 (GameObject gm)
	{
		GameObject.Find ("particle1").transform.position = gm.transform.position;
		GameObject.Find ("particle1").particleSystem.Play ();
		yield return new WaitForSeconds (1);
	}
}
