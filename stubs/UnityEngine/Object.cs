// Stand-in for the Unity engine (UnityEngine 4.x API): Object, Component, Behaviour, ScriptableObject, messages.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed, dying;

		public string name
		{
			get => this is Component c && c.go != null ? c.go.name : objName;
			set
			{
				if (this is Component c && c.go != null)
					c.go.name = value;
				else
					objName = value;
			}
		}

		internal Object Clone() => (Object)MemberwiseClone();
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);
		public override int GetHashCode() => base.GetHashCode();
		static bool IsNull(Object o) => (object)o == null || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		// Immediate here; Unity waits for the end of the frame.
		public static void Destroy(Object obj) => DestroyImmediate(obj);
		/// <summary>
		/// Ignores the delay and destroys at once, while Unity waits t seconds.
		/// </summary>
		public static void Destroy(Object obj, float t) => DestroyImmediate(obj);

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj) || obj.dying)
				return;
			if (obj is GameObject go)
				Scene.DestroyObject(go);
			else if (obj is Transform)
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
			else if (obj is Component c)
				Scene.DestroyComponent(c);
			else
			{
				obj.dying = true;
				if (obj is ScriptableObject)
				{
					Messages.Call(obj, "OnDisable");
					Messages.Call(obj, "OnDestroy");
				}
				obj.destroyed = true;
			}
		}

		/// <summary>
		/// Does nothing here; in Unity the target survives the loading of a new level.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }
		public static Object Instantiate(Object original) => Scene.Instantiate(original);
		public static Object[] FindObjectsOfType(Type type) => Scene.Find(type);
		public static Object[] FindSceneObjectsOfType(Type type) => Scene.Find(type);

		public static Object FindObjectOfType(Type type)
		{
			var a = Scene.Find(type);
			return a.Length > 0 ? a[0] : null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, enableCalled;

		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public Component GetComponent(string type) => go.GetComponent(type);
		public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
		public T[] GetComponents<T>() where T : Component => go.GetComponents<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component => go.GetComponentsInChildren<T>(includeInactive);
		public Animation animation => go.animation;
		public Camera camera => go.camera;
		public Collider collider => go.collider;
		public GUIText guiText => go.guiText;
		public GUITexture guiTexture => go.guiTexture;
		public AudioSource audio => go.audio;
		public Renderer renderer => go.renderer;
		public void SendMessage(string methodName) => go.SendMessage(methodName);
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options = 0) => go.SendMessage(methodName, value, options);

		// Engine hooks; MonoBehaviour uses reflection.
		internal virtual void Message(string name) { }
		internal virtual void Advance(float dt) { }
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get => on;
			set
			{
				if (on == value)
					return;
				on = value;
				Scene.Refresh(this);
			}
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Scene.Create(type);
			so.name = "";
			Messages.Call(so, "Awake");
			Messages.Call(so, "OnEnable");
			return so;
		}
	}

	// Methods found by name (any access, type or base), cached per type.
	static class Messages
	{
		static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

		internal static object Invoke(object target, string name, object value, bool noArgs, out bool found)
		{
			var key = (target.GetType(), name, noArgs);
			if (!cache.TryGetValue(key, out var m))
				for (var t = key.Item1; m == null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
					cache[key] = m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), x => x.Name == name && x.GetParameters().Length <= (noArgs ? 0 : 1));
			found = m != null;
			try
			{
				return m?.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch (Exception e)
			{
				Fail(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
				return null;
			}
		}

		// A returned IEnumerator runs as a coroutine.
		internal static bool Call(object target, string name) => Send(target, name, null, true);

		internal static bool Send(object target, string name, object value, bool noArgs = false)
		{
			if (Invoke(target, name, value, noArgs, out bool found) is System.Collections.IEnumerator e && target is MonoBehaviour mb)
				mb.StartCoroutine(e);
			return found;
		}

		// Logged, as Unity does, unless PlayerLoop.throwExceptions.
		internal static void Fail(Exception e)
		{
			if (PlayerLoop.throwExceptions)
				ExceptionDispatchInfo.Capture(e).Throw();
			Debug.LogError(e.GetType().Name + ": " + e.Message);
		}
	}
}
