// Stand-in for Prime31's TransitionKit: a scene transition. The wind effect is drawing and is not
// rebuilt; the transition prints itself and loads its next scene once its duration has passed.
using System.Collections;
using UnityEngine;

namespace Prime31.TransitionKit
{
	public class WindTransition
	{
		/// <summary>The scene to load, or -1 to play over the current scene and load nothing.</summary>
		public int nextScene = -1;
		public float duration = 0.5f;
		public float size = 0.3f;
	}

	/// <summary>Lives on its own object, made on first use and again after a scene load.</summary>
	public class TransitionKit : MonoBehaviour
	{
		static TransitionKit current;

		public static TransitionKit instance
		{
			get
			{
				if (current == null) current = new GameObject("TransitionKit").AddComponent<TransitionKit>();
				return current;
			}
		}

		public void transitionWithDelegate(WindTransition transition)
		{
			Debug.Log("TransitionKit: wind transition to scene " + transition.nextScene + " over " + transition.duration + " s");
			StartCoroutine(play(transition.nextScene, transition.duration));
		}

		IEnumerator play(int nextScene, float duration)
		{
			yield return new WaitForSeconds(duration);
			if (nextScene >= 0) Application.LoadLevel(nextScene);
		}
	}
}
