using UnityEngine;

/// <summary>
/// What the scenes share: made on first use and kept across level loads, as statics are.
/// </summary>
public class GameManager {

	private static GameManager instance;
	public static GameManager Instance {
		get {
			if (instance == null)
				instance = new GameManager();
			
			return instance;
		}
	}
	
	// The scene to go back to from the store.
	public int i_SceneNo;
	public bool onceLaterPressed;
	public bool isDialogVisible;
	public bool restoreButtonClicked;
	public bool tableSceneCleared;
	// The character chosen in the foot selection, 1 to 4.
	public int moldSelected;
	// False while a finger holds a dragged object; no finger is down at the start.
	public bool istouchUp = true;
	public bool bonePlaceDone;
}
