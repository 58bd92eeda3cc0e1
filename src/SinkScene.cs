/*
 * Runs a staged cleanup scene: the player drags items onto matching slots, then drops garbage into
 * a basket, then scrubs overlays away with a series of tools before the scene with build index 9
 * loads. Start gathers each stage's objects from named parent objects, and onChair enables
 * dragging a second later. Update then polls collider overlaps every frame, and each stage opens
 * only when the previous stage's counter equals its list's Count. Tags hold per-item state: "1"
 * open, "2" being scrubbed, "100" finished. Coroutines handle timed motion, repeating particle
 * hints and scene changes, and toolsCounter picks which child of toolBox is the active tool.
 */
using UnityEngine;
using System.Collections;
using Prime31.TransitionKit;
using System.Collections.Generic;


public class SinkScene : MonoBehaviour
{
	/// <summary>
	/// ArrayList stores object, so every read casts back to GameObject. setUpObjects and
	/// setteldObjects are parallel lists matched by index, each filled from child order in the
	/// scene hierarchy.
	/// </summary>
	ArrayList setUpObjects, setteldObjects, tapObjects, spiderObjects, garbageObjects, dustRemoverObjects, wipeWindowObjects, crackObjects, toolsArray, selectionArray;
	/// <summary>
	/// Each counter counts the finished items of one stage and starts at zero as a field default;
	/// when it reaches its list's Count, Update opens the next stage. toolsCounter is the index
	/// into toolsArray of the tool in use.
	/// </summary>
	int setUpCounter, tapObject, spiderObject, garbageCounter, dustCounter, wipeCounter, crackCounter, toolsCounter = 0;
	/// <summary>
	/// The basket's child 0 carries the drop collider and the normal sprite; child 1 is a second
	/// sprite shown while a dropped item is carried away.
	/// </summary>
	public GameObject	basket;
	/// <summary>
	/// Alpha removed from a scrubbed overlay on each frame of contact. It is not scaled by frame
	/// time, so the fade runs faster at higher frame rates. With 0.25, an opaque overlay goes 1,
	/// 0.75, 0.5, 0.25, 0 over four contact frames and is marked done on the fifth.
	/// </summary>
	public float	alphaValue;
	
	void Start()
	{
		// A higher sorting order draws the particle effects in front of lower-ordered sprites; the
		// water spray at 50 also draws above the other two at 20.
		GameObject.Find ("particle1").renderer.sortingOrder = 20;
		GameObject.Find ("particle2").renderer.sortingOrder = 20;
		GameObject.Find ("waterParticles").renderer.sortingOrder = 50;
		// The lists must exist before the first Update reads them, and Start runs before that
		// first Update.
		initializeObjects ();
		// Nothing can be dragged until onChair adds the Drag components one second later.
		StartCoroutine (onChair ());
		if (PlayerPrefsX.GetBool ("removeads", true)) {
			AdsController.showLeadboltAudioManually ();
			FlurryAgent.Instance.logEvent ("Sink Scene");
		}
	}
	
