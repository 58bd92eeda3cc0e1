/*
 * Runs a fridge-top cleaning level as a chain of stages driven from Update: drag garbage into the
 * basket, knock off ice, fade items away by rubbing a tool over them (spider, dust, wipe and crack
 * lists in turn), then drag set-up items onto their settled slots. Start copies each stage's items
 * from named scene containers into ArrayLists and brings the basket in. Each stage's block in
 * Update runs only once the previous stage's counter equals its list's Count. Items hold their
 * state in their tag: "1" pending, "2" being rubbed, "100" done. As each tool stage ends,
 * toolsCounter moves to the next toolBox child and toolView slides it in, while self-restarting
 * coroutines keep flashing a particle over the first pending item as a hint.
 */
using UnityEngine;
using System.Collections;
using Prime31.TransitionKit;
using System;
using System.Collections.Generic;

public class FridgeTopScene : MonoBehaviour
{


	/// <summary>
	/// Items for the last stage. Item i only counts when it lands on setteldObjects[i], so the
	/// setUpObjects and settledObjects containers must line up by sibling order, and settledObjects
	/// needs at least as many children.
	/// </summary>
	private ArrayList setUpObjects;
	private ArrayList setteldObjects;
	private ArrayList tapObjects;
	private ArrayList spiderObjects;
	private ArrayList garbageObjects;
	private ArrayList dustRemoverObjects;
	private ArrayList wipeWindowObjects;
	private ArrayList crackObjects;
	/// <summary>
	/// Tools in toolBox sibling order, used as 0 for iceObjects, 1 for spiderObjects, 2 for
	/// dustRemoverObjects, 3 for wipeWindowObjects and 4 for crackObjects. A tool's child 0 child 0
	/// collider is the tip that touches items; its child 0 collider is used to detect the tip
	/// leaving.
	/// </summary>
	private ArrayList toolsArray;
	private ArrayList iceObjects;
	/// <summary>
	/// Each counter counts the finished items of its list. A stage ends when its counter equals its
	/// list's Count, and that same equality opens the next stage's block in Update.
	/// </summary>
	private int setUpCounter = 0;
	private int tapObject = 0;
	private int spiderObject = 0;
	private int garbageCounter = 0;
	private int dustCounter = 0;
	private int wipeCounter = 0;
	private int crackCounter = 0;
	private int iceCounter=0;
	/// <summary>
	/// Index into toolsArray of the tool in use. It starts at 0 and is raised by one when the ice,
	/// spider, dust and wipe stages end, so it reaches 4.
	/// </summary>
	private int toolsCounter = 0;
	public GameObject basket;
	/// <summary>
	/// Alpha taken from an item on each frame the tool tip overlaps it. With 0.25, an opaque item
	/// goes 1, 0.75, 0.5, 0.25, 0 over four frames and is counted done on the fifth.
	/// </summary>
	public float alphaValue;
	/// <summary>
	/// Shared by all rubbing stages: true while this script has started waterParticles (and, for
	/// dust, wipe and crack, the tool animation), so each start and each stop is issued only once.
	/// </summary>
	bool isPlaying = false;

	void Start()
	{

		// The sorting orders draw the particles above the sprites, with waterParticles above the
		// other two.
		GameObject.Find("particle1").renderer.sortingOrder = 20;
		GameObject.Find("particle2").renderer.sortingOrder = 20;
		GameObject.Find("waterParticles").renderer.sortingOrder = 50;
		// The lists must be filled before setUpBasketObjects and the first Update read them.
		initializeObjects();
		StartCoroutine(setUpBasketObjects());
	}



	/// <summary>
	/// Runs after an ice piece is struck and given gravity. The 2 s wait lets it fall before the
	/// burst plays where it now is and it is hidden. StartCoroutine runs startParticle2 up to its
	/// first yield at once, so particle1 is placed before the object is deactivated.
	/// </summary>
	IEnumerator postIceObjects(GameObject obj)
	{
		yield return new WaitForSeconds(2f);
		StartCoroutine(startParticle2(obj));
		obj.SetActive(false);
		GameObject.Find("sparkle").audio.Play();

	}

