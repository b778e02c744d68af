// Stand-in for the Unity engine: not the engine itself, only the members the game's scripts call, so that
// they build and run. Objects, game objects and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public string name;
		// Destroy was called; the object goes at the end of the frame.
		internal bool doomed;
		// Gone: compares equal to null from now on.
		internal bool destroyed;

		static bool Alive(Object o) {
			return (object)o != null && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			return Alive(a) || Alive(b) ? (object)a == (object)b : true;
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		/// <summary>
		/// Compares references only, so a destroyed object does not equal null through Equals here.
		/// In Unity, Equals follows the same null rule as ==.
		/// </summary>
		public override bool Equals(object other) {
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public static void Destroy(Object obj) {
			Host.Destroy(obj);
		}

		/// <summary>
		/// Casts to GameObject, so passing a component throws InvalidCastException here, unlike
		/// Unity, which clones the component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) {
			return Host.Instantiate((GameObject)original);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			// Marks the root of a child's hierarchy as persistent. Unity only honours
			// DontDestroyOnLoad on root objects and warns for children.
			go.transform.root.gameObject.persistent = true;
		}
	}

	public sealed class GameObject : Object {

		public string tag = "Untagged";
		internal bool active = true;
		internal bool persistent;
		internal List<Component> components = new List<Component>();
		readonly Transform ownTransform;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			Host.Register(this);
		}

		public Transform transform {
			get { return ownTransform; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			Host.SetActive(this, value);
		}

		public Camera camera {
			get { return GetComponent<Camera>(); }
		}

		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D>(); }
		}

		public T GetComponent<T>() where T : class {
			foreach (Component c in components) {
				if (c is T && !c.destroyed)
					return c as T;
			}
			return null;
		}

		public T[] GetComponents<T>() where T : class {
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T && !c.destroyed)
					found.Add(c as T);
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : class {
			if (!activeInHierarchy)
				return null;
			T own = GetComponent<T>();
			if (own != null)
				return own;
			foreach (Transform child in transform.children) {
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null)
					return found;
			}
			return null;
		}

		public Component AddComponent(string className) {
			return AddComponent(Host.FindType(className));
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			// Public list fields start empty, as the engine's serializer gives them.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				if (f.GetValue(c) == null && typeof(IList).IsAssignableFrom(f.FieldType) && !f.FieldType.IsArray)
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
			c.owner = this;
			components.Add(c);
			Host.Added(c);
			return c;
		}

		/// <summary>
		/// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.FindAll(tag);
		}
	}

	public class Component : Object {

		internal GameObject owner;

		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public string tag {
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public Renderer renderer {
			get { return owner.GetComponent<Renderer>(); }
		}

		public T GetComponent<T>() where T : class {
			return owner.GetComponent<T>();
		}

		public T[] GetComponents<T>() where T : class {
			return owner.GetComponents<T>();
		}

		public T GetComponentInChildren<T>() where T : class {
			return owner.GetComponentInChildren<T>();
		}
	}

	public class Behaviour : Component {

		internal bool on = true;
		internal bool awoken;
		internal bool started;

		public bool enabled {
			get { return on; }
			set {
				if (on == value)
					return;
				on = value;
				if (awoken && owner.activeInHierarchy)
					Host.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {

		public void Invoke(string methodName, float time) {
			Host.AddInvoke(this, methodName, time);
		}

		public void CancelInvoke() {
			Host.CancelInvokes(this);
		}
	}

	public class Transform : Component {

		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal Vector3 localEuler;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 keep = position;
				float angle = eulerAngles.z;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = keep;
				eulerAngles = new Vector3(0, 0, angle);
			}
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		internal Vector3 lossyScale {
			get {
				Vector3 s = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public Vector3 position {
			get {
				if (parentTransform == null)
					return localPosition;
				Vector3 s = parentTransform.lossyScale;
				Vector3 scaled = new Vector3(localPosition.x * s.x, localPosition.y * s.y, localPosition.z * s.z);
				return parentTransform.position + Turn(scaled, parentTransform.eulerAngles.z);
			}
			set {
				if (parentTransform == null) {
					localPosition = value;
					return;
				}
				Vector3 s = parentTransform.lossyScale;
				Vector3 v = Turn(value - parentTransform.position, -parentTransform.eulerAngles.z);
				localPosition = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
			}
		}

		public Vector3 eulerAngles {
			get { return parentTransform == null ? localEuler : Wrap(parentTransform.eulerAngles + localEuler); }
			set { localEuler = Wrap(parentTransform == null ? value : value - parentTransform.eulerAngles); }
		}

		public Quaternion rotation {
			get { return new Quaternion(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Vector3 up {
			get { return Turn(new Vector3(0, 1, 0), eulerAngles.z); }
		}

		static float Div(float a, float b) {
			return b == 0 ? 0 : a / b;
		}

		static Vector3 Wrap(Vector3 e) {
			return new Vector3(((e.x % 360) + 360) % 360, ((e.y % 360) + 360) % 360, ((e.z % 360) + 360) % 360);
		}

		static Vector3 Turn(Vector3 v, float degrees) {
			double r = degrees * Math.PI / 180;
			float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
	}
}
