// Stand-in for the Unity engine (UnityEngine 4.x API): the frame loop, Time, the scene.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		// False: a script's exception is logged and the frame goes on, as in Unity.
		public static bool throwExceptions;
		static double fixedAcc;

		public static void Step(float deltaTime)
		{
			float dt = deltaTime * Time.timeScale;
			Time.frameCount++;
			Time.dt = dt;
			Time.t += dt;
			Input.BeginFrame();
			Event.BeginFrame();
			StartPass();
			// Runs as many FixedUpdate passes as the accumulated time allows, with no cap; Unity
			// limits a frame's catch-up with Time.maximumDeltaTime.
			for (fixedAcc += dt; Time.fixedDeltaTime > 0 && fixedAcc >= Time.fixedDeltaTime - 1e-6; fixedAcc -= Time.fixedDeltaTime)
			{
				Time.inFixed = true;
				Pass("FixedUpdate");
				Time.inFixed = false;
			}
			StartPass();
			Pass("Update");
			foreach (var c in Scene.comps.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && mb.go.activeInHierarchy)
					mb.Tick();
			foreach (var c in Scene.comps.ToArray())
				if (c.awoken && Scene.Live(c))
					c.Advance(dt);
			Pass("LateUpdate");
			// OnGUI gets one pass per frame here, whereas Unity calls it several times per frame,
			// once per GUI event such as layout and repaint.
			GUILayout.drawn.Clear();
			Pass("OnGUI");
		}

		// In the order components were added; repeats for objects made by Start.
		static void StartPass()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (var c in Scene.comps.ToArray())
					if (!c.started && c.awoken && Scene.Live(c))
					{
						any = c.started = true;
						c.Message("Start");
					}
			}
		}

		static void Pass(string message)
		{
			foreach (var c in Scene.comps.ToArray())
				if (c.started && Scene.Live(c))
					c.Message(message);
		}

		// No callbacks; time, input and GUI state are reset.
		public static void Clear()
		{
			foreach (var c in Scene.comps)
			{
				c.destroyed = true;
				(c as MonoBehaviour)?.Kill();
			}
			foreach (var g in Scene.objects)
				g.destroyed = true;
			Scene.comps.Clear();
			Scene.objects.Clear();
			fixedAcc = Time.t = Time.dt = Time.frameCount = 0;
			Time.fixedDeltaTime = 0.02f;
			Time.timeScale = 1f;
			Input.Reset();
			GUILayout.drawn.Clear();
			Event.current = new Event();
		}
	}

	public static class Time
	{
		internal static double t;
		internal static float dt;
		internal static bool inFixed;
		static readonly Stopwatch clock = Stopwatch.StartNew();

		public static float deltaTime => inFixed ? fixedDeltaTime : dt;
		public static float time => (float)t;
		public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
	}

	static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> comps = new List<Component>();

		internal static bool Live(Component c) => !c.destroyed && c is Behaviour b && b.enabled && c.go.activeInHierarchy;

		internal static object Create(Type t)
		{
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		// A global type first, then UnityEngine.X.
		internal static Type FindType(string name)
		{
			try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
			foreach (var prefix in new[] { "", "UnityEngine." })
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
					if (a.GetType(prefix + name, false) is Type t)
						return t;
			return null;
		}

		// Depth first, parents before children.
		internal static List<GameObject> Tree(GameObject root)
		{
			var list = new List<GameObject> { root };
			foreach (var k in root.transform.kids)
				list.AddRange(Tree(k.go));
			return list;
		}

		internal static List<Component> InChildren(GameObject g, Type type, bool includeInactive, bool recurse)
		{
			var list = new List<Component>();
			foreach (var x in recurse ? Tree(g) : new List<GameObject> { g })
				if (includeInactive || x.activeInHierarchy)
					list.AddRange(x.comps.FindAll(c => !c.destroyed && type.IsInstanceOfType(c)));
			return list;
		}

		internal static T[] Cast<T>(List<Component> a) => a.ConvertAll(c => (T)(object)c).ToArray();

		// Awake on first activation; OnEnable/OnDisable as the state changes.
		internal static void Refresh(Component c)
		{
			var g = c.go;
			if (c.destroyed || c.dying || !g.inScene)
				return;
			if (g.activeInHierarchy && !c.awoken)
			{
				c.awoken = true;
				c.Message("Awake");
			}
			bool want = c.awoken && Live(c);
			if (want != c.enableCalled)
			{
				c.enableCalled = want;
				c.Message(want ? "OnEnable" : "OnDisable");
			}
		}

		internal static void RefreshTree(GameObject root)
		{
			foreach (var g in Tree(root))
				foreach (var c in g.comps.ToArray())
					Refresh(c);
		}

		// OnDisable on all, then OnDestroy.
		internal static void DestroyObject(GameObject root)
		{
			var tree = Tree(root);
			var all = new List<Component>();
			foreach (var g in tree)
			{
				g.dying = true;
				all.AddRange(g.comps);
			}
			foreach (var c in all)
				Disable(c);
			foreach (var c in all)
				if (!c.dying)
				{
					c.dying = true;
					if (c.awoken)
						c.Message("OnDestroy");
				}
			root.transform.par?.kids.Remove(root.transform);
			foreach (var g in tree)
				g.destroyed = true;
			foreach (var c in all)
			{
				c.destroyed = true;
				(c as MonoBehaviour)?.Kill();
			}
			objects.RemoveAll(g => g.destroyed);
			comps.RemoveAll(c => c.destroyed);
		}

		internal static void DestroyComponent(Component c)
		{
			c.dying = true;
			Disable(c);
			if (c.awoken)
				c.Message("OnDestroy");
			c.destroyed = true;
			(c as MonoBehaviour)?.Kill();
			c.go.comps.Remove(c);
			comps.Remove(c);
		}

		static void Disable(Component c)
		{
			if (!c.enableCalled)
				return;
			c.enableCalled = false;
			c.Message("OnDisable");
		}

		// Components (and GameObjects) on active objects, as an array of the type.
		internal static Object[] Find(Type type)
		{
			var found = new List<Object>();
			if (type.IsAssignableFrom(typeof(GameObject)))
				found.AddRange(objects.FindAll(g => g.activeInHierarchy));
			found.AddRange(comps.FindAll(c => type.IsInstanceOfType(c) && c.go.activeInHierarchy));
			var a = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			Array.Copy(found.ToArray(), a, found.Count);
			return (Object[])a;
		}

		// References inside the clone are not remapped.
		internal static Object Instantiate(Object original)
		{
			var src = original as GameObject ?? (original as Component)?.go;
			if (src == null)
			{
				var o = original.Clone();
				o.name = original.name + "(Clone)";
				return o;
			}
			var root = Copy(src, null);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = src.transform.position;
			root.transform.localEulerAngles = src.transform.eulerAngles;
			foreach (var g in Tree(root))
			{
				g.inScene = true;
				objects.Add(g);
				comps.AddRange(g.comps);
			}
			RefreshTree(root);
			return original is Component ? root.comps[src.comps.IndexOf((Component)original)] : root;
		}

		static GameObject Copy(GameObject src, Transform parent)
		{
			var g = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, activeField = src.activeSelf };
			var t = g.transform;
			t.localPosition = src.transform.localPosition;
			t.localEulerAngles = src.transform.localEulerAngles;
			t.localScale = src.transform.localScale;
			if ((t.par = parent) != null)
				parent.kids.Add(t);
			foreach (var c in src.comps.GetRange(1, src.comps.Count - 1))
			{
				var n = (Component)c.Clone();
				n.go = g;
				n.awoken = n.started = n.enableCalled = n.dying = false;
				n.Cloned();
				g.comps.Add(n);
			}
			foreach (var k in src.transform.kids)
				Copy(k.go, t);
			return g;
		}
	}
}