	/// <summary>
	/// Hint loop: every 5 s it plays particle1 over the first garbage item still tagged "1". Each
	/// pass starts a fresh copy of itself before ending, so one call makes one chain for the life
	/// of the scene, and it finds nothing once all items are done.
	/// </summary>
	IEnumerator ToastForGarbageObjects()
	{
		for(int i = 0 ; i < garbageObjects.Count ; i++)
		{
			GameObject gm1 = (GameObject)garbageObjects[i];
			if(gm1.tag.Equals("1"))
			{
				StartCoroutine(startParticle2(gm1));
				break;

			}
		}
		yield return new WaitForSeconds(5f);
		StartCoroutine(ToastForGarbageObjects());
	}


	// Update is called once per frame
	void Update()
	{

		// A garbage item tagged "1" is accepted when its collider overlaps the basket's child 0
		// collider. Retagging it "100" keeps later frames from accepting it again, and removing
		// Drag stops the player moving it. The basket shows its child 1 sprite until
		// postToyAdjustment swaps the sprites back.
		for(int i= 0; i < garbageObjects.Count; i++)
		{
			GameObject gm = (GameObject)garbageObjects[i];
			if(gm.collider.bounds.Intersects(basket.transform.GetChild(0).transform.gameObject.collider.bounds) && gm.tag.Equals("1"))
			{
				GameObject.Find("item_trash").audio.Play();
				gm.tag = "100";
				basket.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
				basket.transform.GetChild(1).transform.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
				Destroy(gm.GetComponent<Drag>());
				StartCoroutine(postToyAdjustment(gm));
			}
		}

		// The ice block opens only when postToyAdjustment counts the last garbage item, about 1.1
		// s after it is dropped. Ice is struck by the tip of toolsArray[toolsCounter], which is
		// tool 0 at this point.
		if(garbageCounter == garbageObjects.Count)
		{
		
			for(int i= 0 ; i < iceObjects.Count ; i++)
			{
				GameObject iceObj = (GameObject)iceObjects[i];
				GameObject toolObject = (GameObject)toolsArray[toolsCounter];
				if(iceObj.collider.bounds.Intersects(toolObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds) && iceObj.tag.Equals("1"))
				{
					GameObject.Find("iceSound").audio.Play();
					iceObj.tag = "100";
					iceCounter++;
					Debug.Log("counter  is "+iceCounter+"and objects is "+iceObjects.Count);
					// Low mass, no drag and gravity make the struck piece fall; postIceObjects
					// hides it 2 s later.
					iceObj.GetComponent<Rigidbody>().mass = 0.5f;
					iceObj.GetComponent<Rigidbody>().drag = 0f;
					iceObj.GetComponent<Rigidbody>().useGravity	 = true ;
					StartCoroutine(postIceObjects(iceObj));
					// After the last piece, tool 0 is hidden, tool 1 slides in, the spider hints
					// start, and the spider colliders that initializeObjects disabled are enabled.
					if(iceCounter == iceObjects.Count)
					{
						toolObject.SetActive(false);
						toolsCounter = toolsCounter + 1;
						toolView();
						StartCoroutine(ToastForSpiderObjects());
						for(int k = 0 ; k < spiderObjects.Count; k++)
						{
							GameObject gmww = (GameObject)spiderObjects[k];
							gmww.GetComponent<BoxCollider>().enabled = true;
						}
					}
				}

			}
		}

		// Final stage, open once every crack item is done. When a pair overlaps, both are tagged
		// "100", the dragged item is hidden, and the slot sprite becomes fully opaque while
		// keeping its own colour.
		if(crackCounter == crackObjects.Count)
		{
			for(int i= 0 ; i < setUpObjects.Count; i++)
			{
				GameObject gm = (GameObject)setUpObjects[i];
				GameObject gm1 = (GameObject)setteldObjects[i];

				if(gm.collider.bounds.Intersects(gm1.collider.bounds) && gm.tag.Equals("1"))
				{
					GameObject.Find("ping").audio.Play();
					setUpCounter++;
					gm1.tag = "100";
					gm.tag = "100";
					Destroy(gm.GetComponent<Drag>());
					gm.SetActive(false);
					gm.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
					gm1.GetComponent<tk2dSprite>().color = new Color(gm1.GetComponent<tk2dSprite>().color.r, gm1.GetComponent<tk2dSprite>().color.g, gm1.GetComponent<tk2dSprite>().color.b, 1);


					// Compared against setteldObjects.Count, so every slot must be filled before
					// the transition, the dish drop and the forward navigation start.
					if(setUpCounter == setteldObjects.Count)
					{
						StartCoroutine(loadtitle());
						Debug.Log("hua so hua0");
						iTween.MoveTo(GameObject.Find("dish"), iTween.Hash("y", -1.884439f, "time", 0.5f ));
						StartCoroutine(FwdSceneNavigation());
					}

				}

			}
		}

		// Spider stage, open once every ice piece is done. An item overlapped by the tip and
		// tagged "1" or "2" either finishes (its alpha is already at or below 0) or is marked "2"
		// and faded. When faded, its colour is reset to white and the water particles move to the
		// tip. The continue then skips the release checks for that item.
		if(iceCounter == iceObjects.Count){
		for(int i= 0 ; i < spiderObjects.Count; i++)
		{
			GameObject spiderObj = (GameObject)spiderObjects[i];
			GameObject toolObject = (GameObject)toolsArray[toolsCounter];

			if(spiderObj.collider.bounds.Intersects(toolObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds))
			{
					if(spiderObj.tag.Equals("1") || spiderObj.tag.Equals("2"))
					{
						// The alpha test comes before the fade, so an item is counted only on the
						// frame after its alpha reaches zero, and only while the tip still
						// overlaps it.
						if(spiderObj.GetComponent<tk2dSprite>().color.a <= 0)
						{
							spiderObj.tag = "100";
							if(isPlaying)
							{
								isPlaying = false;
								GameObject.Find("waterParticles").particleSystem.Stop();
							}
							if(GameObject.Find("rubbing").audio.isPlaying)
							{
								GameObject.Find("rubbing").audio.Stop();
							}
							spiderObject++;
							// Last spider item: tool 1 gives way to tool 2 and the dust hint loop
							// starts.
							if(spiderObject == spiderObjects.Count)
							{
								toolsCounter = toolsCounter + 1;
								StartCoroutine(ToastForDustObjects());
								toolObject.SetActive(false);
								toolView();

							}
						}else
						{
							spiderObj.tag = "2";
							GameObject.Find("waterParticles").transform.position = toolObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.position;
							spiderObj.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, spiderObj.GetComponent<tk2dSprite>().color.a-alphaValue);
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
						continue;
					}
			}

			// Lifting the finger stops the shared water particles, rubbing sound and tool animation,
			// whatever item is checked.
			if(GameManager.Instance.istouchUp)
			{
				if(isPlaying)
				{
					isPlaying = false;
					GameObject.Find("waterParticles").particleSystem.Stop();
					toolObject.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
				}
				if(GameObject.Find("rubbing").audio.isPlaying)
				{
					GameObject.Find("rubbing").audio.Stop();
				}
			}else if(!spiderObj.collider.bounds.Intersects(toolObject.transform.GetChild(0).transform.gameObject.collider.bounds) && spiderObj.tag.Equals("2"))
			{
				// An item tagged "2" goes back to "1" only once it stops overlapping the tool's
				// child 0 collider, which is a different collider from the tip; the shared effects
				// stop at that point.
				spiderObj.tag = "1";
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

		// Dust stage, open once every spider item is done. It follows the spider flow but also
		// plays the tool's sprite animation while rubbing. It calls StopAndResetFrame when an item
		// finishes and Stop on release.
		if(spiderObject == spiderObjects.Count)
		{

			for(int i= 0 ; i < dustRemoverObjects.Count; i++)
			{
				GameObject dustObj = (GameObject)dustRemoverObjects[i];
				GameObject toolObject = (GameObject)toolsArray[toolsCounter];
				if(dustObj.collider.bounds.Intersects(toolObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds))
				{
					if(dustObj.tag.Equals("1") || dustObj.tag.Equals("2"))
					{
						if(dustObj.GetComponent<tk2dSprite>().color.a <= 0)
						{
							dustObj.tag = "100";
							if(isPlaying)
							{
								isPlaying = false;
								toolObject.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
								Debug.Log("duster Animation stop hui on end");
								GameObject.Find("waterParticles").particleSystem.Stop();

							}

							if(GameObject.Find("rubbing").audio.isPlaying)
							{
								GameObject.Find("rubbing").audio.Stop();
							}
							dustCounter++;
							// Last dust item: a wind transition plays, tool 2 gives way to tool 3,
							// and the wipe hints start.
							if(dustCounter == dustRemoverObjects.Count)
							{
								StartCoroutine(loadtitle());
								toolsCounter = toolsCounter + 1;
								StartCoroutine(ToastForDustWipeObjects());
								toolObject.SetActive(false);
								toolView();

							}
						}else
						{
							dustObj.tag = "2";
							GameObject.Find("waterParticles").transform.position = toolObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.position;
							dustObj.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, dustObj.GetComponent<tk2dSprite>().color.a-alphaValue);
							if(!isPlaying)
							{
								isPlaying = true;
								toolObject.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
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

				if(GameManager.Instance.istouchUp)
				{
					if(isPlaying)
					{
						isPlaying = false;
						toolObject.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
						Debug.Log("duster Animation stop hui on touch up");
						GameObject.Find("waterParticles").particleSystem.Stop();
					}
					if(GameObject.Find("rubbing").audio.isPlaying)
					{
						GameObject.Find("rubbing").audio.Stop();
					}
				}
				else if(!dustObj.collider.bounds.Intersects(toolObject.transform.GetChild(0).transform.gameObject.collider.bounds) && dustObj.tag.Equals("2"))
				{
					dustObj.tag = "1";
					if(isPlaying)
					{
						isPlaying = false;
						toolObject.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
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




		// Wipe stage, open once every dust item is done. Same flow as the dust stage, with the
		// DUSTING sound in place of rubbing.
		if(dustCounter == dustRemoverObjects.Count)
		{
			for(int i= 0 ; i < wipeWindowObjects.Count; i++)
			{
				GameObject wipeObj = (GameObject)wipeWindowObjects[i];
				GameObject toolObject = (GameObject)toolsArray[toolsCounter];

				if(wipeObj.collider.bounds.Intersects(toolObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds))
				{
					if(wipeObj.tag.Equals("1") || wipeObj.tag.Equals("2"))
					{
						if(wipeObj.GetComponent<tk2dSprite>().color.a <= 0)
						{
							wipeObj.tag = "100";

							if(isPlaying)
							{
								isPlaying = false;
								toolObject.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
								GameObject.Find("waterParticles").particleSystem.Stop();
							}
							if(GameObject.Find("DUSTING").audio.isPlaying)
							{
								GameObject.Find("DUSTING").audio.Stop();
							}
							wipeCounter++;
							// Last wipe item: tool 3 gives way to tool 4 and the crack hints
							// start.
							if(wipeCounter == wipeWindowObjects.Count)
							{
								StartCoroutine(loadtitle());
								toolsCounter = toolsCounter + 1;
								StartCoroutine(ToastForCrackObjects());
								toolObject.SetActive(false);
								toolView();
							}
						}else
						{
							wipeObj.tag = "2";
							GameObject.Find("waterParticles").transform.position = toolObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.position;
							wipeObj.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, wipeObj.GetComponent<tk2dSprite>().color.a-alphaValue);
							if(!isPlaying)
							{
								isPlaying = true;
								toolObject.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
								GameObject.Find("waterParticles").particleSystem.Play();
							}
							if(!GameObject.Find("DUSTING").audio.isPlaying)
							{
								GameObject.Find("DUSTING").audio.Play();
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
						toolObject.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
						GameObject.Find("waterParticles").particleSystem.Stop();
					}
					if(GameObject.Find("DUSTING").audio.isPlaying)
					{
						GameObject.Find("DUSTING").audio.Stop();
					}
				}
				else if(!wipeObj.collider.bounds.Intersects(toolObject.transform.GetChild(0).transform.gameObject.collider.bounds) && wipeObj.tag.Equals("2"))
				{
					wipeObj.tag = "1";
					if(isPlaying)
					{
						isPlaying = false;
						toolObject.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
						GameObject.Find("waterParticles").particleSystem.Stop();
					}
					if(GameObject.Find("DUSTING").audio.isPlaying)
					{
						GameObject.Find("DUSTING").audio.Stop();
					}
				}
			}
		}

		// Crack stage, open once every wipe item is done, using the WOOD CRACK -- 03 sound.
		if(wipeCounter == wipeWindowObjects.Count)
		{
			for(int i= 0 ; i < crackObjects.Count; i++)
			{
				GameObject crackObj = (GameObject)crackObjects[i];
				GameObject toolObject = (GameObject)toolsArray[toolsCounter];

				if(crackObj.collider.bounds.Intersects(toolObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.gameObject.collider.bounds))
				{
					if(crackObj.tag.Equals("1") || crackObj.tag.Equals("2"))
					{

						if(crackObj.GetComponent<tk2dSprite>().color.a <= 0)
						{
							crackObj.tag = "100";
							if(isPlaying)
							{
								isPlaying = false;
								toolObject.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
								GameObject.Find("waterParticles").particleSystem.Stop();
							}
							if(GameObject.Find("WOOD CRACK -- 03").audio.isPlaying)
							{
								GameObject.Find("WOOD CRACK -- 03").audio.Stop();
							}
							crackCounter++;
							// Last crack item: toolsCounter is not raised, so tool 4 stays indexed
							// but hidden. The setUpObjects container and the dish rise to y 2.43,
							// each set-up item gets Drag and a trigger collider, and the slot
							// hints start. The now-equal crackCounter opens the final block on the
							// next Update.
							if(crackCounter == crackObjects.Count)
							{
								StartCoroutine(loadtitle());
								toolObject.SetActive(false);
								iTween.MoveTo(GameObject.Find("setUpObjects"), iTween.Hash("y", 2.430039f, "time", 0.5f ));
								iTween.MoveTo(GameObject.Find("dish"), iTween.Hash("y", 2.430039f, "time", 0.5f ));
								for(int k = 0 ; k < setUpObjects.Count ; k++)
								{
									GameObject gm = (GameObject)setUpObjects[k];
									gm.AddComponent<Drag>();
									gm.GetComponent<BoxCollider>().isTrigger = true;
								}
								StartCoroutine(ToastForDragObjects());
							}
						}else
						{
							crackObj.tag = "2";
							GameObject.Find("waterParticles").transform.position = toolObject.transform.GetChild(0).transform.gameObject.transform.GetChild(0).transform.position;
							crackObj.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, crackObj.GetComponent<tk2dSprite>().color.a-alphaValue);
							if(!isPlaying)
							{
								isPlaying = true;
								toolObject.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Play();
								GameObject.Find("waterParticles").particleSystem.Play();
							}
							if(!GameObject.Find("WOOD CRACK -- 03").audio.isPlaying)
							{
								GameObject.Find("WOOD CRACK -- 03").audio.Play();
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
						toolObject.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
						GameObject.Find("waterParticles").particleSystem.Stop();
					}
					if(GameObject.Find("WOOD CRACK -- 03").audio.isPlaying)
					{
						GameObject.Find("WOOD CRACK -- 03").audio.Stop();
					}
				}
				else if(!crackObj.collider.bounds.Intersects(toolObject.transform.GetChild(0).transform.gameObject.collider.bounds) && crackObj.tag.Equals("2"))
				{
					crackObj.tag = "1";
					if(isPlaying)
					{
						isPlaying = false;
						toolObject.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
						GameObject.Find("waterParticles").particleSystem.Stop();
					}
					if(GameObject.Find("WOOD CRACK -- 03").audio.isPlaying)
					{
						GameObject.Find("WOOD CRACK -- 03").audio.Stop();
					}
				}
			}
		}


		// Back key handling exists only on Android; holding the key starts one navigation.
		if(Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape)) {
				// Back goes to the same build index 9 as completing the level, with the fail sound
				// instead.
				StartCoroutine(backSceneNavigation());

			}
		}
	}

	/// <summary>
	/// Destroys bgSound so the music stops, plays LEVEL FAIL, and waits 2 s so the sound is heard
	/// before the level changes.
	/// </summary>
	IEnumerator backSceneNavigation()
	{

		Destroy(GameObject.Find("bgSound"));
		GameObject.Find("LEVEL FAIL").audio.Play();
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(9);
	}

	/// <summary>
	/// Same sequence as backSceneNavigation but with LEVEL COMPLETE; it starts when the last slot
	/// is filled.
	/// </summary>
	IEnumerator FwdSceneNavigation()
	{

		Destroy(GameObject.Find("bgSound"));
		GameObject.Find("LEVEL COMPLETE").audio.Play();
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(9);
	}

	/// <summary>
	/// Animates an accepted garbage item into the basket. It waits 0.1 s, moves to movePoint over
	/// 0.5 s while rotating toward z 900, then moves to endMovePoint over 0.5 s. A particle1 burst
	/// then plays there, the item is hidden and the basket sprites are restored. garbageCounter is
	/// raised only here, so the ice stage waits for the animation, not the drop.
	/// </summary>
	IEnumerator postToyAdjustment(GameObject obj)
	{
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(obj, iTween.Hash("position", GameObject.Find("movePoint").transform.position, "time", 0.5f, "easeType", iTween.EaseType.easeInOutSine ));
		iTween.RotateTo(obj,iTween.Hash("z", 900, "speed", 130f));
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(obj, iTween.Hash("position", GameObject.Find("endMovePoint").transform.position, "time", 0.5f, "easeType", iTween.EaseType.easeInOutSine ));
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("particle1").transform.position = obj.transform.position;
		GameObject.Find("particle1").particleSystem.Play();
		obj.SetActive(false);
		basket.transform.GetChild(1).transform.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		basket.transform.GetChild(0).transform.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);

		garbageCounter = garbageCounter + 1;
		// After the last item, the basket moves to x 5.43, tool 0 slides in through toolView, and
		// the ice colliders are enabled.
		if(garbageCounter == garbageObjects.Count)
		{
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(basket, iTween.Hash("x", 5.433948f, "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			toolView();
			for(int i= 0 ; i < iceObjects.Count ; i++)
			{
				GameObject gm = (GameObject)iceObjects[i];
				gm.GetComponent<BoxCollider>().enabled = true;
			}
		}


	}

	void toolView()
	{
		// Slides the tool at toolsCounter to x -3.07 over 0.5 s. Callers raise toolsCounter first,
		// so toolBox needs a child for every index reached, 0 to 4.
		iTween.MoveTo((GameObject)toolsArray[toolsCounter] , iTween.Hash("x", -3.06631f, "time", 0.5f));
	}

	/// <summary>
	/// Copies each container's children into its list in sibling order; the index pairing of set-up
	/// items and the tool order both depend on this. GameObject.Find only returns active objects,
	/// so every container must be active when Start runs. Spider and ice colliders start disabled
	/// and are enabled when the stage before them ends.
	/// </summary>
	void initializeObjects()
	{
		tapObjects = new ArrayList();
		for(int i = 0 ; i < GameObject.Find("tapObjects").transform.childCount ; i++)
		{
			GameObject gm = GameObject.Find("tapObjects").transform.GetChild(i).transform.gameObject;
			tapObjects.Add(gm);
		}
		setUpObjects = new ArrayList();
		for(int i = 0 ; i < GameObject.Find("setUpObjects").transform.childCount ; i++)
		{
			GameObject gm = GameObject.Find("setUpObjects").transform.GetChild(i).transform.gameObject;
			setUpObjects.Add(gm);
		}
		setteldObjects = new ArrayList();
		for(int i = 0 ; i < GameObject.Find("settledObjects").transform.childCount ; i++)
		{
			GameObject gm = GameObject.Find("settledObjects").transform.GetChild(i).transform.gameObject;
			setteldObjects.Add(gm);
		}
		spiderObjects = new ArrayList();
		for(int i = 0 ; i < GameObject.Find("spiderWebOjects").transform.childCount ; i++)
		{
			GameObject gm = GameObject.Find("spiderWebOjects").transform.GetChild(i).transform.gameObject;
			spiderObjects.Add(gm);
			gm.GetComponent<BoxCollider>().enabled = false;
		}
		garbageObjects = new ArrayList();
		for(int i = 0 ; i < GameObject.Find("garabageObjects").transform.childCount ; i++)
		{
			GameObject gm = GameObject.Find("garabageObjects").transform.GetChild(i).transform.gameObject;
			garbageObjects.Add(gm);

		}
		dustRemoverObjects = new ArrayList();
		for(int i = 0 ; i < GameObject.Find("dustRemveObjects").transform.childCount ; i++)
		{
			GameObject gm = GameObject.Find("dustRemveObjects").transform.GetChild(i).transform.gameObject;
			dustRemoverObjects.Add(gm);
		}
		toolsArray = new ArrayList();
		for(int i = 0 ; i < GameObject.Find("toolBox").transform.childCount ; i++)
		{
			GameObject gm = GameObject.Find("toolBox").transform.GetChild(i).transform.gameObject;
			toolsArray.Add(gm);
		}
		wipeWindowObjects = new ArrayList();
		for(int i = 0 ; i < GameObject.Find("wipeWindoObjects").transform.childCount ; i++)
		{
			GameObject gm = GameObject.Find("wipeWindoObjects").transform.GetChild(i).transform.gameObject;
			wipeWindowObjects.Add(gm);
		}
		crackObjects = new ArrayList();
		for(int i = 0 ; i < GameObject.Find("crackObjects").transform.childCount ; i++)
		{
			GameObject gm = GameObject.Find("crackObjects").transform.GetChild(i).transform.gameObject;
			crackObjects.Add(gm);
		}

		iceObjects = new ArrayList();
		for(int i = 0 ; i < GameObject.Find("iceObjects").transform.childCount ; i++)
		{
			GameObject gm = GameObject.Find("iceObjects").transform.GetChild(i).transform.gameObject;
			iceObjects.Add(gm);
			gm.GetComponent<BoxCollider>().enabled = false;
		}

	}

	IEnumerator ToastForTapObjects()
	{
		for(int i = 1 ; i < tapObjects.Count ; i++)
		{
			GameObject gm1 = (GameObject)tapObjects[i];
			if(gm1.tag.Equals("1"))
			{
				StartCoroutine(startParticle(gm1));
				gm1.GetComponent<tk2dSprite>().color = new Color(gm1.GetComponent<tk2dSprite>().color.r, gm1.GetComponent<tk2dSprite>().color.g, gm1.GetComponent<tk2dSprite>().color.b, 0.25f);
				break;

			}
		}
		yield return new WaitForSeconds(15f);
		StartCoroutine(ToastForTapObjects());
	}
	/// <summary>
	/// Every 5 s it flashes the first slot still tagged "1": particle1 plays there and the slot
	/// sprite goes to alpha 0.4. After 1 s, startParticle sets the alpha back to 0 unless the slot
	/// was filled in the meantime.
	/// </summary>
	IEnumerator ToastForDragObjects()
	{
		for(int i = 0 ; i < setUpObjects.Count ; i++)
		{
			GameObject gm = (GameObject)setUpObjects[i];
			GameObject gm1 = (GameObject)setteldObjects[i];
			if(gm1.tag.Equals("1"))
			{
				StartCoroutine(startParticle(gm1));
				gm1.GetComponent<tk2dSprite>().color = new Color(gm1.GetComponent<tk2dSprite>().color.r, gm1.GetComponent<tk2dSprite>().color.g, gm1.GetComponent<tk2dSprite>().color.b, 0.4f);
				break;

			}
		}
		yield return new WaitForSeconds(5f);
		StartCoroutine(ToastForDragObjects());
	}

	/// <summary>
	/// Spider hint loop, started when the ice stage ends; it follows the same pattern as the
	/// garbage hints.
	/// </summary>
	IEnumerator ToastForSpiderObjects()
	{
		for(int i = 0 ; i < spiderObjects.Count ; i++)
		{
			GameObject gm1 = (GameObject)spiderObjects[i];
			if(gm1.tag.Equals("1"))
			{
				StartCoroutine(startParticle2(gm1));
				break;

			}
		}
		yield return new WaitForSeconds(5f);
		StartCoroutine(ToastForSpiderObjects());
	}

	/// <summary>
	/// Crack hint loop, started when the wipe stage ends.
	/// </summary>
	IEnumerator ToastForCrackObjects()
	{
		for(int i = 0 ; i < crackObjects.Count ; i++)
		{
			GameObject gm1 = (GameObject)crackObjects[i];
			if(gm1.tag.Equals("1"))
			{
				StartCoroutine(startParticle2(gm1));
				break;

			}
		}
		yield return new WaitForSeconds(5f);
		StartCoroutine(ToastForCrackObjects());
	}

	/// <summary>
	/// Dust hint loop, started when the spider stage ends.
	/// </summary>
	IEnumerator ToastForDustObjects()
	{
		for(int i = 0 ; i < dustRemoverObjects.Count ; i++)
		{
			GameObject gm1 = (GameObject)dustRemoverObjects[i];
			if(gm1.tag.Equals("1"))
			{
				StartCoroutine(startParticle2(gm1));
				break;

			}
		}
		yield return new WaitForSeconds(5f);
		StartCoroutine(ToastForDustObjects());
	}

	/// <summary>
	/// Wipe-list hint loop, started when the dust stage ends.
	/// </summary>
	IEnumerator ToastForDustWipeObjects()
	{
		for(int i = 0 ; i < wipeWindowObjects.Count ; i++)
		{
			GameObject gm1 = (GameObject)wipeWindowObjects[i];
			if(gm1.tag.Equals("1"))
			{
				StartCoroutine(startParticle2(gm1));
				break;

			}
		}
		yield return new WaitForSeconds(5f);
		StartCoroutine(ToastForDustWipeObjects());
	}


	void onChair()
	{
		// Swaps tapObjects child 0 for child 1 by their alpha values and marks both "100".
		// Destroying child 0's tk2dButton and collider leaves it nothing to tap. The garbage stage
		// then starts as in setUpBasketObjects, plus a wind transition.
		if(GameObject.Find("tapObjects").transform.GetChild(0).transform.gameObject != null)
		{
			GameObject.Find("tapObjects").transform.GetChild(0).transform.gameObject.tag = "100";
			GameObject.Find("tapObjects").transform.GetChild(1).transform.gameObject.tag = "100";
			GameObject.Find("tapObjects").transform.GetChild(0).transform.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
			GameObject.Find("tapObjects").transform.GetChild(1).transform.gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
			Destroy(GameObject.Find("tapObjects").transform.GetChild(0).transform.gameObject.GetComponent<tk2dButton>());
			Destroy(GameObject.Find("tapObjects").transform.GetChild(0).transform.gameObject.GetComponent<BoxCollider>());
			StartCoroutine(loadtitle());
			iTween.MoveTo(basket, iTween.Hash("x", -3.371613f, "time", 0.5f ));
			for(int i = 0 ; i < garbageObjects.Count ; i++)
			{
				GameObject gm = (GameObject)garbageObjects[i];
				gm.AddComponent<Drag>();
			}
			StartCoroutine(ToastForGarbageObjects());
		}
	}



	/// <summary>
	/// Started from Start: after 1 s the basket slides in, each garbage item gets Drag, and the
	/// garbage hint loop starts.
	/// </summary>
	IEnumerator setUpBasketObjects()
	{
		yield return new WaitForSeconds(1f);
		iTween.MoveTo(basket, iTween.Hash("x", -3.371613f, "time", 0.5f ));

		for(int i = 0 ; i < garbageObjects.Count ; i++)
		{
			GameObject gm = (GameObject)garbageObjects[i];
			gm.AddComponent<Drag>();
		}
		StartCoroutine(ToastForGarbageObjects());

	}

	/// <summary>
	/// Plays a 1 s TransitionKit wind transition of size 0.5 with nextScene -1; no caller waits on
	/// this coroutine.
	/// </summary>
	IEnumerator loadtitle()
	{
		TransitionKit.instance.transitionWithDelegate(new WindTransition{
			nextScene = -1,
			duration = 1f,
			size = 0.5f
		});
		yield return new WaitForSeconds(1.5f);
		
		yield return new WaitForSeconds(5.5f);
	}

	/// <summary>
	/// Plays particle1 at gm and, after 1 s, clears gm's sprite alpha unless gm is tagged "100" by
	/// then. This undoes the brief alpha that a hint loop set.
	/// </summary>
	IEnumerator startParticle(GameObject gm)
	{
		GameObject.Find("particle1").transform.position = gm.transform.position;
		GameObject.Find("particle1").particleSystem.Play();
		yield return new WaitForSeconds(1f);

		if(!gm.tag.Equals("100") )
		{
			gm.GetComponent<tk2dSprite>().color = new Color(gm.GetComponent<tk2dSprite>().color.r, gm.GetComponent<tk2dSprite>().color.g, gm.GetComponent<tk2dSprite>().color.b, 0f);
		}

	}
	/// <summary>
	/// particle1 is shared with startParticle and postToyAdjustment, so whichever call ran last
	/// decides where it plays.
	/// </summary>
	IEnumerator startParticle2(GameObject gm)
	{
		GameObject.Find("particle1").transform.position = gm.transform.position;
		GameObject.Find("particle1").particleSystem.Play();

		yield return new WaitForSeconds(1f);
	}

	IEnumerator dialogEffect(GameObject gm)
	{
		iTween.MoveTo(gm, iTween.Hash("y", -1.959673f, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack ));
		yield return new WaitForSeconds(3f);
		iTween.MoveTo(gm, iTween.Hash("y", -2.839831f, "time", 0.3f, "easeType", iTween.EaseType.easeInOutSine ));
	}


}
