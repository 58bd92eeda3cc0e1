using UnityEngine;

/// <summary>
/// Press effect: its object grows a little while it is touched and goes back when let go.
/// </summary>
public class ButtonEffect : MonoBehaviour {

	Vector3 scale;

	void OnMouseDown(){
		scale = transform.localScale;
		transform.localScale = scale * 1.1f;
	}

	void OnMouseUp(){
		transform.localScale = scale;
	}
}
