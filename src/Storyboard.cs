/*
 * Shows the scene for the selected mold and, when run as a coroutine, plays its tear effect before
 * changing scene. Start and postCompleted both key off GameManager.Instance.moldSelected: Start
 * hides the other molds' backgrounds, while postCompleted plays the matching tear pair, waits two
 * seconds, then starts a wind transition.
 */
using UnityEngine;
using System.Collections;

public class Storyboard : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GameObject.Find("tear1").renderer.sortingOrder = 6;
        GameObject.Find("tear11").renderer.sortingOrder = 6;

        GameObject.Find("tear2").renderer.sortingOrder = 6;
        GameObject.Find("tear22").renderer.sortingOrder = 6;

        GameObject.Find("tear3").renderer.sortingOrder = 6;
        GameObject.Find("tear33").renderer.sortingOrder = 6;

        GameObject.Find("tear4").renderer.sortingOrder = 6;
        GameObject.Find("tear44").renderer.sortingOrder = 6;

	    for (int i =1;i<5;i++) {
	        // Indices 1 to 4 are checked; with moldSelected 2, bg1, bg3 and bg4 and their "-2"
	        // twins are deactivated.
	        if (i == GameManager.Instance.moldSelected) continue;
            GameObject.Find("bg" + i).SetActive(false);
            GameObject.Find("bg" + i + "-2").SetActive(false);
	    }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator postCompleted()
    {
        GameObject.Find("flip").GetComponent<AudioSource>().Play();
        GameObject.Find("IT HURTS").GetComponent<AudioSource>().Play();

        GameObject.Find("tear" + GameManager.Instance.moldSelected).particleSystem.Play();
        // The second name repeats the index, so mold 3 plays "tear3" and "tear33".
        GameObject.Find("tear" + GameManager.Instance.moldSelected + GameManager.Instance.moldSelected).particleSystem.Play();

        yield return new WaitForSeconds(2f);
        GameObject.Find("SPIN").GetComponent<AudioSource>().Play();

        // Loaded level 1 leads to scene 2; any other level leads to scene 4.
        Prime31.TransitionKit.WindTransition wind = new Prime31.TransitionKit.WindTransition
        {
            nextScene = Application.loadedLevel == 1 ? 2 : 4,
            duration = 2f,
            size = .3f
        };
        Prime31.TransitionKit.TransitionKit.instance.transitionWithDelegate(wind);
    }
}
