/*
 * Runs one level as a chain of phases checked every frame in Update. After onChair adds Drag to
 * the setup items, each item is matched by child order to a settled slot; then garbage items are
 * dragged onto a basket; then four lists of targets (spider, dust, wipe, crack) are faded out by
 * holding the current tool's tip over them. Shared state is the per-phase counters, the
 * toolsCounter index into toolsArray, and string tags on each target: "1" pending, "2" being
 * worked, "100" done. Each phase gate compares the previous phase's counter with its list size.
 * Finishing a tool phase advances toolsCounter and slides in the next tool with toolView, while
 * coroutines run animations, repeating hint particles and the final scene load.
 */
using UnityEngine;
using System.Collections;

public class TableScene : MonoBehaviour
{

	/// <summary>
	/// Items the player drags; index i pairs with setteldObjects[i], so both containers need
	/// matching child order.
	/// </summary>
	private ArrayList setUpObjects;
	/// <summary>
	/// Destination slots, made opaque when their paired item lands; this list needs at least as
	/// many entries as setUpObjects for the pairing in Update.
	/// </summary>
	private ArrayList setteldObjects;
	private ArrayList tapObjects;
	private ArrayList spiderObjects;
	private ArrayList garbageObjects;
	private ArrayList dustRemoverObjects;
	private ArrayList wipeWindowObjects;
	private ArrayList crackObjects;
	/// <summary>
	/// Tools used in turn through toolsCounter: 0 for the spider targets, 1 for dust, 2 for wipe
	/// and 3 for crack, so toolBox needs at least four children in that order.
	/// </summary>
	private ArrayList toolsArray;
	private ArrayList selectionArray;
	
	/// <summary>
	/// Number of setup items placed; once it equals setteldObjects.Count the garbage phase opens.
	/// </summary>
	private int setUpCounter = 0;
	private int tapObject = 0;
	/// <summary>
	/// Count of cleared spider targets; its gate opens the dust phase.
	/// </summary>
	private int spiderObject = 0;
	/// <summary>
	/// Incremented in postToyAdjustment after a garbage item's fly-out animation ends, not at the
	/// moment the item touches the basket.
	/// </summary>
	private int garbageCounter = 0;
	private int dustCounter = 0;
	private int wipeCounter = 0;
	private int crackCounter = 0;
	/// <summary>
	/// Index of the tool in use; it rises when the spider, dust and wipe phases finish, but not
	/// after the crack phase.
	/// </summary>
	private int toolsCounter = 0;
	
	/// <summary>
	/// Child 0 is the drop target sprite and collider; child 1 is the sprite shown while an item is
	/// being taken.
	/// </summary>
	public GameObject basket;
	/// <summary>
	/// Alpha removed from a touched target on each frame of contact; with 0, nothing ever fades.
	/// </summary>
	public float alphaValue = 0;

	void Start ()
	{
		// The particles draw at order 20 and waterParticles at 50, so the spray appears above
		// both.
		GameObject.Find ("particle1").renderer.sortingOrder = 20;
		GameObject.Find ("particle2").renderer.sortingOrder = 20;
		GameObject.Find ("waterParticles").renderer.sortingOrder = 50;
		// The lists must be filled here because Update reads them from its first frame.
		initializeObjects ();
		StartCoroutine (ToastForTapObjects ());
		// GetBool defaults to true, so the ad call and the event also run when the key was never
		// stored.
		if(PlayerPrefsX.GetBool("removeads",true) == true){
			AdsController.showLeadboltAudioManually();
			FlurryAgent.Instance.logEvent("Table Scene");
		}
	}
	
