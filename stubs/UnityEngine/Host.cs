// Stand-in for the Unity engine: not the engine itself. This is the part a host (the example, the tests)
// drives: scenes registered by name, the frame loop, messages by name, invokes, destroys, physics, keys,
// clicks, and what was drawn and heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Host {

		public const float Step = 0.02f;

		// "scene NAME", "sound NAME" and "quit" as they happen; the host reads and clears them.
		public static readonly List<string> Events = new List<string>();
		// Exceptions thrown by the scripts; the engine logs them and goes on.
		public static readonly List<Exception> Errors = new List<Exception>();

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<GameObject> objects = new List<GameObject>();
		static List<GameObject> built;
		static readonly List<Object> destroyQueue = new List<Object>();
		static List<Timer> invokes = new List<Timer>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static List<GuiCall> lastDrawn = new List<GuiCall>();

		// Scaled game time since the start, for invokes.
		static float gameTime;
		internal static string pendingScene;
		internal static bool quit;
		internal static List<GuiCall> drawing = new List<GuiCall>();
		internal static string clickLabel;
		internal static Vector2? clickPoint;
		internal static bool clickDone;

		class Timer {
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		public static bool Quit {
			get { return quit; }
		}

		public static string Scene { get; private set; }

		// What OnGUI drew in the last frame.
		public static List<GuiCall> Drawn {
			get { return lastDrawn; }
		}

		public static IEnumerable<GameObject> ActiveObjects {
			get { return objects.Where(o => o.activeInHierarchy).ToList(); }
		}

		public static void RegisterScene(string name, Action build) {
			scenes[name] = build;
		}

		// Forgets every object, invoke, key and setting, for a fresh start.
		public static void Reset() {
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects = new List<GameObject>();
			invokes = new List<Timer>();
			contacts = new HashSet<(Collider2D, Collider2D)>();
			scenes.Clear();
			destroyQueue.Clear();
			Events.Clear();
			Errors.Clear();
			Input.held.Clear();
			Input.down.Clear();
			lastDrawn = new List<GuiCall>();
			pendingScene = null;
			Scene = null;
			quit = false;
			Time.timeScale = 1;
			gameTime = 0;
			AudioListener.volume = 1;
			GUI.skin = null;
			GUI.color = Color.white;
		}

		public static void LoadScene(string name) {
			pendingScene = null;
			List<GameObject> leaving = objects.Where(o => !o.transform.root.gameObject.persistent).ToList();
			HashSet<GameObject> wasActive = new HashSet<GameObject>(leaving.Where(o => o.activeInHierarchy));
			foreach (GameObject go in leaving)
				go.destroyed = true;
			foreach (GameObject go in leaving)
				Kill(go.components.ToList(), wasActive.Contains(go));
			objects = objects.Where(o => !o.destroyed).ToList();
			foreach (GameObject go in objects)
				go.transform.children.RemoveAll(t => t.gameObject.destroyed);
			invokes.RemoveAll(t => t.target.destroyed || t.target.gameObject.destroyed);
			contacts.Clear();
			Events.Add("scene " + name);
			Scene = name;
			built = new List<GameObject>();
			scenes[name]();
			List<GameObject> created = built;
			built = null;
			foreach (GameObject go in created) {
				foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) {
					if (go.activeInHierarchy && !b.awoken) {
						b.awoken = true;
						Send(b, "Awake");
					}
				}
			}
			foreach (GameObject go in created) {
				foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) {
					if (go.activeInHierarchy && b.awoken && b.enabled)
						Send(b, "OnEnable");
				}
			}
		}

		// One frame: a fixed step with physics (unless paused), Update, due invokes, OnGUI, then destroys
		// and a pending scene load.
		public static void Frame() {
			Time.deltaTime = Step * Time.timeScale;
			if (Time.timeScale > 0) {
				Starts();
				Broadcast("FixedUpdate");
				Physics();
			}
			Starts();
			Broadcast("Update");
			gameTime += Time.deltaTime;
			RunInvokes();
			drawing = new List<GuiCall>();
			Broadcast("OnGUI");
			lastDrawn = drawing;
			GUI.color = Color.white;
			FlushDestroys();
			if (pendingScene != null)
				LoadScene(pendingScene);
			Input.down.Clear();
		}

		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds / Step) && !quit; i++)
				Frame();
		}

		// The keys go down in the first frame and stay held for the given time.
		public static void Hold(float seconds, params KeyCode[] keys) {
			Input.down.UnionWith(keys);
			Input.held.UnionWith(keys);
			int frames = Math.Max(1, (int)Math.Round(seconds / Step));
			for (int i = 0; i < frames && !quit; i++)
				Frame();
			Input.held.ExceptWith(keys);
		}

		public static void Press(KeyCode key) {
			Hold(Step, key);
		}

		// Clicks the first button with this label in the next frame; false when no button took it.
		public static bool Click(string label) {
			clickLabel = label;
			return DoClick();
		}

		// Clicks at a screen point (pixels from the top left) in the next frame.
		public static bool ClickAt(float x, float y) {
			clickPoint = new Vector2(x, y);
			return DoClick();
		}

		static bool DoClick() {
			clickDone = false;
			Frame();
			bool done = clickDone;
			clickLabel = null;
			clickPoint = null;
			clickDone = false;
			return done;
		}

		internal static void Register(GameObject go) {
			objects.Add(go);
			if (built != null)
				built.Add(go);
		}

		internal static GameObject[] FindAll(string tag) {
			return objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		internal static Type FindType(string name) {
			Type type;
			if (!types.TryGetValue(name, out type)) {
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
					type = a.GetType(name) ?? a.GetType("UnityEngine." + name);
					if (type != null)
						break;
				}
				types[name] = type ?? throw new ArgumentException("no component class named " + name);
			}
			return type;
		}

		static MethodInfo Find(Type type, string name, int parameters) {
			MethodInfo found;
			if (methods.TryGetValue((type, name, parameters), out found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			}
			methods[(type, name, parameters)] = found;
			return found;
		}

		internal static void Send(Behaviour b, string message, object argument = null) {
			if (!(b is MonoBehaviour))
				return;
			MethodInfo m = Find(b.GetType(), message, argument == null ? 0 : 1);
			if (m == null)
				return;
			try {
				m.Invoke(b, argument == null ? null : new object[] { argument });
			} catch (TargetInvocationException e) {
				Errors.Add(e.InnerException);
				Console.Error.WriteLine(e.InnerException);
			}
		}

		static List<MonoBehaviour> Live() {
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToList()) {
				if (go.activeInHierarchy && !go.doomed)
					live.AddRange(go.components.OfType<MonoBehaviour>());
			}
			return live;
		}

		static void Starts() {
			foreach (MonoBehaviour b in Live()) {
				if (b.awoken && b.enabled && !b.started && !b.doomed && b.gameObject.activeInHierarchy) {
					b.started = true;
					Send(b, "Start");
				}
			}
		}

		static void Broadcast(string message) {
			foreach (MonoBehaviour b in Live()) {
				if (b.started && b.enabled && !b.doomed && !b.destroyed && b.gameObject.activeInHierarchy)
					Send(b, message);
			}
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay) {
			invokes.Add(new Timer { target = target, method = method, due = gameTime + delay });
		}

		internal static void CancelInvokes(MonoBehaviour target) {
			invokes.RemoveAll(t => t.target == (object)target);
		}

		// Invokes run on game time, also on disabled behaviours and inactive objects.
		static void RunInvokes() {
			for (int guard = 0; guard < 10000; guard++) {
				Timer next = invokes.Where(t => t.due <= gameTime + 1E-4f).OrderBy(t => t.due).FirstOrDefault();
				if (next == null)
					return;
				invokes.Remove(next);
				if (next.target.destroyed)
					continue;
				if (Find(next.target.GetType(), next.method, 0) == null)
					Errors.Add(new MissingMethodException(next.target.GetType().Name, next.method));
				else
					Send(next.target, next.method);
			}
		}

		internal static void Added(Component c) {
			if (built == null && c is Behaviour)
				Wake((Behaviour)c);
		}

		// On an active object: Awake the first time, then OnEnable if enabled.
		static void Wake(Behaviour b) {
			if (!b.gameObject.activeInHierarchy)
				return;
			if (!b.awoken) {
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && b.gameObject.activeInHierarchy)
				Send(b, "OnEnable");
		}

		static List<GameObject> Tree(GameObject go) {
			List<GameObject> all = new List<GameObject> { go };
			foreach (Transform child in go.transform.children.ToList())
				all.AddRange(Tree(child.gameObject));
			return all;
		}

		internal static void SetActive(GameObject go, bool value) {
			if (go.destroyed || go.active == value)
				return;
			List<GameObject> before = Tree(go).Where(o => o.activeInHierarchy).ToList();
			go.active = value;
			if (built != null)
				return;
			if (value) {
				foreach (GameObject o in Tree(go).Except(before)) {
					foreach (Behaviour b in o.components.OfType<Behaviour>().ToList())
						Wake(b);
				}
			} else {
				foreach (GameObject o in before) {
					foreach (Behaviour b in o.components.OfType<Behaviour>().ToList()) {
						if (b.awoken && b.enabled && !o.activeInHierarchy)
							Send(b, "OnDisable");
					}
				}
			}
		}

		internal static void Destroy(Object obj) {
			if ((object)obj == null || obj.destroyed || obj.doomed)
				return;
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (GameObject o in Tree(go))
					o.doomed = true;
			}
			obj.doomed = true;
			destroyQueue.Add(obj);
		}

		// Destroys take effect at the end of the frame: OnDisable, then OnDestroy.
		static void FlushDestroys() {
			while (destroyQueue.Count > 0) {
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				GameObject go = obj as GameObject;
				if (go != null) {
					List<GameObject> tree = Tree(go);
					foreach (GameObject o in tree)
						Kill(o.components.ToList(), o.activeInHierarchy);
					foreach (GameObject o in tree) {
						o.destroyed = true;
						objects.Remove(o);
					}
					if (go.transform.parent != null)
						go.transform.parent.children.Remove(go.transform);
				} else {
					Component c = (Component)obj;
					Kill(new List<Component> { c }, c.gameObject.activeInHierarchy);
					c.gameObject.components.Remove(c);
				}
			}
		}

		static void Kill(List<Component> components, bool active) {
			foreach (Component c in components) {
				Behaviour b = c as Behaviour;
				if (b != null && b.awoken && b.enabled && active)
					Send(b, "OnDisable");
				if (b != null && b.awoken)
					Send(b, "OnDestroy");
				c.destroyed = true;
				if (c is MonoBehaviour)
					CancelInvokes((MonoBehaviour)c);
			}
		}

		internal static GameObject Instantiate(GameObject original) {
			GameObject clone = Clone(original, null);
			clone.name = original.name + "(Clone)";
			if (built == null && clone.activeInHierarchy) {
				clone.active = false;
				SetActive(clone, true);
			}
			return clone;
		}

		// Each component is a new instance (its field initialisers run) with the public fields copied.
		static GameObject Clone(GameObject original, Transform parent) {
			GameObject clone = new GameObject(original.name);
			clone.tag = original.tag;
			clone.active = original.active;
			if (parent != null) {
				clone.transform.parentTransform = parent;
				parent.children.Add(clone.transform);
			}
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localEuler = original.transform.localEuler;
			clone.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components) {
				if (c is Transform || c.destroyed)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					object value = f.GetValue(c);
					if (value is IList && !(value is Array))
						value = Activator.CreateInstance(f.FieldType, value);
					f.SetValue(copy, value);
				}
				if (c is Behaviour)
					((Behaviour)copy).on = ((Behaviour)c).on;
				copy.owner = clone;
				clone.components.Add(copy);
			}
			foreach (Transform child in original.transform.children)
				Clone(child.gameObject, clone.transform);
			return clone;
		}

		struct Body {
			public Collider2D collider;
			public Vector2 centre;
			public Vector2 extent;
			public bool circle;
		}

		static bool Overlap(Body a, Body b) {
			Vector2 d = a.centre - b.centre;
			if (a.circle && b.circle)
				return d.magnitude < a.extent.x + b.extent.x;
			if (!a.circle && !b.circle)
				return Math.Abs(d.x) < a.extent.x + b.extent.x && Math.Abs(d.y) < a.extent.y + b.extent.y;
			// A circle against a box: the nearest point of the box.
			Body box = a.circle ? b : a;
			float radius = a.circle ? a.extent.x : b.extent.x;
			Vector2 toCircle = a.circle ? d : d * -1;
			return (toCircle - Nearest(box, toCircle)).magnitude < radius;
		}

		// The point of a box nearest to an offset from its centre, as an offset from its centre.
		static Vector2 Nearest(Body box, Vector2 offset) {
			return new Vector2(Math.Max(-box.extent.x, Math.Min(box.extent.x, offset.x)), Math.Max(-box.extent.y, Math.Min(box.extent.y, offset.y)));
		}

		static Body Measure(Collider2D c) {
			return new Body { collider = c, centre = c.transform.position, extent = c.Extent(), circle = c.Circle };
		}

		static List<Body> Bodies() {
			List<Body> bodies = new List<Body>();
			foreach (GameObject go in objects) {
				if (!go.activeInHierarchy)
					continue;
				foreach (Collider2D c in go.components.OfType<Collider2D>()) {
					if (c.enabled && !c.destroyed)
						bodies.Add(Measure(c));
				}
			}
			return bodies;
		}

		internal static Collider2D[] Query(Vector2 centre, Vector2 extent, bool circle) {
			Body area = new Body { centre = centre, extent = extent, circle = circle };
			return Bodies().Where(b => Overlap(b, area)).Select(b => b.collider).ToArray();
		}

		// Rigidbodies move by their velocity, with drag; then every overlapping pair gets its messages; then
		// each rigidbody leaves the solid colliders of objects without one.
		static void Physics() {
			List<Body> solid = null;
			foreach (GameObject go in objects.ToList()) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body == null || !go.activeInHierarchy)
					continue;
				// A move longer than the collider's radius goes in parts no longer than it and stops in the first
				// solid collider it reaches, so that Push sends it back to the side it came from.
				Vector2 move = body.velocity * Time.fixedDeltaTime;
				Collider2D own = go.components.OfType<Collider2D>().FirstOrDefault(c => c.enabled && !c.destroyed && !c.isTrigger);
				float radius = own == null ? 0 : own.Extent().x;
				int parts = radius > 0 && move.magnitude > radius ? (int)Math.Ceiling(move.magnitude / radius) : 1;
				for (int i = 0; i < parts; i++) {
					go.transform.position += (Vector3)(move * (1f / parts));
					if (parts > 1 && (solid = solid ?? Solid(Bodies())).Any(w => Overlap(Measure(own), w)))
						break;
				}
				body.velocity = body.velocity * (1 / (1 + body.drag * Time.fixedDeltaTime));
			}
			List<Body> bodies = Bodies().OrderBy(b => b.centre.x - b.extent.x).ToList();
			List<(Collider2D, Collider2D)> pairs = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < bodies.Count; i++) {
				Body a = bodies[i];
				for (int j = i + 1; j < bodies.Count && bodies[j].centre.x - bodies[j].extent.x < a.centre.x + a.extent.x; j++) {
					Body b = bodies[j];
					if (a.collider.gameObject != b.collider.gameObject && (a.collider.isTrigger || b.collider.isTrigger || HasScript(a) || HasScript(b))
						&& Overlap(a, b))
						pairs.Add((a.collider, b.collider));
				}
			}
			HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
			foreach ((Collider2D a, Collider2D b) in pairs) {
				bool trigger = a.isTrigger || b.isTrigger;
				bool first = !contacts.Contains((a, b)) && !contacts.Contains((b, a));
				touching.Add((a, b));
				if (trigger) {
					Deliver(a, b, first ? "OnTriggerEnter2D" : "OnTriggerStay2D", b);
					Deliver(b, a, first ? "OnTriggerEnter2D" : "OnTriggerStay2D", a);
				} else {
					Deliver(a, b, "OnCollisionStay2D", new Collision2D { collider = b });
					Deliver(b, a, "OnCollisionStay2D", new Collision2D { collider = a });
				}
			}
			contacts = touching;
			Push();
		}

		// By the overlap, along the line from the other collider (a box's nearest point; a centre inside a box
		// leaves by the nearest side). The rigidbody's own collider counts as a circle of its radius.
		static void Push() {
			List<Body> bodies = Bodies();
			List<Body> solid = Solid(bodies);
			foreach (Body body in bodies.Where(b => !b.collider.isTrigger && b.collider.gameObject.rigidbody2D != null)) {
				Body mover = body;
				foreach (Body wall in solid.Where(w => Overlap(mover, w))) {
					Vector2 shift = Away(mover, wall);
					mover.collider.transform.position += (Vector3)shift;
					mover.centre += shift;
				}
			}
		}

		static List<Body> Solid(List<Body> bodies) {
			return bodies.Where(b => !b.collider.isTrigger && b.collider.gameObject.rigidbody2D == null).ToList();
		}

		static Vector2 Away(Body mover, Body wall) {
			float radius = mover.extent.x;
			Vector2 d = mover.centre - wall.centre;
			if (wall.circle)
				return (d.magnitude > 0 ? d.normalized : new Vector2(0, 1)) * (radius + wall.extent.x - d.magnitude);
			Vector2 gap = d - Nearest(wall, d);
			// A centre on the box's edge has no direction to leave by and goes by the nearest side.
			if (gap.magnitude > 1E-05f)
				return gap.normalized * (radius - gap.magnitude);
			float x = wall.extent.x + radius - Math.Abs(d.x), y = wall.extent.y + radius - Math.Abs(d.y);
			return x < y ? new Vector2(d.x < 0 ? -x : x, 0) : new Vector2(0, d.y < 0 ? -y : y);
		}

		static bool HasScript(Body b) {
			return b.collider.gameObject.components.Any(c => c is MonoBehaviour);
		}

		// Trigger and collision messages go to every behaviour of an active object, enabled or not.
		static void Deliver(Collider2D to, Collider2D other, string message, object argument) {
			foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList()) {
				if (to.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy && to.enabled && other.enabled && !b.destroyed)
					Send(b, message, argument);
			}
		}
	}
}
