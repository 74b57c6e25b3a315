// Stands in for the Unity engine: objects, the scene hierarchy and the scripts' components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal static List<Object> pendingDestroy = new List<Object>();
		string ownName;
		public HideFlags hideFlags;

		public virtual string name { get { return ownName; } set { ownName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aLive = a, bLive = b;
			return aLive && bLive ? ReferenceEquals(a, b) : aLive == bLive;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj)
		{
			if (obj)
				pendingDestroy.Add(obj);
		}

		public static Object Instantiate(Object original)
		{
			// The original must be a GameObject or the cast throws, where Unity also clones
			// components and assets.
			GameObject source = (GameObject)original;
			GameObject copy = GameObject.Copy(source, null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = source.transform.position;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			foreach (MonoBehaviour script in copy.GetComponentsInChildren<MonoBehaviour>())
				MonoBehaviour.Send(script, "Awake");
			return copy;
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		internal Object Duplicate() { return (Object)MemberwiseClone(); }

		internal static void DestroyPending()
		{
			List<Object> pending = pendingDestroy;
			pendingDestroy = new List<Object>();
			foreach (Object obj in pending)
			{
				if (obj is Component component)
				{
					component.gameObject.components.Remove(component);
					component.destroyed = true;
				}
				else if (obj is GameObject gameObject && !gameObject.destroyed)
				{
					gameObject.transform.SetParent(null);
					gameObject.Remove();
				}
			}
		}
	}

	public enum HideFlags { None, HideAndDontSave }

	public enum PrimitiveType { Cube }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type requiredType;
		public RequireComponent(Type requiredComponent) { requiredType = requiredComponent; }
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		static Dictionary<string, Type> typesByName = new Dictionary<string, Type>();
		internal List<Component> components = new List<Component>();
		internal bool hittable;
		bool selfActive = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") {}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Transform own = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			own.gameObject = this;
			this.components.Add(own);
			all.Add(this);
			foreach (Type type in components)
				if (!typeof(Transform).IsAssignableFrom(type))
					AddComponent(type);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return selfActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return selfActive; } set { selfActive = value; } }
		public void SetActive(bool value) { selfActive = value; }

		/// <summary>Finds an active object by name, or by a path such as "layer_2/vcube_3_4" read from its end.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			foreach (GameObject candidate in all)
			{
				if (!candidate.activeInHierarchy)
					continue;
				Transform at = candidate.transform;
				int i = parts.Length - 1;
				while (i >= 0 && at != null && at.name == parts[i])
				{
					at = at.parent;
					i--;
				}
				if (i < 0)
					return candidate;
			}
			return null;
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			// Gets only a Renderer and the hittable flag that Physics.Raycast checks, where Unity
			// also adds a mesh and a box collider.
			GameObject primitive = new GameObject(type.ToString(), typeof(Renderer));
			primitive.hittable = true;
			return primitive;
		}

		public Component AddComponent(string className)
		{
			if (!typesByName.TryGetValue(className, out Type type))
			{
				type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == className && typeof(Component).IsAssignableFrom(t));
				typesByName[className] = type;
			}
			return AddComponent(type);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
				if (GetComponent(required.requiredType) == null)
					AddComponent(required.requiredType);
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			// Awake is sent even when the object is inactive, where Unity waits until it is
			// activated, and OnEnable is never sent.
			if (component is MonoBehaviour script)
				MonoBehaviour.Send(script, "Awake");
			return component;
		}

		internal Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public Component GetComponent(string className) { return components.FirstOrDefault(c => c.GetType().Name == className); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		internal IEnumerable<T> GetComponentsInChildren<T>()
		{
			return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>()));
		}

		internal static GameObject Copy(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.hittable = source.hittable;
			copy.selfActive = source.selfActive;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components.Skip(1))
			{
				// MemberwiseClone makes a shallow copy: fields that refer to other objects still
				// point at the source's objects, where Unity remaps references inside the copied
				// hierarchy to the copies.
				Component duplicate = (Component)component.Duplicate();
				duplicate.gameObject = copy;
				if (duplicate is MonoBehaviour script)
					script.started = false;
				copy.components.Add(duplicate);
			}
			foreach (Transform child in source.transform.children.ToList())
				Copy(child.gameObject, copy.transform);
			return copy;
		}

		internal void Remove()
		{
			destroyed = true;
			all.Remove(this);
			foreach (Component component in components)
				component.destroyed = true;
			foreach (Transform child in transform.children)
				child.gameObject.Remove();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.camera; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Component GetComponent(string className) { return gameObject.GetComponent(className); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();

		public static void print(object message) { Debug.Log(message); }

		public void StartCoroutine(IEnumerator routine) { Step(this, routine); }

		/// <summary>
		/// Any yielded value other than WaitForSeconds, a nested routine included, counts as no
		/// wait, where Unity waits for a nested routine to finish; a zero wait set during Update is
		/// already due in that same frame's RunCoroutines, not the next frame.
		/// </summary>
		static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				coroutines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
		}

		internal static void RunCoroutines()
		{
			List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> due = coroutines.Where(c => c.resumeAt <= Time.time).ToList();
			coroutines.RemoveAll(due.Contains);
			// A routine is dropped only when its owner is destroyed; deactivating the object,
			// which stops its coroutines in Unity, leaves them running here.
			foreach (var c in due)
				if (c.owner)
					Step(c.owner, c.routine);
		}

		internal bool live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

		/// <summary>Calls the script's message of that name, public or not, as the engine does; an exception is logged and the frame goes on.</summary>
		internal static void Send(MonoBehaviour script, string message)
		{
			Type type = script.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo method))
			{
				method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				messages[(type, message)] = method;
			}
			try
			{
				method?.Invoke(script, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Vector3 worldAngles = eulerAngles;
				SetParent(value);
				position = worldPosition;
				eulerAngles = worldAngles;
			}
		}

		internal void SetParent(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles
		{
			// Child and parent angles are added axis by axis, which agrees with Unity's rotation
			// only when the turns share an axis.
			get { Vector3 a = parent == null ? localEulerAngles : localEulerAngles + parent.eulerAngles; return new Vector3(Wrap(a.x), Wrap(a.y), Wrap(a.z)); }
			set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
		}

		static float Wrap(float angle) { return angle - Mathf.Floor(angle / 360) * 360; }

		public void Rotate(Vector3 axis, float angle) { localEulerAngles = localEulerAngles + axis * angle; }

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 scaled = new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
			Vector3 local = localPosition + Turn(scaled, localEulerAngles, false);
			return parent == null ? local : parent.TransformPoint(local);
		}

		internal Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Turn((parent == null ? point : parent.InverseTransformPoint(point)) - localPosition, localEulerAngles, true);
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}

		/// <summary>Rotates about z, then x, then y, as the engine's euler angles do; inverse undoes it.</summary>
		static Vector3 Turn(Vector3 v, Vector3 angles, bool inverse)
		{
			float s = inverse ? -1 : 1;
			for (int step = 0; step < 3; step++)
			{
				int axis = inverse ? 2 - step : step;
				float r = s * (axis == 0 ? angles.z : axis == 1 ? angles.x : angles.y) * Mathf.PI / 180;
				float c = (float)Math.Cos(r), n = (float)Math.Sin(r);
				if (axis == 0)
					v = new Vector3(v.x * c - v.y * n, v.x * n + v.y * c, v.z);
				else if (axis == 1)
					v = new Vector3(v.x, v.y * c - v.z * n, v.y * n + v.z * c);
				else
					v = new Vector3(v.x * c + v.z * n, v.y, -v.x * n + v.z * c);
			}
			return v;
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
