/*
 * Runs the end-of-level screen of a Unity scene: it slides a result panel in and out, handles the
 * capture and share buttons, posts a screenshot to Facebook and switches scenes. Sharing runs
 * CallFBInit, then OnInitComplete hides the toolbox and logs in, then LoginCallback starts
 * TakeScreenshot, which posts a PNG to me/photos, and finally Callback hides the wait dialog and
 * logs out. Capturing runs CaptureScreen, which hides the buttons and writes screenshot.png; the
 * screenShotCapture callback then has native code save it and restores the buttons. The toolbox
 * found in Start is shared by both flows.
 */
using System;
using UnityEngine;
using System.Collections;

public class FSCMainScript : MonoBehaviour {
	
	private static FSCMainScript instance;
	public static FSCMainScript Instance {
		get {
			if (instance == null)
				instance = new FSCMainScript();
			
			return instance;
		}
	}
	
	public string ApiQuery = string.Empty;
	
	private GameObject BtnHome,BtnReplay,BtnCapture,BtnFacebook,toolbox;
	
	public GameObject btn;
	
	void Awake () {
		// Assigning the scene component here lets Instance return it once Awake has run.
		instance = this;
	}
	
	void Start () {
		
		
		// disableButtons and enableButtons use this reference, so an object named "buttons" must
		// exist before either is called.
		toolbox = GameObject.Find ("buttons");
		AdsHandler.Instance.loadAndroidNative ();
	}

	IEnumerator onBtn(){
		
		// The button stays hidden for the whole 5.5 second sequence: 5 s on screen plus the 0.5 s
		// return tween.
		btn.SetActive (false);
		// FridgeScene uses its own positions: in to x 0.9 and back to 2.423413, where other scenes
		// go to -1.39 and back to 0.
		if(Application.loadedLevelName.Contains("FridgeScene")){
			
			iTween.MoveTo(GameObject.Find("FinalSceneObject"),iTween.Hash("x",0.9f,"time",0.5f));
		}
		else{
			
			iTween.MoveTo(GameObject.Find("FinalSceneObject"),iTween.Hash("x",-1.39f,"time",0.5f));
		}
		yield return new WaitForSeconds(5f);
		
		if(Application.loadedLevelName.Contains("FridgeScene")){
			
			iTween.MoveTo(GameObject.Find("FinalSceneObject"),iTween.Hash("x",2.423413f,"time",0.5f));
		}
		else{
			
			iTween.MoveTo(GameObject.Find("FinalSceneObject"),iTween.Hash("x",0f,"time",0.5f));
		}
		
		yield return new WaitForSeconds(0.5f);
		btn.SetActive (true);
		
		
		// The interstitial shows at most once per component, and only while the removeads pref is
		// true, which is also its default when unset.
		if(!once){
			once=true;
			
			if (PlayerPrefsX.GetBool("removeads", true))
			{
				AdsHandler.Instance.ShowChartboost();
			}
		}
		
		
		
	}
	
	bool once=false;
	
	void Update () {
		
	}
	

	public void FacebookButtonUp () {
		
		GameManager.Instance.isDialogVisible =false;
		Debug.Log("hello");
		AdsHandler.Instance.loadAndroidNative ();
		// obj is a native Android object, and each Call names a Java method on it.
		AdsHandler.Instance.obj.Call("isNetworkOnline");
		FlurryAgent.Instance.logEvent("facebook");
	
		AdsHandler.Instance.LogEventGoogleAnalytic("facebook");
	}

	public void CaptureButtonUp () {
		if (!GameManager.Instance.isDialogVisible)
		{
			Debug.Log("hello");
			CaptureScreen ();
		}
		FlurryAgent.Instance.logEvent("Capture");
		AdsHandler.Instance.LogEventGoogleAnalytic("Capture");
	}
	
	void CallFBInit()
	{
		FB.Init(OnInitComplete, OnHideUnity);
	}
	
	void OnInitComplete()
	{
		Debug.Log("FB.Init completed: Is user logged in? " +FB.IsLoggedIn);
		disableButtons ();
		CallFBLogin();
	}
	