	void Update ()
	{
		// Runs every frame but acts only on items still tagged "1"; items can only be dragged
		// after onChair adds Drag to them.
		for(int i= 0; i < setUpObjects.Count; i++){
			GameObject gm = (GameObject) setUpObjects[i];
			GameObject sm = (GameObject) setteldObjects[i];
			// Intersects compares axis-aligned world bounds, so any overlap counts as a drop, not
			// a precise fit.
			if(gm.collider.bounds.Intersects(sm.collider.bounds) && gm.tag.Equals("1")){
				GameObject.Find("itemPlacing").audio.Play ();
				setUpCounter++;
				// Tagging both "100" makes the pair fail this test in later frames, so each item
				// is counted once.
				sm.tag = "100";
				gm.tag = "100";
				Destroy(gm.GetComponent<Drag>());
				gm.SetActive (false);
				gm.GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
				sm.GetComponent<tk2dSprite>().color = new Color (sm.GetComponent<tk2dSprite>().color.r, sm.GetComponent<tk2dSprite>().color.g, sm.GetComponent<tk2dSprite>().color.b, 1);
				// On the last placement the basket slides in, and only now do the garbage items
				// become draggable.
				if(setUpCounter == setteldObjects.Count){
					StartCoroutine(loadtitle());
					iTween.MoveTo (basket, iTween.Hash("x", 3.433948f, "time", 0.5f));
					for(int j = 0; j < garbageObjects.Count; j++){
						GameObject gm1 = (GameObject) garbageObjects[j];
						gm1.AddComponent<Drag>();
						gm1.GetComponent<BoxCollider>().isTrigger = true;
					}
					StartCoroutine(ToastForGarbageObjects());
				}
			}
		}
		
		// This gate stays true for the rest of the level, so drops into the basket are checked on
		// every later frame.
		if(setUpCounter == setteldObjects.Count){
			for(int i = 0; i < garbageObjects.Count; i++){
				GameObject gm = (GameObject) garbageObjects[i];
				// Only basket child 0's collider receives garbage; the "1" test stops an item that
				// still overlaps it from being counted again while its animation runs.
				if(gm.collider.bounds.Intersects(basket.transform.GetChild(0).transform.gameObject.collider.bounds) && gm.tag.Equals("1")){
					gm.tag = "100";
					GameObject.Find("item_trash").audio.Play ();
					basket.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
					basket.transform.GetChild(1).transform.gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
					Destroy(gm.GetComponent<Drag>());
					// The counter rises inside this coroutine about 1.1 s later, so the spider
					// phase opens only after the item is gone.
					StartCoroutine(postToyAdjustment(gm));
				}
			}
		}
		
		// Phase gates stay open once passed. Finished targets carry "100", so in later frames they
		// fall to the else branch, which only stops the shared spray, sound and tool animation when
		// istouchUp is set.
		if(garbageCounter == garbageObjects.Count){
			// Worked example: with alphaValue 0.25, a target at alpha 1 drops to 0.75, 0.5, 0.25
			// and 0 over four touched frames and is marked done on the fifth.
			for(int i = 0; i < spiderObjects.Count; i++){
				GameObject gm = (GameObject) spiderObjects[i];
				// Read inside the loop because toolsCounter can rise mid-loop when the last target
				// clears; any later targets in the same pass are then tested against the next
				// tool.
				GameObject tools = (GameObject) toolsArray[toolsCounter];
				// The contact point is the tool's grandchild collider (child 0 of child 0); tag
				// "2" keeps a target in play while it is being worked.
				if(gm.collider.bounds.Intersects(tools.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds) && (gm.tag.Equals("1") || gm.tag.Equals("2"))){
					// Clearing is tested before fading, so a target finishes one frame after its
					// alpha reaches 0.
					if(gm.GetComponent<tk2dSprite>().color.a <= 0){
						gm.tag = "100";
						if(GameObject.Find("waterParticles").particleSystem.isPlaying){
							GameObject.Find("waterParticles").particleSystem.Stop();
						}
						if(GameObject.Find("rubbing").audio.isPlaying){
							GameObject.Find("rubbing").audio.Stop ();
						}
						spiderObject++;
						if(spiderObject == spiderObjects.Count){
							// toolsCounter must rise before toolView, which slides in
							// toolsArray[toolsCounter].
							toolsCounter++;
							StartCoroutine(ToastForDustObjects());
							tools.SetActive(false);
							toolView();
						}
						continue ;
					}else{
						gm.tag = "2";
						// Keeps the spray at the tool tip while the tool moves.
						GameObject.Find("waterParticles").transform.position = tools.transform.GetChild(0).transform.gameObject.transform.GetChild (0).transform.position;
						// RGB is reset to white each frame, so any tint on the target sprite is
						// lost once fading begins.
						gm.GetComponent<tk2dSprite>().color = new Color(1,1,1,gm.GetComponent<tk2dSprite>().color.a - alphaValue);
						if(!GameObject.Find("waterParticles").particleSystem.isPlaying){
							GameObject.Find("waterParticles").particleSystem.Play ();
						}
						if(!GameObject.Find("rubbing").audio.isPlaying){
							GameObject.Find("rubbing").audio.Play ();
						}
						continue ;
					}
				}else{
					// Releasing the touch stops the effects but leaves the target tagged "2", so
					// it resumes from its current alpha when touched again.
					if(GameManager.Instance.istouchUp){
						if(GameObject.Find("waterParticles").particleSystem.isPlaying){
							GameObject.Find("waterParticles").particleSystem.Stop();
							tools.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop ();
						}
						if(GameObject.Find("rubbing").audio.isPlaying){
							GameObject.Find("rubbing").audio.Stop ();
						}
					}else{
						// The reset test uses the tool's child 0 collider, not the tip, so a
						// target stays "2" while that collider still overlaps it.
						if(!gm.collider.bounds.Intersects(tools.transform.GetChild(0).transform.gameObject.collider.bounds) && gm.tag.Equals("2")){
							gm.tag = "1";
							if(GameObject.Find("waterParticles").particleSystem.isPlaying){
								tools.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop ();
								GameObject.Find("waterParticles").particleSystem.Stop();
							}
							if(GameObject.Find("rubbing").audio.isPlaying){
								GameObject.Find("rubbing").audio.Stop ();
							}
						}
					}
				}
			}
		}
		
		// Each gate tests only the previous phase's counter, so an empty spider list would open
		// this phase from the first frame, while toolsCounter is still 0.
		if(spiderObject == spiderObjects.Count){
			for(int i = 0; i < dustRemoverObjects.Count; i++){
				GameObject gm = (GameObject) dustRemoverObjects[i];
				GameObject tools = (GameObject) toolsArray[toolsCounter];
				if(gm.collider.bounds.Intersects(tools.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds) && (gm.tag.Equals("1") || gm.tag.Equals("2"))){
					if(gm.GetComponent<tk2dSprite>().color.a <= 0){
						gm.tag = "100";
						if(GameObject.Find("waterParticles").particleSystem.isPlaying){
							// StopAndResetFrame returns the tool animation to its first frame when
							// a target clears, while a lost contact uses the plain Stop.
							tools.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame ();;
							GameObject.Find("waterParticles").particleSystem.Stop();
						}
						if(GameObject.Find("dustingSound").audio.isPlaying){
							GameObject.Find("dustingSound").audio.Stop ();
						}
						dustCounter++;
						if(dustCounter == dustRemoverObjects.Count){
							StartCoroutine(loadtitle());
							toolsCounter++;
							StartCoroutine(ToastForDustWipeObjects());
							tools.SetActive(false);
							toolView();
						}
						continue ;
					}else{
						gm.tag = "2";
						GameObject.Find("waterParticles").transform.position = tools.transform.GetChild(0).transform.gameObject.transform.GetChild (0).transform.position;
						gm.GetComponent<tk2dSprite>().color = new Color(1,1,1,gm.GetComponent<tk2dSprite>().color.a - alphaValue);
						if(!GameObject.Find("waterParticles").particleSystem.isPlaying){
							// Unlike the spider phase, this phase plays the tool's sprite
							// animation while a target fades.
							tools.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play ();
							GameObject.Find("waterParticles").particleSystem.Play();
						}
						if(!GameObject.Find("dustingSound").audio.isPlaying){
							GameObject.Find("dustingSound").audio.Play ();
						}
						continue ;
					}
				}else{
					if(GameManager.Instance.istouchUp){
						if(GameObject.Find("waterParticles").particleSystem.isPlaying){
							GameObject.Find("waterParticles").particleSystem.Stop();
						}
						if(GameObject.Find("dustingSound").audio.isPlaying){
							GameObject.Find("dustingSound").audio.Stop ();
						}
					}else{
						if(!gm.collider.bounds.Intersects(tools.transform.GetChild(0).transform.gameObject.collider.bounds) && gm.tag.Equals("2")){
							gm.tag = "1";
							if(GameObject.Find("waterParticles").particleSystem.isPlaying){
								tools.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop ();
								GameObject.Find("waterParticles").particleSystem.Stop();
							}
							if(GameObject.Find("dustingSound").audio.isPlaying){
								GameObject.Find("dustingSound").audio.Stop ();
							}
						}
					}
				}
			}
		}
		
		// Wipe phase: the same fade rules, using the third tool and the rubbing sound.
		if(dustCounter == dustRemoverObjects.Count){
			for(int i = 0; i < wipeWindowObjects.Count; i++){
				GameObject gm = (GameObject) wipeWindowObjects[i];
				GameObject tools = (GameObject) toolsArray[toolsCounter];
				if(gm.collider.bounds.Intersects(tools.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds) && (gm.tag.Equals("1") || gm.tag.Equals("2"))){
					if(gm.GetComponent<tk2dSprite>().color.a <= 0){
						gm.tag = "100";
						if(GameObject.Find("waterParticles").particleSystem.isPlaying){
							tools.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame ();;
							GameObject.Find("waterParticles").particleSystem.Stop();
						}
						if(GameObject.Find("rubbing").audio.isPlaying){
							GameObject.Find("rubbing").audio.Stop ();
						}
						wipeCounter++;
						if(wipeCounter == wipeWindowObjects.Count){
							StartCoroutine(loadtitle());
							toolsCounter++;
							StartCoroutine(ToastForCrackObjects());
							tools.SetActive(false);
							toolView();
						}
						continue ;
					}else{
						gm.tag = "2";
						GameObject.Find("waterParticles").transform.position = tools.transform.GetChild(0).transform.gameObject.transform.GetChild (0).transform.position;
						gm.GetComponent<tk2dSprite>().color = new Color(1,1,1,gm.GetComponent<tk2dSprite>().color.a - alphaValue);
						if(!GameObject.Find("waterParticles").particleSystem.isPlaying){
							tools.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play ();
							GameObject.Find("waterParticles").particleSystem.Play();
						}
						if(!GameObject.Find("rubbing").audio.isPlaying){
							GameObject.Find("rubbing").audio.Play ();
						}
						continue ;
					}
				}else{
					if(GameManager.Instance.istouchUp){
						if(GameObject.Find("waterParticles").particleSystem.isPlaying){
							GameObject.Find("waterParticles").particleSystem.Stop();
						}
						if(GameObject.Find("rubbing").audio.isPlaying){
							GameObject.Find("rubbing").audio.Stop ();
						}
					}else{
						if(!gm.collider.bounds.Intersects(tools.transform.GetChild(0).transform.gameObject.collider.bounds) && gm.tag.Equals("2")){
							gm.tag = "1";
							if(GameObject.Find("waterParticles").particleSystem.isPlaying){
								tools.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop ();
								GameObject.Find("waterParticles").particleSystem.Stop();
							}
							if(GameObject.Find("rubbing").audio.isPlaying){
								GameObject.Find("rubbing").audio.Stop ();
							}
						}
					}
				}
			}
		}
		
		// Crack phase, the last one, using the fourth tool; it does not advance toolsCounter, so
		// the index stays at 3 after the level ends.
		if(wipeCounter == wipeWindowObjects.Count){
			for(int i = 0; i < crackObjects.Count; i++){
				GameObject gm = (GameObject) crackObjects[i];
				GameObject tools = (GameObject) toolsArray[toolsCounter];
				if(gm.collider.bounds.Intersects(tools.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds) && (gm.tag.Equals("1") || gm.tag.Equals("2"))){
					if(gm.GetComponent<tk2dSprite>().color.a <= 0){
						gm.tag = "100";
						if(GameObject.Find("waterParticles").particleSystem.isPlaying){
							tools.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame ();;
							GameObject.Find("waterParticles").particleSystem.Stop();
						}
						if(GameObject.Find("crackFillerSound").audio.isPlaying){
							GameObject.Find("crackFillerSound").audio.Stop ();
						}
						crackCounter++;
						if(crackCounter == crackObjects.Count){
							// Ends the level: hides the tool, schedules the load of scene 9 and
							// sets tableSceneCleared on GameManager.
							StartCoroutine(loadtitle());
							tools.SetActive(false);
							StartCoroutine(FwdSceneNavigation());
							GameManager.Instance.tableSceneCleared = true;
						}
						continue ;
					}else{
						gm.tag = "2";
						GameObject.Find("waterParticles").transform.position = tools.transform.GetChild(0).transform.gameObject.transform.GetChild (0).transform.position;
						gm.GetComponent<tk2dSprite>().color = new Color(1,1,1,gm.GetComponent<tk2dSprite>().color.a - alphaValue);
						if(!GameObject.Find("waterParticles").particleSystem.isPlaying){
							tools.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play ();
							GameObject.Find("waterParticles").particleSystem.Play();
						}
						if(!GameObject.Find("crackFillerSound").audio.isPlaying){
							GameObject.Find("crackFillerSound").audio.Play ();
						}
						continue ;
					}
				}else{
					if(GameManager.Instance.istouchUp){
						if(GameObject.Find("waterParticles").particleSystem.isPlaying){
							GameObject.Find("waterParticles").particleSystem.Stop();
						}
						if(GameObject.Find("crackFillerSound").audio.isPlaying){
							GameObject.Find("crackFillerSound").audio.Stop ();
						}
					}else{
						if(!gm.collider.bounds.Intersects(tools.transform.GetChild(0).transform.gameObject.collider.bounds) && gm.tag.Equals("2")){
							gm.tag = "1";
							if(GameObject.Find("waterParticles").particleSystem.isPlaying){
								tools.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop ();
								GameObject.Find("waterParticles").particleSystem.Stop();
							}
							if(GameObject.Find("crackFillerSound").audio.isPlaying){
								GameObject.Find("crackFillerSound").audio.Stop ();
							}
						}
					}
				}
			}
		}
		
		// Escape is the Android back button; each press starts another backSceneNavigation.
		if(Application.platform == RuntimePlatform.Android){
        	if(Input.GetKeyDown(KeyCode.Escape)){
           		StartCoroutine(backSceneNavigation());
        	}
        }
		
	}
	
