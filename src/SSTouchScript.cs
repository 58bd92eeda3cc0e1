/*
 * Runs a store screen where buttons start Google Play purchases of four product ids and log
 * analytics events, and billing callbacks apply the matching unlocks. OnEnable initializes billing
 * and subscribes handlers to the static GoogleIABManager events, and OnDisable removes the same
 * handlers. Once billing is reported as supported, an inventory query is sent. Both the inventory
 * handler and the purchase handler map product ids to Utils unlock calls. The back buttons load
 * the scene whose number GameManager holds.
 */
using UnityEngine;
using System.Collections.Generic;

public class SSTouchScript : MonoBehaviour {
	private GameObject bgSoundObject;

	void Start () {
		Debug.Log ("First");
		// The object named storeSound is destroyed only when the stored scene number is above 1.
		// With 0 or 1 it is left alone.
		if (GameManager.Instance.i_SceneNo > 1) {
			Destroy(GameObject.Find("storeSound"));
		}
	}
	
	void Update () {
	 
		if (Application.platform == RuntimePlatform.Android){
		
			if(Input.GetKey(KeyCode.Escape))
			{
			}}
	}

	public void backButton()
	{
		Debug.Log("Back button called ..! ");
		// The scene is loaded by build index, so the value in GameManager.Instance.i_SceneNo must
		// be a valid index in the build settings.
		Application.LoadLevel(GameManager.Instance.i_SceneNo);
	}

	public void Buy_All_ButtonClick()
	{
		Debug.Log("All Buy");
		// This call only starts the purchase flow. The unlock happens later, in
		// purchaseSucceededEvent, once billing reports success.
		GoogleIAB.purchaseProduct("pkw_unlock_all");
		AdsHandler.Instance.LogEventGoogleAnalytic("All Unlock");
		FlurryAgent.Instance.logEvent("All Unlock");
	}

	public void BuySecondLevel()
	{
		GoogleIAB.purchaseProduct("pkw_unlock_second_level");
		FlurryAgent.Instance.logEvent("Sink Scene Purchase");
		AdsHandler.Instance.LogEventGoogleAnalytic("Second Shop Scene");
	}

	public void BuyForthLevel()
	{
		GoogleIAB.purchaseProduct("pkw_unlock_forth_level");
		FlurryAgent.Instance.logEvent("Stove Scene Purchase");
		FlurryAgent.Instance.logEvent("Forth Shop Scene");
	}

	public void onRemoveAds()
	{
		GoogleIAB.purchaseProduct("pkw_removeads");
		AdsHandler.Instance.LogEventGoogleAnalytic("removeAds");
	}

	public void onBackButton()
	{
		Application.LoadLevel(GameManager.Instance.i_SceneNo);
	}

	 void OnEnable(){
		Debug.Log("OnEnable called..!");
		// Billing setup reports its result through billingSupportedEvent or
		// billingNotSupportedEvent, whose handlers are subscribed just below.
		GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	void OnDisable(){
		Debug.Log("OnDisable called..!");
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	private void billingSupportedEvent()
	{
		Debug.Log( "**** billingSupportedEvent******" );
		// Products bought before come back through queryInventorySucceededEvent.
		GoogleIAB.queryInventory( new string[] { "pkw_unlock_all", "pkw_unlock_second_level", "pkw_unlock_forth_level", "pkw_removeads" } );
	}
	
	private void billingNotSupportedEvent( string error )
	{
		Debug.Log( "**** billingNotSupportedEvent**** " + error );
	}
	
	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "**** queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		// The loop walks the sku list and reads purchases at the same index. The check below skips
		// indices past the purchase list, so with 4 skus and 1 purchase only i = 0 reads a
		// purchase.
		for(int i=0; i<skus.Count; i++)
		{
		Debug.Log("Sku name-->"+ skus[i].productId);

		if(i >= purchases.Count)
			continue;

		// A product id that matches none of the four branches leaves the purchase without any
		// unlock.
		if(purchases[i].productId.Equals("pkw_unlock_all"))
			{Utils.unlockAll();}
		else if(purchases[i].productId.Equals("pkw_unlock_second_level")){
			Utils.unlock2ndLevel();
		}
		else if(purchases[i].productId.Equals("pkw_unlock_forth_level")){
			Utils.unlock4thLevel();
		}
		else if(purchases[i].productId.Equals("pkw_removeads")){
			Utils.removeads();
		}
		}
	}
	
	private void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "**** queryInventoryFailedEvent: " + error );
	}
	
	private void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "**** purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	
	private void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "**** purchaseSucceededEvent: " + purchase );

		Debug.Log("Sku name-->"+ purchase.productId);

		// This id-to-unlock mapping repeats the one in queryInventorySucceededEvent, so a new
		// product id needs a branch in both places.
		if(purchase.productId.Equals("pkw_unlock_all"))
			Utils.unlockAll();
		else if(purchase.productId.Equals("pkw_unlock_second_level")){
			Utils.unlock2ndLevel();
			}
		else if(purchase.productId.Equals("pkw_unlock_forth_level")){
			Utils.unlock4thLevel();
			}
		else if(purchase.productId.Equals("pkw_removeads")){
			Utils.removeads();
			}
 	}
	
	private void purchaseFailedEvent( string error )
	{
		Debug.Log( "**** purchaseFailedEvent: " + error );
	}
	
	private void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		// Consume results are only logged here. No unlock state changes.
		Debug.Log( "**** consumePurchaseSucceededEvent: " + purchase );
	}
	
	private void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "**** consumePurchaseFailedEvent: " + error );
	}
	
	
}
