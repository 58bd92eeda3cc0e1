/*
 * Runs a stove-cleaning level as a fixed chain of stages: a tap, dragging garbage into a basket,
 * rubbing off webs, dust and window marks with tools, dragging parts onto slots, then hammering
 * cracks, after which the next scene loads. Start collects each stage's objects from named scene
 * parents and starts an intro coroutine. Update then checks every stage each frame, and each later
 * stage is gated by the previous stage's counter equalling its list's Count. Per-item progress
 * lives in GameObject tags and the current tool in toolsCounter. Repeating hint coroutines flash
 * particles over the first pending item, and sounds and particles are found by name and shared
 * across stages.
 */
using UnityEngine;
using System.Collections;
using Prime31.TransitionKit;

public class StoveScene : MonoBehaviour {
	
	/// <summary>
	/// Each list is filled once in initializeObjects from the children of one named scene object,
	/// in hierarchy order. Item tags carry the per-item state: "1" is pending, "2" is being worked
	/// on, and "100" is done.
	/// </summary>
	private ArrayList setUpObjects;
	private ArrayList setteldObjects;
	private ArrayList tapObjects;
	private ArrayList spiderObjects;
	private ArrayList garbageObjects;
	private ArrayList dustRemoverObjects;
	private ArrayList wipeWindowObjects;
	private ArrayList crackObjects;
	private ArrayList toolsArray;
	private ArrayList selectionArray;
	private ArrayList screwArray;
	/// <summary>
	/// Stage counters each count finished items in one group, and Update opens the next stage when
	/// a counter equals its list's Count. An empty group makes that equality true at once.
	/// </summary>
	private int setUpCounter = 0;
	private int tapObject = 0;
	private int spiderObject = 0;
	private int garbageCounter;
	private int dustCounter;
	private int wipeCounter;
	private int crackCounter;
	/// <summary>
	/// Index into toolsArray of the tool in use: 0 for webs, 1 for dust, 2 for window marks and 3
	/// for cracks. toolView slides in the entry it points to.
	/// </summary>
	private int toolsCounter;
	/// <summary>
	/// Child 0 is the open-basket sprite whose collider catches garbage; child 1 is shown instead
	/// while a dropped item animates in.
	/// </summary>
	public GameObject basket;
	/// <summary>
	/// Amount taken per frame of tool contact from a web, dust or window sprite's alpha, and from
	/// both scale axes of a crack. For example, 0.05 clears alpha 1 in about 20 frames.
	/// </summary>
	public float alphaValue;
	// Use this for initialization
	void Start () {
		
		// Raises the shared effect objects' sorting order so they draw over the items they mark.
		GameObject.Find("particle1").renderer.sortingOrder = 20;
		GameObject.Find("particle2").renderer.sortingOrder = 20;
		GameObject.Find("waterParticles").renderer.sortingOrder = 50;
		GameObject.Find("newStar").renderer.sortingOrder = 50;
		// The lists must exist before the hint coroutine and Update read them; Start runs before
		// the first Update, so this order holds.
		initializeObjects();
		StartCoroutine(initialSetUp());
		
		// GetBool defaults to true here, so the ad and the analytics event run unless the flag is
		// stored as false.
		if(PlayerPrefsX.GetBool("removeads",true)){
			AdsController.showLeadboltAudioManually();
			FlurryAgent.Instance.logEvent("Stove Scene");
		}
	}
	/// <summary>
	/// The tap hint only starts after this intro, so the first hint appears about 2.5 seconds after
	/// the scene starts.
	/// </summary>
	IEnumerator initialSetUp(){
		
	    yield return new WaitForSeconds(2);
		GameObject.Find("STOVE LID").audio.Play();
		GameObject.Find("stove1").GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
		GameObject.Find("stoveLight").GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
		yield return new WaitForSeconds(.5f);
		GameObject.Find("stoveLight").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
		StartCoroutine(ToastForTapObjects());
		
	}
	// Update is called once per frame
	void Update () {
		
	 
      // Placing stage, opened once every window mark is wiped and the tray of draggable parts has
      // been raised. A part matches any settled slot it overlaps, not the slot at its own index.
      // Each part counts once because its tag becomes "100" and it is deactivated.
      if(wipeCounter==wipeWindowObjects.Count){
		 for(int i=0;i<setUpObjects.Count;i++){
	       GameObject gm=(GameObject)setUpObjects[i];
		   for(int j=0;j<setteldObjects.Count;j++){
		     GameObject gm1=(GameObject)setteldObjects[j];
			 GameObject tool=(GameObject)toolsArray[toolsCounter];
			 if((gm.collider.bounds.Intersects(gm1.collider.bounds))&&(gm.tag.Equals("1"))){
				 GameObject.Find("ScrewSound").audio.Play();
				 GameObject.Find("newStar").transform.position=gm1.transform.position;
				 GameObject.Find("newStar").particleSystem.Play();
			     setUpCounter++;
				     gm1.tag="100";
					 gm.tag="100";
					  
					 Destroy(gm.GetComponent<Drag>());
					 gm.GetComponent<BoxCollider>().enabled=false;
					 gm1.GetComponent<BoxCollider>().enabled=false;
					 gm.SetActive(false);
					 gm.GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
					 // The slot keeps its tint but turns fully opaque, showing the part as fitted.
					 gm1.GetComponent<tk2dSprite>().color=new Color(gm1.GetComponent<tk2dSprite>().color.r,gm1.GetComponent<tk2dSprite>().color.g,gm1.GetComponent<tk2dSprite>().color.b,1);
			   // When every slot is filled, the tray drops back and tool 3 slides in. Each crack k
			   // then replaces settled slot k, so setteldObjects needs at least as many children
			   // as crackObjects.
			   if(setUpCounter==setteldObjects.Count){
					StartCoroutine(loadtitle());
					iTween.MoveTo( GameObject.Find("setUpObjects"),iTween.Hash("y",-3.3366f,"time",0.5f));
					iTween.MoveTo( GameObject.Find("tray"),iTween.Hash("y",-3.3366f,"time",0.5f));
					  
					toolView();
					   
					for(int k=0;k<crackObjects.Count;k++){
					 GameObject gm2=(GameObject)crackObjects[k];
					 gm2.SetActive(true);
					 GameObject gm3=(GameObject)setteldObjects[k];
					 gm3.SetActive(false);
					}
					StartCoroutine(ToastForCrackObjects());
					   
				   }
			 }
		   }
	     }
	  }
		 
	 // This check runs every frame with no gate. Only items still tagged "1" that overlap the
	 // basket's child 0 collider are taken, so further overlaps during the fly-in animation are
	 // ignored.
	 for(int i=0;i<garbageObjects.Count;i++){
	   GameObject gm=(GameObject)garbageObjects[i];
       if((gm.collider.bounds.Intersects((basket.transform.GetChild(0).transform.gameObject.collider.bounds)))&&(gm.tag.Equals("1"))){
		   gm.tag="100";
		   GameObject.Find("item_trash").audio.Play();
	       basket.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
		   basket.transform.GetChild(1).transform.gameObject.GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
		   Destroy(gm.GetComponent<Drag>());
		   // The garbage counter is raised at the end of postToyAdjustment, about 1.1 seconds
		   // later, not here.
		   StartCoroutine(postToyAdjustment(gm));
       }
	 }		
   // Spider-web stage, opened once all garbage is counted. The tool tip is
   // toolsArray[toolsCounter] child 0, child 0. Each frame a touched web loses alphaValue of
   // alpha, and it is done when alpha reaches 0 or less.
   if(garbageCounter==garbageObjects.Count){
	    for(int i=0;i<spiderObjects.Count;i++){
	      GameObject gm=(GameObject)spiderObjects[i];
	      GameObject gm1=(GameObject)toolsArray[toolsCounter];
	      if(gm.collider.bounds.Intersects((gm1.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds))){
		     if((gm.tag.Equals("1"))||(gm.tag.Equals("2"))){
		        if(gm.GetComponent<tk2dSprite>().color.a<=0){
			       gm.tag="100";
				   if(GameObject.Find("waterParticles").particleSystem.isPlaying){
					 GameObject.Find("waterParticles").particleSystem.Stop();
				   }
				   if(GameObject.Find("rubbing").audio.isPlaying){
				     GameObject.Find("rubbing").audio.Stop();
				   }
				   spiderObject++;
				   // Last web: advance to tool 1, start the dust hint, hide the used tool and
				   // slide in the next one.
				   if(spiderObject==spiderObjects.Count){
					 toolsCounter++;
					 StartCoroutine(ToastForDustObjects());
					 gm1.SetActive(false);
				     toolView();
				   }
		        }else{
			      // Tag "2" marks a web being rubbed, so leaving it unfinished can return it to
			      // "1" and stop the effects.
			      gm.tag="2";
				  GameObject.Find("waterParticles").transform.position=gm1.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.position;
			      gm.GetComponent<tk2dSprite>().color=new Color(1,1,1,gm.GetComponent<tk2dSprite>().color.a-alphaValue);
				  if(!GameObject.Find("waterParticles").particleSystem.isPlaying){
					 GameObject.Find("waterParticles").particleSystem.Play();
				  }
				  if(!GameObject.Find("rubbing").audio.isPlaying){
				     GameObject.Find("rubbing").audio.Play();
				  }
		        }
                // Skips the release check below for an item the tip is touching, so effects keep
                // running while contact lasts.
                continue;
             }
	      }
		  // On touch release the water particles and rubbing sound stop. Otherwise, a web tagged
		  // "2" that no longer overlaps the tool's child 0 collider goes back to "1" and the
		  // effects stop.
		  if(GameManager.Instance.istouchUp){
           if(GameObject.Find("waterParticles").particleSystem.isPlaying){
			 GameObject.Find("waterParticles").particleSystem.Stop();
			 gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
		   }
		   if(GameObject.Find("rubbing").audio.isPlaying){
				GameObject.Find("rubbing").audio.Stop();
		  }
		  }else{
		    if(!gm.collider.bounds.Intersects((gm1.transform.GetChild(0).transform.gameObject.collider.bounds))){
			   if(gm.tag.Equals("2")){
				  gm.tag="1";
				  if(GameObject.Find("waterParticles").particleSystem.isPlaying){
					 GameObject.Find("waterParticles").particleSystem.Stop();
			      }
				  if(GameObject.Find("rubbing").audio.isPlaying){
				     GameObject.Find("rubbing").audio.Stop();
				  }
			   }
		    }
		  } 
		}
	  }
	 // Dust stage, using the same contact rules as the webs but also running the tool's sprite
	 // animation and the DUSTING sound. The web block keeps running too, and both read the same
	 // current tool.
	 if(spiderObject==spiderObjects.Count){
		    for(int i=0;i<dustRemoverObjects.Count;i++){
	          GameObject gm=(GameObject)dustRemoverObjects[i];
	          GameObject gm1=(GameObject)toolsArray[toolsCounter];
	          if(gm.collider.bounds.Intersects((gm1.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds))){
		         if((gm.tag.Equals("1"))||(gm.tag.Equals("2"))){
		            if(gm.GetComponent<tk2dSprite>().color.a<=0){
			           gm.tag="100";
					   if(GameObject.Find("waterParticles").particleSystem.isPlaying){
						 gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
					     GameObject.Find("waterParticles").particleSystem.Stop();
					   }
					   if(GameObject.Find("DUSTING").audio.isPlaying){
					     GameObject.Find("DUSTING").audio.Stop();
					   }
					   dustCounter++;
					   // Last dust item: advance to tool 2 and start the window-wipe hint.
					   if(dustCounter==dustRemoverObjects.Count){
						 StartCoroutine(loadtitle());
						 toolsCounter++;
						 StartCoroutine(ToastForDustWipeObjects());
						 gm1.SetActive(false);
					     toolView();
				       }
		            }else{
			          gm.tag="2";
					  GameObject.Find("waterParticles").transform.position=gm1.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.position;
			          gm.GetComponent<tk2dSprite>().color=new Color(1,1,1,gm.GetComponent<tk2dSprite>().color.a-alphaValue);
					  if(!GameObject.Find("waterParticles").particleSystem.isPlaying){
						 gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
					     GameObject.Find("waterParticles").particleSystem.Play();
					  }
					  if(!GameObject.Find("DUSTING").audio.isPlaying){
					     GameObject.Find("DUSTING").audio.Play();
					  }
		            }
                    continue;
                 }
	          }
		      if(GameManager.Instance.istouchUp){
                if(GameObject.Find("waterParticles").particleSystem.isPlaying){
			      gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
			      GameObject.Find("waterParticles").particleSystem.Stop();
		        }
		        if(GameObject.Find("DUSTING").audio.isPlaying){
				    GameObject.Find("DUSTING").audio.Stop();
		        }
		      }else{
		        if(!gm.collider.bounds.Intersects((gm1.transform.GetChild(0).transform.gameObject.collider.bounds))){
			       if(gm.tag.Equals("2")){
				      gm.tag="1";
				      if(GameObject.Find("waterParticles").particleSystem.isPlaying){
						 gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
					     GameObject.Find("waterParticles").particleSystem.Stop();
			          }
				      if(GameObject.Find("DUSTING").audio.isPlaying){
				          GameObject.Find("DUSTING").audio.Stop();
				      }
			       }
		        }
		      } 
		    }  
	 }
	 	
	 // Window-wipe stage, opened once all dust is cleared, with the same contact rules and the
	 // rubbing sound.
	 if(dustCounter==dustRemoverObjects.Count){
		    for(int i=0;i<wipeWindowObjects.Count;i++){
	          GameObject gm=(GameObject)wipeWindowObjects[i];
	          GameObject gm1=(GameObject)toolsArray[toolsCounter];
	            if(gm.collider.bounds.Intersects((gm1.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds))){
		         if((gm.tag.Equals("1"))||(gm.tag.Equals("2"))){
		            if(gm.GetComponent<tk2dSprite>().color.a<=0){
			           gm.tag="100";
					   if(GameObject.Find("waterParticles").particleSystem.isPlaying){
						 gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
					     GameObject.Find("waterParticles").particleSystem.Stop();
					   }
					   if(GameObject.Find("rubbing").audio.isPlaying){
				          GameObject.Find("rubbing").audio.Stop();
					   }
					   
					   wipeCounter++;
					   // Last mark: the tray parts become draggable triggers and the tray rises to
					   // y -1.75 for the placing stage at the top of Update. toolsCounter moves to
					   // 3 here, but that tool only slides in once placing is complete.
					   if(wipeCounter==wipeWindowObjects.Count){
						 StartCoroutine(loadtitle());
					     gm1.SetActive(false);
					     for(int j=0;j<setUpObjects.Count;j++){
					       GameObject gm2=(GameObject)setUpObjects[j];
						   gm2.AddComponent<Drag>();
						   gm2.AddComponent<ButtonEffect>();
						   gm2.GetComponent<BoxCollider>().isTrigger=true;
					     }
						 StartCoroutine(ToastForDragObjects());
						 iTween.MoveTo( GameObject.Find("setUpObjects"),iTween.Hash("y",-1.75f,"time",0.5f));
					     iTween.MoveTo( GameObject.Find("tray"),iTween.Hash("y",-1.75f,"time",0.5f));
					     toolsCounter++;
						 gm1.SetActive(false);
				       }
		            }else{
			          gm.tag="2";
					  GameObject.Find("waterParticles").transform.position=gm1.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.position;
			          gm.GetComponent<tk2dSprite>().color=new Color(1,1,1,gm.GetComponent<tk2dSprite>().color.a-alphaValue);
					  if(!GameObject.Find("waterParticles").particleSystem.isPlaying){
						 gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
					     GameObject.Find("waterParticles").particleSystem.Play();
					  }
					  if(!GameObject.Find("rubbing").audio.isPlaying){
						 GameObject.Find("rubbing").audio.Play();
					  }
			        }
                    continue;
			    }
	          }
		      if(GameManager.Instance.istouchUp){
                if(GameObject.Find("waterParticles").particleSystem.isPlaying){
					gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
			        GameObject.Find("waterParticles").particleSystem.Stop();
		        }
		        if(GameObject.Find("rubbing").audio.isPlaying){
				    GameObject.Find("rubbing").audio.Stop();
		        }
		      }else{
		        if(!gm.collider.bounds.Intersects((gm1.transform.GetChild(0).transform.gameObject.collider.bounds))){
			       if(gm.tag.Equals("2")){
					   gm.tag="1";
					   if(GameObject.Find("waterParticles").particleSystem.isPlaying){
					     gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
					     GameObject.Find("waterParticles").particleSystem.Stop();
			          }
				      if(GameObject.Find("rubbing").audio.isPlaying){
				          GameObject.Find("rubbing").audio.Stop();
				      }
			      }
		        }
		      } 
		   }  
	   }
	  
		 
	// Crack stage, opened once every slot is filled. Contact shrinks both scale axes by alphaValue
	// per frame instead of fading, and a crack is done when scale.x reaches 0 or less.
	if(setUpCounter==setteldObjects.Count){
		   for(int i=0;i<crackObjects.Count;i++){
	        GameObject gm=(GameObject)crackObjects[i];
	        GameObject gm1=(GameObject)toolsArray[toolsCounter];
	        if(gm.collider.bounds.Intersects((gm1.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds))){
		       if((gm.tag.Equals("1"))||(gm.tag.Equals("2"))){
		          if(gm.GetComponent<tk2dSprite>().scale.x<=0){
			         gm.tag="100";
			         // screwArray is paired with crackObjects by index, so crack i reveals screw
			         // i.
			         GameObject gm2=(GameObject)screwArray[i];
			         gm2.GetComponent<tk2dSprite>().color=new Color(1,1,1,1); 
					 if(GameObject.Find("waterParticles").particleSystem.isPlaying){
						gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame(); 
					    GameObject.Find("waterParticles").particleSystem.Stop();
				     }
				     if(GameObject.Find("HAMMERSound").audio.isPlaying){
				         GameObject.Find("HAMMERSound").audio.Stop();
				     }
					 crackCounter++;
					 // Finishing all cracks ends the scene through FwdSceneNavigation.
					 if(crackCounter==crackObjects.Count){
					    StartCoroutine(loadtitle());
					    gm1.SetActive(false);
					    StartCoroutine(FwdSceneNavigation());
				     }
		          }else{
			         gm.tag="2";
					 GameObject.Find("waterParticles").transform.position=gm1.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.position;
			         gm.GetComponent<tk2dSprite>().scale=new Vector2(gm.GetComponent<tk2dSprite>().scale.x-alphaValue,gm.GetComponent<tk2dSprite>().scale.y-alphaValue);
					 if(!GameObject.Find("waterParticles").particleSystem.isPlaying){
					    gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
					    GameObject.Find("waterParticles").particleSystem.Play();
					 }
					 if(!GameObject.Find("HAMMERSound").audio.isPlaying){
				          GameObject.Find("HAMMERSound").audio.Play();
				     }
		          }
                  continue;
              }
	        }
		    // In this stage, release stops the particles and hammer sound but leaves the tool
		    // animation running.
		    if(GameManager.Instance.istouchUp){
               if(GameObject.Find("waterParticles").particleSystem.isPlaying){
			     GameObject.Find("waterParticles").particleSystem.Stop();
		       }
		       if(GameObject.Find("HAMMERSound").audio.isPlaying){
				      GameObject.Find("HAMMERSound").audio.Stop();
		       }
		    }else{
		      if(!gm.collider.bounds.Intersects((gm1.transform.GetChild(0).transform.gameObject.collider.bounds))){
			      if(gm.tag.Equals("2")){
				      gm.tag="1";
				      if(GameObject.Find("waterParticles").particleSystem.isPlaying){
						gm1.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop(); 
				        GameObject.Find("waterParticles").particleSystem.Stop();
			         }
				     if(GameObject.Find("HAMMERSound").audio.isPlaying){
				          GameObject.Find("HAMMERSound").audio.Stop();
				     }
			      }
		       }
		   } 
		  }  
	    }
		// GetKeyDown is true only in the frame the key goes down, so holding it starts one navigation.
		if(Application.platform==RuntimePlatform.Android){
		  if(Input.GetKeyDown(KeyCode.Escape)){
		     StartCoroutine(backSceneNavigation());
		  }
	   }
	}
	/// <summary>
	/// Back-key path: destroying bgSound stops the background music before the fail sound plays;
	/// after 2 seconds build index 9 loads.
	/// </summary>
	IEnumerator backSceneNavigation(){
		Destroy(GameObject.Find("bgSound"));
		GameObject.Find("LEVEL FAIL").audio.Play();
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(9);
	}
	/// <summary>
	/// Same sequence as backSceneNavigation, but with the complete sound and build index 7.
	/// </summary>
	IEnumerator FwdSceneNavigation(){
		Destroy(GameObject.Find("bgSound"));
		GameObject.Find("LEVEL COMPLETE").audio.Play();
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(7);
	}
	/// <summary>
	/// After 0.1 seconds the item flies to movePoint while spinning toward z 900, then moves to
	/// endMovePoint. It then bursts particle1, disappears and restores the basket sprites.
	/// </summary>
	IEnumerator postToyAdjustment(GameObject obj){
			yield return new WaitForSeconds(0.1f);
			iTween.MoveTo( obj,iTween.Hash("position",GameObject.Find("movePoint").transform.position,"time",0.5f,"easeType",iTween.EaseType.linear));  
			iTween.RotateTo(obj,iTween.Hash("z",900,"speed",130f));
		yield return new WaitForSeconds(.5f);
			iTween.MoveTo( obj,iTween.Hash("position",GameObject.Find("endMovePoint").transform.position,"time",0.5f,"easeType",iTween.EaseType.linear));  
		yield return new WaitForSeconds(.5f);
			GameObject.Find("particle1").transform.position=obj.transform.position;
			GameObject.Find("particle1").particleSystem.Play();
			obj.SetActive(false);
			basket.transform.GetChild(1).transform.gameObject.GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
			basket.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
			// Counting here rather than on contact keeps the web stage closed until the last
			// item's animation ends. For example, with 3 items the gate opens about 1.1 seconds
			// after the third drop.
			garbageCounter++;
		// Last item: the basket slides out to x 5.43, then the first tool and the web hint come
		// in.
		if(garbageCounter==garbageObjects.Count){
		yield return new WaitForSeconds(.5f);
			iTween.MoveTo(basket,iTween.Hash("x",5.433948f,"time",0.5f));
		yield return new WaitForSeconds(.5f);
			toolView();
			StartCoroutine(ToastForSpiderObjects());
		}
			
	}
	/// <summary>
	/// Callers change toolsCounter first, so this brings in the next tool; it slides to x -3.066
	/// over half a second.
	/// </summary>
	void toolView(){
		iTween.MoveTo((GameObject)toolsArray[toolsCounter],iTween.Hash("x",-3.06631f,"time",0.5f));
	}
	/// <summary>
	/// The order of children under each parent fixes the pairings used elsewhere: parts with slots
	/// for the drag hint, cracks with screws and slots for the crack stage, and tools with
	/// toolsCounter. GameObject.Find only returns active objects, so each parent must be active
	/// when this runs.
	/// </summary>
	void initializeObjects(){
	tapObjects=new ArrayList();
	for(int i=0; i<GameObject.Find("tapObjects").transform.childCount;i++){
		 GameObject obj=(GameObject)GameObject.Find("tapObjects").transform.GetChild(i).transform.gameObject;
		 tapObjects.Add(obj);
	}
	setUpObjects=new ArrayList();
	for(int i=0; i<GameObject.Find("setUpObjects").transform.childCount;i++){
		 GameObject obj=(GameObject)GameObject.Find("setUpObjects").transform.GetChild(i).transform.gameObject;
		 setUpObjects.Add(obj);
	}
	setteldObjects=new ArrayList();
	for(int i=0; i<GameObject.Find("settledObjects").transform.childCount;i++){
		 GameObject obj=(GameObject)GameObject.Find("settledObjects").transform.GetChild(i).transform.gameObject;
		 setteldObjects.Add(obj);
	}
	spiderObjects=new ArrayList();
	for(int i=0; i<GameObject.Find("spiderWebOjects").transform.childCount;i++){
		 GameObject obj=(GameObject)GameObject.Find("spiderWebOjects").transform.GetChild(i).transform.gameObject;
		 spiderObjects.Add(obj);
	}
	garbageObjects=new ArrayList();
	for(int i=0; i<GameObject.Find("garabageObjects").transform.childCount;i++){
		 GameObject obj=(GameObject)GameObject.Find("garabageObjects").transform.GetChild(i).transform.gameObject;
		 garbageObjects.Add(obj);
	}
	dustRemoverObjects=new ArrayList();
	for(int i=0; i<GameObject.Find("dustRemveObjects").transform.childCount;i++){
		 GameObject obj=(GameObject)GameObject.Find("dustRemveObjects").transform.GetChild(i).transform.gameObject;
		 dustRemoverObjects.Add(obj);
	}
	toolsArray=new ArrayList();
	for(int i=0; i<GameObject.Find("toolBox").transform.childCount;i++){
		 GameObject obj=(GameObject)GameObject.Find("toolBox").transform.GetChild(i).transform.gameObject;
		 toolsArray.Add(obj);
	}
	wipeWindowObjects=new ArrayList();
	for(int i=0; i<GameObject.Find("wipeWindoObjects").transform.childCount;i++){
		 GameObject obj=(GameObject)GameObject.Find("wipeWindoObjects").transform.GetChild(i).transform.gameObject;
		 wipeWindowObjects.Add(obj);
	}
	crackObjects=new ArrayList();
	for(int i=0; i<GameObject.Find("crackObjects").transform.childCount;i++){
		 GameObject obj=(GameObject)GameObject.Find("crackObjects").transform.GetChild(i).transform.gameObject;
		 crackObjects.Add(obj);
		 // Cracks stay hidden until the placing stage finishes.
		 obj.SetActive(false);
	}
	screwArray=new ArrayList();
	for(int i=0; i<GameObject.Find("screwObjects").transform.childCount;i++){
		 GameObject obj=(GameObject)GameObject.Find("screwObjects").transform.GetChild(i).transform.gameObject;
		 screwArray.Add(obj);
	}
	
	}

	
	
	
	