	/// <summary>
	/// Stops the background music by destroying its object, plays the fail sound, and after 2 s
	/// loads build index 9, the same index FwdSceneNavigation loads.
	/// </summary>
	IEnumerator backSceneNavigation(){
		Destroy(GameObject.Find("bgSound"));
		GameObject.Find("LEVEL FAIL").audio.Play();
		yield return new WaitForSeconds(2.0f);
		Application.LoadLevel(9);
	}
	
	/// <summary>
	/// Same steps as backSceneNavigation, but plays the complete sound.
	/// </summary>
	IEnumerator FwdSceneNavigation(){
		Destroy(GameObject.Find("bgSound"));
		GameObject.Find("LEVEL COMPLETE").audio.Play();
		yield return new WaitForSeconds(2.0f);
		Application.LoadLevel(9);
	}
	
	/// <summary>
	/// Animates a garbage item out: after 0.1 s it moves to movePoint in 0.5 s while spinning, then
	/// to endMovePoint in 0.5 s, where particle1 bursts and the item is hidden.
	/// </summary>
	IEnumerator postToyAdjustment(GameObject obj){
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(obj, iTween.Hash("position", GameObject.Find("movePoint").transform.position, "time", 0.5f, "easeType", iTween.EaseType.linear));
		iTween.RotateTo(obj, iTween.Hash("z", 900, "speed", 130f));
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(obj, iTween.Hash("position", GameObject.Find("endMovePoint").transform.position, "time", 0.5f, "easeType", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("particle1").transform.position = obj.transform.position;
		GameObject.Find("particle1").particleSystem.Play();
		obj.SetActive(false);
		// Restores the basket's idle sprite, swapping back what Update changed on the drop.
		basket.transform.GetChild(1).gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
		basket.transform.GetChild(0).gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
		garbageCounter++;
		// For the last item: after 0.5 s the basket slides to x 5.433948, 2 units right of where
		// setup put it, and 0.5 s later the first tool slides in, since toolsCounter is still 0.
		if(garbageCounter == garbageObjects.Count){
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo (basket, iTween.Hash("x", 5.433948f, "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			toolView();
			StartCoroutine(ToastForSpiderObjects());
		}
	}
	
	/// <summary>
	/// Moves the tool at toolsCounter to x -3.06631 in 0.5 s; callers must update toolsCounter
	/// first.
	/// </summary>
	void toolView(){
		iTween.MoveTo ((GameObject)toolsArray[toolsCounter], iTween.Hash("x", -3.06631f, "time", 0.5f));
	}
	
	/// <summary>
	/// Fills each list from the children of a named scene object, in child order. GameObject.Find
	/// returns only active objects, so every container must be active at Start, though inactive
	/// children are still collected.
	/// </summary>
	void initializeObjects(){
		//TapObject Array
		tapObjects = new ArrayList ();
		for(int i = 0; i < GameObject.Find ("tapObjects").transform.childCount; i++){
			GameObject childGameObject = GameObject.Find ("tapObjects").transform.GetChild(i).transform.gameObject;
			tapObjects.Add (childGameObject);
		}
		//SetUpObject Array
		setUpObjects = new ArrayList ();
		for(int i = 0; i < GameObject.Find ("setUpObjects").transform.childCount; i++){
			GameObject childGameObject = GameObject.Find ("setUpObjects").transform.GetChild(i).transform.gameObject;
			setUpObjects.Add (childGameObject);
		}
		//SettledObject Array
		setteldObjects = new ArrayList ();
		for(int i = 0; i < GameObject.Find ("settledObjects").transform.childCount; i++){
			GameObject childGameObject = GameObject.Find ("settledObjects").transform.GetChild(i).transform.gameObject;
			setteldObjects.Add (childGameObject);
		}
		//SpiderWebObject Array
		spiderObjects = new ArrayList ();
		for(int i = 0; i < GameObject.Find ("spiderWebOjects").transform.childCount; i++){
			GameObject childGameObject = GameObject.Find ("spiderWebOjects").transform.GetChild(i).transform.gameObject;
			spiderObjects.Add (childGameObject);
		}
		//Garbage Objects Array
		garbageObjects = new ArrayList ();
		for(int i = 0; i < GameObject.Find ("garabageObjects").transform.childCount; i++){
			GameObject childGameObject = GameObject.Find ("garabageObjects").transform.GetChild(i).transform.gameObject;
			garbageObjects.Add (childGameObject);
		}
		//Dust Remover Objects Array
		dustRemoverObjects = new ArrayList ();
		for(int i = 0; i < GameObject.Find ("dustRemveObjects").transform.childCount; i++){
			GameObject childGameObject = GameObject.Find ("dustRemveObjects").transform.GetChild(i).transform.gameObject;
			dustRemoverObjects.Add (childGameObject);
		}
		//Tools Array
		toolsArray = new ArrayList ();
		for(int i = 0; i < GameObject.Find ("toolBox").transform.childCount; i++){
			GameObject childGameObject = GameObject.Find ("toolBox").transform.GetChild(i).transform.gameObject;
			toolsArray.Add (childGameObject);
		}
		//Wipe Window Objects
		wipeWindowObjects = new ArrayList ();
		for(int i = 0; i < GameObject.Find ("wipeWindoObjects").transform.childCount; i++){
			GameObject childGameObject = GameObject.Find ("wipeWindoObjects").transform.GetChild(i).transform.gameObject;
			wipeWindowObjects.Add (childGameObject);
		}
		//Crack Filler Objects
		crackObjects = new ArrayList ();
		for(int i = 0; i < GameObject.Find ("crackObjects").transform.childCount; i++){
			GameObject childGameObject = GameObject.Find ("crackObjects").transform.GetChild(i).transform.gameObject;
			crackObjects.Add (childGameObject);
		}
	}
	
	/// <summary>
	/// Repeats every 15 s by starting a new copy of itself. It scans from index 1, so child 0 is
	/// never hinted, and lights the first child tagged "1" at alpha 0.25, which startParticle
	/// clears after 1 s.
	/// </summary>
	IEnumerator ToastForTapObjects(){
		int i = 1;
		while(i < tapObjects.Count){
			GameObject gm1 = (GameObject) tapObjects[i];
			if(gm1.tag.Equals("1")){
				StartCoroutine(startParticle(gm1));
				gm1.GetComponent<tk2dSprite>().color = new Color (gm1.GetComponent<tk2dSprite>().color.r, gm1.GetComponent<tk2dSprite>().color.g, gm1.GetComponent<tk2dSprite>().color.b, 0.25f);
				break ;
			}
			i++;
		}
		yield return new WaitForSeconds(15f);
		// The chain has no stop condition and runs until this object is destroyed; once no child
		// is tagged "1", each pass just waits.
		StartCoroutine(ToastForTapObjects());
	}
	
	/// <summary>
	/// Hints the setup phase by showing the first unfilled slot (settled tag "1") at alpha 0.4 for
	/// about 1 s, every 5 s.
	/// </summary>
	IEnumerator ToastForDragObjects(){
		int i = 0;
		while(i < setUpObjects.Count){
			GameObject gm = (GameObject) setUpObjects[i];
			GameObject gm1 = (GameObject) setteldObjects[i];
			if(gm1.tag.Equals("1")){
				StartCoroutine(startParticle(gm1));
				gm1.GetComponent<tk2dSprite>().color = new Color (gm1.GetComponent<tk2dSprite>().color.r, gm1.GetComponent<tk2dSprite>().color.g, gm1.GetComponent<tk2dSprite>().color.b, 0.4f);
				break ;
			}
			i++;
		}
		yield return new WaitForSeconds(5f);
		StartCoroutine(ToastForDragObjects());
	}
	
	/// <summary>
	/// The remaining hint loops share this shape: find the first target tagged "1", burst particle1
	/// on it through startParticle2 without touching alpha, wait 5 s and restart.
	/// </summary>
	IEnumerator ToastForSpiderObjects(){
		int i = 0;
		while(i < spiderObjects.Count){
			GameObject gm1 = (GameObject) spiderObjects[i];
			if(gm1.tag.Equals("1")){
				StartCoroutine(startParticle2(gm1));
				break ;
			}
			i++;
		}
		yield return new WaitForSeconds(5f);
		StartCoroutine(ToastForSpiderObjects());
	}

	IEnumerator ToastForGarbageObjects(){
		int i = 0;
		while(i < garbageObjects.Count){
			GameObject gm1 = (GameObject) garbageObjects[i];
			if(gm1.tag.Equals("1")){
				StartCoroutine(startParticle2(gm1));
				break ;
			}
			i++;
		}
		yield return new WaitForSeconds(5f);
		StartCoroutine(ToastForGarbageObjects());
	}
	
	IEnumerator ToastForCrackObjects(){
		int i = 0;
		while(i < crackObjects.Count){
			GameObject gm1 = (GameObject) crackObjects[i];
			if(gm1.tag.Equals("1")){
				StartCoroutine(startParticle2(gm1));
				break ;
			}
			i++;
		}
		yield return new WaitForSeconds(5f);
		StartCoroutine(ToastForCrackObjects());
	}
	
	IEnumerator ToastForDustObjects(){
		int i = 0;
		while(i < dustRemoverObjects.Count){
			GameObject gm1 = (GameObject) dustRemoverObjects[i];
			if(gm1.tag.Equals("1")){
				StartCoroutine(startParticle2(gm1));
				break ;
			}
			i++;
		}
		yield return new WaitForSeconds(5f);
		StartCoroutine(ToastForDustObjects());
	}
	
	IEnumerator ToastForDustWipeObjects(){
		int i = 0;
		while(i < wipeWindowObjects.Count){
			GameObject gm1 = (GameObject) wipeWindowObjects[i];
			if(gm1.tag.Equals("1")){
				StartCoroutine(startParticle2(gm1));
				break ;
			}
			i++;
		}
		yield return new WaitForSeconds(5f);
		StartCoroutine(ToastForDustWipeObjects());
	}
	
	/// <summary>
	/// Opens the setup phase. It tags the first two tap children "100" so ToastForTapObjects skips
	/// them, swaps child 0's sprite for child 1's, and removes child 0's button and collider so it
	/// cannot fire again; tapObjects needs at least two children.
	/// </summary>
	void onChair(){
		if (GameObject.Find ("tapObjects").transform.GetChild(0).transform.gameObject != null) {
			GameObject.Find ("tapObjects").transform.GetChild (0).transform.gameObject.tag = "100";
			GameObject.Find ("tapObjects").transform.GetChild (1).transform.gameObject.tag = "100";
			GameObject.Find ("tapObjects").transform.GetChild (0).transform.gameObject.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0);
			GameObject.Find ("tapObjects").transform.GetChild (1).transform.gameObject.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 1);
			Destroy (GameObject.Find ("tapObjects").transform.GetChild (0).transform.gameObject.GetComponent<tk2dButton> ());
			Destroy (GameObject.Find ("tapObjects").transform.GetChild (0).transform.gameObject.GetComponent<BoxCollider> ());
			StartCoroutine (loadtitle ());
			// Drag is added only here, so setup items cannot be moved before this runs.
			for (int i = 0; i< setUpObjects.Count; i++) {
				GameObject gm1 = (GameObject)setUpObjects [i];
				gm1.AddComponent<Drag> ();
				gm1.GetComponent<BoxCollider> ().isTrigger = true;
			}
			StartCoroutine (ToastForDragObjects ());
		}
	}
	
	/// <summary>
	/// Sets up a WindTransition with nextScene -1, a 1 s duration and size 0.5, then waits 1.5 s
	/// and 5.5 s; callers start it without waiting, so their following steps run at once.
	/// </summary>
	IEnumerator loadtitle(){
		Prime31.TransitionKit.WindTransition wind = new Prime31.TransitionKit.WindTransition ();
		wind.nextScene = -1;
		wind.duration = 1.0f;
		wind.size = 0.5f;
		yield return new WaitForSeconds (1.5f);
		yield return new WaitForSeconds (5.5f);
	}
	
	/// <summary>
	/// Bursts particle1 at gm, then after 1 s hides gm by setting alpha 0, unless gm has become
	/// "100" in the meantime, so a slot filled during the hint stays visible.
	/// </summary>
	IEnumerator startParticle(GameObject gm){
		GameObject.Find ("particle1").transform.position = gm.transform.position;
		GameObject.Find("particle1").particleSystem.Play();
		yield return new WaitForSeconds(1f);
		if(!gm.tag.Equals("100")){
			gm.GetComponent<tk2dSprite> ().color = new Color(gm.GetComponent<tk2dSprite>().color.r, gm.GetComponent<tk2dSprite>().color.g, gm.GetComponent<tk2dSprite>().color.b, 0);
		}
	}
	
	IEnumerator startParticle2(GameObject gm){
		GameObject.Find ("particle1").transform.position = gm.transform.position;
		GameObject.Find("particle1").particleSystem.Play();
		yield return new WaitForSeconds(1f);
	}
	
	/// <summary>
	/// Drops gm to y -1.959673 with elastic easing in 0.5 s, holds it for 3 s, then moves it to y
	/// -2.839831 in 0.3 s.
	/// </summary>
	IEnumerator dialogEffect(GameObject gm){
		iTween.MoveTo(gm, iTween.Hash("y", -1.959673f, "time", 0.5f, "easeType", iTween.EaseType.easeInElastic));
		yield return new WaitForSeconds(3f);
		iTween.MoveTo(gm, iTween.Hash("y", -2.839831f, "time", 0.3f, "easeType", iTween.EaseType.linear));
	}
}
