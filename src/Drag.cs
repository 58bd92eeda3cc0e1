using UnityEngine;

/// <summary>
/// Moves its object with the finger, keeping the offset where it was grabbed. istouchUp stays
/// false while the object is held; the rub stages read it to stop their sound and particles.
/// </summary>
public class Drag : MonoBehaviour {

	Vector3 screenPoint;
	Vector3 offset;

	void OnMouseDown(){
		GameManager.Instance.istouchUp = false;
		screenPoint = Camera.main.WorldToScreenPoint(transform.position);
		offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	}

	void OnMouseDrag(){
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		transform.position = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
	}

	void OnMouseUp(){
		GameManager.Instance.istouchUp = true;
	}
}