	void Update ()
	{
		// Stage one checks each draggable item against the slot at the same index. The pairing
		// relies on both parents listing their children in matching order, and setteldObjects
		// needs at least as many entries as setUpObjects.
		for (int i=0; i<setUpObjects.Count; i++) {
			GameObject gm = (GameObject)setUpObjects [i];
			GameObject gm1 = (GameObject)setteldObjects [i];
			// Tag "1" means the pair is still open. Retagging both to "100" below stops this
			// branch from firing again on later frames while they still overlap.
			if (gm.collider.bounds.Intersects (gm1.collider.bounds) && gm.tag.Equals ("1")) {
				GameObject.Find ("ping").audio.Play ();
				setUpCounter++;
				gm1.tag = "100";
				gm.tag = "100";
				Destroy (gm.GetComponent<Drag> ());
				gm.SetActive (false);
				// The dragged copy is hidden and made transparent, while the slot sprite keeps its
				// colour but turns fully opaque, so the item appears settled in place.
				gm.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0f);
				gm1.GetComponent<tk2dSprite> ().color = new Color (gm1.GetComponent<tk2dSprite> ().color.r, gm1.GetComponent<tk2dSprite> ().color.g, gm1.GetComponent<tk2dSprite> ().color.b, 1f);
				// This runs once, on the frame the last pair matches. The basket slides in to x
				// 3.43, garbage becomes draggable with trigger colliders, hints switch to garbage,
				// and the slots and tub move to y -4.85 from the -1.85 that onChair set.
				if (setUpCounter == setteldObjects.Count) {
					StartCoroutine (loadtitle ());
					iTween.MoveTo (basket, iTween.Hash ("x", 3.433948f, "time", 0.5f));
					for (int j=0; j<garbageObjects.Count; j++) {
						GameObject gm2 = (GameObject)garbageObjects [j];
						gm2.AddComponent<Drag> ();
						gm2.GetComponent<BoxCollider> ().isTrigger = true;
					}
					StartCoroutine (ToastForGarbageObjects ());
					iTween.MoveTo (GameObject.Find ("settledObjects"), iTween.Hash ("y", -4.85, "time", 0.5f));
					iTween.MoveTo (GameObject.Find ("tub"), iTween.Hash ("y", -4.85, "time", 0.5f));
				}
			}
		}
		// Stage two opens once every slot is filled. A garbage item counts as dropped when its
		// collider overlaps the collider on the basket's child 0.
		if (setUpCounter == setteldObjects.Count) {
			for (int i=0; i<garbageObjects.Count; i++) {
				GameObject gm = (GameObject)garbageObjects [i];
				if (gm.collider.bounds.Intersects (basket.transform.GetChild (0).transform.gameObject.collider.bounds) && gm.tag.Equals ("1")) {
					// Retagging at once stops later frames from restarting the animation.
					// garbageCounter is raised only at the end of postToyAdjustment, so the next
					// stage waits until the last item's animation has finished.
					gm.tag = "100";
					GameObject.Find ("item_trash").audio.Play ();
					// The basket sprites swap while the item is in flight, and postToyAdjustment
					// swaps them back.
					basket.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0f);
					basket.transform.GetChild (1).transform.gameObject.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 1f);
					Destroy (gm.GetComponent<Drag> ());
					StartCoroutine (postToyAdjustment (gm));
				}
			}
		}
		// Stage three opens once every garbage item has finished its animation. Scrubbing is
		// detected against the collider on the active tool's grandchild (child 0 of child 0),
		// while leaving is tested further down against the collider on child 0 itself.
		if (garbageCounter == garbageObjects.Count) {
			for (int i=0; i<spiderObjects.Count; i++) {
				GameObject gm = (GameObject)spiderObjects [i];
				GameObject toolsn = (GameObject)toolsArray [toolsCounter];
				if (gm.collider.bounds.Intersects (toolsn.transform.GetChild (0).transform.gameObject.transform.GetChild (0).transform.gameObject.collider.bounds)) {
					if (gm.tag.Equals ("1") || gm.tag.Equals ("2")) {
						// An overlay is done only when a contact frame finds its alpha already at
						// or below zero. Otherwise the branch below fades it by alphaValue and
						// tags it "2" as being scrubbed.
						if (gm.GetComponent<tk2dSprite> ().color.a <= 0f) {
							gm.tag = "100";
							if (GameObject.Find ("waterParticles").particleSystem.isPlaying) {
								GameObject.Find ("waterParticles").particleSystem.Stop ();
							}
							if (GameObject.Find ("rubbing").audio.isPlaying) {
								GameObject.Find ("rubbing").audio.Stop ();
							}
							spiderObject++;
							if (spiderObject == spiderObjects.Count) {
								// toolsCounter advances before toolView so that the next tool
								// slides in, while toolsn still refers to the old tool, which is
								// then hidden.
								toolsCounter++;
								StartCoroutine (ToastForDustObjects ());
								toolsn.SetActive (false);
								toolView ();
							}
						} else {
							gm.tag = "2";
							// The spray moves onto the tool's grandchild on every contact frame,
							// so it follows the tool while scrubbing.
							GameObject.Find ("waterParticles").transform.position = toolsn.transform.GetChild (0).transform.gameObject.transform.GetChild (0).transform.position;
							// Only alpha carries over; the tint is set to white.
							gm.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, gm.GetComponent<tk2dSprite> ().color.a - alphaValue);
							if (!GameObject.Find ("waterParticles").particleSystem.isPlaying) {
								GameObject.Find ("waterParticles").particleSystem.Play ();
							}
							if (!GameObject.Find ("rubbing").audio.isPlaying) {
								GameObject.Find ("rubbing").audio.Play ();
							}
						}
						// This skips the release and leave checks for an overlay touching the tool
						// this frame, so that item cannot stop the effects it has just started.
						continue;
					}
				}
				// On release, the shared water particles, rubbing sound and tool animation stop; once
				// the player lets go, every stage tears down these shared effects the same way.
				if (GameManager.Instance.istouchUp) {
					if (GameObject.Find ("waterParticles").particleSystem.isPlaying) {
						GameObject.Find ("waterParticles").particleSystem.Stop ();
						toolsn.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Stop ();
					}
					if (GameObject.Find ("rubbing").audio.isPlaying) {
						GameObject.Find ("rubbing").audio.Stop ();
					}
				} else {
					// While the press continues, an overlay tagged "2" that no longer touches the
					// tool returns to "1" and the effects stop, so the spray does not run with the
					// tool away from every overlay.
					if (!gm.collider.bounds.Intersects (toolsn.transform.GetChild (0).transform.gameObject.collider.bounds) && gm.tag.Equals ("2")) {
						gm.tag = "1";
						if (GameObject.Find ("waterParticles").particleSystem.isPlaying) {
							GameObject.Find ("waterParticles").particleSystem.Stop ();
						}
						if (GameObject.Find ("rubbing").audio.isPlaying) {
							GameObject.Find ("rubbing").audio.Stop ();
						}
					}
				}
			}
		}
		// Stage four uses the next tool and follows the same fade, tag and leave rules. It is
		// gated on every spiderObjects entry being done.
		if (spiderObject == spiderObjects.Count) {
			for (int i=0; i<dustRemoverObjects.Count; i++) {
				GameObject gm = (GameObject)dustRemoverObjects [i];
				GameObject toolsn = (GameObject)toolsArray [toolsCounter];
				if (gm.collider.bounds.Intersects (toolsn.transform.GetChild (0).transform.gameObject.transform.GetChild (0).transform.gameObject.collider.bounds)) {
					if (gm.tag.Equals ("1") || gm.tag.Equals ("2")) {
						if (gm.GetComponent<tk2dSprite> ().color.a <= 0f) {
							gm.tag = "100";
							if (GameObject.Find ("waterParticles").particleSystem.isPlaying) {
								// From this stage onward the tool's sprite animator plays only
								// while the water particles play, tying the tool's motion to the
								// spray.
								toolsn.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().StopAndResetFrame ();
								GameObject.Find ("waterParticles").particleSystem.Stop ();
							}
							if (GameObject.Find ("rubbing").audio.isPlaying) {
								GameObject.Find ("rubbing").audio.Stop ();
							}
							dustCounter++;
							// Finishing this set advances toolsCounter, hands the hints to the
							// wipe overlays and slides in the tool at the next index.
							if (dustCounter == dustRemoverObjects.Count) {
								StartCoroutine (loadtitle ());
								toolsCounter++;
								StartCoroutine (ToastForDustWipeObjects ());
								toolsn.SetActive (false);
								toolView ();
							}
						} else {
							gm.tag = "2";
							GameObject.Find ("waterParticles").transform.position = toolsn.transform.GetChild (0).transform.gameObject.transform.GetChild (0).transform.position;
							gm.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, gm.GetComponent<tk2dSprite> ().color.a - alphaValue);
							if (!GameObject.Find ("waterParticles").particleSystem.isPlaying) {
								// The tool animation starts together with the spray. On completion
								// StopAndResetFrame is used, while release or leaving uses plain
								// Stop.
								toolsn.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Play ();
								GameObject.Find ("waterParticles").particleSystem.Play ();
							}
							if (!GameObject.Find ("rubbing").audio.isPlaying) {
								GameObject.Find ("rubbing").audio.Play ();
							}
						}
						continue;
					}
				}
				if (GameManager.Instance.istouchUp) {
					if (GameObject.Find ("waterParticles").particleSystem.isPlaying) {
						toolsn.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Stop ();
						GameObject.Find ("waterParticles").particleSystem.Stop ();
					}
					if (GameObject.Find ("rubbing").audio.isPlaying) {
						GameObject.Find ("rubbing").audio.Stop ();
					}
				} else {
					if (!gm.collider.bounds.Intersects (toolsn.transform.GetChild (0).transform.gameObject.collider.bounds) && gm.tag.Equals ("2")) {
						gm.tag = "1";
						if (GameObject.Find ("waterParticles").particleSystem.isPlaying) {
							toolsn.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Stop ();
							GameObject.Find ("waterParticles").particleSystem.Stop ();
						}
						if (GameObject.Find ("rubbing").audio.isPlaying) {
							GameObject.Find ("rubbing").audio.Stop ();
						}
					}
				}
			}
		}
		// Stage five uses the tool at index 2. Clearing its last overlay starts
		// FwdSceneNavigation, which changes scenes two seconds later.
		if (dustCounter == dustRemoverObjects.Count) {
			for (int i=0; i<wipeWindowObjects.Count; i++) {
				GameObject gm = (GameObject)wipeWindowObjects [i];
				GameObject toolsn = (GameObject)toolsArray [toolsCounter];
				if (gm.collider.bounds.Intersects (toolsn.transform.GetChild (0).transform.gameObject.transform.GetChild (0).transform.gameObject.collider.bounds)) {
					if (gm.tag.Equals ("1") || gm.tag.Equals ("2")) {
						if (gm.GetComponent<tk2dSprite> ().color.a <= 0f) {
							gm.tag = "100";
							if (GameObject.Find ("waterParticles").particleSystem.isPlaying) {
								toolsn.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().StopAndResetFrame ();
								GameObject.Find ("waterParticles").particleSystem.Stop ();
							}
							if (GameObject.Find ("rubbing").audio.isPlaying) {
								GameObject.Find ("rubbing").audio.Stop ();
							}
							wipeCounter++;
							if (wipeCounter == wipeWindowObjects.Count) {
								StartCoroutine (loadtitle ());
								toolsn.SetActive (false);
								StartCoroutine (FwdSceneNavigation ());
							}
						} else {
							gm.tag = "2";
							GameObject.Find ("waterParticles").transform.position = toolsn.transform.GetChild (0).transform.gameObject.transform.GetChild (0).transform.position;
							gm.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, gm.GetComponent<tk2dSprite> ().color.a - alphaValue);
							if (!GameObject.Find ("waterParticles").particleSystem.isPlaying) {
								toolsn.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Play ();
								GameObject.Find ("waterParticles").particleSystem.Play ();
							}
							if (!GameObject.Find ("rubbing").audio.isPlaying) {
								GameObject.Find ("rubbing").audio.Play ();
							}
						}
						continue;
					}
				}
				if (GameManager.Instance.istouchUp) {
					if (GameObject.Find ("waterParticles").particleSystem.isPlaying) {
						toolsn.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Stop ();
						GameObject.Find ("waterParticles").particleSystem.Stop ();
					}
					if (GameObject.Find ("rubbing").audio.isPlaying) {
						GameObject.Find ("rubbing").audio.Stop ();
					}
				} else {
					if (!gm.collider.bounds.Intersects (toolsn.transform.GetChild (0).transform.gameObject.collider.bounds) && gm.tag.Equals ("2")) {
						gm.tag = "1";
						if (GameObject.Find ("waterParticles").particleSystem.isPlaying) {
							toolsn.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Stop ();
							GameObject.Find ("waterParticles").particleSystem.Stop ();
						}
						if (GameObject.Find ("rubbing").audio.isPlaying) {
							GameObject.Find ("rubbing").audio.Stop ();
						}
					}
				}
			}
		}
		// Stage six follows the same fade and leave rules as the earlier stages but never touches
		// the rubbing sound.
		if (wipeCounter == wipeWindowObjects.Count) {
			for (int i=0; i<crackObjects.Count; i++) {
				GameObject gm = (GameObject)crackObjects [i];
				GameObject toolsn = (GameObject)toolsArray [toolsCounter];
				if (gm.collider.bounds.Intersects (toolsn.transform.GetChild (0).transform.gameObject.transform.GetChild (0).transform.gameObject.collider.bounds)) {
					if (gm.tag.Equals ("1") || gm.tag.Equals ("2")) {
						if (gm.GetComponent<tk2dSprite> ().color.a <= 0f) {
							gm.tag = "100";
							if (GameObject.Find ("waterParticles").particleSystem.isPlaying) {
								toolsn.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().StopAndResetFrame ();
								GameObject.Find ("waterParticles").particleSystem.Stop ();
							}
							crackCounter++;
							if (crackCounter == crackObjects.Count) {
								StartCoroutine (loadtitle ());
								toolsn.SetActive (false);
							}
						} else {
							gm.tag = "2";
							GameObject.Find ("waterParticles").transform.position = toolsn.transform.GetChild (0).transform.gameObject.transform.GetChild (0).transform.position;
							gm.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, gm.GetComponent<tk2dSprite> ().color.a - alphaValue);
							if (!GameObject.Find ("waterParticles").particleSystem.isPlaying) {
								toolsn.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Play ();
								GameObject.Find ("waterParticles").particleSystem.Play ();
							}
						}
						continue;
					}
				}
				if (GameManager.Instance.istouchUp) {
					if (GameObject.Find ("waterParticles").particleSystem.isPlaying) {
						toolsn.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Stop ();
						GameObject.Find ("waterParticles").particleSystem.Stop ();
					}
				} else {
					if (!gm.collider.bounds.Intersects (toolsn.transform.GetChild (0).transform.gameObject.collider.bounds) && gm.tag.Equals ("2")) {
						gm.tag = "1";
						if (GameObject.Find ("waterParticles").particleSystem.isPlaying) {
							toolsn.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSpriteAnimator> ().Stop ();
							GameObject.Find ("waterParticles").particleSystem.Stop ();
						}
					}
				}
			}
		}
		// GetKeyDown is true only in the frame the key goes down, so holding it starts one navigation.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				StartCoroutine (backSceneNavigation ());
			}
		}
	}

	/// <summary>
	/// bgSound is destroyed first so that only the failure sound plays. The two-second wait lets
	/// that sound be heard before the scene with build index 9 replaces this one.
	/// </summary>
	IEnumerator backSceneNavigation ()
	{
		Destroy (GameObject.Find ("bgSound"));
		GameObject.Find ("LEVEL FAIL").audio.Play ();
		yield return new WaitForSeconds (2f);
		Application.LoadLevel(9);
	}

	/// <summary>
	/// This mirrors the back path with the completion sound instead; both paths lead to build index
	/// 9.
	/// </summary>
	IEnumerator FwdSceneNavigation ()
	{
		Destroy (GameObject.Find ("bgSound"));
		GameObject.Find ("LEVEL COMPLETE").audio.Play ();
		yield return new WaitForSeconds (2f);
		Application.LoadLevel(9);
	}
	/// <summary>
	/// After 0.1 s the dropped item moves to movePoint over 0.5 s while spinning toward z 900 at
	/// speed 130. It then moves to endMovePoint over 0.5 s, where particle1 bursts and the item is
	/// hidden.
	/// </summary>
	IEnumerator postToyAdjustment (GameObject obj)
	{
		yield return new	WaitForSeconds (0.1f);
		iTween.MoveTo (obj, iTween.Hash ("position", GameObject.Find ("movePoint").transform.position, "time", 0.5f, "easeType", iTween.EaseType.linear));
		iTween.RotateTo (obj, iTween.Hash ("z", 900, "speed", 130f));
		yield return new	WaitForSeconds (0.5f);
		iTween.MoveTo (obj, iTween.Hash ("position", GameObject.Find ("endMovePoint").transform.position, "time", 0.5f, "easeType", iTween.EaseType.linear));
		yield return new	WaitForSeconds (0.5f);
		GameObject.Find ("particle1").transform.position = obj.transform.position;
		GameObject.Find ("particle1").particleSystem.Play ();
		obj.SetActive (false);
		basket.transform.GetChild (1).transform.gameObject.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0f);
		basket.transform.GetChild (0).transform.gameObject.GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 1f);
		// The count rises here, about 1.1 s after the drop. For the last item the basket then
		// slides out to x 5.43, and after another 0.5 s the first tool slides in with hints on
		// spiderObjects, about 2.1 s after the drop.
		garbageCounter++;
		if (garbageCounter == garbageObjects.Count) {
			yield return new	WaitForSeconds (0.5f);
			iTween.MoveTo (basket, iTween.Hash ("x", 5.433948f, "time", 0.5f));
			yield return new	WaitForSeconds (0.5f);
			toolView ();
			StartCoroutine (ToastForSpiderObjects ());
		}
	}
	
	/// <summary>
	/// Slides the tool at toolsCounter to x -3.07 over 0.5 s. Callers raise toolsCounter first to
	/// show the next tool, so toolBox needs a child at every index the counter reaches.
	/// </summary>
	void toolView ()
	{
		iTween.MoveTo ((GameObject)toolsArray [toolsCounter], iTween.Hash ("x", -3.06631f, "time", 0.5f));
	}
	
	/// <summary>
	/// Each list is filled from the named parent's direct children in hierarchy order.
	/// GameObject.Find returns only active objects, so every named parent must be active when Start
	/// runs, and the names must match the scene exactly.
	/// </summary>
	void initializeObjects ()
	{
		tapObjects = new ArrayList ();
		for (int i=0; i<GameObject.Find("tapObjects").transform.childCount; i++) {
			GameObject gm = GameObject.Find ("tapObjects").transform.GetChild (i).transform.gameObject;
			tapObjects.Add (gm);
		}
		setUpObjects = new ArrayList ();
		for (int i=0; i<GameObject.Find("setUpObjects").transform.childCount; i++) {
			GameObject gm = GameObject.Find ("setUpObjects").transform.GetChild (i).transform.gameObject;
			setUpObjects.Add (gm);
		}
		
		setteldObjects = new ArrayList ();
		for (int i=0; i<GameObject.Find("settledObjects").transform.childCount; i++) {
			GameObject gm = GameObject.Find ("settledObjects").transform.GetChild (i).transform.gameObject;
			setteldObjects.Add (gm);
		}
		spiderObjects = new ArrayList ();
		for (int i=0; i<GameObject.Find("spiderWebOjects").transform.childCount; i++) {
			GameObject gm = GameObject.Find ("spiderWebOjects").transform.GetChild (i).transform.gameObject;
			spiderObjects.Add (gm);
		}
		
		garbageObjects = new ArrayList ();
		for (int i=0; i<GameObject.Find("garabageObjects").transform.childCount; i++) {
			GameObject gm = GameObject.Find ("garabageObjects").transform.GetChild (i).transform.gameObject;
			garbageObjects.Add (gm);
		}
		
		dustRemoverObjects = new ArrayList ();
		for (int i=0; i<GameObject.Find("dustRemveObjects").transform.childCount; i++) {
			GameObject gm = GameObject.Find ("dustRemveObjects").transform.GetChild (i).transform.gameObject;
			dustRemoverObjects.Add (gm);
		}
		toolsArray = new ArrayList ();
		for (int i=0; i<GameObject.Find("toolBox").transform.childCount; i++) {
			GameObject gm = GameObject.Find ("toolBox").transform.GetChild (i).transform.gameObject;
			toolsArray.Add (gm);
		}
		wipeWindowObjects = new ArrayList ();
		for (int i=0; i<GameObject.Find("wipeWindoObjects").transform.childCount; i++) {
			GameObject gm = GameObject.Find ("wipeWindoObjects").transform.GetChild (i).transform.gameObject;
			wipeWindowObjects.Add (gm);
		}
		crackObjects = new ArrayList ();
		for (int i=0; i<GameObject.Find("crackObjects").transform.childCount; i++) {
			GameObject gm = GameObject.Find ("crackObjects").transform.GetChild (i).transform.gameObject;
			crackObjects.Add (gm);
		}
	}
	
	IEnumerator ToastForTapObjects ()
	{
		for (int i=1; i<tapObjects.Count; i++) {
			GameObject gm1 = (GameObject)tapObjects [i];
			if (gm1.tag.Equals ("1")) {
				StartCoroutine (startParticle (gm1));
				gm1.GetComponent<tk2dSprite> ().color = new Color (gm1.GetComponent<tk2dSprite> ().color.r, gm1.GetComponent<tk2dSprite> ().color.g, gm1.GetComponent<tk2dSprite> ().color.b, 0.25f);
				break;
			}
		}
		yield return new	WaitForSeconds (15f);
		StartCoroutine (ToastForTapObjects ());
	}
	
	/// <summary>
	/// Every 5 s this highlights the first slot still tagged "1": a particle burst plays and the
	/// slot shows at alpha 0.4 as a ghost of the target. Each run starts a fresh copy before
	/// ending, so one chain keeps repeating; once every slot is "100" it finds nothing and repeats
	/// silently.
	/// </summary>
	IEnumerator ToastForDragObjects ()
	{
		for (int i=0; i<setUpObjects.Count; i++) {
			GameObject gm = (GameObject)setUpObjects [i];
			GameObject gm1 = (GameObject)setteldObjects [i];
			if (gm1.tag.Equals ("1")) {
				StartCoroutine (startParticle (gm1));
				gm1.GetComponent<tk2dSprite> ().color = new Color (gm1.GetComponent<tk2dSprite> ().color.r, gm1.GetComponent<tk2dSprite> ().color.g, gm1.GetComponent<tk2dSprite> ().color.b, 0.4f);
				break;
			}
		}
		yield return new	WaitForSeconds (5f);
		StartCoroutine (ToastForDragObjects ());
	}
	
	/// <summary>
	/// This is the same five-second hint loop for overlays, with only a particle burst. Items
	/// tagged "2" are being scrubbed and are skipped, so the hint lands on the next untouched one.
	/// </summary>
	IEnumerator ToastForSpiderObjects ()
	{
		for (int i=0; i<spiderObjects.Count; i++) {
			GameObject gm1 = (GameObject)spiderObjects [i];
			if (gm1.tag.Equals ("1")) {
				StartCoroutine (startParticle2 (gm1));
				break;
			}
		}
		yield return new	WaitForSeconds (5f);
		StartCoroutine (ToastForSpiderObjects ());
	}

	/// <summary>
	/// Started when stage one ends. Dropped items are tagged "100" and are no longer hinted.
	/// </summary>
	IEnumerator ToastForGarbageObjects ()
	{
		for (int i=0; i<garbageObjects.Count; i++) {
			GameObject gm1 = (GameObject)garbageObjects [i];
			if (gm1.tag.Equals ("1")) {
				StartCoroutine (startParticle2 (gm1));
				break;
			}
		}
		yield return new	WaitForSeconds (5f);
		StartCoroutine (ToastForGarbageObjects ());
	}

	IEnumerator ToastForCrackObjects ()
	{
		for (int i=0; i<crackObjects.Count; i++) {
			GameObject gm1 = (GameObject)crackObjects [i];
			if (gm1.tag.Equals ("1")) {
				StartCoroutine (startParticle2 (gm1));
				break;
			}
		}
		yield return new	WaitForSeconds (5f);
		StartCoroutine (ToastForCrackObjects ());
	}

	/// <summary>
	/// Started when stage four ends, so hints move to the dust overlays as soon as the next tool
	/// arrives.
	/// </summary>
	IEnumerator ToastForDustObjects ()
	{
		for (int i=0; i<dustRemoverObjects.Count; i++) {
			GameObject gm1 = (GameObject)dustRemoverObjects [i];
			if (gm1.tag.Equals ("1")) {
				StartCoroutine (startParticle2 (gm1));
				break;
			}
		}
		yield return new	WaitForSeconds (5f);
		StartCoroutine (ToastForDustObjects ());
	}

	IEnumerator ToastForDustWipeObjects ()
	{
		for (int i=0; i<wipeWindowObjects.Count; i++) {
			GameObject gm1 = (GameObject)wipeWindowObjects [i];
			if (gm1.tag.Equals ("1")) {
				StartCoroutine (startParticle2 (gm1));
				break;
			}
		}
		yield return new	WaitForSeconds (5f);
		StartCoroutine (ToastForDustWipeObjects ());
	}



	/// <summary>
	/// After one second the setUp items get Drag and trigger colliders, and the slots and tub slide
	/// to y -1.85 at the same time as the drag hints begin.
	/// </summary>
	IEnumerator onChair ()
	{
		yield return new	WaitForSeconds (1f);
		for (int i=0; i<setUpObjects.Count; i++) {
			GameObject gm = (GameObject)setUpObjects [i];
			gm.AddComponent<Drag> ();
			gm.GetComponent<BoxCollider> ().isTrigger = true;
		}
		StartCoroutine (ToastForDragObjects ());
		iTween.MoveTo (GameObject.Find ("settledObjects"), iTween.Hash ("y", -1.85, "time", 0.5f));
		iTween.MoveTo (GameObject.Find ("tub"), iTween.Hash ("y", -1.85, "time", 0.5f));
	}
	IEnumerator loadtitle ()
	{
		WindTransition wind = new WindTransition {
			nextScene = -1,
			duration = 1f, 
			size = 0.5f
		};
		yield return new	WaitForSeconds (1.5f);
		yield return new	WaitForSeconds (5.5f);
	}
	
	/// <summary>
	/// Plays particle1 at the target, then after one second fades the highlighted slot back to
	/// alpha 0. A slot tagged "100" is skipped, because that slot was filled during the wait and
	/// must stay opaque.
	/// </summary>
	IEnumerator startParticle (GameObject gm)
	{
		GameObject.Find ("particle1").transform.position = gm.transform.position;
		GameObject.Find ("particle1").particleSystem.Play ();
		yield return new	WaitForSeconds (1f);
		if (!gm.tag.Equals ("100")) {
			gm.GetComponent<tk2dSprite> ().color = new Color (gm.GetComponent<tk2dSprite> ().color.r, gm.GetComponent<tk2dSprite> ().color.g, gm.GetComponent<tk2dSprite> ().color.b, 0f);
		}
	}
	
	/// <summary>
	/// Moves particle1 onto the target and plays it. Unlike startParticle, it leaves the sprite's
	/// alpha alone.
	/// </summary>
	IEnumerator startParticle2 (GameObject gm)
	{
		GameObject.Find ("particle1").transform.position = gm.transform.position;
		GameObject.Find ("particle1").particleSystem.Play ();
		yield return new	WaitForSeconds (1f);
	}
	
	IEnumerator dialogEffect (GameObject gm)
	{
		iTween.MoveTo (gm, iTween.Hash ("y", -1.959673f, "time", 0.5f, "easeType", iTween.EaseType.easeInElastic));
		yield return new	WaitForSeconds (3f);
		iTween.MoveTo (gm, iTween.Hash ("y", -2.839831f, "time", 0.3f, "easeType", iTween.EaseType.linear));
	}
}
