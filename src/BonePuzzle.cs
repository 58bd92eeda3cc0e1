/*
 * Runs a six-piece matching puzzle in which each piece boneP1 to boneP6 is paired with the outline
 * dummyP1 to dummyP6 of the same number, and the outlines start hidden. Each frame, Update checks
 * whether an outline's position falls inside a box around its paired piece. On the first hit,
 * Update marks both objects placed, swaps which of the two is visible and starts the feedback
 * coroutine. After the last piece is placed, the coroutine finishes the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BonePuzzle : MonoBehaviour {
	
	/// <summary>
	/// Reused each frame to hold the outline sprite being tested.
	/// </summary>
	tk2dSprite rectSpr;
	public GameObject plaster;
	ArrayList bonePieces;
	ArrayList dummySprites;
	int piecesDone=0;
	bool trayVisiblel=false,objPlaced=false;
	// Use this for initialization
	
	void Start () {
		
		GameObject.Find("sstar").renderer.sortingOrder=130;
		
		bonePieces=new ArrayList();
		dummySprites=new ArrayList();
		
		
		// Both lists get six entries in the same order, so index i pairs piece i+1 with outline
		// i+1.
		for(int  i=1;i<7;i++)
		{
			GameObject dummySprite=GameObject.Find ("dummyP"+i);
			GameObject bonePiece=GameObject.Find("boneP"+i);
			bonePieces.Add(bonePiece);
			dummySprites.Add(dummySprite);
			dummySprite.GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
		}
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		for(int i=0;i<6;i++)
		{
			GameObject bonePiece=(GameObject)bonePieces[i];
			
			tk2dSprite pieceSprite=bonePiece.GetComponent<tk2dSprite>();
			
			GameObject dummySprite=(GameObject)dummySprites[i];
			
			
			rectSpr=dummySprite.GetComponent<tk2dSprite>();
			
			
			// Each bound is half the sprite's min or max, added to the piece's position; with the
			// piece at x=2, min.x=-1 and max.x=1, the outline's x must lie between 1.5 and 2.5.
			if(rectSpr.transform.position.x>pieceSprite.transform.position.x+pieceSprite.GetBounds().min.x/2)
			{
				
				if(rectSpr.transform.position.y>pieceSprite.transform.position.y+pieceSprite.GetBounds().min.y/2)
				{
					
					if(rectSpr.transform.position.x<pieceSprite.transform.position.x+pieceSprite.GetBounds().max.x/2)
					{
						if(rectSpr.transform.position.y<pieceSprite.transform.position.y+pieceSprite.GetBounds().max.y/2)
						{
							
							
							
							
							// Tags must parse as integers; under 100 means unplaced, and adding
							// 100 makes this test fail afterwards, so each pair counts once.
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
	
	
	IEnumerator postBoneAdjustemen(GameObject obj)
	{
		GameObject.Find("sstar").transform.position=obj.transform.position;
		GameObject.Find("sstar").particleSystem.Play();
		GameObject.Find("bell").audio.Play();
		// Only the coroutine started by the sixth placement passes this.
		if(piecesDone==bonePieces.Count)
		{
			GameObject.Find("bigBone").GetComponent<tk2dSprite>().color=new Color(1,1,1,1f);
			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(GameObject.Find("bonePuzzle"),iTween.Hash("y",-9f,"time",1.5f,"easeType",iTween.EaseType.easeInBack));
			GameManager.Instance.bonePlaceDone=true;
			plaster.SetActive(true);
			iTween.MoveTo(GameObject.Find("tray"),iTween.Hash("x",1.39f,"time",0.5f,"easeType",iTween.EaseType.linear));
		}
		yield return new WaitForSeconds(1f);
		GameObject.Find("sstar").particleSystem.Stop();
	}
	
	
}
