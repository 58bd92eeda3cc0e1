using UnityEngine;
using System.Collections;

/// <summary>
/// Makes its object blink, half shown and fully shown in turn, for as long as it is active.
/// </summary>
public class BlinkEffect : MonoBehaviour {

	void OnEnable(){
		StartCoroutine(blink());
	}

	IEnumerator blink(){
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		while(true){
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0.5f);
			yield return new WaitForSeconds(0.5f);
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1);
			yield return new WaitForSeconds(0.5f);
		}
	}
}
