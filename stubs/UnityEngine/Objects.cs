// Stand-in for the Unity engine's objects and components (Unity 4 API): only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>False for null and for destroyed objects, as in the engine.</summary>
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		/// <summary>Done at the end of the frame.</summary>
		public static void Destroy(Object o) { if ((object)o != null) Host.toDestroy.Add(o); }

		/// <summary>Copies the GameObject with its children and components; references inside the copy point at the copies.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			// Only a GameObject can be copied here, because a component passed in fails this cast;
			// Unity also accepts a component and returns the matching component of the copied
			// GameObject.
			GameObject copy = ((GameObject)original).Copy(copies, null);
			copy.name = original.name + "(Clone)";
			foreach (Object c in copies.Values)
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object value = f.GetValue(c) as Object;
						if (value != null && copies.ContainsKey(value))
							f.SetValue(c, copies[value]);
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		internal Object Clone() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, new Transform()) { }
		GameObject(string name, Transform transform)
		{
			this.name = name;
			activeSelf = true;
			Attach(transform);
			Host.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }

		void Attach(Component c)
		{
			c.gameObject = this;
			Transform t = c as Transform;
			if (t != null)
			{
				if (transform != null)
					components.Remove(transform);
				transform = t;
			}
			components.Add(c);
		}

		/// <summary>A Transform kind (RectTransform) takes the place of the transform.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)c;
			return null;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Host.objects)
				if (g.name == name && g.activeInHierarchy)
					return g;
			return null;
		}

		/// <summary>Calls the method of that name on every script of the object, as the engine's physics or touch would.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method name that no script defines is skipped silently here, whereas Unity's
			// SendMessage by default logs an error that the message had no receiver.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					((MonoBehaviour)c).Call(methodName, value);
		}

		internal GameObject Copy(Dictionary<Object, Object> copies, Transform parent)
		{
			GameObject g = (GameObject)Clone();
			copies[this] = g;
			g.components = new List<Component>();
			foreach (Component c in components)
			{
				Component k = (Component)c.Clone();
				copies[c] = k;
				if (k is MonoBehaviour)
					((MonoBehaviour)k).started = false;
				g.components.Add(k);
			}
			g.transform = (Transform)copies[transform];
			g.transform.children = new List<Transform>();
			g.transform.parentTransform = parent;
			Host.objects.Add(g);
			foreach (Transform child in transform.children)
				g.transform.children.Add(child.gameObject.Copy(copies, g.transform).transform);
			return g;
		}

		internal void Dispose()
		{
			destroyed = true;
			Host.objects.Remove(this);
			foreach (Component c in components)
				c.destroyed = true;
			foreach (Transform child in transform.children)
				child.gameObject.Dispose();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal void Call(string methodName, object value = null)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try
			{
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException ex)
			{
				Debug.Log(GetType().Name + "." + methodName + ": " + ex.InnerException);
			}
		}

		/// <summary>Runs to the first yield now; the frame loop resumes it after each Update.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Host.Coroutine co = new Host.Coroutine { owner = this, routine = routine };
			if (co.Step())
				Host.coroutines.Add(co);
		}

		public void StartCoroutine(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// Position and rotation are plain fields here, so setting a parent moves nothing and a
		/// child never follows its parent; in Unity, position is in world space and children move
		/// with their parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public class AudioClip : Object { }
	public class Texture2D : Object { }
	public class Material : Object
	{
		public Color color = Color.white;
	}

	/// <summary>Plays nothing: remembers whether and what it played.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		public AudioClip lastPlayed;
		public void Play() { PlayOneShot(clip); }
		public void PlayOneShot(AudioClip clip) { isPlaying = true; lastPlayed = clip; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture2D texture;
	}

	public class GUIText : Behaviour
	{
		public Vector2 pixelOffset;
		public int fontSize;
		public string text = string.Empty;
	}

	/// <summary>Remembers the clip it crossfaded to.</summary>
	public class Animation : Behaviour
	{
		string playing;
		public void CrossFade(string animation) { playing = animation; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	/// <summary>No simulation: the values are only kept.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public bool useGravity = true;
	}

	/// <summary>A box of the given size around its transform's position, placed by the caller.</summary>
	public class Collider : Behaviour
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
	}

	public static class Physics
	{
		/// <summary>True when the ray enters the box of an enabled collider within distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			Vector3 d = direction.normalized;
			foreach (GameObject g in Host.objects)
			{
				Collider c = g.GetComponent<Collider>();
				if (c == null || !c.enabled || !g.activeInHierarchy)
					continue;
				Vector3 min = g.transform.position - c.size / 2, max = g.transform.position + c.size / 2;
				// Because enter starts at zero, a ray whose origin lies inside a box counts as a
				// hit, unlike Unity, which ignores colliders that a ray starts inside.
				float enter = 0, exit = distance;
				if (Slab(origin.x, d.x, min.x, max.x, ref enter, ref exit) && Slab(origin.y, d.y, min.y, max.y, ref enter, ref exit)
					&& Slab(origin.z, d.z, min.z, max.z, ref enter, ref exit))
					return true;
			}
			return false;
		}

		static bool Slab(float o, float d, float min, float max, ref float enter, ref float exit)
		{
			if (Math.Abs(d) < 1e-7f)
				return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}
	}
}
