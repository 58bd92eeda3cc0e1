/*
 * Runs a multi-stage cleanup mini-game in one scene, mostly by polling collider overlaps in Update
 * every frame. Start gathers each stage's items from the children of named container objects, and
 * after a short delay it brings the basket in and makes the garbage draggable. Each later stage
 * runs only once the counter of the stage before it equals that list's count, giving the order
 * garbage, ice, spider webs, dust, wiping, cracks; placing setUp items onto their settled partners
 * is checked only after the cracks. Item tags serve as state ("1" pending, "2" being rubbed, "100"
 * finished). toolsCounter picks the active tool in toolsArray, and isPlaying is one flag that
 * every rubbing stage shares for the water, animation and sound.
 */
using System;
using System.Collections;
using UnityEngine;
using Prime31;
using Prime31.TransitionKit;

public class OvenScene : MonoBehaviour {

	/// <summary>
	/// Each list holds the children of one named container, gathered once in initializeObjects.
	/// setUpObjects and setteldObjects are matched by index, so their containers need the same
	/// child order and at least as many settled entries as setup ones.
	/// </summary>
	private	ArrayList setUpObjects, setteldObjects, tapObjects, spiderObjects, garbageObjects, dustRemoverObjects, wipeWindowObjects,crackObjects,toolsArray, iceObjects;
	
	/// <summary>
	/// Each counter counts the finished items of the list it is compared with. A stage's loop runs
	/// only when the previous counter equals its list's Count, so an empty list counts as already
	/// finished. toolsCounter is the index of the tool in use and is raised as stages end.
	/// </summary>
	private int setUpCounter =0, tapObject=0, spiderObject=0, garbageCounter=0,dustCounter=0,wipeCounter=0, crackCounter=0, iceCounter=0, toolsCounter=0;
	public GameObject basket;
	/// <summary>
	/// Amount subtracted from an item's sprite alpha on each frame the tool tip overlaps it. With
	/// 0.02, an item at alpha 1 reaches zero after about 50 overlapping frames. It is finished on
	/// the next overlapping frame, because the zero check runs before the subtraction.
	/// </summary>
	public float alphaValue = 0;
	/// <summary>
	/// True while the shared water particles are running (and, in the dust, wipe and crack stages,
	/// the tool animation). Every rubbing stage reads and clears this one flag, so play and stop
	/// are issued once per change rather than every frame.
	/// </summary>
	private 	bool isPlaying=false;

	void Start () {
		// A higher sortingOrder draws later, so these particle renderers (20 and 50) appear over
		// lower-ordered sprites in the same layer.
		GameObject.Find("particle1").renderer.sortingOrder = 20;
		GameObject.Find("particle2").renderer.sortingOrder = 20;
		GameObject.Find("waterParticles").renderer.sortingOrder = 50;
		// Must come before setUpBasketObjects and before the first Update, both of which index
		// these lists.
		initializeObjects ();
		// GetBool defaults to true here, so the ad and analytics calls also run when the key was
		// never saved.
		if(PlayerPrefsX.GetBool("removeads",true))
		{
			AdsController.showLeadboltAudioManually();
			FlurryAgent.Instance.logEvent("Oven Scene");
		}
		// Starts the garbage stage after a one-second delay.
		StartCoroutine (setUpBasketObjects ());
	}