	 /// <summary>
	 /// Starting from index 1, this finds the first tap item still tagged "1", makes it opaque and
	 /// flashes particle1 over it; startParticle hides it again after a second. It restarts itself
	 /// every 15 seconds for as long as the behaviour runs, and once no item is tagged "1" it only
	 /// waits.
	 /// </summary>
	 IEnumerator ToastForTapObjects( ){
		  
		  for(int i=1;i<tapObjects.Count;i++){
			 GameObject gm=(GameObject)tapObjects[i];
			 
			    if(gm.tag.Equals("1")){
					  StartCoroutine(startParticle(gm));
					  
					  gm.GetComponent<tk2dSprite>().color = new Color(gm.GetComponent<tk2dSprite>().color.r,gm.GetComponent<tk2dSprite>().color.g,gm.GetComponent<tk2dSprite>().color.b,1);
					 
					  break;
				 }
			 
		   }
		  yield return new WaitForSeconds(15);
		  StartCoroutine(ToastForTapObjects());
	 }
	  
	 /// <summary>
	 /// Shows the first settled slot still tagged "1" at 40% alpha as a drop target. It reads
	 /// setteldObjects by the part's index, so it needs at least as many slots as parts, and it
	 /// repeats every 5 seconds.
	 /// </summary>
	 IEnumerator ToastForDragObjects( ){
		  
		  for(int i=0;i<setUpObjects.Count;i++){
			 GameObject gm=(GameObject)setUpObjects[i];
			 GameObject gm1=(GameObject)setteldObjects[i];
			    if(gm1.tag.Equals("1")){
					  StartCoroutine(startParticle(gm1));
					  gm1.GetComponent<tk2dSprite>().color = new Color(gm1.GetComponent<tk2dSprite>().color.r,gm1.GetComponent<tk2dSprite>().color.g,gm1.GetComponent<tk2dSprite>().color.b,0.4f);
					   
					  break;
				 }
			 
		   }
		  yield return new WaitForSeconds(5);
		  StartCoroutine(ToastForDragObjects());
	 }
	 
