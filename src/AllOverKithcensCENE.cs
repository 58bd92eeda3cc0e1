/*
 * Runs a staged cleanup scene. The player first drags each setup object onto its matching settled
 * object, then drags garbage into the basket, then rubs away four groups of marks with the tools
 * from the tool box in turn, and finally picks a selection button that pans and zooms the camera
 * before loading another scene. Update checks collider overlaps every frame, and each phase opens
 * once the previous phase's counter equals the size of its list. Progress for each object lives in
 * its tag: "1" is pending, "2" is being rubbed and "100" is finished. Hint coroutines restart
 * themselves to flash a particle over the next pending object.
 */
using UnityEngine;
using System.Collections;

public class AllOverKithcensCENE : MonoBehaviour {
	
	/// <summary>
	/// Paired by index with setteldObjects in Update, so both lists must come from their parents'
	/// children in matching order, and the settled list must be at least as long as this one.
	/// </summary>
	ArrayList setUpObjects;
	ArrayList setteldObjects;
	ArrayList tapObjects;
	ArrayList spiderObjects;
	ArrayList garbageObjects;
	ArrayList dustRemoverObjects;
	ArrayList wipeWindowObjects;
	ArrayList crackObjects;
	/// <summary>
	/// Children of the tool box, indexed by toolsCounter. Each tool needs a collider on child 0 and
	/// another on child 0's own child 0, which acts as the rubbing tip.
	/// </summary>
	ArrayList toolsArray;
	/// <summary>
	/// Buttons that start hidden and are shown only after the last crack is cleared.
	/// </summary>
	ArrayList selectionArray;
	
	/// <summary>
	/// Placements made so far. When it equals setteldObjects.Count, the garbage phase opens. If
	/// there are no settled objects, the comparison is 0 == 0 and the phase is open from the first
	/// frame.
	/// </summary>
	int setUpCounter;
	int tapObject;
	/// <summary>
	/// Count of cleared webs. It has the same name as a local in Update, which is why Update
	/// increments it through this.
	/// </summary>
	int spiderObject;
	int garbageCounter;
	int dustCounter;
	int wipeCounter;
	int crackCounter;
	/// <summary>
	/// Index of the active tool. Only the spider, dust and wipe completions raise it, so the crack
	/// phase reads index 3 and the tool box needs at least four children.
	/// </summary>
	int toolsCounter;
	
	public GameObject basket;
	/// <summary>
	/// Alpha taken from a mark on each frame the tip overlaps it. For example, with 0.05 an opaque
	/// mark needs about 20 frames to fade. One more overlapping frame then sees alpha &lt;= 0 and
	/// marks it finished.
	/// </summary>
	public float alphaValue;
	/// <summary>
	/// Shared by all rubbing phases so the water particles get a single Play or Stop at each
	/// change, instead of one every frame.
	/// </summary>
	bool isPlaying;

	/// <summary>
	/// These guard the lock deactivation in Update. GameObject.Find does not return inactive
	/// objects, so a second lookup after SetActive(false) would find nothing.
	/// </summary>
	bool once1;
	bool once2;

	void Start () 

	{
		GameManager.Instance.i_SceneNo=9;
		// GetBool defaults to true when the key is absent, so a lock stays visible until the key
		// is stored as false. Here the lock is only made transparent; Update deactivates it later.
		if(!PlayerPrefsX.GetBool("forth_level_lock",true))
		{
			GameObject.Find("lock1").GetComponent<tk2dSprite>().color= new Color(1f,1f,1f,0f);	
		}
		if(!PlayerPrefsX.GetBool("seconed_level_lock",true))
		{
			GameObject.Find("lock2").GetComponent<tk2dSprite>().color= new Color(1f,1f,1f,0f);	
		}

		// These raise the particle renderers' sorting order so they draw above sprites with lower
		// orders.
		GameObject.Find("particle1").renderer.sortingOrder = 20;
		GameObject.Find("particle2").renderer.sortingOrder = 20;
		GameObject.Find("waterParticles").renderer.sortingOrder = 50;
		GameObject.Find("newStar").renderer.sortingOrder = 50;
		StartCoroutine ( dialogEffect((GameObject.Find("dialog").transform.GetChild(0)).transform.gameObject));
		// Must run before ToastForTapObjects and before the first Update, since both read the
		// lists it builds.
		initializeObjects ();
		StartCoroutine (ToastForTapObjects ());

		// The ad and analytics calls run unless "removeads" has been stored as false, because a
		// missing key reads as true.
		if(PlayerPrefsX.GetBool("removeads",true))
		{
			AdsHandler.Instance.ShowLeadboltInterstitial();
			AdsHandler.Instance.InitializeAdmobInterstitial();
			FlurryAgent.Instance.logEvent("Kitchen Main Scene");
		}
	}
				