	/// <summary>
	/// Lets a hammered ice block fall under gravity for two seconds, then plays the particle burst
	/// wherever it is, hides it and plays the sparkle sound.
	/// </summary>
	IEnumerator postIceObjects(GameObject obj)
	{
		yield return new WaitForSeconds (2);
		StartCoroutine(startParticle2 (obj));
		obj.SetActive(false);
		GameObject.Find("sparkle").audio.Play();
	}
	/// <summary>
	/// Garbage hint loop: flashes particles over the first garbage item still tagged "1", then
	/// restarts itself after five seconds. Once no item has that tag, each pass only waits, and
	/// nothing here stops the loop.
	/// </summary>
	IEnumerator ToastForGarbageObjects(){
		for(int i=0;i<garbageObjects.Count;i++)
		{
			GameObject gm1 = (GameObject)garbageObjects[i];
			if(gm1.tag.Equals("1"))
			{
				StartCoroutine(startParticle2(gm1));
				break;
			}
		}
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForGarbageObjects ());
	}
	// Update is called once per frame
	void Update () {
		// Garbage stage. An item tagged "1" that touches the basket's first child is marked "100"
		// at once, so later frames skip it. The basket sprites swap to the second child, dragging
		// is removed, and postToyAdjustment does the counting.
		for(int t=0;t<garbageObjects.Count;t++)
		{
			GameObject obj = (GameObject)garbageObjects[t];
			if(obj.collider.bounds.Intersects(basket.transform.GetChild(0).transform.gameObject.collider.bounds) && obj.tag.Equals("1"))
			{
				obj.tag = "100";
				GameObject.Find("item_trash").audio.Play();
				basket.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
				basket.transform.GetChild(1).transform.gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
				Destroy (obj.GetComponent<Drag>());
				StartCoroutine (postToyAdjustment(obj));
			}
		}
		// Waits until postToyAdjustment has counted every garbage item; that coroutine also
		// enables the ice colliders shortly afterwards.
		if (garbageCounter == garbageObjects.Count)
		{

			for (int f=0;f<iceObjects.Count;f++)
			{
				GameObject gmice = (GameObject)iceObjects[f];
				// The tool's hit area is the first child of its first child; every tool stage uses
				// the same path as its contact point.
				GameObject gmtool = (GameObject)toolsArray[toolsCounter];
				if(gmice.collider.bounds.Intersects(gmtool.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds) && gmice.tag.Equals("1"))
				{
					gmice.tag = "100";
					GameObject.Find("HAMMERSound").audio.Play();
					iceCounter++;
					// Gravity with no drag makes the block drop visibly before postIceObjects
					// hides it.
					gmice.GetComponent<Rigidbody>().mass = 0.5f;
					gmice.GetComponent<Rigidbody>().drag = 0;
					gmice.GetComponent<Rigidbody>().useGravity = true;
					StartCoroutine(postIceObjects (gmice));
					
					// The last block retires the current tool, slides the next one in and starts
					// the spider hints.
					if(iceCounter==iceObjects.Count)
					{
						gmtool.SetActive(false);
						toolsCounter++;
						toolView ();
						StartCoroutine(ToastForSpiderObjects());
					}
				}
			}
		}
		// Placement stage, checked only after all cracks are cleared: setUpObjects[i] must touch
		// setteldObjects[i] at the same index.
		if (crackCounter==crackObjects.Count)
		{
			for (int i=0;i<setUpObjects.Count;i++)
			{
				GameObject gm1 = (GameObject)setUpObjects[i];
				GameObject gm2 = (GameObject)setteldObjects[i];
				
				
				if(gm1.collider.bounds.Intersects(gm2.collider.bounds))
				{
					if(gm1.tag.Equals("1"))
					{
						setUpCounter++;
						gm2.tag="100";
						gm1.tag="100";
						
						Destroy (gm1.GetComponent<Drag>());
						gm1.SetActive(false);
						
						// The dragged copy is hidden, and the settled one is shown at full alpha
						// with its own tint kept.
						gm1.GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
						gm2.GetComponent<tk2dSprite>().color= new Color(gm2.GetComponent<tk2dSprite>().color.r,gm2.GetComponent<tk2dSprite>().color.g,gm2.GetComponent<tk2dSprite>().color.b,1);
						// Completing every pair plays the transition and moves the dish.
						if(setUpCounter==setteldObjects.Count)
						{
							StartCoroutine (loadtitle ());
							Debug.Log ("hua so hua0");
							iTween.MoveTo(GameObject.Find("dish"),iTween.Hash("y",-1.884439f,"time",0.5f));
						}
					}
				}
			}	
		}


		// Spider stage. It and the dust, wipe and crack stages share one pattern. While the tool
		// tip overlaps an item tagged "1" or "2", the item is marked "2" and faded by alphaValue
		// with water and sound running. Once its alpha is at or below zero it becomes "100" and is
		// counted, and the last item advances toolsCounter.
		if (iceCounter == iceObjects.Count) {
			for (int j=0;j<spiderObjects.Count;j++)
			{
				GameObject gm1 = (GameObject)spiderObjects[j];
				GameObject objRemver = (GameObject)toolsArray[toolsCounter];
				if(gm1.collider.bounds.Intersects(objRemver.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds))
				{	
					if(gm1.tag.Equals("1") ||gm1.tag.Equals("2"))
					{
						if(gm1.GetComponent<tk2dSprite>().color.a<=0)
						{
							gm1.tag="100";
							if(isPlaying)
							{
								isPlaying = false;
								GameObject.Find("waterParticles").particleSystem.Stop();
							}
							if(GameObject.Find("rubbing").audio.isPlaying)
							{
								GameObject.Find("rubbing").audio.Stop();
							}
							spiderObject ++;
							if(spiderObject==spiderObjects.Count)
							{
								
								toolsCounter++;
								StartCoroutine (ToastForDustObjects());
								objRemver.SetActive (false);
								toolView ();
								
							}
						}
						else
						{
							gm1.tag="2";
							// The water particles follow the tool tip on every frame of rubbing.
							GameObject.Find("waterParticles").transform.position = objRemver.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.position;
							// Rebuilding the color as white keeps only the alpha, so any tint on
							// the item is lost while it fades.
							gm1.GetComponent<tk2dSprite>().color = new Color(1,1,1,gm1.GetComponent<tk2dSprite>().color.a-alphaValue);
							if(!isPlaying)
							{
								isPlaying = true;
								GameObject.Find("waterParticles").particleSystem.Play();
							}
							if(!GameObject.Find("rubbing").audio.isPlaying)
							{
								GameObject.Find("rubbing").audio.Play();
							}
						}
						// Skips the touch-up and out-of-range checks for an item rubbed this
						// frame.
						continue;
					}
				}
				// Letting go of the touch stops the water, sound and tool animation even when the
				// tool still overlaps an item.
				if(GameManager.Instance.istouchUp)
				{
					
					if(isPlaying)
					{
						isPlaying = false;
						GameObject.Find("waterParticles").particleSystem.Stop();
						objRemver.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
					}
					if(GameObject.Find("rubbing").audio.isPlaying)
					{
						GameObject.Find("rubbing").audio.Stop();
					}
				}
				else if(!gm1.collider.bounds.Intersects(objRemver.transform.GetChild(0).transform.gameObject.collider.bounds))
				{
					// Leaving the tool's first child, rather than the tip, matters only for an
					// item mid-rub: it goes back to "1" and the effects stop. Untouched items are
					// left as they are.
					if(gm1.tag.Equals("2"))
					{
						gm1.tag = "1";
						if(isPlaying)
						{
							isPlaying = false;
							GameObject.Find("waterParticles").particleSystem.Stop();
						}
						if(GameObject.Find("rubbing").audio.isPlaying)
						{
							GameObject.Find("rubbing").audio.Stop();
						}
					}
				}
			}
		}
		// Dust stage, with the spider rules. Here the animator on the tool's first child also
		// plays while rubbing, and it is reset to its first frame when an item is done.
		if (spiderObject==spiderObjects.Count) {
			for (int k=0;k<dustRemoverObjects.Count;k++)
			{
				GameObject gm1 = (GameObject)dustRemoverObjects[k];
				GameObject objRemver = (GameObject)toolsArray[toolsCounter];
				if(gm1.collider.bounds.Intersects(objRemver.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds))
				{	
					if(gm1.tag.Equals("1") ||gm1.tag.Equals("2"))
					{
						if(gm1.GetComponent<tk2dSprite>().color.a<=0)
						{
							gm1.tag="100";
							
							if(isPlaying)
							{
								isPlaying = false;
								objRemver.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
								Debug.Log("duster Animation stop hui on end");
								GameObject.Find("waterParticles").particleSystem.Stop();
							}
							if(GameObject.Find("rubbing").audio.isPlaying)
							{
								GameObject.Find("rubbing").audio.Stop();
							}
							dustCounter++;
							// Finishing dust also runs the scene transition before the wipe tool
							// slides in.
							if(dustCounter==dustRemoverObjects.Count)
							{
								StartCoroutine (loadtitle ());
								toolsCounter++;
								StartCoroutine(ToastForDustWipeObjects());
								objRemver.SetActive (false);
								toolView ();
							}
						}
						else
						{
							gm1.tag="2";
							GameObject.Find("waterParticles").transform.position = objRemver.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.position;
							
							gm1.GetComponent<tk2dSprite>().color = new Color(1,1,1,gm1.GetComponent<tk2dSprite>().color.a-alphaValue);
							if(!isPlaying)
							{
								isPlaying = true;
								objRemver.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
								Debug.Log("duster Animation play hui ");
								GameObject.Find("waterParticles").particleSystem.Play();
							}
							if(!GameObject.Find("rubbing").audio.isPlaying)
							{
								GameObject.Find("rubbing").audio.Play();
							}
						}
						continue;
					}
				}
				// Releasing the touch stops the animator without resetting its frame, unlike
				// finishing an item.
				if(GameManager.Instance.istouchUp)
				{
					
					if(isPlaying)
					{
						isPlaying = false;
						objRemver.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
						Debug.Log("duster Animation stop hui on touch up");
						GameObject.Find("waterParticles").particleSystem.Stop();
					}
					if(GameObject.Find("rubbing").audio.isPlaying)
					{
						GameObject.Find("rubbing").audio.Stop();
					}
				}
				else if(!gm1.collider.bounds.Intersects(objRemver.transform.GetChild(0).transform.gameObject.collider.bounds))
				{
					if(gm1.tag.Equals("2"))
					{
						gm1.tag = "1";
						if(isPlaying)
						{
							isPlaying = false;
							objRemver.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
							Debug.Log("duster Animation stop hui on out of bounds");
							GameObject.Find("waterParticles").particleSystem.Stop();
						}
						if(GameObject.Find("rubbing").audio.isPlaying)
						{
							GameObject.Find("rubbing").audio.Stop();
						}
					}
				}
			}
		}
		// Wipe stage, the same as the dust stage apart from its list and the crack hints it
		// starts.
		if (dustCounter==dustRemoverObjects.Count) {
			for (int l=0;l<wipeWindowObjects.Count;l++)
			{
				GameObject gm1 = (GameObject)wipeWindowObjects[l];
				GameObject objRemver = (GameObject)toolsArray[toolsCounter];
				if(gm1.collider.bounds.Intersects(objRemver.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds))
				{	
					if(gm1.tag.Equals("1") ||gm1.tag.Equals("2"))
					{
						if(gm1.GetComponent<tk2dSprite>().color.a<=0)
						{
							gm1.tag="100";
							
							if(isPlaying)
							{
								isPlaying = false;
								objRemver.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
								GameObject.Find("waterParticles").particleSystem.Stop();
							}
							if(GameObject.Find("rubbing").audio.isPlaying)
							{
								GameObject.Find("rubbing").audio.Stop();
							}
							wipeCounter++;
							if(wipeCounter==wipeWindowObjects.Count)
							{	
								StartCoroutine (loadtitle ());
								toolsCounter++;
								StartCoroutine(ToastForCrackObjects());
								objRemver.SetActive (false);
								toolView ();
							}
						}
						else
						{
							gm1.tag="2";
							GameObject.Find("waterParticles").transform.position = objRemver.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.position;
							
							gm1.GetComponent<tk2dSprite>().color = new Color(1,1,1,gm1.GetComponent<tk2dSprite>().color.a-alphaValue);
							if(!isPlaying)
							{
								isPlaying = true;
								objRemver.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
								GameObject.Find("waterParticles").particleSystem.Play();
							}
							if(!GameObject.Find("rubbing").audio.isPlaying)
							{
								GameObject.Find("rubbing").audio.Play();
							}
						}
						continue;
					}
				}
				if(GameManager.Instance.istouchUp)
				{
					
					if(isPlaying)
					{
						isPlaying = false;
						objRemver.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
						GameObject.Find("waterParticles").particleSystem.Stop();
					}
					if(GameObject.Find("rubbing").audio.isPlaying)
					{
						GameObject.Find("rubbing").audio.Stop();
					}
				}
				else if(!gm1.collider.bounds.Intersects(objRemver.transform.GetChild(0).transform.gameObject.collider.bounds))
				{
					if(gm1.tag.Equals("2"))
					{
						gm1.tag = "1";
						if(isPlaying)
						{
							isPlaying = false;
							objRemver.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
							GameObject.Find("waterParticles").particleSystem.Stop();
						}
						if(GameObject.Find("rubbing").audio.isPlaying)
						{
							GameObject.Find("rubbing").audio.Stop();
						}
					}
				}
			}
		}
		// Crack stage, with the same rubbing rules but the wood crack sound in place of the
		// rubbing sound.
		if (wipeCounter==wipeWindowObjects.Count) {
			for (int n=0;n<crackObjects.Count;n++)
			{
				GameObject gm1 = (GameObject)crackObjects[n];
				GameObject objRemver = (GameObject)toolsArray[toolsCounter];
				if(gm1.collider.bounds.Intersects(objRemver.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds))
				{	
					if(gm1.tag.Equals("1") ||gm1.tag.Equals("2"))
					{
						if(gm1.GetComponent<tk2dSprite>().color.a<=0)
						{
							gm1.tag="100";
							
							if(isPlaying)
							{
								isPlaying = false;
								objRemver.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
								GameObject.Find("waterParticles").particleSystem.Stop();
							}
							if(GameObject.Find("WOOD CRACK -- 01").audio.isPlaying)
							{
								GameObject.Find("WOOD CRACK -- 01").audio.Stop();
							}
							crackCounter++;
							// The last crack hides the tool without advancing toolsCounter or
							// calling toolView, then starts the move to scene 9. The placement
							// stage's gate is also met from this point on.
							if(crackCounter==crackObjects.Count)
							{	
								StartCoroutine (loadtitle ());
								objRemver.SetActive (false);
								Debug.Log("hua so hua0");
								StartCoroutine (FwdSceneNavigation());
							}
						}
						else
						{
							gm1.tag="2";
							GameObject.Find("waterParticles").transform.position = objRemver.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.position;
							
							gm1.GetComponent<tk2dSprite>().color = new Color(1,1,1,gm1.GetComponent<tk2dSprite>().color.a-alphaValue);
							if(!isPlaying)
							{
								isPlaying = true;
								objRemver.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
								GameObject.Find("waterParticles").particleSystem.Play();
							}
							if(!GameObject.Find("WOOD CRACK -- 01").audio.isPlaying)
							{
								GameObject.Find("WOOD CRACK -- 01").audio.Play();
							}
						}
						continue;
					}
				}
				if(GameManager.Instance.istouchUp)
				{
					
					if(isPlaying)
					{
						isPlaying = false;
						objRemver.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
						GameObject.Find("waterParticles").particleSystem.Stop();
					}
					if(GameObject.Find("WOOD CRACK -- 01").audio.isPlaying)
					{
						GameObject.Find("WOOD CRACK -- 01").audio.Stop();
					}
				}
				else if(!gm1.collider.bounds.Intersects(objRemver.transform.GetChild(0).transform.gameObject.collider.bounds))
				{
					if(gm1.tag.Equals("2"))
					{
						gm1.tag = "1";
						if(isPlaying)
						{
							isPlaying = false;
							objRemver.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
							GameObject.Find("waterParticles").particleSystem.Stop();
						}
						if(GameObject.Find("WOOD CRACK -- 01").audio.isPlaying)
						{
							GameObject.Find("WOOD CRACK -- 01").audio.Stop();
						}
					}
				}
			}
		}
		
		// The Android back button reaches Input as Escape, so pressing back leaves the scene with
		// the fail sound.
		if (Application.platform == RuntimePlatform.Android) {
			if(Input.GetKeyDown(KeyCode.Escape)){
				StartCoroutine(backSceneNavigation());
			}
		}
	}

	/// <summary>
	/// Destroys the background music object first, so only the fail sound plays during the
	/// two-second wait, then loads build index 9.
	/// </summary>
	IEnumerator backSceneNavigation()
	{
		Destroy(GameObject.Find("bgSound"));
		GameObject.Find("LEVEL FAIL").audio.Play();
		yield return new WaitForSeconds(2);
		Application.LoadLevel (9);
	}
	/// <summary>
	/// Same exit as backSceneNavigation, but with the completion sound.
	/// </summary>
	IEnumerator FwdSceneNavigation()
	{	Destroy(GameObject.Find("bgSound"));
		GameObject.Find("LEVEL COMPLETE").audio.Play();
		yield return new WaitForSeconds(2);
		Application.LoadLevel (9);
	}


	/// <summary>
	/// Carries a dropped garbage item into the basket: it moves to movePoint while spinning, then
	/// to endMovePoint, bursts particles there and is hidden. garbageCounter rises only here, so
	/// the ice stage in Update waits for this animation to end. The last item also sends the basket
	/// away, slides in the first tool and enables the ice colliders.
	/// </summary>
	IEnumerator postToyAdjustment(GameObject obj)
	{
		yield return  new WaitForSeconds(0.1f);
		iTween.MoveTo (obj, iTween.Hash ("position", GameObject.Find ("movePoint").transform.position, "time", 0.5f, "easeType", iTween.EaseType.linear));
		// The spin is driven by speed rather than time, so its length does not follow the 0.5 s
		// moves.
		iTween.RotateTo (obj, iTween.Hash ("z", 900, "speed", 130f));
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (obj, iTween.Hash ("position", GameObject.Find ("endMovePoint").transform.position, "time", 0.5f, "easeType", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.5f);
		GameObject.Find ("particle1").transform.position = obj.transform.position;
		GameObject.Find ("particle1").particleSystem.Play ();
		obj.SetActive (false);
		basket.transform.GetChild(1).transform.gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
		basket.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);;
		garbageCounter++;
		if (garbageCounter == garbageObjects.Count)
		{
			yield return new WaitForSeconds (0.5f);
			iTween.MoveTo (basket, iTween.Hash ("x", 5.433948f, "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			toolView ();
			// The ice colliders start disabled in initializeObjects and are enabled only here.
			for (int jj=0;jj<iceObjects.Count;jj++)
			{
				GameObject gm  = (GameObject)iceObjects[jj];
				gm.GetComponent<BoxCollider>().enabled=true;
			}
		}
	}

	/// <summary>
	/// Slides the tool at toolsCounter to x -3.06631 over half a second. Callers that raise
	/// toolsCounter first bring in the next tool.
	/// </summary>
	void toolView()
	{

		iTween.MoveTo ((GameObject)toolsArray [toolsCounter],iTween.Hash("x",-3.06631f,"time",0.5f));
	}
	/// <summary>
	/// Fills every list from the children of a container found by name, in child order. Find
	/// returns null for a missing name, so each container must exist under exactly these spellings
	/// or the loop throws.
	/// </summary>
	void initializeObjects()
	{
		tapObjects = new ArrayList ();
		for(int i=0;i<GameObject.Find("tapObjects").transform.childCount;i++)
		{
			GameObject gm = GameObject.Find("tapObjects").transform.GetChild(i).transform.gameObject;
			tapObjects.Add(gm);
		}
		setUpObjects = new ArrayList ();
		for(int i=0;i<GameObject.Find("setUpObjects").transform.childCount;i++)
		{
			GameObject gm = GameObject.Find("setUpObjects").transform.GetChild(i).transform.gameObject;
			setUpObjects.Add(gm);
		}
		setteldObjects = new ArrayList ();
		for(int i=0;i<GameObject.Find("settledObjects").transform.childCount;i++)
		{
			GameObject gm = GameObject.Find("settledObjects").transform.GetChild(i).transform.gameObject;
			setteldObjects.Add(gm);
		}
		spiderObjects = new ArrayList ();
		for(int i=0;i<GameObject.Find("spiderWebOjects").transform.childCount;i++)
		{
			GameObject gm = GameObject.Find("spiderWebOjects").transform.GetChild(i).transform.gameObject;
			spiderObjects.Add(gm);
		}

		garbageObjects = new ArrayList ();
		for(int i=0;i<GameObject.Find("garabageObjects").transform.childCount;i++)
		{
			GameObject gm = GameObject.Find("garabageObjects").transform.GetChild(i).transform.gameObject;
			garbageObjects.Add(gm);
		}
		dustRemoverObjects = new ArrayList ();
		for(int i=0;i<GameObject.Find("dustRemveObjects").transform.childCount;i++)
		{
			GameObject gm = GameObject.Find("dustRemveObjects").transform.GetChild(i).transform.gameObject;
			dustRemoverObjects.Add(gm);
		}

		toolsArray = new ArrayList ();
		for(int i=0;i<GameObject.Find("toolBox").transform.childCount;i++)
		{
			GameObject gm = GameObject.Find("toolBox").transform.GetChild(i).transform.gameObject;
			toolsArray.Add(gm);
		}
	
		wipeWindowObjects = new ArrayList ();
		for(int i=0;i<GameObject.Find("wipeWindoObjects").transform.childCount;i++)
		{
			GameObject gm = GameObject.Find("wipeWindoObjects").transform.GetChild(i).transform.gameObject;
			wipeWindowObjects.Add(gm);
		}
		crackObjects = new ArrayList ();
		for(int i=0;i<GameObject.Find("crackObjects").transform.childCount;i++)
		{
			GameObject gm = GameObject.Find("crackObjects").transform.GetChild(i).transform.gameObject;
			crackObjects.Add(gm);
		}
		iceObjects = new ArrayList ();
		for (int i=0;i<GameObject.Find("iceObjects").transform.childCount;i++) 
		{
			GameObject gm = GameObject.Find ("iceObjects").transform.GetChild (i).transform.gameObject;
			iceObjects.Add (gm);
			// Ice blocks start with their box colliders off; postToyAdjustment turns them on after
			// the garbage stage.
			gm.GetComponent<BoxCollider>().enabled = false;
		}
		
	}
	/// <summary>
	/// Tap hint loop every 15 s. It starts at index 1, skipping the first tap object, and shows the
	/// first pending one at alpha 0.25; startParticle hides it again a second later.
	/// </summary>
	IEnumerator ToastForTapObjects(){
		for(int i=1;i<tapObjects.Count;i++)
		{
			GameObject gm1 = (GameObject)tapObjects[i];
			if(gm1.tag.Equals("1"))
			{
				StartCoroutine(startParticle(gm1));
				gm1.GetComponent<tk2dSprite>().color = new Color(gm1.GetComponent<tk2dSprite>().color.r,gm1.GetComponent<tk2dSprite>().color.g,gm1.GetComponent<tk2dSprite>().color.b,0.25f);
				break;
			}
		}
		yield return new WaitForSeconds (15);
		StartCoroutine (ToastForTapObjects ());
	}
	/// <summary>
	/// Drag hint loop. For the first pair whose settled target is still tagged "1", it shows the
	/// target at alpha 0.4; startParticle clears it after a second unless it was placed by then.
	/// </summary>
	IEnumerator ToastForDragObjects(){
		for(int i=0;i<setUpObjects.Count;i++)
		{
			GameObject gm = (GameObject)setUpObjects[i];
			GameObject gm1 = (GameObject)setteldObjects[i];
			if(gm1.tag.Equals("1"))
			{
				StartCoroutine(startParticle(gm1));
				gm1.GetComponent<tk2dSprite>().color = new Color(gm1.GetComponent<tk2dSprite>().color.r,gm1.GetComponent<tk2dSprite>().color.g,gm1.GetComponent<tk2dSprite>().color.b,0.4f);
				break;
			}
		}
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForDragObjects ());
	}

	/// <summary>
	/// The spider, crack, dust and wipe hint loops all follow the garbage hint pattern: particles
	/// over the first item tagged "1", repeated every five seconds.
	/// </summary>
	IEnumerator ToastForSpiderObjects(){
		for(int i=0;i<spiderObjects.Count;i++)
		{
			
			GameObject gm1 = (GameObject)spiderObjects[i];
			if(gm1.tag.Equals("1"))
			{
				StartCoroutine(startParticle2(gm1));
				break;
			}
		}
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForSpiderObjects ());
	}

	IEnumerator ToastForCrackObjects(){
		for(int i=0;i<crackObjects.Count;i++)
		{
			
			GameObject gm1 = (GameObject)crackObjects[i];
			if(gm1.tag.Equals("1"))
			{
				StartCoroutine(startParticle2(gm1));
				break;
			}
		}
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForCrackObjects ());
	}

	IEnumerator ToastForDustObjects(){
		for(int i=0;i<dustRemoverObjects.Count;i++)
		{
			
			GameObject gm1 = (GameObject)dustRemoverObjects[i];
			if(gm1.tag.Equals("1"))
			{
				StartCoroutine(startParticle2(gm1));
				break;
			}
		}
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForDustObjects ());
	}
	
	
	IEnumerator ToastForDustWipeObjects(){
		for(int i=0;i<wipeWindowObjects.Count;i++)
		{
			
			GameObject gm1 = (GameObject)wipeWindowObjects[i];
			if(gm1.tag.Equals("1"))
			{
				StartCoroutine(startParticle2(gm1));
				break;
			}
		}
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForDustWipeObjects ());
	}

	/// <summary>
	/// Tags the first two tap objects "100" and swaps them, hiding the first and showing the
	/// second. It removes the first one's button and collider, runs the transition, then starts the
	/// garbage stage the same way setUpBasketObjects does.
	/// </summary>
	void onChair()
	{
		if(GameObject.Find("tapObjects").transform.GetChild(0).transform.gameObject != null)
		{
			GameObject.Find("tapObjects").transform.GetChild(0).transform.gameObject.tag = "100";
			GameObject.Find ("tapObjects").transform.GetChild (1).transform.gameObject.tag = "100";
			GameObject.Find ("tapObjects").transform.GetChild (0).transform.gameObject.GetComponent<tk2dSprite>().color = new Color (1, 1, 1, 0);
			GameObject.Find("tapObjects").transform.GetChild(1).transform.gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
			Destroy(GameObject.Find ("tapObjects").transform.GetChild (0).transform.gameObject.GetComponent<tk2dButton>());
			Destroy(GameObject.Find ("tapObjects").transform.GetChild (0).transform.gameObject.GetComponent<BoxCollider>());
			StartCoroutine(loadtitle());
			iTween.MoveTo (basket, iTween.Hash ("x", -3.371613f, "time", 0.5f));
			
			for(int i=0;i<garbageObjects.Count;i++)
			{
				GameObject gm1 = (GameObject)garbageObjects[i];
				gm1.AddComponent<Drag>();
			}
			StartCoroutine(ToastForGarbageObjects());
		}
		
	}
	
	/// <summary>
	/// Waits one second, slides the basket in, gives each garbage item a Drag component and starts
	/// the garbage hints.
	/// </summary>
	IEnumerator setUpBasketObjects ()
	{
		yield return new WaitForSeconds(1);
		iTween.MoveTo (basket, iTween.Hash ("x", -3.371613f, "time", 0.5f));
		for(int i=0;i<garbageObjects.Count;i++)
		{
			GameObject gm1 = (GameObject)garbageObjects[i];
			gm1.AddComponent<Drag>();
		}
		StartCoroutine(ToastForGarbageObjects());
	}
	
	/// <summary>
	/// Starts a wind transition, then only waits seven seconds in total. Callers start it with
	/// StartCoroutine and never wait on it.
	/// </summary>
	IEnumerator  loadtitle ()
	{

		WindTransition wind = new WindTransition();
		wind.nextScene                      = -1;                   // index of the scene you'd like to load or -1 to use the nextScene property
		wind.duration                       = 1f;                   // time for the transition
		wind.size                           = 0.5f;
		TransitionKit.instance.transitionWithDelegate( wind );

		yield return new WaitForSeconds(1.5f);

		yield return new WaitForSeconds(5.5f);
	}
	/// <summary>
	/// Plays particle1 at the object, then after one second makes its sprite fully transparent
	/// unless it has been tagged "100". The tap and drag hints use this to undo their brief alpha.
	/// </summary>
	IEnumerator  startParticle (GameObject gm)
	{
		GameObject.Find ("particle1").transform.position = gm.transform.position;
		GameObject.Find ("particle1").particleSystem.Play ();
		yield return new WaitForSeconds (1.0f);
		if(!gm.tag.Equals("100"))
		{
			gm.GetComponent<tk2dSprite>().color = new Color(gm.GetComponent<tk2dSprite>().color.r,gm.GetComponent<tk2dSprite>().color.g,gm.GetComponent<tk2dSprite>().color.b,0);
		}
		
	}
	/// <summary>
	/// Moves particle1 to the object and plays it; the one-second wait afterwards has no further
	/// effect.
	/// </summary>
	IEnumerator  startParticle2 (GameObject gm)
	{
		GameObject.Find ("particle1").transform.position = gm.transform.position;
		GameObject.Find ("particle1").particleSystem.Play ();
		yield return  new WaitForSeconds(1.0f);
	}
	/// <summary>
	/// Moves the object to y -1.959673 with an elastic ease, holds for three seconds, then moves it
	/// to the lower y -2.839831.
	/// </summary>
	IEnumerator dialogEffect (GameObject gm)
	{
		iTween.MoveTo (gm, iTween.Hash ("y", -1.959673f, "time", 0.5f, "easeType", iTween.EaseType.easeInElastic));
		yield return  new WaitForSeconds(3f);
		iTween.MoveTo (gm, iTween.Hash ("y", -2.839831f, "time", 0.3f, "easeType", iTween.EaseType.linear));
	}
}
