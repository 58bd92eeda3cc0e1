/*
 * Runs the closing scene. On start it sets sprite draw order, leaves only the selected character
 * visible, slides four buttons in with elastic easing, and halts the ambulance tire spins after
 * half a second. btnEvents loads a level by index. onAmbulance swaps which of the two ambulances
 * is parked. The two flags record which ambulance is parked and block a new swap while one is in
 * progress.
 */
using UnityEngine;
using System.Collections;

public class FinalScene : MonoBehaviour {
	/// <summary>
	/// onstart is true while ambulance2 is the parked one; onstop is true while a swap is in
	/// progress.
	/// </summary>
	private bool onstart=false,onstop=false;
	// Use this for initialization
	void Start () {
		GameObject.Find("p1").renderer.sortingOrder = 20;
		GameObject.Find("splashSmoke").renderer.sortingOrder = 15;
		GameObject.Find("splashSmoke1").renderer.sortingOrder = 15;
		StartCoroutine(onAmbulance1());
		// Checks character1 to character4. A moldSelected outside 1–4 hides all four.
		for(int i=1;i<5;i++){
			if(i!=GameManager.Instance.moldSelected)
			GameObject.Find("character"+i).SetActive(false);
		}
		iTween.MoveTo(GameObject.Find("home"), iTween.Hash("x", 1.61,"time",0.8f,"easeType", iTween.EaseType.easeInOutElastic));
		iTween.MoveTo(GameObject.Find("fb"), iTween.Hash("x", 0.5,"time",0.6f,"easeType", iTween.EaseType.easeInOutElastic));
		iTween.MoveTo(GameObject.Find("restart"), iTween.Hash("x", -0.64,"time",0.8f,"easeType", iTween.EaseType.easeInOutElastic));
		iTween.MoveTo(GameObject.Find("capture"), iTween.Hash("x", -1.84,"time",0.8f,"easeType", iTween.EaseType.easeInOutElastic));
	}
	IEnumerator onAmbulance1(){
		// Lets the tire tweens run for 0.5 seconds before they are switched off.
		yield return new WaitForSeconds(0.5f);
		// stopping ambulance1 continious tireMovement
		GameObject.Find("tire1").GetComponent<iTween>().isRunning = false;
		GameObject.Find("tire2").GetComponent<iTween>().isRunning = false;
		GameObject.Find("tire11").GetComponent<iTween>().isRunning = false;
		GameObject.Find("tire22").GetComponent<iTween>().isRunning = false;
	}
	// Update is called once per frame
	void Update () { }
	void btnEvents(int i){
		// Only index 1 destroys bgSound before loading; every other index leaves it in place.
		if(i==1)
		Destroy(GameObject.Find("bgSound"));
		Application.LoadLevel(i);
	}
	IEnumerator onAmbulance(){
		// While onstop is set, neither branch matches, so a call made during a swap does nothing.
		if(!onstart && !onstop){
			onstart=true;onstop=true;
			iTween.MoveTo(GameObject.Find("ambulance1"), iTween.Hash("x", 5f,"time",1f));
			GameObject.Find("tire1").GetComponent<iTween>().isRunning = true;
			GameObject.Find("tire2").GetComponent<iTween>().isRunning = true;
			yield return new WaitForSeconds(1f);
			// A time of 0 snaps ambulance1 to x = -5 off the left edge, so it is already placed
			// there for the reverse swap.
			iTween.MoveTo(GameObject.Find("ambulance1"), iTween.Hash("x", -5f,"time",0f));
			iTween.MoveTo(GameObject.Find("ambulance2"), iTween.Hash("x", -0.7254804f,"time",1f));
			GameObject.Find("tire11").GetComponent<iTween>().isRunning = true;
			GameObject.Find("tire22").GetComponent<iTween>().isRunning = true;
			yield return new WaitForSeconds(1f);
			GameObject.Find("tire11").GetComponent<iTween>().isRunning = false;
			GameObject.Find("tire22").GetComponent<iTween>().isRunning = false;
			// onstart stays true, so the next call takes the reverse branch.
			onstop=false;
		}else if(onstart && !onstop){
			onstart=false;onstop=true;
			iTween.MoveTo(GameObject.Find("ambulance2"), iTween.Hash("x", -5f,"time",1f));
			GameObject.Find("tire11").GetComponent<iTween>().isRunning = true;
			GameObject.Find("tire22").GetComponent<iTween>().isRunning = true;
			yield return new WaitForSeconds(1f);
			iTween.MoveTo(GameObject.Find("ambulance1"), iTween.Hash("x", -0.7254804f,"time",1f));
			iTween.MoveTo(GameObject.Find("ambulance2"), iTween.Hash("x", 5f,"time",0d));
			GameObject.Find("tire1").GetComponent<iTween>().isRunning = true;
			GameObject.Find("tire2").GetComponent<iTween>().isRunning = true;
			yield return new WaitForSeconds(1f);
			GameObject.Find("tire1").GetComponent<iTween>().isRunning = false;
			GameObject.Find("tire2").GetComponent<iTween>().isRunning = false;
			onstop=false;
		}
	}
}
