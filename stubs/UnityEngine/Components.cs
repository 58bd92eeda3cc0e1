// Stand-in for Unity's engine (UnityEngine): built-in components. Physics is not simulated and
// nothing is drawn or heard: colliders give bounds, the rest keep their state.
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;

		/// <summary>World axis-aligned box from position, center and scale; empty when the collider
		/// is disabled or its object inactive, as in Unity.</summary>
		public override Bounds bounds
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy) return new Bounds(Vector3.zero, Vector3.zero);
				var s = transform.lossyScale;
				var worldSize = Vector3.Scale(s, size);
				worldSize = new Vector3(Mathf.Abs(worldSize.x), Mathf.Abs(worldSize.y), Mathf.Abs(worldSize.z));
				return new Bounds(transform.position + Vector3.Scale(s, center), worldSize);
			}
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool loop;
		public float volume = 1;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>Screen and world coordinates are one to one.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 1;

		public static Camera main
		{
			get
			{
				foreach (var go in Host.objects)
					foreach (var c in go.components)
						if (c is Camera && go.activeInHierarchy && !c.destroyed) return (Camera)c;
				var cam = new GameObject("Main Camera");
				cam.tag = "MainCamera";
				return cam.AddComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}
}