	void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game showing? " + isGameShown);
	}
	
	void CallFBLogin()
	{
		FB.Login("email,publish_actions",LoginCallback);
	}
	
	void LoginCallback(FBResult result)
	{
		if (FB.IsLoggedIn)
		{
			StartCoroutine(TakeScreenshot());
			
			AdsHandler.Instance.obj.Call("showWaitDialog");
			enableButtons ();
		}
		else
		{
			enableButtons ();
			Debug.Log("The use is not logged in properly **");
		}
		Debug.Log("LoginCallback****** Called****");
	}

	IEnumerator TakeScreenshot()
	{
		// ReadPixels needs the rendered frame, so capture waits until the end of the frame.
		yield return new WaitForEndOfFrame();
		
		var width = Screen.width;
		var height = Screen.height;
		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0,0,width,height), 0, 0);
		tex.Apply();
		
		
		byte[] screenshot = tex.EncodeToPNG();
		// Once the PNG bytes are encoded the texture is not needed, so it is destroyed right away.
		Destroy(tex);
		var wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot, "InteractiveConsole.png");
		wwwForm.AddField("message", "Look at the royal kitchen of the enchanted castle. Download royal Princess Kitchen Wash now, And help the princesses in thier royal cleanup task!\nhttps://play.google.com/store/apps/details?id=com.zalvozo.princess.kitchen.wash");
		
	
		FB.API("me/photos", Facebook.HttpMethod.POST,  Callback, wwwForm);
	}
	
	void Callback(FBResult result)
	{
		// The dialog is hidden and the user logged out before the result is checked, so both
		// happen on error and on success alike.
		AdsHandler.Instance.obj.Call("hideWaitDialog");
		CallFBLogout ();
		if (result.Error != null)
		{
			Debug.Log ("Error Response:\n" + result.Error);
		}
		else if (!ApiQuery.Contains ("/picture"))
		{
			Debug.Log ("Success Response:\n" + result.Text);
			AdsHandler.Instance.obj.Call("showToast","Photo posted successfully !");
			FlurryAgent.Instance.logEvent("Photo posted successfully");
		}
		else
		{
			Debug.Log ("Success Response:\n");
		}
	}
	
	void CallFBLogout()
	{
		FB.Logout();
	}
	
	public void disableButtons()
	{
		toolbox.SetActive (false);
	}
	
	public void enableButtons()
	{
		Debug.Log ("btn visible");
		toolbox.SetActive (true);
	}
	
	public void CaptureScreen ()
	{	
		Debug.Log ("hello");
		disableButtons ();
		AdsHandler.Instance.loadAndroidNative ();
		
		
		AdsHandler.Instance.obj.Call ("showProgressDialog");
		
		
		string fileCaptureName = "screenshot.png";
		
		// The file name is relative, and screenShotCapture later passes
		// Application.persistentDataPath to the native savePhoto call.
		Application.CaptureScreenshot(fileCaptureName);
		
		AdsHandler.Instance.LogEventGoogleAnalytic("Capture");
		
		
				
		Debug.Log("Application Data-->"+Application.persistentDataPath);
	}
	
	//Enable all buttons and show toast on UI 
	
	public void screenShotCapture()
	{
		
		Debug.Log("call back  of capture screenshot");
		

		AdsHandler.Instance.loadAndroidNative();
			AdsHandler.Instance.obj.Call("savePhoto",Application.persistentDataPath);
		
		AdsHandler.Instance.loadAndroidNative();
		
		AdsHandler.Instance.obj.Call("showToast", "Wallpaper personalized successfully !");
		
		
		enableButtons ();
	}
	

	

	public void AddMask(float x,float y){

		// A copy of DepthMask is placed only inside this rectangle; for example (0,0) places one
		// and (2,0) does nothing.
		if(x>-1.549063 && x<1.986897 && y<3.704161 && y>-2.551768){
			Debug.Log("eating");
			Instantiate(GameObject.Find("DepthMask"),new Vector3(x,y,0),Quaternion.identity);
			// The sound starts only when it is not already playing, so repeated calls do not
			// restart it.
			if(!GameObject.Find("EatSound").audio.isPlaying){
				GameObject.Find("EatSound").audio.Play();
			}
		}
	}
	
	
	
	private void eventHandler(int i){
		
		// Going to scene index 1 destroys the background music object first.
		if(i==1){
			Destroy(GameObject.Find("bgSound"));
		}
		
		Application.LoadLevel(i);
	}
	
	
	Vector3 screenPoint;
	Vector3 offset;
	
}
