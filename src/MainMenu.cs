/*
 * Runs the main menu scene. Start records scene number 1, starts the intro coroutines, may show
 * the rating dialog, and shows or hides ads based on the stored removeads flag. The intro runs as
 * a chain: mainMenuStartUp plays a wind transition and then starts loadTitleAndButtons, which
 * slides the menu elements in and then starts the repeating loadtitle. Update handles the Android
 * back key and hides ads when the flag turns false. The once field is shared by Start and Update
 * so that HideAdmob is called a single time.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{
	public GameObject character;

	void Start()
	{
		GameManager.Instance.i_SceneNo = 1;
		StartCoroutine(mainMenuStartUp());
		// The key defaults to 0, so the dialog shows when the key is missing and whenever the
		// stored value is a multiple of 3, for example 0, 3 or 6.
		if (PlayerPrefs.GetInt("rating_dialog",0) % 3 == 0)
					StartCoroutine(ShowRateUsDialog());
		if (PlayerPrefsX.GetBool("removeads",true))
		{
						AdsHandler.Instance.ShowAdmobInterstitial();
			FlurryAgent.Instance.logEvent ("MainMenu Scene");
		}
		else
			if(!PlayerPrefsX.GetBool("removeads",true))
		{
			// Setting once here stops Update from calling HideAdmob a second time.
			once =true;
		AdsHandler.Instance.HideAdmob();
		}
	}

	bool once;

	IEnumerator mainMenuStartUp()
	{		

		yield return new WaitForSeconds(1.0f);
		
		Prime31.TransitionKit.WindTransition wind = new Prime31.TransitionKit.WindTransition();
		wind.nextScene = -1;
		wind.duration = 1;
		wind.size = 0.5f;
		Prime31.TransitionKit.TransitionKit.instance.transitionWithDelegate(wind);
		// The transition lasts 1 second, so after this 0.9 s wait the character appears about 0.1
		// s before the transition ends.
		yield return new WaitForSeconds(0.9f);	
		character.SetActive(true);
		StartCoroutine(loadTitleAndButtons());
	}

	/// <summary>
	/// Each element gets a 0.5 s tween, then a wait, then a ping sound. Adding up the waits (0.5 +
	/// 5 × 0.3 + 0.5) gives about 2.5 s before loadtitle starts.
	/// </summary>
	IEnumerator loadTitleAndButtons()
	{
		
		yield return new WaitForSeconds(0.5f);
		
		iTween.MoveTo(GameObject.Find("title"),iTween.Hash("x",-1.98513f,"time",0.5f,"easeType",iTween.EaseType.easeInOutBack));
		yield return new WaitForSeconds(0.3f);	
		GameObject.Find("ping").audio.Play();

		iTween.MoveTo(GameObject.Find("play"),iTween.Hash("x",-2.09f,"time",0.5f,"easeType",iTween.EaseType.easeInOutBack));
		yield return new WaitForSeconds(0.3f);	
		GameObject.Find("ping").audio.Play();

		iTween.MoveTo(GameObject.Find("store"),iTween.Hash("y",-1.869743f,"time",0.5f,"easeType",iTween.EaseType.easeInOutBack));
		yield return new WaitForSeconds(0.3f);	
		GameObject.Find("ping").audio.Play();
		iTween.MoveTo(GameObject.Find("morefun"),iTween.Hash("y",-1.869743f,"time",0.5f,"easeType",iTween.EaseType.easeInOutBack));
		yield return new WaitForSeconds(0.3f);	
		GameObject.Find("ping").audio.Play();

		iTween.MoveTo(GameObject.Find("removeads"),iTween.Hash("y",-1.869743f,"time",0.5f,"easeType",iTween.EaseType.easeInOutBack));
		yield return new WaitForSeconds(0.3f);	
		GameObject.Find("ping").audio.Play();	
		iTween.MoveTo(GameObject.Find("restore"),iTween.Hash("y",-1.869743f,"time",0.5f,"easeType",iTween.EaseType.easeInOutBack));
		yield return new WaitForSeconds(0.5f);	
		GameObject.Find("ping").audio.Play();
		StartCoroutine(loadtitle());
	}
	public IEnumerator ShowRateUsDialog()
	{
		if (!GameManager.Instance.onceLaterPressed)
		{
						yield return new WaitForSeconds (1.0f);
						iTween.MoveTo (GameObject.Find ("RatingDialog"), iTween.Hash ("position", new Vector3 (-0.1140528f, -0.2920271f, 0), "easeType", iTween.EaseType.easeOutBounce, "time", 1.0f, "oncompletetarget", gameObject));
				}
	}


	public void exitGame(string message)
	{
		Application.Quit();
	}

	bool onstart;
	bool onstop;
	



	void Update() {

		
		if(Application.platform==RuntimePlatform.Android)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				
				Debug.Log("hiiiii");
				AdsHandler.Instance.loadAndroidNative();
				
				
				// The alert names this object and its exitGame method, which matches the
				// string-parameter signature of exitGame below.
				AdsHandler.Instance.obj.Call("showAlert","exitGame","MainMenu","Are you sure you want to exit ?");
			}
		}
		
		
		
		

		if(PlayerPrefsX.GetBool("removeads",true)==false)
		{
			if(!once)
			{
				once=true;
			AdsHandler.Instance.HideAdmob();
			}
		}
		
		
		
	}




	/// <summary>
	/// The two waits add up to 7 s between wind transitions. Each pass starts a fresh copy of this
	/// coroutine, so the loop lasts as long as this behaviour runs coroutines.
	/// </summary>
	IEnumerator loadtitle()
	{
		
		Prime31.TransitionKit.WindTransition wind = new Prime31.TransitionKit.WindTransition();
		wind.nextScene = -1;
		wind.duration = 1;
		wind.size = 0.5f;
		Prime31.TransitionKit.TransitionKit.instance.transitionWithDelegate(wind);
		yield return new WaitForSeconds(1.5f);
		yield return new WaitForSeconds(5.5f);
		StartCoroutine(loadtitle());
	}
	IEnumerator loadButton()
	{
		yield return new WaitForSeconds(0.9f);
	}




	void onLetters(int i)
	{
		// For example, i = 3 looks up the object named s3.
		StartCoroutine(letterAction(GameObject.Find("s"+i)));
	}

	IEnumerator letterAction(GameObject obj)
	{

		// MoveFrom places the object at the y of pos and tweens it back to its current position
		// over 0.8 s.
		iTween.MoveFrom(obj,iTween.Hash("y",GameObject.Find("pos").transform.position.y,"time",0.8f));
		yield return new WaitForSeconds(0.3f);	
	}




	IEnumerator btnEvents(int i)
	{
		switch(i)
		{
		case 1:
			
			AdsHandler.Instance.LoadZalvozoMoreFun();
			break;
		// For cases 2 and 11, i is also the level index that gets loaded after the 0.9 s delay.
		case 2:
			yield return new WaitForSeconds(0.9f);
			Application.LoadLevel(i);
			break;
		case 11:

			yield return new WaitForSeconds(0.9f);
			Application.LoadLevel(i);
			break;
		}
	}
	void restore() {
		
		// The restore and the restoreButtonClicked flag only happen when a network connection is
		// reported.
		if(TestingSDK.NetworkConnected())
		{
			StoreKitBinding.restoreCompletedTransactions();
			GameManager.Instance.restoreButtonClicked =true;	
		}
		else
		{
			TestingSDK.showMessageDialog("Internet connectivity problem!");
		}
	}

}
