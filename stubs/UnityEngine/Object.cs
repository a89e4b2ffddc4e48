// Stand-in for the game engine: a plain, headless replacement that lets the scripts in src/ run.
// Objects, components and transforms only keep state; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>Copies a game object with its children; each copy joins the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>Removes a game object and its children after t seconds of game time.</summary>
		public static void Destroy(Object obj, float t)
		{
			Host.destroys.Add(new KeyValuePair<float, GameObject>(Time.time + t, (GameObject)obj));
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		/// <summary>Finds a component by its class's name.</summary>
		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		/// <summary>The object's and all its descendants' components of that type, its own first.</summary>
		public Component[] GetComponentsInChildren(Type type)
		{
			return transform.Tree().SelectMany(t => t.gameObject.components.Where(type.IsInstanceOfType)).ToArray();
		}

		/// <summary>By name at any depth, or by a path of child names from a root object.</summary>
		public static GameObject Find(string name)
		{
			if (!name.Contains("/"))
				return Host.objects.FirstOrDefault(o => o.name == name);
			string[] path = name.TrimStart('/').Split('/');
			Transform found = Host.objects.Select(o => o.transform).FirstOrDefault(t => t.parent == null && t.name == path[0]);
			for (int i = 1; i < path.Length && found != null; i++)
				found = found.children.FirstOrDefault(c => c.name == path[i]);
			return found == null ? null : found.gameObject;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.objects.Where(o => o.tag == tag).ToArray();
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components.Skip(1))
			{
				Component c = component.Copy();
				c.gameObject = copy;
				copy.components.Add(c);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }
		public GUIText guiText { get { return gameObject.guiText; } }

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return gameObject.GetComponent(type);
		}

		public bool CompareTag(string tag)
		{
			return gameObject.tag == tag;
		}

		/// <summary>An engine component copies its state; Renderer and Animation copy what they own.</summary>
		internal virtual Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine to its first yield; the frame loop resumes it.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Host.StartCoroutine(this, routine);
		}

		/// <summary>A new instance of the script's class with its public fields copied.</summary>
		internal override Component Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)Activator.CreateInstance(GetType());
			foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				field.SetValue(copy, field.GetValue(this));
			copy.enabled = enabled;
			return copy;
		}
	}

	/// <summary>Position and rotation are kept relative to the parent (scale is not inherited).</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (value == parentTransform) return;
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		/// <summary>Turns in the object's own space.</summary>
		public void Rotate(float x, float y, float z)
		{
			localRotation = localRotation * Quaternion.Euler(x, y, z);
		}

		public void Rotate(Vector3 eulerAngles)
		{
			Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		/// <summary>Points forward (+z) at the target with the world's up; a zero direction leaves the rotation.</summary>
		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			float length = Vector3.Distance(d, new Vector3(0, 0, 0));
			if (length == 0) return;
			rotation = Quaternion.Euler((float)Math.Asin(-d.y / length) * 57.29578f, (float)Math.Atan2(d.x, d.z) * 57.29578f, 0);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		internal IEnumerable<Transform> Tree()
		{
			yield return this;
			foreach (Transform child in children)
				foreach (Transform t in child.Tree())
					yield return t;
		}
	}
}