	 /// <summary>
	 /// This and the following hint loops only flash particle1 over the first pending item and
	 /// repeat every 5 seconds; they differ only in the list they scan.
	 /// </summary>
	 IEnumerator ToastForSpiderObjects( ){
		  
		  for(int i=0;i<spiderObjects.Count;i++){
			 GameObject gm=(GameObject)spiderObjects[i];
			  if(gm.tag.Equals("1")){
					  StartCoroutine(startParticle2(gm));
					
					  break;
				 }
			 
		   }
		  yield return new WaitForSeconds(5);
		  StartCoroutine(ToastForSpiderObjects());
	 }
	  IEnumerator ToastForGarbageObjects( ){
		  
		  for(int i=0;i<garbageObjects.Count;i++){
			 GameObject gm=(GameObject)garbageObjects[i];
			    if(gm.tag.Equals("1")){
					  StartCoroutine(startParticle2(gm));
					
					  break;
				 }
			 
		   }
		  yield return new WaitForSeconds(5);
		  StartCoroutine(ToastForGarbageObjects());
	 }
	 
	  IEnumerator ToastForCrackObjects( ){
		  
		  for(int i=0;i<crackObjects.Count;i++){
			 GameObject gm=(GameObject)crackObjects[i];
			 
			    if(gm.tag.Equals("1")){
					  StartCoroutine(startParticle2(gm));
					 
					  break;
				 }
			 
		   }
		  yield return new WaitForSeconds(5);
		  StartCoroutine(ToastForCrackObjects());
	 }
	 
