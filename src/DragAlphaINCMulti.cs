using UnityEngine;
using System.Collections;

/// <summary>
/// A surgery tool that is dragged like Drag and, while its collider is on and over its target sprites,
/// raises their alpha and plays its particles. Once every target is fully shown it stops its
/// particles and ends its step: it sends
/// messageName with the first target to targetObject (the cotton: postCotonDone to SurgeryScene's
/// object), or starts SurgeryScene.callEffect on effectButton (the x-ray).
/// </summary>
public class DragAlphaINCMulti : Drag {

	public tk2dSprite[] targetSprites;
	public GameObject particle;
	// Alpha added to a target for each frame the tool is over it.
	public float alphaValue = 0.02f;
	public GameObject targetObject;
	public string messageName;
	public GameObject effectButton;

	bool done;

	void Update(){
		if(done)
			return;
		bool rubbing = false;
		bool allShown = true;
		foreach(tk2dSprite spr in targetSprites){
			if(spr.color.a < 1 && !GameManager.Instance.istouchUp && collider.enabled && collider.bounds.Intersects(spr.collider.bounds)){
				spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, Mathf.Min(1, spr.color.a + alphaValue));
				rubbing = true;
			}
			allShown &= spr.color.a >= 1;
		}
		if(rubbing){
			particle.transform.position = transform.position;
			if(!particle.particleSystem.isPlaying)
				particle.particleSystem.Play();
		}else if(particle.particleSystem.isPlaying){
			particle.particleSystem.Stop();
		}
		if(allShown){
			done = true;
			particle.particleSystem.Stop();
			if(targetObject != null)
				targetObject.SendMessage(messageName, targetSprites[0]);
			if(effectButton != null)
				StartCoroutine(SurgeryScene.callEffect(effectButton));
		}
	}
}
