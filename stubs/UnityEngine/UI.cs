// Stand-in for Unity's UI system (UnityEngine.UI: Text, Image, RawImage, Button, Slider; UnityEngine.Events:
// UnityEvent, UnityAction; RectTransform) and the art holders it shows (Sprite, Texture, Texture2D,
// Material, GUITexture, GUISkin, GUIStyle). Nothing is drawn: the components keep what a renderer would
// show, and the host prints it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
	public class RectTransform : Transform
	{
		// The object's own local x, y (the canvas stand-in has no anchors).
		public Vector2 anchoredPosition
		{
			get { return gameObject.transform.localPosition; }
			set { gameObject.transform.localPosition = new Vector3(value.x, value.y, gameObject.transform.localPosition.z); }
		}
	}

	public class Sprite : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string name, float value) { floats[name] = value; }
	}

	// A legacy screen-space picture: its pixel rect is pixelInset moved by the transform's position in
	// viewport units (0..1 of the screen), y from the bottom as touch positions are.
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			var r = new Rect(pixelInset.x + p.x * Screen.width, pixelInset.y + p.y * Screen.height, pixelInset.width, pixelInset.height);
			return r.Contains(screenPosition);
		}
	}

	[System.Serializable]
	public class GUIStyle { }

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		// Listeners wired in the inspector stay through RemoveAllListeners; those added at run time go.
		readonly List<UnityAction> persistent = new List<UnityAction>();
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddPersistentListener(UnityAction call) { persistent.Add(call); }
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }

		// A listener's exception is logged, as Unity does, and the others still run.
		public void Invoke()
		{
			foreach (UnityAction call in persistent.Concat(listeners).ToArray()) Engine.Guard<bool>(null, () => { call(); return true; }, false);
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public enum Type { Simple, Filled }
		public Sprite sprite;
		public Type type;
		public float fillAmount = 1f;
	}

	public class RawImage : Graphic { }

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		// Set by Engine.Hold while the host holds the button down.
		[EngineState] internal bool held;
		protected virtual bool IsPressed() { return held && isActiveAndEnabled; }
	}

	public class Slider : MonoBehaviour
	{
		float current;
		public UnityEvent onValueChanged = new UnityEvent();
		// Between the default bounds 0 and 1; a change raises onValueChanged.
		public float value
		{
			get { return current; }
			set
			{
				float next = Mathf.Clamp01(value);
				if (next == current) return;
				current = next;
				onValueChanged.Invoke();
			}
		}
	}
}
