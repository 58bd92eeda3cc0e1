/*
 * Shows the kitchen stations as blinking buttons and hides each station's lock once saved prefs
 * mark it unlocked, both on start and in every frame. Picking a station flies the camera to a
 * marker named after the button plus "P". It then zooms in step by step until a target factor is
 * passed and loads that station's scene. A locked sink or stove loads scene 11 instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Prime31.TransitionKit;

public class SelectionScene : MonoBehaviour {
	
	ArrayList selectionArray; 
	/// <summary>
	/// These flags make Update deactivate each lock at most once.
	/// </summary>
	bool once1=false;
	bool once2=false;
	bool btnPressed;
	
	void Start () {
		//InitializeObjects
		initializeObjects();
			
		// PlayerPrefsX.GetBool falls back to true here, so a level whose key was never saved
		// counts as locked.
		if(!PlayerPrefsX.GetBool("forth_level_lock",true)){
			GameObject.Find("lock1").SetActive(false);
		}
		
		if(!PlayerPrefsX.GetBool("seconed_level_lock",true)){
			GameObject.Find("lock2").SetActive(false);
		}


		// A missing "removeads" key also reads as true, so ads run unless the key was stored as
		// false.
		if (PlayerPrefsX.GetBool("removeads",true)) {
			AdsHandler.Instance.ShowLeadboltInterstitial();
			AdsHandler.Instance.InitializeAdmobInterstitial();
			FlurryAgent.Instance.logEvent("Selection Scene");
		}

		
	}
	
	
	void Update(){
		if(!PlayerPrefsX.GetBool("forth_level_lock",true) && !once1){
			once1 = true;
			GameObject.Find("lock1").SetActive(false);
		}
		

		
		if(!PlayerPrefsX.GetBool("seconed_level_lock",true) && !once2){
			once2 = true;
			GameObject.Find("lock2").SetActive(false);
		}

		
		
		if(Application.platform == RuntimePlatform.Android){
			// GetKey stays true in every frame while the key is held, not only in the frame it
			// goes down.
			if(Input.GetKey(KeyCode.Escape)){
				
				
				Application.LoadLevel(1);
				
			}
		}
		
		
	
	
		
	}
	
	
	
	
	void initializeObjects(){
		selectionArray = new ArrayList();
		
		// Each child of "buttons" is stored in order and gets its own BlinkEffect.
		for(int i=0;i<GameObject.Find("buttons").transform.childCount;i++){
			GameObject g = GameObject.Find("buttons").transform.GetChild(i).transform.gameObject;
			selectionArray.Add(g);
			//add blink effect
			g.AddComponent<BlinkEffect>();
		}
		
		// Once the table scene has been cleared, the table button shows its alternate sprite.
		if(GameManager.Instance.tableSceneCleared){
			GameObject.Find("table").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("table").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("Kitchen_Table_Button2"));
		}
		
	}
	
	IEnumerator loadtitle(){
		var wind = new WindTransition()
					{
						nextScene = -1,
						duration = 1,
						size = .5f
						
					};
		
		TransitionKit.instance.transitionWithDelegate( wind );
		yield return new WaitForSeconds (5.5f);
	}
	 void onSelection(GameObject gm){
		
		// Nothing here resets btnPressed, so only the first selection in this scene takes effect.
		if(!btnPressed){
			btnPressed = true;
			switch(gm.transform.name){
			case "sink":
			// An unlocked sink leads to scene 8 and a locked one to scene 11; the stove below
			// follows the same pattern with scenes 6 and 11.
			if(!PlayerPrefsX.GetBool("seconed_level_lock",true)){
				iTween.MoveTo(GameObject.Find("tk2dCamera"),iTween.Hash(
					"position",GameObject.Find(gm.transform.name+"P").transform.position,
					"time",1.5f,
					"easeType",iTween.EaseType.easeInBounce
				));
				StartCoroutine(camerZoom(4,8));
			}else{
				iTween.MoveTo(GameObject.Find("tk2dCamera"),iTween.Hash(
					"position",GameObject.Find(gm.transform.name+"P").transform.position,
					"time",1.5f,
					"easeType",iTween.EaseType.easeInBounce
				));	
				StartCoroutine(camerZoom(4,11));
			}
				break;
			case "oven":
				iTween.MoveTo(GameObject.Find("tk2dCamera"),iTween.Hash(
					"position",GameObject.Find( gm.transform.name+"P").transform.position,
					"time",1.5f,
					"easeType",iTween.EaseType.easeInBounce
	            ));
				StartCoroutine(camerZoom(4,10));
				break;
			case "fridge":
				iTween.MoveTo(GameObject.Find("tk2dCamera"),iTween.Hash(
					"position",GameObject.Find(gm.transform.name+"P").transform.position,
					"time",1.5f,
					"easeType",iTween.EaseType.easeInBounce
				));
				StartCoroutine(camerZoom(3,4));
				break;
			case "table":
				iTween.MoveTo(GameObject.Find("tk2dCamera"),iTween.Hash(
					"position",GameObject.Find(gm.transform.name+"P").transform.position,
					"time",1.5f,
					"easeType",iTween.EaseType.easeInBounce
				));
				StartCoroutine(camerZoom(3,3));
				break;
			case "stove":
			if(!PlayerPrefsX.GetBool("forth_level_lock",true)){
				iTween.MoveTo(GameObject.Find("tk2dCamera"),iTween.Hash(
					"position",GameObject.Find(gm.transform.name+"P").transform.position,
					"time",1.5f,
					"easeType",iTween.EaseType.easeInBounce
				));
				StartCoroutine(camerZoom(4,6));
			}else{
				iTween.MoveTo(GameObject.Find("tk2dCamera"),iTween.Hash(
					"position",GameObject.Find(gm.transform.name+"P").transform.position,
					"time",1.5f,
					"easeType",iTween.EaseType.easeInBounce
				));
				StartCoroutine(camerZoom(4,11));
			}
				break;
			}
			
		}
	}
	
	/// <summary>
	/// Each pass waits one frame, adds 0.01 to the zoom factor and starts a fresh coroutine.
	/// Starting from 1.0 with f = 4, this takes about 301 passes before the scene loads.
	/// </summary>
	IEnumerator camerZoom(float f,int sceneNo){
		yield return new WaitForSeconds(.0001f);
		
		// The test uses <=, so the factor has to go past f, not just reach it, before the level
		// loads.
		if(GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>().ZoomFactor <= f){
			GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>().ZoomFactor += .01f;
			StartCoroutine(camerZoom(f,sceneNo));
		}else{
			Application.LoadLevel (sceneNo);
		}
		
	}
	
	
}