	void Update () 
	{	
		// Placement phase. It runs every frame, but only tag "1" objects can score, and a scored
		// pair is retagged "100".
		for (int setuptagCounter = 0; setuptagCounter < setUpObjects.Count; setuptagCounter++) 
		{

			GameObject setupObject=(GameObject)setUpObjects[setuptagCounter];
			GameObject setteldObject=(GameObject)setteldObjects[setuptagCounter];

			if(setupObject.collider.bounds.Intersects(setteldObject.collider.bounds)&&setupObject.tag.Equals("1"))
			{
				GameObject.Find("placingSound").audio.Play();
				setUpCounter++;
				
				setteldObject.tag="100";
				setupObject.tag="100";
				// Removing Drag stops further moves. The dragged copy is then hidden and the
				// settled copy made opaque, so the piece appears fixed in place.
				Destroy (setupObject.GetComponent<Drag>());
				setupObject.SetActive(false);
				setupObject.GetComponent<tk2dSprite>().color= new Color(1f,1f,1f,0f);
				setteldObject.GetComponent<tk2dSprite>().color= new Color (setteldObject.GetComponent<tk2dSprite>().color.r,
				                                               		       setteldObject.GetComponent<tk2dSprite>().color.g,
				                                                  		   setteldObject.GetComponent<tk2dSprite>().color.b,1f);
                
				// On the last placement this starts a transition, slides the basket in, makes
				// every garbage object draggable with trigger colliders, and starts the garbage
				// hints.
				if(setUpCounter==setteldObjects.Count)
				{	
					StartCoroutine (loadtitle ());
					iTween.MoveTo(basket,iTween.Hash("x",3.433948f,"time",0.5f));
					for (int g = 0; g < garbageObjects.Count; g++) 
					{	
						GameObject junkObject=(GameObject)garbageObjects[g];
						junkObject.AddComponent<Drag>();
                        junkObject.GetComponent<BoxCollider>().isTrigger=true;
					}
					
					StartCoroutine (ToastForGarbageObjects ());
				}
			}
		}

		// Garbage phase. Basket child 0's collider is the drop zone. Child 0 is hidden and child 1
		// shown while a drop animates, and postToyAdjustment swaps them back.
		if(setUpCounter==setteldObjects.Count)
		{
			for (int junktager = 0; junktager < garbageObjects.Count; junktager++) 
			{
				GameObject junkObject=(GameObject)garbageObjects[junktager];
				if(junkObject.collider.bounds.Intersects(((basket.transform.GetChild(0)).transform.gameObject).collider.bounds)&&junkObject.tag.Equals("1"))
				{
					GameObject.Find("item_trash").audio.Play();
					
					// The tag changes at once so later frames of overlap cannot start a second
					// animation. garbageCounter only rises when postToyAdjustment finishes, about
					// 1.1 s later, so the spider phase waits for the last animation.
					junkObject.tag="100";
					((basket.transform.GetChild(0)).transform.gameObject).GetComponent<tk2dSprite>().color= new Color(1f,1f,1f,0f);
					((basket.transform.GetChild(1)).transform.gameObject).GetComponent<tk2dSprite>().color= new Color(1f,1f,1f,1f);
					Destroy (junkObject.GetComponent<Drag>());
					StartCoroutine(postToyAdjustment(junkObject));
				}
			}
		}	
		
		// Spider-web phase. This block keeps running after the phase ends, because garbageCounter
		// stays equal to its total. Finished webs are tagged "100", so from then on only the
		// release and leave checks below can act.
		if(garbageCounter==garbageObjects.Count)
		{	
			for (int t = 0; t < spiderObjects.Count; t++) 
			{		
				GameObject spiderObject=(GameObject)spiderObjects[t];
				// At this point toolsCounter is 0, so the first tool does the rubbing.
				GameObject dustingBrush=(GameObject)toolsArray[toolsCounter];
				
				
				if(spiderObject.collider.bounds.Intersects(((((dustingBrush.transform.GetChild(0)).transform.gameObject).transform.GetChild(0)).transform.gameObject).collider.bounds))
				{
					if(spiderObject.tag.Equals("1")  || spiderObject.tag.Equals("2"))
					{
						// A mark counts as finished only on an overlapping frame after its alpha
						// has reached zero. Until then each overlapping frame fades it by
						// alphaValue.
						if(spiderObject.GetComponent<tk2dSprite>().color.a <= 0.0f)
						{		
							spiderObject.tag="100";
							if(isPlaying)
							{
								isPlaying=false;
								GameObject.Find("waterParticles").particleSystem.Stop();
							}
							if(GameObject.Find("rubbing").audio.isPlaying)
							{
								GameObject.Find("rubbing").audio.Stop();
							}
							
							this.spiderObject++;
							// On the last web, the counter advances before toolView so the next
							// tool slides in. Later iterations of this same frame already read the
							// new tool.
							if(this.spiderObject==spiderObjects.Count)
							{	
								toolsCounter++;
								StartCoroutine(ToastForDustObjects());
								dustingBrush.SetActive(false);
								toolView();						       
							}					
						}
						else
						{
							// Tag "2" records contact, so the leave check below can reset the mark
							// and stop the effects once the tool moves off.
							spiderObject.tag="2";
							
							GameObject.Find("waterParticles").transform.position=((((dustingBrush.transform.GetChild(0)).transform.gameObject).transform.GetChild(0)).transform.gameObject).transform.position;
							spiderObject.GetComponent<tk2dSprite>().color= new Color (1f,1f,1f,
							                                                  		      spiderObject.GetComponent<tk2dSprite>().color.a-alphaValue);
							if(!isPlaying)
							{
								isPlaying=true;
								GameObject.Find("waterParticles").particleSystem.Play();
							}
							if(!GameObject.Find("rubbing").audio.isPlaying)
							{
								GameObject.Find("rubbing").audio.Play();
							}
						}
						// Skips the release and leave checks for a mark under the tip. A different
						// mark later in the loop can still stop the effects when the touch is
						// released.
						continue;
					}	
				}		
                if(GameManager.Instance.istouchUp)
				{
					Debug.Log("touc up huaa");
					if(isPlaying)
					{
						isPlaying=false;
						GameObject.Find("waterParticles").particleSystem.Stop();
						((dustingBrush.transform.GetChild(0)).transform.gameObject).GetComponent<tk2dSpriteAnimator>().Stop();
					}
					if(GameObject.Find("rubbing").audio.isPlaying)
					{
						GameObject.Find("rubbing").audio.Stop();
					}
				}
				else
				{
					// The leave test uses the tool's child 0 collider rather than the tip, and
					// only acts on marks still tagged "2".
					if(!spiderObject.collider.bounds.Intersects(((dustingBrush.transform.GetChild(0)).transform.gameObject).collider.bounds)&&spiderObject.tag.Equals("2"))
					{
						spiderObject.tag="1";
						if(isPlaying)
						{
							isPlaying=false;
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
		
		// Dust phase. It mirrors the web phase but also plays and stops the tool's sprite
		// animation together with the water particles.
		if(spiderObject==spiderObjects.Count)
		{
			for (int m = 0; m < dustRemoverObjects.Count; m++) 
			{			    
				GameObject junkObject=(GameObject)dustRemoverObjects[m];
				GameObject dustingBrush=(GameObject)toolsArray[toolsCounter];
				
				if(junkObject.collider.bounds.Intersects(((((dustingBrush.transform.GetChild(0)).transform.gameObject).transform.GetChild(0)).transform.gameObject).collider.bounds))
				{
					if(junkObject.tag.Equals("1")  || junkObject.tag.Equals("2"))
					{
						if( junkObject.GetComponent<tk2dSprite>().color.a <= 0.0f)
						{		
							junkObject.tag="100";
							if(isPlaying)
							{
								isPlaying=false;
								GameObject.Find("waterParticles").particleSystem.Stop();
								((dustingBrush.transform.GetChild(0)).transform.gameObject).GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
							}
							if(GameObject.Find("rubbing").audio.isPlaying)
							{
								GameObject.Find("rubbing").audio.Stop();
							}
							dustCounter++;
							// The last dust mark starts a transition, moves to the next tool and
							// starts the wipe hints.
							if(dustCounter==dustRemoverObjects.Count)
							{
								StartCoroutine (loadtitle ());
								toolsCounter++;
								StartCoroutine(ToastForDustWipeObjects());
								dustingBrush.SetActive(false);
								toolView();						       
							}					
						}
						else
						{
							junkObject.tag="2";						
							GameObject.Find("waterParticles").transform.position=((((dustingBrush.transform.GetChild(0)).transform.gameObject).transform.GetChild(0)).transform.gameObject).transform.position;
							junkObject.GetComponent<tk2dSprite>().color= new Color (1f,1f,1f,
							                                                		    junkObject.GetComponent<tk2dSprite>().color.a-alphaValue);
							if(!isPlaying)
							{
								isPlaying=true;
								GameObject.Find("waterParticles").particleSystem.Play();
								((dustingBrush.transform.GetChild(0)).transform.gameObject).GetComponent<tk2dSpriteAnimator>().Play();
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
						isPlaying=false;
						((dustingBrush.transform.GetChild(0)).transform.gameObject).GetComponent<tk2dSpriteAnimator>().Stop();
						GameObject.Find("waterParticles").particleSystem.Stop();
					}
					if(GameObject.Find("rubbing").audio.isPlaying)
					{
						GameObject.Find("rubbing").audio.Stop();
					}
				}
				else
				{
                    if(!junkObject.collider.bounds.Intersects(((dustingBrush.transform.GetChild(0)).transform.gameObject).collider.bounds)&&junkObject.tag.Equals("2"))
                    {
                        junkObject.tag="1";
                        if(isPlaying)
                        {
                            ((dustingBrush.transform.GetChild(0)).transform.gameObject).GetComponent<tk2dSpriteAnimator>().Stop();
                            isPlaying=false;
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
		
		// Window-wipe phase. It follows the same pattern but uses the "dustingSound" audio instead
		// of "rubbing".
		if(dustCounter==dustRemoverObjects.Count)
		{
			for (int wt = 0; wt < wipeWindowObjects.Count; wt++)
			{
				
				GameObject wipeObject=(GameObject)wipeWindowObjects[wt];
				GameObject dustingBrush=(GameObject)toolsArray[toolsCounter];
				
				if(wipeObject.collider.bounds.Intersects(((((dustingBrush.transform.GetChild(0)).transform.gameObject).transform.GetChild(0)).transform.gameObject).collider.bounds))
				{
					if(wipeObject.tag.Equals("1")  || wipeObject.tag.Equals("2"))
					{
						if(wipeObject.GetComponent<tk2dSprite>().color.a <= 0.0f)
						{		
							wipeObject.tag="100";
							if(isPlaying)
							{
								isPlaying=false;
								GameObject.Find("waterParticles").particleSystem.Stop();
							}
							if(GameObject.Find("dustingSound").audio.isPlaying)
							{
								GameObject.Find("dustingSound").audio.Stop();
							}
							wipeCounter++;
							if(wipeCounter==wipeWindowObjects.Count)
							{		
								StartCoroutine (loadtitle ());
								toolsCounter++;
								StartCoroutine(ToastForCrackObjects());
								dustingBrush.SetActive(false);
								toolView();
							}					
						}
						else
						{
							wipeObject.tag="2";						
							GameObject.Find("waterParticles").transform.position=((((dustingBrush.transform.GetChild(0)).transform.gameObject).transform.GetChild(0)).transform.gameObject).transform.position;
							wipeObject.GetComponent<tk2dSprite>().color= new Color (1f,1f,1f,
							                                                		    wipeObject.GetComponent<tk2dSprite>().color.a-alphaValue);
							if(!isPlaying)
							{
								isPlaying=true;
								GameObject.Find("waterParticles").particleSystem.Play();
							}
							if(!GameObject.Find("dustingSound").audio.isPlaying)
							{
								GameObject.Find("dustingSound").audio.Play();
							}
						}
						continue;
					}	
				}
				if(GameManager.Instance.istouchUp)
				{
					if(isPlaying)
					{
						isPlaying=false;
						GameObject.Find("waterParticles").particleSystem.Stop();
					}
					if(GameObject.Find("dustingSound").audio.isPlaying)
					{
						GameObject.Find("dustingSound").audio.Stop();
					}
				}
				else
				{
					if(!wipeObject.collider.bounds.Intersects(((dustingBrush.transform.GetChild(0)).transform.gameObject).collider.bounds)&&wipeObject.tag.Equals("2"))
					{
						wipeObject.tag="1";
						if(isPlaying)
						{
							isPlaying=false;
							GameObject.Find("waterParticles").particleSystem.Stop();
						}
						if(GameObject.Find("dustingSound").audio.isPlaying)
						{
							GameObject.Find("dustingSound").audio.Stop();
						}
					}	
				}
			}			
		}
		
		// Crack phase. Finishing it does not advance toolsCounter or call toolView. It hides the
		// tool and reveals the selection buttons instead.
		if(wipeCounter==wipeWindowObjects.Count)
		{
			for(int ct=0; ct < crackObjects.Count; ct++)
			{
				
				GameObject wipeObject=(GameObject)crackObjects[ct];
				GameObject dustingBrush=(GameObject)toolsArray[toolsCounter];
				
				if(wipeObject.collider.bounds.Intersects(((((dustingBrush.transform.GetChild(0)).transform.gameObject).transform.GetChild(0)).transform.gameObject).collider.bounds))
				{
					if(wipeObject.tag.Equals("1")  || wipeObject.tag.Equals("2"))
					{
						if(wipeObject.GetComponent<tk2dSprite>().color.a <= 0.0f)
						{		
							wipeObject.tag="100";
							if(isPlaying)
							{
								isPlaying=false;
								GameObject.Find("waterParticles").particleSystem.Stop();
							}
							if(GameObject.Find("rubbing").audio.isPlaying)
							{
								GameObject.Find("rubbing").audio.Stop();
							}
							crackCounter++;
							if(crackCounter==crackObjects.Count)
							{	
								StartCoroutine (loadtitle ());
								
								dustingBrush.SetActive(false);
								for (int st = 0; st < selectionArray.Count; st++) 
								{
									GameObject junkObject=(GameObject)selectionArray[st];
									junkObject.SetActive(true);
								}
							}					
						}
						else
						{
							wipeObject.tag="2";			
							GameObject.Find("waterParticles").transform.position=((((dustingBrush.transform.GetChild(0)).transform.gameObject).transform.GetChild(0)).transform.gameObject).transform.position;							
							wipeObject.GetComponent<tk2dSprite>().color= new Color (1f,1f,1f,
							                                                		wipeObject.GetComponent<tk2dSprite>().color.a-alphaValue);
							if(!isPlaying)
							{
								isPlaying=true;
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
						isPlaying=false;
						GameObject.Find("waterParticles").particleSystem.Stop();
					}
					if(GameObject.Find("rubbing").audio.isPlaying)
					{
						GameObject.Find("rubbing").audio.Stop();
					}
				}
				else
				{
					if(!wipeObject.collider.bounds.Intersects(((dustingBrush.transform.GetChild(0)).transform.gameObject).collider.bounds)&&wipeObject.tag.Equals("2"))
					{
						wipeObject.tag="1";
						if(isPlaying)
						{
							isPlaying=false;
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

		// Deactivates each unlocked lock the first time its key reads false, including an unlock
		// that happens while this scene is running.
		if(!PlayerPrefsX.GetBool("forth_level_lock",true)&&!once1)
		{
			once1=true;
			GameObject.Find("lock1").SetActive(false);	
		}
		if(!PlayerPrefsX.GetBool("seconed_level_lock",true)&&!once2)
		{
			once2=true;
			GameObject.Find("lock2").SetActive(false);	
		}



        // GetKeyDown is true only in the frame the key goes down, so holding it starts one navigation.
        if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			// Each Escape press starts its own navigation coroutine.
			StartCoroutine( backSceneNavigation());
		}
	}
	
	/// <summary>
	/// Stops the background music, plays the fail sound and waits one second so it can be heard,
	/// then loads scene index 1.
	/// </summary>
	IEnumerator backSceneNavigation()
	{
		Destroy(GameObject.Find("bgSound"));
		GameObject.Find ("LEVEL FAIL").audio.Play ();
		yield return new WaitForSeconds(1f);
		Application.LoadLevel(1);
	}
	
	/// <summary>
	/// Animates one dropped garbage item. It waits 0.1 s, moves to "movePoint" over 0.5 s while
	/// spinning, then moves to "endMovePoint" over 0.5 s. It then plays a star burst at the item,
	/// hides it, restores the basket sprites and counts the item. Several drops can run at once,
	/// and each restores the basket on its own.
	/// </summary>
	IEnumerator postToyAdjustment(GameObject obj)
	{
		
		
		yield return new WaitForSeconds(0.1f);
		
		iTween.MoveTo(obj,iTween.Hash("position",GameObject.Find("movePoint").transform.position,"time",0.5f,"easeType", iTween.EaseType.linear));
		iTween.RotateTo(obj,iTween.Hash("z",900,"speed",130f));
		
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(obj,iTween.Hash("position",GameObject.Find("endMovePoint").transform.position,"time",0.5f,"easeType", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("newStar").transform.position= obj.transform.position;
		GameObject.Find("newStar").particleSystem.Play();
		obj.SetActive(false);
		((basket.transform.GetChild(1)).transform.gameObject).GetComponent<tk2dSprite>().color= new Color(1f,1f,1f,0f);
		((basket.transform.GetChild(0)).transform.gameObject).GetComponent<tk2dSprite>().color= new Color(1f,1f,1f,1f);
		
		garbageCounter++;	
		
		// After the last item, the basket slides away over 0.5 s. The first tool arrives and the
		// spider hints start only after both waits.
		if(garbageCounter==garbageObjects.Count)
		{	
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(basket,iTween.Hash("x",5.433948f,"time",0.5f));
			yield return new WaitForSeconds(0.5f);
			toolView();		
			StartCoroutine (ToastForSpiderObjects ());
		}
	}
	
	/// <summary>
	/// Slides the tool selected by toolsCounter to a fixed x. Callers advance toolsCounter before
	/// calling this, so the incoming tool is the next one.
	/// </summary>
	void toolView()
	{
		iTween.MoveTo((GameObject)toolsArray[toolsCounter],iTween.Hash("x",-3.06631f,"time",0.5f));
	}
	
    /// <summary>
    /// Each list is filled with the children of a named parent, in child order, so every named
    /// parent must exist in the scene when Start runs. Pairing of setup and settled objects depends
    /// on that order.
    /// </summary>
    void initializeObjects()	
	{
		tapObjects= new ArrayList ();	
		for (int tap = 0; tap < GameObject.Find ("tapObjects").transform.childCount; tap++) 
		{
			GameObject tapObject=((GameObject.Find("tapObjects").transform.GetChild(tap)).transform).gameObject;
			tapObjects.Add(tapObject);
		}
		
		setUpObjects = new ArrayList ();	
		for (int set = 0; set < GameObject.Find ("setUpObjects").transform.childCount; set++) 
		{
			GameObject tapObject=((GameObject.Find("setUpObjects").transform.GetChild(set)).transform).gameObject;
			setUpObjects.Add(tapObject);
		}
		
		setteldObjects = new ArrayList ();	
		for (int sett = 0; sett < GameObject.Find ("settledObjects").transform.childCount; sett++) 
		{
			GameObject settTag=((GameObject.Find("settledObjects").transform.GetChild(sett)).transform).gameObject;
			setteldObjects.Add(settTag);
		}
		
		
		
		spiderObjects = new ArrayList ();	
		for (int set = 0; set < GameObject.Find ("spiderWebOjects").transform.childCount; set++) 
		{
			GameObject tapObject=((GameObject.Find("spiderWebOjects").transform.GetChild(set)).transform).gameObject;
			spiderObjects.Add(tapObject);
		}
		
		garbageObjects = new ArrayList ();	
		for (int set = 0; set < GameObject.Find ("garabageObjects").transform.childCount; set++) 
		{
			GameObject tapObject=((GameObject.Find("garabageObjects").transform.GetChild(set)).transform).gameObject;
			garbageObjects.Add(tapObject);
		}
		
		dustRemoverObjects= new ArrayList ();	
		for (int set = 0; set < GameObject.Find ("dustRemveObjects").transform.childCount; set++) 
		{
			GameObject tapObject=((GameObject.Find("dustRemveObjects").transform.GetChild(set)).transform).gameObject;
			dustRemoverObjects.Add(tapObject);
		}
		
		toolsArray = new ArrayList ();	
		for (int set = 0; set < GameObject.Find ("toolBox").transform.childCount; set++) 
		{
			GameObject tapObject=((GameObject.Find("toolBox").transform.GetChild(set)).transform).gameObject;
			toolsArray.Add(tapObject);
		}
		
		wipeWindowObjects= new ArrayList ();	
		for (int set = 0; set < GameObject.Find ("wipeWindoObjects").transform.childCount; set++) 
		{
			GameObject tapObject=((GameObject.Find("wipeWindoObjects").transform.GetChild(set)).transform).gameObject;
			wipeWindowObjects.Add(tapObject);
		}
		
		crackObjects= new ArrayList ();	
		for (int set = 0; set < GameObject.Find ("crackObjects").transform.childCount; set++) 
		{
			GameObject tapObject=((GameObject.Find("crackObjects").transform.GetChild(set)).transform).gameObject;
			crackObjects.Add(tapObject);
		}
		
		selectionArray = new ArrayList ();	
		for (int set = 0; set < GameObject.Find ("buttonsS").transform.childCount; set++) 
		{
			GameObject tapObject=((GameObject.Find("buttonsS").transform.GetChild(set)).transform).gameObject;
			selectionArray.Add(tapObject);
			// Each button gets a blink effect and is then hidden until the crack phase ends.
			tapObject.AddComponent<BlinkEffect>();
			tapObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Begins at index 1, so child 0 is never flashed here. The first tag "1" object is made
	/// opaque, and startParticle fades it back a second later. A new copy of this coroutine starts
	/// every 15 s, so exactly one chain stays alive. Once no object has tag "1", each pass only
	/// waits.
	/// </summary>
	IEnumerator ToastForTapObjects ()
	{
		for (int i = 1; i < tapObjects.Count; i++) 
		{
			GameObject gm1 = (GameObject)tapObjects [i]; 
			if (gm1.tag.Equals ("1")) 
			{
				StartCoroutine (startParticle (gm1));
				gm1.GetComponent<tk2dSprite>().color = new Color (gm1.GetComponent<tk2dSprite>().color.r,
				                                                 gm1.GetComponent<tk2dSprite>().color.g,
				                                                 gm1.GetComponent<tk2dSprite>().color.b, 1);
				
				break;
			}
		}	
		
		yield return new WaitForSeconds (15);
		StartCoroutine (ToastForTapObjects ());	
	}
	
	/// <summary>
	/// Flashes the settled target of the first unplaced pair every 5 s. Placed pairs are tagged
	/// "100" and are skipped.
	/// </summary>
	IEnumerator ToastForDragObjects ()
	{
		for (int i = 0; i < setUpObjects.Count; i++) 
		{
			GameObject gm = (GameObject)setUpObjects [i]; 
			GameObject gm1 = (GameObject)setteldObjects [i]; 
			if (gm1.tag.Equals ("1")) 
			{
				StartCoroutine (startParticle (gm1));
				gm1.GetComponent<tk2dSprite>().color = new Color (gm1.GetComponent<tk2dSprite>().color.r,
				                                                 gm1.GetComponent<tk2dSprite>().color.g,
				                                                 gm1.GetComponent<tk2dSprite>().color.b, 1);
				
				break;
			}
		}	
		
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForDragObjects ());	
	}	
	
	/// <summary>
	/// Uses startParticle2, which leaves alpha alone, because alpha on these marks is the rubbing
	/// progress.
	/// </summary>
	IEnumerator ToastForSpiderObjects ()
	{
		for (int i = 0; i < spiderObjects.Count; i++) 
		{		
			GameObject gm1 = (GameObject)spiderObjects [i]; 
			if (gm1.tag.Equals ("1")) 
			{
				StartCoroutine (startParticle2 (gm1));
				break;
			}
		}	
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForSpiderObjects ());	
	}	

	IEnumerator ToastForGarbageObjects ()
	{
		for (int i = 0; i < garbageObjects.Count; i++) 
		{
			
			GameObject gm1 = (GameObject)garbageObjects [i]; 
			if (gm1.tag.Equals ("1")) 
			{
				StartCoroutine (startParticle2 (gm1));
				break;
			}
		}	
		
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForGarbageObjects ());	
	}
	
	IEnumerator ToastForCrackObjects ()
	{
		for (int i = 0; i < crackObjects.Count; i++) 
		{
			
			GameObject gm1 = (GameObject)crackObjects [i]; 
			if (gm1.tag.Equals ("1")) 
			{
				StartCoroutine (startParticle2 (gm1));
				break;
			}
		}	
		
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForCrackObjects ());	
	}
	
	IEnumerator ToastForDustObjects ()
	{
		for (int i = 0; i < dustRemoverObjects.Count; i++) 
		{
			
			GameObject gm1 = (GameObject)dustRemoverObjects [i]; 
			if (gm1.tag.Equals ("1")) 
			{
				StartCoroutine (startParticle2 (gm1));
				break;
			}
		}	
		
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForDustObjects ());	
	}
	
	IEnumerator ToastForDustWipeObjects ()
	{
		for (int i = 0; i < wipeWindowObjects.Count; i++) 
		{
			
			GameObject gm1 = (GameObject)wipeWindowObjects [i]; 
			if (gm1.tag.Equals ("1")) 
			{
				StartCoroutine (startParticle2 (gm1));
				break;
			}
		}	
		
		yield return new WaitForSeconds (5);
		StartCoroutine (ToastForDustWipeObjects ());	
	}	
	
	/// <summary>
	/// Marks the first two tap objects finished so the tap hints skip them. It plays child 0's
	/// animation and removes its button and collider so it cannot fire again, then makes every
	/// setup object draggable and starts the drag hints.
	/// </summary>
	void onChair()
	{
		if (GameObject.Find ("tapObjects").transform.GetChild(0).transform.gameObject != null) 
		{
			
			GameObject.Find ("tapObjects").transform.GetChild(0).transform.gameObject.tag = "100";
			GameObject.Find ("tapObjects").transform.GetChild(1).transform.gameObject.tag = "100";
			GameObject.Find ("tapObjects").transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
			Destroy (GameObject.Find ("tapObjects").transform.GetChild(0).transform.gameObject.GetComponent<tk2dButton>());
            Destroy (GameObject.Find ("tapObjects").transform.GetChild(0).transform.gameObject.GetComponent<BoxCollider>());
			StartCoroutine (loadtitle ());
			for (int set = 0; set < setUpObjects.Count; set++) 
			{
				
				GameObject junkObject=(GameObject)setUpObjects[set];
				junkObject.AddComponent<Drag>();
			    junkObject.GetComponent<BoxCollider>().isTrigger=true;
			}
			
			StartCoroutine (ToastForDragObjects ());
		}
	}
	
	/// <summary>
	/// Plays the wind transition. Callers start this coroutine and carry on without waiting for it.
	/// </summary>
	IEnumerator loadtitle ()
	{
		Prime31.TransitionKit.WindTransition wind = new Prime31.TransitionKit.WindTransition();
		wind.nextScene = -1;
		wind.duration = 1;
		wind.size = 0.5f;
		Prime31.TransitionKit.TransitionKit.instance.transitionWithDelegate(wind);
		yield return new WaitForSeconds (1.5f);
		yield return new WaitForSeconds (5.5f);
	}
	
	/// <summary>
	/// Flashes the particle at the object. After one second it hides the object again by setting
	/// alpha to 0, unless the object was finished in the meantime.
	/// </summary>
	IEnumerator startParticle (GameObject gm)
	{
		
		GameObject.Find("particle1").transform.position=gm.transform.position;
		GameObject.Find("particle1").particleSystem.Play();
		yield return new WaitForSeconds (1);
		if (!gm.tag.Equals ("100")) {
			
			gm.GetComponent<tk2dSprite>().color = new Color (gm.GetComponent<tk2dSprite>().color.r,
			                                                 gm.GetComponent<tk2dSprite>().color.g,
			                                                 gm.GetComponent<tk2dSprite>().color.b, 0);
		}
	}
	
	IEnumerator startParticle2 (GameObject gm)
	{
		
		GameObject.Find("particle1").transform.position=gm.transform.position;
		GameObject.Find("particle1").particleSystem.Play();
		yield return new WaitForSeconds (1);
	}
	
	/// <summary>
	/// Drops the dialog in with an elastic ease over 0.5 s, holds it for 3 s, then moves it to a
	/// second height over 0.3 s.
	/// </summary>
	IEnumerator dialogEffect (GameObject gm)
	{
		iTween.MoveTo(gm,iTween.Hash("y",-1.959673f,"time",0.5f,"easeType", iTween.EaseType.easeInElastic));
		yield return new WaitForSeconds (3);
		
		iTween.MoveTo(gm,iTween.Hash("y",-2.839831f,"time",0.3f,"easeType", iTween.EaseType.linear));
	}

	/// <summary>
	/// Lets only the first selection act. Nothing in this class sets it back to false.
	/// </summary>
	bool btnPressed;
	
	/// <summary>
	/// Moves the camera to the object named after the button plus "P", then zooms and loads a
	/// scene. Sink and stove load 8 or 6 when their lock key is stored as false, and 11 otherwise.
	/// A button with any other name still sets btnPressed, which blocks every later press.
	/// </summary>
	void onSelection (GameObject gm)
	{	
		if(!btnPressed)
		{
			btnPressed=true;
			switch(gm.transform.name)
			{
			
			case "sink":
			{				
				if(!PlayerPrefsX.GetBool("seconed_level_lock",true))
					{
					iTween.MoveTo(GameObject.Find("tk2dCamera"),iTween.Hash("position",GameObject.Find(gm.transform.name+"P").transform.position,"time",1.5f,"easeType", iTween.EaseType.linear));			
					StartCoroutine (camerZoom (4f,8));
					}
				else
					{
					iTween.MoveTo(GameObject.Find("tk2dCamera"),iTween.Hash("position",GameObject.Find(gm.transform.name+"P").transform.position,"time",1.5f,"easeType", iTween.EaseType.linear));			
					StartCoroutine (camerZoom (4f,11));
					}
			}	
				
				break;
				
			case "oven":
			{				
				
				iTween.MoveTo(GameObject.Find("tk2dCamera"),iTween.Hash("position",GameObject.Find(gm.transform.name+"P").transform.position,"time",1.5f,"easeType", iTween.EaseType.linear));			
				StartCoroutine (camerZoom (4f,10));
			}	
				
				break;
				
				
			case "fridge":
			{				
				iTween.MoveTo(GameObject.Find("tk2dCamera"),iTween.Hash("position",GameObject.Find(gm.transform.name+"P").transform.position,"time",1.5f,"easeType", iTween.EaseType.linear));
				StartCoroutine (camerZoom (3f,4));
			}	
				
				break;
				
			case "table":
			{			
				iTween.MoveTo(GameObject.Find("tk2dCamera"),iTween.Hash("position",GameObject.Find(gm.transform.name+"P").transform.position,"time",1.5f,"easeType", iTween.EaseType.linear));
				StartCoroutine (camerZoom (3f,3));
			}	
				
				break;
			case "stove":
			{				
				if(!PlayerPrefsX.GetBool("forth_level_lock",true))
					{
					iTween.MoveTo(GameObject.Find("tk2dCamera"),iTween.Hash("position",GameObject.Find(gm.transform.name+"P").transform.position,"time",1.5f,"easeType", iTween.EaseType.linear));
					StartCoroutine (camerZoom (4f,6));
					}
				else
					{
					iTween.MoveTo(GameObject.Find("tk2dCamera"),iTween.Hash("position",GameObject.Find(gm.transform.name+"P").transform.position,"time",1.5f,"easeType", iTween.EaseType.linear));
					StartCoroutine (camerZoom (4f,11));
					}
			}	
				break;
			}			
	    }
	}
	
	/// <summary>
	/// Adds 0.01 to the zoom at each step, waiting at least a frame between steps, until the zoom
	/// passes f, then loads the scene. For example, starting from 1 with f = 4, it takes about 300
	/// steps, roughly 5 s at 60 fps, while the camera pan finishes in 1.5 s.
	/// </summary>
	IEnumerator camerZoom (float f,int sceneNo)
	{		
		yield return new WaitForSeconds (0.0001f);
		if (GameObject.Find ("tk2dCamera").GetComponent<tk2dCamera> ().ZoomFactor <= f) {			
			GameObject.Find ("tk2dCamera").GetComponent<tk2dCamera> ().ZoomFactor = GameObject.Find ("tk2dCamera").GetComponent<tk2dCamera> ().ZoomFactor + 0.01f;	
			StartCoroutine (camerZoom (f,sceneNo));
		} 
        else {
			Application.LoadLevel(sceneNo);
		}
	}
}
