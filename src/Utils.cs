using UnityEngine;

/// <summary>
/// Unlocks what a product bought in the store opens. Every scene reads these flags with
/// PlayerPrefsX.GetBool(key, true), so false means unlocked, or ads removed.
/// </summary>
public class Utils {

	public static void unlockAll(){
		unlock2ndLevel();
		unlock4thLevel();
	}

	// The sink.
	public static void unlock2ndLevel(){
		PlayerPrefsX.SetBool("seconed_level_lock", false);
	}

	// The stove.
	public static void unlock4thLevel(){
		PlayerPrefsX.SetBool("forth_level_lock", false);
	}

	public static void removeads(){
		PlayerPrefsX.SetBool("removeads", false);
	}
}
