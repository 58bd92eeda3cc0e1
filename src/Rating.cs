/*
 * Runs a rating dialog with three public handlers, and each one first sets GameManager's
 * onceLaterPressed flag. Two of them slide this object off to the left and then open an outside
 * page: a mail draft or a store listing. The third destroys the dialog object, which it finds by
 * name.
 */
using UnityEngine;

public class Rating : MonoBehaviour {

	GameObject rateUsDialog;
	
	// Use this for initialization
	void Start () {
        rateUsDialog = GameObject.Find("RatingDialog");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SendEmail()
    {
        GameManager.Instance.onceLaterPressed = true;
        // This tweens the object to x = -6 at its current y over half a second with a bouncing
        // ease. The page opens at once and does not wait for the tween.
        iTween.MoveTo(gameObject, iTween.Hash(
               "position"+"",new Vector3(-6,gameObject.transform.position.y,0),
               "easeType",iTween.EaseType.easeInBounce,
               "time",.5f,
               "oncompletetarget",gameObject
         ));

        string email = "feedback@zalvozostudio.com";
        string subject = MyEscapeURL("Feeback");
        string body = MyEscapeURL("");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }
    string MyEscapeURL(string url)
    {
        // EscapeURL turns spaces into "+", which mail clients show as is in a mailto subject or
        // body; swapping to "%20" fixes that, e.g. "a b" becomes "a+b" and then "a%20b".
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void rateUs()
    {
        GameManager.Instance.onceLaterPressed = true;
        iTween.MoveTo(gameObject, iTween.Hash(
               "position" + "", new Vector3(-6, gameObject.transform.position.y, 0),
               "easeType", iTween.EaseType.easeInBounce,
               "time", .5f,
               "oncompletetarget", gameObject
         ));
        // The time is saved as text in the device's culture format, so any code that reads
        // "RatingDate" back must parse it with the same culture.
        PlayerPrefs.SetString("RatingDate", System.DateTime.Now.ToString());
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zalvozo.princess.kitchen.wash");
    
    }
    public void destroyDialog(){
        GameManager.Instance.onceLaterPressed = true;
        Destroy(GameObject.Find("RatingDialog"));
    }
}
