/*
 * Runs a staged cleaning level in which Update polls each frame and each stage opens once the
 * previous stage's counter equals its list's size. The stages run in this order: dragging items
 * onto matching slots, dropping garbage into a basket, then fading spider webs, dust, window
 * smudges and cracks by holding a tool sprite over them. The lists are filled once at Start from
 * the children of named scene objects. Object tags carry per-object state: "1" means pending, "2"
 * means being rubbed, and "100" means done. toolsCounter picks the active tool in toolsArray. The
 * hint coroutines reschedule themselves and run for the rest of the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31.TransitionKit;
using UnityEngine;

public class StoveTop : MonoBehaviour {
	/// <summary>
	/// Paired by index with setteldObjects: Update tests the i-th item against the i-th slot, so
	/// the child order under "setUpObjects" and "settledObjects" must match.
	/// </summary>
	ArrayList setUpObjects;
	ArrayList setteldObjects;
	ArrayList tapObjects;
	ArrayList spiderObjects;
	ArrayList garbageObjects;
	ArrayList dustRemoverObjects;
	ArrayList wipeWindowObjects;
	ArrayList crackObjects;
	ArrayList toolsArray;
	ArrayList selectionArray;
	/// <summary>
	/// Each stage counter is compared with its list's Count to open the next stage. Once equal, the
	/// counter stays equal, so every earlier gate keeps passing.
	/// </summary>
	int setUpCounter;
	int tapObject;
	int spiderObject;
	int garbageCounter;
	int dustCounter;
	int wipeCounter;
	int crackCounter;
	/// <summary>
	/// Index into toolsArray. It starts at 0 for webs, becomes 1 after the webs and 2 after the
	/// dust, and the wipe and crack stages both read index 2, so toolBox needs at least three
	/// children.
	/// </summary>
	int toolsCounter;
	public GameObject basket;
	/// <summary>
	/// Alpha removed from a target on each frame it touches the tool. For example, 0.05 takes a
	/// fully opaque target to about 0 in roughly 20 contact frames, and one more contact frame then
	/// marks it done.
	/// </summary>
	public float alphaValue;
	
	void  Start ()
	{
		// These sorting orders draw the shared particle systems above sprites that have lower
		// sorting orders.
		GameObject.Find ("particle1").renderer.sortingOrder=20;
		GameObject.Find ("particle2").renderer.sortingOrder=20;
		GameObject.Find ("waterParticles").renderer.sortingOrder=50;
		
		this.initializeObjects ();
		// onChair waits one second before the setup items become draggable.
		StartCoroutine(this.onChair());
		
	}
	
	void  Update ()
	{
				for(int i=0;i < setUpObjects.Count;i++){
					GameObject settedObject = (GameObject)setUpObjects[i];
					GameObject settledChair = (GameObject)setteldObjects[i];
					
					// The tag "1" check counts each pair once, because both objects are retagged
					// "100" below.
					if(settedObject.collider.bounds.Intersects(settledChair.collider.bounds) && settedObject.tag.Equals("1")){
						GameObject.Find ("ping").audio.Play ();
						setUpCounter++;
						settledChair.tag="100";
						settedObject.tag="100";
						// Removing Drag stops the player from moving a placed item again.
						Destroy(settedObject.GetComponent<Drag>());
						settedObject.SetActive(false);
						settedObject.GetComponent<tk2dSprite>().color=new Color(1f, 1f, 1f, 0f);
						// Keeps the slot's RGB and makes it fully opaque, which replaces the faint
						// hint alpha set by ToastForDragObjects.
						settledChair.GetComponent<tk2dSprite>().color=new Color(settledChair.GetComponent<tk2dSprite>().color.r, settledChair.GetComponent<tk2dSprite>().color.g, settledChair.GetComponent<tk2dSprite>().color.b ,1);
				
						// Compared with the slot count, so this fires only when every slot has
						// been filled.
						if(setUpCounter == setteldObjects.Count){
							StartCoroutine(this.loadtitle());
							iTween.MoveTo(basket,iTween.Hash("x",3.433948f, "time",0.5f));
							// Garbage becomes draggable only now, and trigger colliders let it
							// overlap the basket instead of being pushed away.
							for(int i1 = 0; i1 < garbageObjects.Count; i1++){
								GameObject gm = (GameObject)garbageObjects[i1];
								gm.AddComponent<Drag>();
								gm.GetComponent<BoxCollider>().isTrigger=true;
							}
							StartCoroutine(this.ToastForGarbageObjects());
							// Lowers the slot row and the tub from the -1.85 that onChair set,
							// which clears space for the garbage stage.
							iTween.MoveTo(GameObject.Find("settledObjects"), iTween.Hash("y",-4.85, "time",0.5f));
							iTween.MoveTo(GameObject.Find("tub"), iTween.Hash("y",-4.85, "time",0.5f));
						}
					}
				}
		
		if(setUpCounter==setteldObjects.Count){
				for(int i=0;i < garbageObjects.Count;i++){
					GameObject gm = (GameObject)garbageObjects[i];
					// Only the basket's first child is tested. The tag check stops the same item
					// from retriggering while its fly-away animation runs.
					if(gm.collider.bounds.Intersects(basket.transform.GetChild(0).transform.gameObject.collider.bounds) && gm.tag.Equals("1")){
						gm.tag="100";
						GameObject.Find ("item_trash").audio.Play ();
						// Swaps the basket's two child sprites. postToyAdjustment swaps them back
						// once the item has gone.
						basket.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSprite>().color=new Color(1f, 1f, 1f, 0f);
						basket.transform.GetChild(1).transform.gameObject.GetComponent<tk2dSprite>().color=new Color(1f, 1f, 1f, 1f);
						Destroy(gm.GetComponent<Drag>());
						// garbageCounter rises inside the coroutine about 1.1 s later, so the web
						// stage does not open on this frame.
						StartCoroutine(this.postToyAdjustment(gm));
					}
			}
		}
		
		if(garbageCounter==garbageObjects.Count){
		
			for(int i=0;i < spiderObjects.Count;i++){
					GameObject gm = (GameObject)spiderObjects[i];
					// The contact collider is the tool's grandchild (child 0 of child 0), while
					// the leave test below uses child 0's own collider.
					GameObject gm1 = (GameObject)toolsArray[toolsCounter];
					
					if(gm.collider.bounds.Intersects(gm1.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds)){
						if(gm.tag.Equals("1") || gm.tag.Equals("2")){
						// A target counts as cleaned on the first contact frame after its alpha
						// reaches zero or below. Alpha can go negative because the fade is plain
						// subtraction.
						if(gm.GetComponent<tk2dSprite>().color.a <=0){
							gm.tag="100";
							if(GameObject.Find ("waterParticles").particleSystem.isPlaying){
							GameObject.Find ("waterParticles").particleSystem.Stop ();
							}
							if(GameObject.Find ("rubbing").audio.isPlaying){
							GameObject.Find ("rubbing").audio.Stop ();
							}
						
							spiderObject++;
							
							// toolsCounter is advanced before toolView, so the next tool slides in
							// while gm1, the old tool, is hidden.
							if(spiderObject == spiderObjects.Count){
								
								toolsCounter++;
								StartCoroutine(this.ToastForDustObjects());
								gm1.SetActive(false);
								toolView();
							}
						}else{
									// Tag "2" marks the target as being rubbed, so the finger-down
									// check below can reset it once the tool moves off.
									gm.tag="2";
									// The water particles follow the tool tip so the spray appears
									// where the rubbing happens.
									GameObject.Find ("waterParticles").transform.position=gm1.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.position;
									gm.GetComponent<tk2dSprite>().color=new Color(1f, 1f, 1f, gm.GetComponent<tk2dSprite>().color.a-alphaValue);
									if(!GameObject.Find ("waterParticles").particleSystem.isPlaying){
											GameObject.Find ("waterParticles").particleSystem.Play ();
									}
									if(!GameObject.Find ("rubbing").audio.isPlaying){
											GameObject.Find ("rubbing").audio.Play ();
									}
						}
						// Skipping the rest of this iteration keeps effects running while a
						// pending target stays under the tool. A target tagged "100" falls through
						// to the touch checks.
						continue;
					}}
					// Lifting the finger stops the water, rubbing sound and tool animation. The fade
					// already applied stays, so the player can carry on where they left off.
					if(GameManager.Instance.istouchUp){
						if(GameObject.Find ("waterParticles").particleSystem.isPlaying){
								GameObject.Find ("waterParticles").particleSystem.Stop ();
								gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
						}
						if(GameObject.Find ("rubbing").audio.isPlaying){
								GameObject.Find ("rubbing").audio.Stop ();
						}
					}
					else{
						// With the finger still down but the tool moved off, a target in progress
						// goes back to "1" and keeps the fade it has already received.
						if(!gm.collider.bounds.Intersects(gm1.transform.GetChild(0).transform.gameObject.collider.bounds) && gm.tag.Equals("2")){
							gm.tag="1";
							if(GameObject.Find ("waterParticles").particleSystem.isPlaying){
								gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
								GameObject.Find ("waterParticles").particleSystem.Stop ();
							}
							if(GameObject.Find ("rubbing").audio.isPlaying){
								GameObject.Find ("rubbing").audio.Stop ();
							}
						}
					}
				}	
		}
	
		// Dust rubbing mirrors the web stage, but it also plays and stops the tool's sprite
		// animation. Here toolsCounter is 1.
		if(spiderObject==spiderObjects.Count){
				for(int i=0;i < dustRemoverObjects.Count;i++){
					GameObject gm = (GameObject)dustRemoverObjects[i];
					GameObject gm1 = (GameObject)toolsArray[toolsCounter];
					
					if(gm.collider.bounds.Intersects(gm1.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds)){
						
						if(gm.tag.Equals("1") || gm.tag.Equals("2")){
						if(gm.GetComponent<tk2dSprite>().color.a <=0){
							gm.tag="100";
							
							if(GameObject.Find ("waterParticles").particleSystem.isPlaying){
							// StopAndResetFrame puts the tool animation back on its first frame
							// after a target is finished.
							gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
							GameObject.Find ("waterParticles").particleSystem.Stop ();
							}
							if(GameObject.Find ("rubbing").audio.isPlaying){
							GameObject.Find ("rubbing").audio.Stop ();
							}
						
							dustCounter++;
							
							// On the last dust target, toolsCounter moves to 2 and the window tool
							// is slid in.
							if(dustCounter == dustRemoverObjects.Count){
								
								StartCoroutine(this.loadtitle());
								
								toolsCounter++;
								StartCoroutine(this.ToastForDustWipeObjects());
								gm1.SetActive(false);
								toolView();
							}
						}else{
							gm.tag="2";
							GameObject.Find ("waterParticles").transform.position=gm1.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.position;
									gm.GetComponent<tk2dSprite>().color=new Color(1f, 1f, 1f, gm.GetComponent<tk2dSprite>().color.a-alphaValue);
									if(!GameObject.Find ("waterParticles").particleSystem.isPlaying){
											gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
											GameObject.Find ("waterParticles").particleSystem.Play ();
									}
									if(!GameObject.Find ("rubbing").audio.isPlaying){
											GameObject.Find ("rubbing").audio.Play ();
									}
						}
						continue;
					}}
					if(GameManager.Instance.istouchUp){
						if(GameObject.Find ("waterParticles").particleSystem.isPlaying){
								gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
								GameObject.Find ("waterParticles").particleSystem.Stop ();
						}
						if(GameObject.Find ("rubbing").audio.isPlaying){
								GameObject.Find ("rubbing").audio.Stop ();
						}
					}
					else{
						if(!gm.collider.bounds.Intersects(gm1.transform.GetChild(0).transform.gameObject.collider.bounds) && gm.tag.Equals("2")){
							gm.tag="1";	
							if(GameObject.Find ("waterParticles").particleSystem.isPlaying){
								gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
								GameObject.Find ("waterParticles").particleSystem.Stop ();
							}
							if(GameObject.Find ("rubbing").audio.isPlaying){
								GameObject.Find ("rubbing").audio.Stop ();
							}
						}
					}
				}	
		}
		
		// The window stage uses the tool at index 2.
		if(dustCounter==dustRemoverObjects.Count){
				for(int i=0;i < wipeWindowObjects.Count;i++){
					GameObject gm = (GameObject)wipeWindowObjects[i];
					GameObject gm1 = (GameObject)toolsArray[toolsCounter];
					if(gm.collider.bounds.Intersects(gm1.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds)){
					if(gm.tag.Equals("1") || gm.tag.Equals("2")){
						if(gm.GetComponent<tk2dSprite>().color.a <=0){
						gm.tag="100";
							if(GameObject.Find ("waterParticles").particleSystem.isPlaying){
								gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
								
								GameObject.Find ("waterParticles").particleSystem.Stop ();
							}
							if(GameObject.Find ("rubbing").audio.isPlaying){
								GameObject.Find ("rubbing").audio.Stop ();
							}
						
						wipeCounter++;
						
						
							// Clearing every window ends the level. The crack gate below also
							// passes from this frame on, until the scene load two seconds later.
							if(wipeCounter == wipeWindowObjects.Count){
								
								StartCoroutine(this.loadtitle());
								
								gm1.SetActive(false);
								
								StartCoroutine(this.FwdSceneNavigation());
							
						}
						}else{
							gm.tag="2";
							GameObject.Find ("waterParticles").transform.position=gm1.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.position;
									gm.GetComponent<tk2dSprite>().color=new Color(1f, 1f, 1f, gm.GetComponent<tk2dSprite>().color.a-alphaValue);
									if(!GameObject.Find ("waterParticles").particleSystem.isPlaying){
											gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
											GameObject.Find ("waterParticles").particleSystem.Play ();
									}
									if(!GameObject.Find ("rubbing").audio.isPlaying){
											GameObject.Find ("rubbing").audio.Play ();
									}
						}
						continue;
					}}
					
 					if(GameManager.Instance.istouchUp){
						if(GameObject.Find ("waterParticles").particleSystem.isPlaying){
								gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
								GameObject.Find ("waterParticles").particleSystem.Stop ();
						}
						if(GameObject.Find ("rubbing").audio.isPlaying){
								GameObject.Find ("rubbing").audio.Stop ();
						}
					}
					else{
						if(!gm.collider.bounds.Intersects(gm1.transform.GetChild(0).transform.gameObject.collider.bounds) && gm.tag.Equals("2")){
							gm.tag="1";
							if(GameObject.Find ("waterParticles").particleSystem.isPlaying){
								gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
								GameObject.Find ("waterParticles").particleSystem.Stop ();
							}
							if(GameObject.Find ("rubbing").audio.isPlaying){
								GameObject.Find ("rubbing").audio.Stop ();
							}
						}
					}
				}	
			
		}
		
		// The crack stage reads the same toolsArray index as the window stage, because
		// toolsCounter is not advanced after the wipes. It plays no rubbing sound.
		if(wipeCounter==wipeWindowObjects.Count){
				for(int i=0;i < crackObjects.Count;i++){
					GameObject gm = (GameObject)crackObjects[i];
					GameObject gm1 = (GameObject)toolsArray[toolsCounter];
					
					if(gm.collider.bounds.Intersects(gm1.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds)){
					if(gm.tag.Equals("1") || gm.tag.Equals("2")){
						if(gm.GetComponent<tk2dSprite>().color.a <=0){
						gm.tag="100";
							if(GameObject.Find ("waterParticles").particleSystem.isPlaying){
							gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
							GameObject.Find ("waterParticles").particleSystem.Stop ();
							}
						
						crackCounter++;
						
							// Finishing the cracks hides the tool and starts no navigation.
							if(crackCounter == crackObjects.Count){
								
								StartCoroutine(this.loadtitle());
								
								gm1.SetActive(false);
								
								
						}
						}else{
							gm.tag="2";
							GameObject.Find ("waterParticles").transform.position=gm1.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.position;
									gm.GetComponent<tk2dSprite>().color=new Color(1f, 1f, 1f, gm.GetComponent<tk2dSprite>().color.a-alphaValue);
									if(!GameObject.Find ("waterParticles").particleSystem.isPlaying){
											gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
											GameObject.Find ("waterParticles").particleSystem.Play ();
									}
						}
						continue;
					}}
					
 					if(GameManager.Instance.istouchUp){
						if(GameObject.Find ("waterParticles").particleSystem.isPlaying){
								gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
								GameObject.Find ("waterParticles").particleSystem.Stop ();
						}
					}
					else{
						if(!gm.collider.bounds.Intersects(gm1.transform.GetChild(0).transform.gameObject.collider.bounds) && gm.tag.Equals("2")){
							gm.tag="1";
							if(GameObject.Find ("waterParticles").particleSystem.isPlaying){
								gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
								GameObject.Find ("waterParticles").particleSystem.Stop ();
							}
						}
					}
				}	
			
		}
		
	if (Application.platform == RuntimePlatform.Android)
		{
			// GetKeyDown is true only in the frame the key goes down, so holding it starts one navigation.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// Each new press starts another coroutine, so pressing twice within two seconds
				// plays the sound twice and loads twice.
				StartCoroutine(this.backSceneNavigation());
			}
		}
	}
	
	/// <summary>
	/// Stops the background music by destroying its object, plays the fail sound, and after two
	/// seconds loads build index 9, the same scene FwdSceneNavigation loads.
	/// </summary>
	IEnumerator backSceneNavigation(){
		Destroy(GameObject.Find ("bgSound"));
		GameObject.Find("LEVEL FAIL").audio.Play();
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(9);
	}
	
	/// <summary>
	/// Differs from backSceneNavigation only in the sound it plays.
	/// </summary>
	IEnumerator FwdSceneNavigation(){
		Destroy(GameObject.Find ("bgSound"));
		GameObject.Find("LEVEL COMPLETE").audio.Play();
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(9);
	}
	
	
	
	/// <summary>
	/// Animates a dropped garbage item over about 1.1 s. It moves to movePoint while spinning, then
	/// moves to endMovePoint, bursts particle1 there, hides the item and restores the basket
	/// sprites. Only then is the item counted.
	/// </summary>
	IEnumerator  postToyAdjustment ( GameObject obj  ){
		yield return new WaitForSeconds(.1f);
		iTween.MoveTo(obj,iTween.Hash("position",GameObject.Find ("movePoint").transform.position, 
								"time",0.5f , "easeType", iTween.EaseType.linear));
		// Rotates at speed 130 toward z 900, so the spin lasts longer than the 0.5 s move.
		iTween.RotateTo(obj,iTween.Hash("z",900, "speed",130f));
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(obj,iTween.Hash("position",GameObject.Find ("endMovePoint").transform.position, 
								"time",0.5f , "easeType", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		GameObject.Find ("particle1").transform.position=obj.transform.position;
		GameObject.Find ("particle1").particleSystem.Play ();
		obj.SetActive(false);
		basket.transform.GetChild(1).transform.gameObject.GetComponent<tk2dSprite>().color=new Color(1f, 1f, 1f, 0f);
		basket.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSprite>().color=new Color(1f, 1f, 1f, 1f);
		// Several of these coroutines can overlap if items are dropped quickly. Each one counts
		// exactly one item.
		garbageCounter++;
		
			// After the last item, the basket slides out, then the first tool (index 0) slides in,
			// and web hints start. The web stage in Update is already open from this frame, about
			// a second before the tool arrives.
			if(garbageCounter == garbageObjects.Count){
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(basket,iTween.Hash("x",5.433948f, "time",0.5f));
				yield return new WaitForSeconds(0.5f);
				toolView();
				
				StartCoroutine(this.ToastForSpiderObjects());
				
	}
}


	/// <summary>
	/// Slides whichever tool toolsCounter points at onto the screen, so callers must set
	/// toolsCounter first.
	/// </summary>
	void toolView(){
		iTween.MoveTo(((GameObject)toolsArray[toolsCounter]),iTween.Hash("x",-3.06631f, "time",0.5f));
	}
	
	 /// <summary>
	 /// Each list gets the direct children of a named scene object, in hierarchy order.
	 /// GameObject.Find returns only active objects, so these roots must be active when Start runs.
	 /// </summary>
	 void  initializeObjects (){
		
		tapObjects=new ArrayList();
		for(int i=0; i < GameObject.Find ("tapObjects").transform.childCount; i++){
		GameObject obj = GameObject.Find ("tapObjects").transform.GetChild(i).transform.gameObject;
			tapObjects.Add(obj);
		}
		
		setUpObjects=new ArrayList();
		for(int i=0; i < GameObject.Find ("setUpObjects").transform.childCount; i++){
			GameObject obj = GameObject.Find ("setUpObjects").transform.GetChild(i).transform.gameObject;
				setUpObjects.Add(obj);
		}
		 
		 	setteldObjects=new ArrayList();
			for(int i=0; i < GameObject.Find ("settledObjects").transform.childCount; i++){
				GameObject obj = GameObject.Find ("settledObjects").transform.GetChild(i).transform.gameObject;
				setteldObjects.Add(obj);
			}
			
			spiderObjects=new ArrayList();
			for(int i=0; i < GameObject.Find ("spiderWebOjects").transform.childCount; i++){
				GameObject obj = GameObject.Find ("spiderWebOjects").transform.GetChild(i).transform.gameObject;
				spiderObjects.Add(obj);
			}
			
			garbageObjects=new ArrayList();
			for(int i=0; i < GameObject.Find ("garabageObjects").transform.childCount; i++){
				GameObject obj = GameObject.Find ("garabageObjects").transform.GetChild(i).transform.gameObject;
				garbageObjects.Add(obj);
			}
			
			dustRemoverObjects=new ArrayList();
			for(int i=0; i < GameObject.Find ("dustRemveObjects").transform.childCount; i++){
				GameObject obj = GameObject.Find ("dustRemveObjects").transform.GetChild(i).transform.gameObject;
				dustRemoverObjects.Add(obj);
			}
			
			
			
				// Child order under "toolBox" sets the order in which tools are used: webs, then
				// dust, then windows and cracks.
				toolsArray=new ArrayList();
			for(int i=0; i < GameObject.Find ("toolBox").transform.childCount; i++){
				GameObject obj = GameObject.Find ("toolBox").transform.GetChild(i).transform.gameObject;
				toolsArray.Add(obj);
			}
			
			wipeWindowObjects=new ArrayList();
			for(int i=0; i < GameObject.Find ("wipeWindoObjects").transform.childCount; i++){
				GameObject obj = GameObject.Find ("wipeWindoObjects").transform.GetChild(i).transform.gameObject;
				wipeWindowObjects.Add(obj);
			}
			
			crackObjects=new ArrayList();
			for(int i=0; i < GameObject.Find ("crackObjects").transform.childCount; i++){
				GameObject obj = GameObject.Find ("crackObjects").transform.GetChild(i).transform.gameObject;
				crackObjects.Add(obj);
			}
	}
	
	 /// <summary>
	 /// Starts at index 1, so the first tap object is never hinted. It marks the first pending one
	 /// at alpha 0.25, and startParticle then hides it again after a second. The hint repeats every
	 /// 15 s.
	 /// </summary>
	 IEnumerator  ToastForTapObjects (  ){
	 	for(int i=1;i < tapObjects.Count;i++){
			GameObject gm = (GameObject)tapObjects[i];
			if(gm.tag.Equals("1")){
					StartCoroutine(this.startParticle(gm));
					gm.GetComponent<tk2dSprite>().color=new Color(gm.GetComponent<tk2dSprite>().color.r, gm.GetComponent<tk2dSprite>().color.g,
					gm.GetComponent<tk2dSprite>().color.b , 0.25f);
				break;
			}
		}
 	yield return new WaitForSeconds(15f);
	StartCoroutine(this.ToastForTapObjects());
	}
	
	/// <summary>
	/// Hints the first unfilled slot by showing it at alpha 0.4 for about a second. Once all slots
	/// are tagged "100", each five-second pass finds nothing to hint.
	/// </summary>
	IEnumerator  ToastForDragObjects (  ){
	 	for(int i=0;i < setUpObjects.Count;i++){
			GameObject gm = (GameObject)setUpObjects[i];
			GameObject gm1 = (GameObject)setteldObjects[i];
			if(gm1.tag.Equals("1")){
					StartCoroutine(this.startParticle(gm1));
					gm1.GetComponent<tk2dSprite>().color=new Color(gm1.GetComponent<tk2dSprite>().color.r, gm1.GetComponent<tk2dSprite>().color.g,
					gm1.GetComponent<tk2dSprite>().color.b , 0.4f);
				break;
			}
		}
 	yield return new WaitForSeconds(5f);
	StartCoroutine(this.ToastForDragObjects());
	}
	
	/// <summary>
	/// Targets being rubbed carry tag "2", so the hint skips them and moves on to the next
	/// untouched one.
	/// </summary>
	IEnumerator  ToastForSpiderObjects (  ){
	 	for(int i=0;i < spiderObjects.Count;i++){
			GameObject gm = (GameObject)spiderObjects[i];
			if(gm.tag.Equals("1")){
					StartCoroutine(this.startParticle2(gm));
				break;
			}
		}
 	yield return new WaitForSeconds(5f);
	StartCoroutine(this.ToastForSpiderObjects());
	}
	
	IEnumerator  ToastForGarbageObjects (  ){
	 	for(int i=0;i < garbageObjects.Count;i++){
			GameObject gm = (GameObject)garbageObjects[i];
			if(gm.tag.Equals("1")){
					StartCoroutine(this.startParticle2(gm));
				break;
			}
		}
 	yield return new WaitForSeconds(5f);
	StartCoroutine(this.ToastForGarbageObjects());
	}
	
	IEnumerator  ToastForCrackObjects (  ){
	 	for(int i=0;i < crackObjects.Count;i++){
			GameObject gm = (GameObject)crackObjects[i];
			if(gm.tag.Equals("1")){
					StartCoroutine(this.startParticle2(gm));
				break;
			}
		}
 	yield return new WaitForSeconds(5f);
	StartCoroutine(this.ToastForCrackObjects());
	}
	
		IEnumerator  ToastForDustObjects (  ){
	 	for(int i=0;i < dustRemoverObjects.Count;i++){
			GameObject gm = (GameObject)dustRemoverObjects[i];
			if(gm.tag.Equals("1")){
					StartCoroutine(this.startParticle2(gm));
				break;
			}
		}
 	yield return new WaitForSeconds(5f);
	StartCoroutine(this.ToastForDustObjects());
	}
	
	IEnumerator  ToastForDustWipeObjects (  ){
	 	for(int i=0;i < wipeWindowObjects.Count;i++){
			GameObject gm = (GameObject)wipeWindowObjects[i];
			if(gm.tag.Equals("1")){
					StartCoroutine(this.startParticle2(gm));
				break;
			}
		}
 	yield return new WaitForSeconds(5f);
	StartCoroutine(this.ToastForDustWipeObjects());
	}
	
	/// <summary>
	/// Runs once, one second after Start. It enables dragging for the setup items, starts their
	/// hints, and raises the slot row and tub into view.
	/// </summary>
	IEnumerator  onChair (  ){
		yield return new WaitForSeconds(1f);
	 	for(int i=0;i < setUpObjects.Count;i++){
			GameObject gm = (GameObject)setUpObjects[i];
			gm.AddComponent<Drag>();
			gm.GetComponent<BoxCollider>().isTrigger=true;
		}
 		StartCoroutine(this.ToastForDragObjects());
		iTween.MoveTo(GameObject.Find("settledObjects"), iTween.Hash("y",-1.85, "time",0.5f));
		iTween.MoveTo(GameObject.Find("tub"), iTween.Hash("y",-1.85, "time",0.5f));
	}
	
		 IEnumerator loadtitle(){
			WindTransition wind = new WindTransition
			{
		    nextScene=-1,
			duration =1f,
			size =0.5f
		
			};
		
			yield return new WaitForSeconds(1.5f);
			yield return new WaitForSeconds(5.5f);
	}
	
	/// <summary>
	/// particle1 is shared, so overlapping hints and garbage bursts move it to the latest requested
	/// position.
	/// </summary>
	IEnumerator  startParticle ( GameObject gm  ){
		GameObject.Find ("particle1").transform.position=gm.transform.position;
		GameObject.Find ("particle1").particleSystem.Play ();
		yield return new WaitForSeconds(1f);
		// A slot filled during the wait keeps the full alpha set by Update instead of being hidden
		// again.
		if(!gm.tag.Equals("100")){
			gm.GetComponent<tk2dSprite>().color=new Color(gm.GetComponent<tk2dSprite>().color.r, gm.GetComponent<tk2dSprite>().color.g,
				gm.GetComponent<tk2dSprite>().color.b , 0f);
		}
	}
	
		/// <summary>
		/// Unlike startParticle, this burst does not change the target's alpha.
		/// </summary>
		IEnumerator  startParticle2 ( GameObject gm  ){
		GameObject.Find ("particle1").transform.position=gm.transform.position;
		GameObject.Find ("particle1").particleSystem.Play ();
		yield return new WaitForSeconds(1f);
	}
	
		/// <summary>
		/// Drops the object to y -1.96 with an elastic ease, holds it for three seconds, then moves
		/// it to y -2.84.
		/// </summary>
		IEnumerator  dialogEffect ( GameObject gm  ){
		iTween.MoveTo(gm, iTween.Hash("y",-1.959673f, "time",0.5f , "easeType", iTween.EaseType.easeInElastic));
		yield return new WaitForSeconds(3f);
		iTween.MoveTo(gm, iTween.Hash("y",-2.839831f, "time",0.3f , "easeType", iTween.EaseType.linear));
	}
	
	
}
