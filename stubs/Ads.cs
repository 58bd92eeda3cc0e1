// Stand-in for the ad and analytics services (AdsHandler, AdsController, FlurryAgent) and the native SDK helper (TestingSDK): not rebuilt, prints each call.
using System;
using System.Net.NetworkInformation;
using UnityEngine;

public class AdsHandler
{
	private static AdsHandler instance;
	public static AdsHandler Instance {
		get {
			if (instance == null)
				instance = new AdsHandler();
			return instance;
		}
	}

	// The phone's native helper; set by loadAndroidNative, its calls are printed.
	public AndroidJavaObject obj;

	public void ShowAdmobInterstitial() { Console.WriteLine("Ads: ShowAdmobInterstitial"); }
	public void HideAdmob() { Console.WriteLine("Ads: HideAdmob"); }
	public void InitializeAdmobInterstitial() { Console.WriteLine("Ads: InitializeAdmobInterstitial"); }
	public void ShowLeadboltInterstitial() { Console.WriteLine("Ads: ShowLeadboltInterstitial"); }
	public void ShowChartboost() { Console.WriteLine("Ads: ShowChartboost"); }
	public void LoadZalvozoMoreFun() { Console.WriteLine("Ads: the more-fun page (LoadMoreFun)"); }

	public void LogEventGoogleAnalytic(string eventName)
	{
		Console.WriteLine("Analytics: Google Analytics event \"" + eventName + "\"");
	}

	public void loadAndroidNative()
	{
		Console.WriteLine("Ads: loadAndroidNative");
		obj = new AndroidJavaObject("com.unity3d.player.UnityPlayer");
	}
}

public static class AdsController
{
	public static void showLeadboltInterstitialManually() { Console.WriteLine("Ads: showLeadboltInterstitialManually"); }
	public static void showLeadboltAudioManually() { Console.WriteLine("Ads: showLeadboltAudioManually"); }
}

public class FlurryAgent
{
	private static FlurryAgent instance;
	public static FlurryAgent Instance {
		get {
			if (instance == null)
				instance = new FlurryAgent();
			return instance;
		}
	}

	public void logEvent(string eventName)
	{
		Console.WriteLine("Analytics: Flurry event \"" + eventName + "\"");
	}
}

public static class TestingSDK
{
	// Test hook: when set, NetworkConnected answers this instead of looking at the machine.
	public static bool? networkConnectedForTests;

	public static bool NetworkConnected()
	{
		bool connected;
		if (networkConnectedForTests.HasValue)
			connected = networkConnectedForTests.Value;
		else
			connected = MachineHasNetwork();
		Console.WriteLine("TestingSDK: NetworkConnected -> " + (connected ? "true" : "false"));
		return connected;
	}

	static bool MachineHasNetwork()
	{
		try {
			foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces()) {
				if (ni.OperationalStatus == OperationalStatus.Up && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
					return true;
			}
		}
		catch (Exception) {
		}
		return false;
	}

	public static void showMessageDialog(string message)
	{
		Console.WriteLine("TestingSDK: showMessageDialog \"" + message + "\"");
	}
}
