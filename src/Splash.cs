/*
 * Shows a splash scene that loads scene index 1 after five seconds. Meanwhile it spawns animated
 * insects every 0.6 seconds that walk toward the object "gm1", and each start adds one to the
 * stored "rating_dialog" count. A tapped insect is sent back here to onButton, which stops it,
 * plays its squash clip and then shows stars where it died.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {

	private int counter;

	public tk2dSpriteAnimation anim;

	// Use this for initialization
	void Start () {
		// Drawn above the insects, which use sorting order 8.
		GameObject.Find ("starsOnKill").renderer.sortingOrder = 20;

		StartCoroutine (postToMain ());


		int x = PlayerPrefs.GetInt ("rating_dialog", 0);
		x++;
		PlayerPrefs.SetInt ("rating_dialog", x);



		StartCoroutine (produceInsects ());
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator postToMain(){
		yield return new WaitForSeconds (5f);

		Application.LoadLevel (1);
	}

	/// <summary>
	/// Restarts itself at its end, so roughly eight insects appear before the scene changes at five
	/// seconds.
	/// </summary>
	IEnumerator produceInsects(){
		yield return new WaitForSeconds (0.6f);

		counter++;
		GameObject insect = new GameObject("insect"+counter);
		// The integer upper bound is exclusive, so the parent is one of p1 to p11.
		insect.transform.parent = GameObject.Find("p"+Random.Range(1,12)).transform;

		tk2dSprite insectSprite = insect.AddComponent<tk2dSprite>();
		insectSprite.Collection = GameObject.Find("wall").GetComponent<tk2dSprite>().Collection;
		// Gives 1 to 4; the tag keeps this number so onButton can rebuild the clip names.
		int insectNo = Random.Range(1,5);
		insect.tag = "" + insectNo;
		insectSprite.SetSprite(insectSprite.Collection.GetSpriteIdByName("insect"+insectNo));

		insectSprite.transform.localPosition = new Vector3(0,0,0);
		insectSprite.FlipX = true;
		insectSprite.transform.localScale = new Vector3(0.7f,0.7f,0);
		insectSprite.SortingOrder = 8;

		
		insect.AddComponent<tk2dSpriteAnimator>();
		insect.GetComponent<tk2dSpriteAnimator>().Library = anim;
		insect.GetComponent<tk2dSpriteAnimator>().GetClipByName("insect"+insectNo);
		insect.GetComponent<tk2dSpriteAnimator>().Play("insect"+insectNo);
				
		insect.AddComponent<tk2dButton>();
		insect.GetComponent<tk2dButton>().viewCamera = GameObject.Find("tk2dCamera").camera ;
		insect.GetComponent<tk2dButton>().targetObject = this.gameObject ;
		insect.GetComponent<tk2dButton>().messageNameTD = "onButton" ;
		insect.GetComponent<tk2dButton>().sendObject = true ;

		iTween.MoveTo (insect, iTween.Hash ("position", GameObject.Find ("gm" + 1).transform.position, "time", Random.Range (5.5f, 8.5f), "easeType", iTween.EaseType.linear));

		StartCoroutine (produceInsects());

	}

	IEnumerator onButton(GameObject btn){

		GameObject.Find ("squishSound").audio.Play ();

		int i = int.Parse (btn.tag);
		
		btn.GetComponent<tk2dSpriteAnimator>().Stop();
		// For tag 3 this plays the clip "insect3_3".
		btn.GetComponent<tk2dSpriteAnimator>().Play("insect"+ i +"_"+ i);

		iTween.Stop (btn);

		// Lets the squash clip show before the stars appear.
		yield return new WaitForSeconds(0.5f);

		GameObject.Find ("starsOnKill").transform.position = btn.transform.position ;
		GameObject.Find ("starsOnKill").particleSystem.Play ();
		GameObject.Find ("sparkle").audio.Play ();

		btn.SetActive (false);
	}
}
