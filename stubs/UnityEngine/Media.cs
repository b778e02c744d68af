// Stand-in for the Unity engine: not the engine itself, only the members the game's scripts call, so that
// they build and run. GUI calls are recorded for the host to print; art is blank, sounds are named.
using System.Collections.Generic;

namespace UnityEngine {

	// Blank placeholder art, known by its name.
	public class Texture : Object {

		public Texture(string name) {
			this.name = name;
		}
	}

	public class Sprite : Object {

		public Sprite(string name) {
			this.name = name;
		}
	}

	public class AudioClip : Object {

		public AudioClip(string name) {
			this.name = name;
		}
	}

	public class Renderer : Component {

		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {

		public Sprite sprite;
	}

	public class Camera : Behaviour {

		public float orthographicSize = 5;
	}

	public class AudioSource : Behaviour {

		public AudioClip clip;
		public float volume = 1;

		// The host prints the clip's name, or the source's object name when it has no clip.
		public void Play() {
			Host.Events.Add("sound " + (clip != null ? clip.name : gameObject.name));
		}
	}

	public static class AudioListener {

		public static float volume = 1;
	}

	public class Animator : Behaviour {

		public float speed = 1;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		internal string lastTrigger;

		public void SetBool(string name, bool value) {
			bools[name] = value;
		}

		public void SetTrigger(string name) {
			lastTrigger = name;
		}
	}

	public class GUIStyle {

		public string name;
	}

	public class GUISkin : Object {

		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string styleName) {
			GUIStyle style;
			if (!styles.TryGetValue(styleName, out style)) {
				style = new GUIStyle { name = styleName };
				styles[styleName] = style;
			}
			return style;
		}
	}

	// One call of GUI in a frame, as the host reads it.
	public class GuiCall {

		public string kind;
		public Rect rect;
		public string text;
		public string style;
		public Color color;
	}

	public static class GUI {

		public static GUISkin skin;
		public static Color color = Color.white;

		static void Record(string kind, Rect position, string text, GUIStyle style) {
			Host.drawing.Add(new GuiCall { kind = kind, rect = position, text = text, style = style == null ? null : style.name, color = color });
		}

		public static void Box(Rect position, string text) {
			Record("box", position, text, null);
		}

		public static void Box(Rect position, string text, GUIStyle style) {
			Record("box", position, text, style);
		}

		public static void Box(Rect position, Texture image) {
			Record("box", position, image == null ? null : "[" + image.name + "]", null);
		}

		public static void Box(Rect position, Texture image, GUIStyle style) {
			Record("box", position, image == null ? null : "[" + image.name + "]", style);
		}

		public static void DrawTexture(Rect position, Texture image) {
			Record("texture", position, image == null ? null : "[" + image.name + "]", null);
		}

		// True in the frame the host clicks it: by its label (the first button with it) or by a point inside.
		public static bool Button(Rect position, string text) {
			Record("button", position, text, null);
			if (Host.clickDone)
				return false;
			bool hit = Host.clickLabel != null ? Host.clickLabel == text : Host.clickPoint != null && position.Contains(Host.clickPoint.Value);
			Host.clickDone = hit;
			return hit;
		}
	}
}
