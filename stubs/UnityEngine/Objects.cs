// Stand-in for Unity's engine (UnityEngine): the scene graph. Objects live in one global scene
// (see Host); a destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Destruction happens at once, in this call, unlike Unity, which delays it until after the
		/// current Update loop; a destroyed object compares equal to null straight after the call.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			var go = obj as GameObject;
			if (go != null) go.DestroyTree(true);
			else (obj as Component)?.DestroyComponent();
		}

		/// <summary>
		/// The rotation argument is ignored here, unlike Unity, which applies it. The result is
		/// always the copied GameObject, even when a component is passed, whereas Unity returns the
		/// clone of that component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var go = original as GameObject ?? (original as Component)?.gameObject;
			var copy = go.CloneTree(null);
			copy.transform.position = position;
			return copy;
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a)) return IsNull(b);
			return !IsNull(b) && ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform ownTransform;
		bool active = true;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.gameObject = this;
			components.Add(ownTransform);
			Host.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Finds an active object by name; with no scene loaded, a missing one is made as a
		/// blank placeholder, as the scene would have held it.</summary>
		public static GameObject Find(string name)
		{
			foreach (var go in Host.objects.ToArray())
				if (go.name == name && go.activeInHierarchy) return go;
			// A missing or inactive name gives a new object here, unlike Unity, which returns
			// null.
			return new GameObject(name);
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool before = activeInHierarchy;
			if (!value && before) foreach (var go in ActiveTree()) go.NotifyActive(false);
			active = value;
			if (value && !before && activeInHierarchy) foreach (var go in ActiveTree()) go.NotifyActive(true);
		}

		/// <summary>This object and its descendants that are active as far as this object.</summary>
		internal IEnumerable<GameObject> ActiveTree()
		{
			if (!active) yield break;
			yield return this;
			foreach (var child in ownTransform.children.ToArray())
				foreach (var go in child.gameObject.ActiveTree()) yield return go;
		}

		void NotifyActive(bool on)
		{
			foreach (var c in components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null) continue;
				if (on) Host.Enable(mb);
				else if (mb.enabled) Host.Disable(mb);
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			var mb = c as MonoBehaviour;
			if (mb != null && activeInHierarchy) Host.Enable(mb);
			return c;
		}

		/// <summary>Null for a missing component of the game's own classes; a stand-in type the scene
		/// would have held is attached blank.</summary>
		public T GetComponent<T>() where T : Component
		{
			foreach (var c in components)
				if (c is T && !c.destroyed) return (T)c;
			// A missing component is attached and returned here for engine types that are neither
			// abstract nor MonoBehaviour, and Collider becomes a BoxCollider; Unity returns null
			// for any missing component.
			var type = typeof(T) == typeof(Collider) ? typeof(BoxCollider) : typeof(T);
			if (type.Assembly != typeof(GameObject).Assembly || type.IsAbstract || type == typeof(MonoBehaviour)) return null;
			return (T)AddComponent(type);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>Calls the method of that name, of any visibility, on each behaviour here; one that
		/// returns IEnumerator is started as a coroutine.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (var c in components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				var method = Host.FindMethod(mb.GetType(), methodName, value != null);
				if (method == null) continue;
				received = true;
				var args = method.GetParameters().Length == 0 ? new object[0] : new[] { value };
				Host.Invoke(mb, method, args);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Host.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
		}

		internal void DestroyTree(bool detach)
		{
			if (destroyed) return;
			if (activeInHierarchy) foreach (var go in ActiveTree()) go.NotifyActive(false);
			foreach (var child in ownTransform.children.ToArray()) child.gameObject.DestroyTree(false);
			foreach (var c in components.ToArray())
			{
				if (c is MonoBehaviour) Host.Call((MonoBehaviour)c, "OnDestroy");
				c.destroyed = true;
				Host.StopCoroutines(c as MonoBehaviour);
			}
			if (detach && ownTransform.parent != null) ownTransform.parent.children.Remove(ownTransform);
			destroyed = true;
			Host.objects.Remove(this);
		}

		internal GameObject CloneTree(Transform parent)
		{
			var copy = new GameObject(parent == null ? name + "(Clone)" : name);
			copy.tag = tag;
			copy.active = active;
			if (parent != null) copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (var c in components)
			{
				if (c is Transform || c.destroyed) continue;
				var clone = c.CloneFor(copy);
				copy.components.Add(clone);
				var mb = clone as MonoBehaviour;
				if (mb != null && copy.activeInHierarchy) Host.Enable(mb);
			}
			foreach (var child in ownTransform.children) child.gameObject.CloneTree(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
		public Camera camera { get { return gameObject.camera; } }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		internal Component CloneFor(GameObject owner)
		{
			// The copy is shallow, so fields that point at objects inside the original hierarchy
			// still point at the originals; Unity's Instantiate remaps such references to their
			// clones.
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			var mb = c as MonoBehaviour;
			if (mb != null) { mb.awoken = false; mb.started = false; }
			return c;
		}

		internal void DestroyComponent()
		{
			if (this is Transform) return;
			var mb = this as MonoBehaviour;
			if (mb != null)
			{
				if (mb.enabled && gameObject.activeInHierarchy) Host.Disable(mb);
				Host.Call(mb, "OnDestroy");
				Host.StopCoroutines(mb);
			}
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				var mb = this as MonoBehaviour;
				if (mb == null || gameObject == null || !gameObject.activeInHierarchy) return;
				if (value) Host.Enable(mb); else Host.Disable(mb);
			}
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal double resumeAt = -1;
		internal int resumeFrame = -1;
		internal bool endOfFrame, done;
		internal Coroutine waitingOn;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Host.StopCoroutines(this); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 local;
		Vector3 scale = Vector3.one;

		/// <summary>
		/// The rotation is a plain field here, and the local and world angles are the same value,
		/// unlike Unity, where eulerAngles combines the parent's rotation.
		/// </summary>
		public Vector3 eulerAngles;
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 lossyScale
		{
			get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); }
		}

		public Vector3 position
		{
			// The world position is worked out from the parent's position and scale only, ignoring
			// rotation, unlike Unity, which also rotates the local offset.
			get { return parentTransform == null ? local : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, local); }
			set { local = parentTransform == null ? value : Divide(value - parentTransform.position, parentTransform.lossyScale, local); }
		}

		/// <summary>Reparenting keeps the world position and scale, as Unity does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				var world = position;
				var worldScale = lossyScale;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
				if (value != null) scale = Divide(worldScale, value.lossyScale, scale);
				else scale = worldScale;
			}
		}

		static Vector3 Divide(Vector3 v, Vector3 by, Vector3 keep)
		{
			return new Vector3(by.x == 0 ? keep.x : v.x / by.x, by.y == 0 ? keep.y : v.y / by.y, by.z == 0 ? keep.z : v.z / by.z);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Only direct children are matched, by exact name, unlike Unity, which also accepts a path
		/// separated by "/".
		/// </summary>
		public Transform Find(string childName)
		{
			foreach (var c in children) if (c.name == childName) return c;
			return null;
		}
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