	  IEnumerator ToastForDustObjects( ){
		  
		  for(int i=0;i<dustRemoverObjects.Count;i++){
			 GameObject gm=(GameObject)dustRemoverObjects[i];
			 
			    if(gm.tag.Equals("1")){
					  StartCoroutine(startParticle2(gm));
					  
					  
					  break;
				 }
			 
		   }
		  yield return new WaitForSeconds(5);
		  StartCoroutine(ToastForDustObjects());
	 }
	 
	  IEnumerator ToastForDustWipeObjects( ){
		  
		  for(int i=0;i<wipeWindowObjects.Count;i++){
			 GameObject gm=(GameObject)wipeWindowObjects[i];
			 
			    if(gm.tag.Equals("1")){
					  StartCoroutine(startParticle2(gm));
					  
					  break;
				 }
			 
		   }
		  yield return new WaitForSeconds(5);
		  StartCoroutine(ToastForDustWipeObjects());
	 }
	/// <summary>
	/// Marks tap children 0 and 1 done, swaps their sprites, and removes child 0's button and
	/// collider so it cannot fire again. It then slides the basket in to x 3.43 and makes every
	/// garbage item a draggable trigger before starting the garbage hint.
	/// </summary>
	void onChair(){
		if(GameObject.Find("tapObjects").transform.GetChild(0).transform.gameObject!=null){
			GameObject.Find("tapObjects").transform.GetChild(0).transform.gameObject.tag="100";
			GameObject.Find("tapObjects").transform.GetChild(1).transform.gameObject.tag="100";
			GameObject.Find("tapObjects").transform.GetChild(0).transform.gameObject.GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
			GameObject.Find("tapObjects").transform.GetChild(1).transform.gameObject.GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
			Destroy(GameObject.Find("tapObjects").transform.GetChild(0).transform.gameObject.GetComponent<tk2dButton>());
			Destroy(GameObject.Find("tapObjects").transform.GetChild(0).transform.gameObject.GetComponent<BoxCollider>());
			StartCoroutine(loadtitle());
			iTween.MoveTo(basket,iTween.Hash("x",3.433948f,"time",0.5f));
			for(int i=0;i<garbageObjects.Count;i++){
			   GameObject gm=(GameObject)garbageObjects[i];
			   gm.AddComponent<Drag>();
			   gm.GetComponent<BoxCollider>().isTrigger=true;
		   }
		   StartCoroutine(ToastForGarbageObjects());
		}
	}
	 
