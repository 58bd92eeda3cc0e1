using UnityEngine;
using System.Collections;

/// <summary>
/// Stage screen handler; the lock checks below only set once and do nothing else.
/// </summary>
public class FootSelection : MonoBehaviour {


	//bool of once
	bool once=false;
	//time
	float time=0;
	//Conter for counting
	int counter=0;
	
	
	void Start(){
		GameManager.Instance.i_SceneNo = 2;
		//seconed_level_lock
		if(PlayerPrefsX.GetBool("seconed_level_lock",true)==false){
		}
		
		//forth_level_lock
		if(PlayerPrefsX.GetBool("forth_level_lock",true)==false){
		}
		
		
		// "removeads" defaults to true, so ads show unless the flag was saved as false.
		if (PlayerPrefsX.GetBool("removeads",true)) {
			AdsHandler.Instance.InitializeAdmobInterstitial();
			AdsController.showLeadboltInterstitialManually();
		}
		
		
	}
	
	void Update(){
		
		// On Android the back key leaves for scene 1; GetKeyDown is true only in the frame the key
		// goes down, so the surgery's back press, still held here, does not leave again.
		if(Application.platform == RuntimePlatform.Android){
			if(Input.GetKeyDown(KeyCode.Escape)){
				
				// The background music object is destroyed first so it does not carry over into
				// scene 1.
				Destroy(GameObject.Find("bgSound"));
				Application.LoadLevel(1);
				
			}
		}
		
		//if seconed level is unlocked
		if(PlayerPrefsX.GetBool("seconed_level_lock",true)==false){
			if(once==false){
				once=true;
			}
		}
		
		
	
		
		//if forth level is unlocked
		if(PlayerPrefsX.GetBool("forth_level_lock",true)==false){
			if(once==false){
				once=true;
				
			}
		}
		
		
		//if forth or seconed level is unlocked
		if(PlayerPrefsX.GetBool("forth_level_lock",true)==false || 
		PlayerPrefsX.GetBool("seconed_level_lock",true)==false){
			if(once==false){
				once=true;
			}
		}
	
	
	
	}
	
	IEnumerator btnEvents(int i){
		
		yield return new WaitForSeconds(.5f);
		// The chosen foot's character goes on to the storyboard.
		GameManager.Instance.moldSelected = i;
		Application.LoadLevel(3);
		
		
		
	}
	 void onback(){
		Destroy(GameObject.Find("bgSound"));
		
		Application.LoadLevel(1);
	}
	
}
