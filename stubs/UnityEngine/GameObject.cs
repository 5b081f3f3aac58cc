// Stand-in for the Unity engine (UnityEngine 4.x API): GameObject (components, activation, messages, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool inScene, activeField = true;

		public Transform transform { get; }
		/// <summary>
		/// Any string can be set here, unlike Unity, which throws when the tag is not defined in
		/// the project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (var t in components)
				AddComponent(t);
		}

		// A prefab's objects stay out of the scene.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			transform = new Transform { go = this };
			comps.Add(transform);
			if (inScene)
			{
				Scene.objects.Add(this);
				Scene.comps.Add(transform);
			}
		}

		public GameObject gameObject => this;
		public bool activeSelf => activeField;
		public bool activeInHierarchy => activeField && (transform.par == null || transform.par.go.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value)
		{
			if (activeField == value)
				return;
			activeField = value;
			Scene.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(string className)
		{
			var t = Scene.FindType(className);
			if (t == null)
				Debug.LogError("AddComponent: class '" + className + "' not found");
			return t == null ? null : AddComponent(t);
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform))
				return transform;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (req != null && GetComponent(req) == null)
						AddComponent(req);
			var c = (Component)Scene.Create(type);
			c.go = this;
			comps.Add(c);
			if (inScene)
			{
				Scene.comps.Add(c);
				Scene.Refresh(c);
			}
			return c;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => comps.Find(c => !c.destroyed && type.IsInstanceOfType(c));
		public Component GetComponent(string type) => comps.Find(c => !c.destroyed && (c.GetType().Name == type || c.GetType().FullName == type));
		public T[] GetComponents<T>() where T : Component => Scene.Cast<T>(Scene.InChildren(this, typeof(T), true, false));
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component => Scene.Cast<T>(Scene.InChildren(this, typeof(T), includeInactive, true));

		public T GetComponentInChildren<T>() where T : Component
		{
			var all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public Animation animation => GetComponent<Animation>();
		public Camera camera => GetComponent<Camera>();
		public Collider collider => GetComponent<Collider>();
		public GUIText guiText => GetComponent<GUIText>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public void SendMessage(string methodName) => SendMessage(methodName, null, 0);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		// To every MonoBehaviour, enabled or not; inactive objects get nothing.
		public void SendMessage(string methodName, object value, SendMessageOptions options = 0)
		{
			bool got = false;
			if (activeInHierarchy)
				foreach (var c in comps.ToArray())
					if (c is MonoBehaviour && !c.destroyed)
						got |= Messages.Send(c, methodName, value);
			if (!got && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// A name or a path "a/b"; active objects only.
		public static GameObject Find(string name)
		{
			var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (var g in Scene.objects.ToArray())
			{
				if (!g.activeInHierarchy || g.name != parts[0] || (name.StartsWith("/") && g.transform.par != null))
					continue;
				var t = parts.Length == 1 ? g.transform : g.transform.Find(parts[1]);
				if (t != null && t.go.activeInHierarchy)
					return t.go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		/// <summary>
		/// Any tag is accepted, and one with no active object gives null; Unity throws for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Scene.objects.Find(g => g.activeInHierarchy && g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Scene.objects.FindAll(g => g.activeInHierarchy && g.tag == tag).ToArray();
	}
}