	IEnumerator loadtitle(){
			 
			WindTransition fade = new WindTransition(){nextScene=-1,duration=1,size=0.5f};
	        yield return new WaitForSeconds(1.5f);
		yield return new WaitForSeconds(5.5f);
	 }
	 
	 
	   /// <summary>
	   /// After one second the item turns transparent again unless it was finished meanwhile (tag
	   /// "100"), so a hint never hides a completed item.
	   /// </summary>
	   IEnumerator startParticle(GameObject gm){
		  GameObject.Find("particle1").transform.position=gm.transform.position;
		  GameObject.Find("particle1").particleSystem.Play();
		  yield return new WaitForSeconds(1);
		  if(!gm.tag.Equals("100")){
		  gm.GetComponent<tk2dSprite>().color = new Color(gm.GetComponent<tk2dSprite>().color.r,gm.GetComponent<tk2dSprite>().color.g,gm.GetComponent<tk2dSprite>().color.b,0);
		   }
	   }
	   
	   /// <summary>
	   /// Unlike startParticle, this changes no sprite.
	   /// </summary>
	   IEnumerator startParticle2(GameObject gm){
		  GameObject.Find("particle1").transform.position=gm.transform.position;
		  GameObject.Find("particle1").particleSystem.Play();
		  yield return new WaitForSeconds(1);
	   }
	   /// <summary>
	   /// Drops an object to y -1.96 with an elastic ease, holds it 3 seconds, then moves it to y
	   /// -2.84.
	   /// </summary>
	   IEnumerator dialogEffect(GameObject gm){
		  iTween.MoveTo(gm,iTween.Hash("y",-1.959673f,"time",0.5f,"easeType",iTween.EaseType.easeInElastic));
		  yield return new WaitForSeconds(3f);
		 
		 iTween.MoveTo(gm,iTween.Hash("y",-2.839831f,"time",0.3f,"easeType",iTween.EaseType.linear));  
	   }
}
