/*
 * Runs a two-phase puzzle over four pieces boneN1 to boneN4 and four outlines dummyN1 to dummyN4.
 * In the placement phase, any piece can land in any outline. A hit marks both objects with +100 on
 * their tags, hides the piece, shows the outline and starts the feedback coroutine. After the
 * fourth placement, the coroutine switches to the drilling phase, where the drill rect's position
 * is tested against each placed outline. Each hit there plays the drill and lowers that outline's
 * tag by 100. Both phases add to one shared counter, and when it reaches eight, the coroutine
 * dismisses the puzzle, plays the stretch sequence and increments SurgeryScene.counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DrillPuzzle : MonoBehaviour {
	
	/// <summary>
	/// In the placement phase this holds the outline being tested; once drilling starts, it holds
	/// the drill rect's sprite, and that sprite's position is the one checked.
	/// </summary>
	tk2dSprite rectSpr;
	ArrayList bonePieces;
	ArrayList dummySprites;
	/// <summary>
	/// Shared by both phases: 4 after all placements, 8 after all drills.
	/// </summary>
	int piecesDone=0;
	/// <summary>
	/// False while placing and true while drilling; only the coroutine sets it.
	/// </summary>
	bool trayVisiblel=false,objPlaced=false;
	
	public GameObject stretchTool;
	public GameObject stretchToolRect;
	public GameObject stretchObject;
	public GameObject dummyStretch;
	public GameObject dummyStretch2;
	public GameObject dummyPlaster;

	
	// Use this for initialization
	
	void Start () {
		
		GameObject.Find("sstar").renderer.sortingOrder=130;
		
		bonePieces=new ArrayList();
		dummySprites=new ArrayList();
		
		
		for(int  i=1;i<5;i++)
		{
			GameObject dummySprite=GameObject.Find ("dummyN"+i);
			GameObject bonePiece=GameObject.Find("boneN"+i);
			bonePieces.Add(bonePiece);
			dummySprites.Add(dummySprite);
			dummySprite.GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
		}
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!trayVisiblel)
		for(int i=0;i<4;i++)
		{
			GameObject bonePiece=(GameObject)bonePieces[i];
			
			tk2dSprite pieceSprite=bonePiece.GetComponent<tk2dSprite>();
			
			// Every piece is tested against every outline; the tag check below keeps any piece or
			// outline from being used twice.
			for(int d=0;d<4;d++)
			{
				GameObject dummySprite=(GameObject)dummySprites[d];
				
				
				rectSpr=dummySprite.GetComponent<tk2dSprite>();
				
				
				if(rectSpr.transform.position.x>pieceSprite.transform.position.x+pieceSprite.GetBounds().min.x/2)
				{
					
					if(rectSpr.transform.position.y>pieceSprite.transform.position.y+pieceSprite.GetBounds().min.y/2)
					{
						
						if(rectSpr.transform.position.x<pieceSprite.transform.position.x+pieceSprite.GetBounds().max.x/2)
						{
							if(rectSpr.transform.position.y<pieceSprite.transform.position.y+pieceSprite.GetBounds().max.y/2)
							{
								
								
								
								
								if(int.Parse(bonePiece.tag)<100 && int.Parse(dummySprite.tag)<100)
								{
									bonePiece.tag=""+(int.Parse(bonePiece.tag)+100);
									bonePiece.GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
									dummySprite.tag=""+(int.Parse(dummySprite.tag)+100);
									dummySprite.GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
									piecesDone+=1;
									
									StartCoroutine(postBoneAdjustemen(bonePiece));
								
								}
								
							}
						}
						
					}
				}
			}
		}
		
		else if(trayVisiblel)
		{
			for(int i=0;i<4;i++)
			{
				GameObject dummySprite=(GameObject)dummySprites[i];
				
				tk2dSprite outlineSprite=dummySprite.GetComponent<tk2dSprite>();
				
				
				// Here the box is built around the outline, and the drill rect's position must lie
				// inside it.
				if(rectSpr.transform.position.x>outlineSprite.transform.position.x+outlineSprite.GetBounds().min.x/2)
				{
					
					if(rectSpr.transform.position.y>outlineSprite.transform.position.y+outlineSprite.GetBounds().min.y/2)
					{
						
						if(rectSpr.transform.position.x<outlineSprite.transform.position.x+outlineSprite.GetBounds().max.x/2)
						{
							if(rectSpr.transform.position.y<outlineSprite.transform.position.y+outlineSprite.GetBounds().max.y/2)
							{
								
								// Only placed outlines qualify; a tag of 1 becomes 101 on
								// placement and returns to 1 here, so each outline is drilled
								// once.
								if(int.Parse(dummySprite.tag)>100)
								{
									GameObject.Find("Electric Drill 02").audio.Play();
									rectSpr=GameObject.Find ("drillNailRect").GetComponent<tk2dSprite>();
									GameObject.Find("drillNail").GetComponent<tk2dSpriteAnimator>().Play ();
									dummySprite.tag=""+(int.Parse(dummySprite.tag)-100);
									dummySprite.GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
									piecesDone+=1;
									
									StartCoroutine(postBoneAdjustemen(dummySprite));
								
								}
								
							}
						}
						
					}
				}
			}
		}
		
		
		
	}
	
	
	IEnumerator postBoneAdjustemen(GameObject obj)
	{
		GameObject.Find("sstar").transform.position=obj.transform.position;
		GameObject.Find("sstar").particleSystem.Play();
		GameObject.Find("screwSound").audio.Play();
		// Four placements plus four drills give eight.
		if(piecesDone==bonePieces.Count*2)
		{
			Debug.Log("hello2");
			// The waits stage the sequence: 0.5 s, then dragging is removed and the puzzle drops;
			// 1.5 s for that move, then the stretch animation plays; after a further 0.3 s and 0.5
			// s, the tool takes the animated object's place and slides to x -4.53.
			yield return new WaitForSeconds(0.5f);
			Destroy(GameObject.Find("boneNMachine").GetComponent<Drag>());
			iTween.MoveTo(GameObject.Find("drillPuzzle"),iTween.Hash("y",-9f,"time",1f,"easeType",iTween.EaseType.easeInElastic));
			yield return new WaitForSeconds(1.5f);
			dummyStretch2.SetActive(false);
			stretchObject.SetActive(true);
			stretchObject.GetComponent<tk2dSpriteAnimator>().Play("stretchR");
			yield return new WaitForSeconds(0.3f);
			dummyPlaster.SetActive(false);
			yield return new WaitForSeconds(0.5f);
			stretchTool.transform.position=stretchObject.transform.position;
			stretchObject.SetActive(false);
			stretchTool.GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
			iTween.MoveTo(stretchTool,iTween.Hash("x",-4.53f,"time",1f));
			SurgeryScene.counter++;

		}
		yield return new WaitForSeconds(1f);
		// Only the coroutine from the fourth placement matches here, one second after it, so
		// drilling begins once its star effect ends.
		if(piecesDone==bonePieces.Count)
		{
			trayVisiblel=true;
			GameObject.Find("boneNMachine").GetComponent<BoxCollider>().enabled=true;
			rectSpr=GameObject.Find("drillNailRect").GetComponent<tk2dSprite>();
			Debug.Log ("hello"+rectSpr.transform.gameObject.transform.name);
		
		}
		
		// Runs at the end of every call, which also halts the drill sound and animation started in
		// Update.
		GameObject.Find("sstar").particleSystem.Stop();
		GameObject.Find("Electric Drill 02").audio.Stop();
		GameObject.Find("drillNail").GetComponent<tk2dSpriteAnimator>().Stop ();
	}
	
	
}
