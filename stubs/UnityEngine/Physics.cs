// Stand-in for the Unity engine (UnityEngine 4.x API): colliders, LayerMask, Raycast (no simulation).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	// No triggers: the host sends OnTriggerEnter etc. by SendMessage.
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4, AllLayers = ~0;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, Mathf.Infinity);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity) => Raycast(ray.origin, ray.direction, out hitInfo, distance);

		// Enabled BoxColliders as axis-aligned boxes; the nearest hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			var d = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z };
			foreach (var c in Scene.comps)
			{
				if (!(c is BoxCollider box) || !box.enabled || !box.go.activeInHierarchy || (layerMask & (1 << box.go.layer)) == 0)
					continue;
				// Uses the box's center and size with the transform's position only, so the
				// object's rotation and scale are ignored, unlike a Unity BoxCollider.
				var m = box.transform.position + box.center - box.size / 2;
				float[] lo = { m.x, m.y, m.z }, size = { box.size.x, box.size.y, box.size.z };
				float tmin = 0, tmax = float.MaxValue;
				int axis = -1;
				for (int i = 0; i < 3; i++)
				{
					float t1 = (lo[i] - o[i]) / v[i], t2 = (lo[i] + size[i] - o[i]) / v[i];
					if (v[i] == 0)
						(t1, t2) = lo[i] <= o[i] && o[i] <= lo[i] + size[i] ? (float.MinValue, float.MaxValue) : (-1f, -1f);
					if (Math.Min(t1, t2) > tmin)
						(tmin, axis) = (Math.Min(t1, t2), i);
					tmax = Math.Min(tmax, Math.Max(t1, t2));
				}
				// None from inside a box, as in Unity.
				if (tmin > tmax || axis < 0 || tmin > distance)
					continue;
				distance = tmin;
				var n = new float[3];
				n[axis] = v[axis] > 0 ? -1 : 1;
				hitInfo = new RaycastHit { point = origin + d * tmin, normal = new Vector3(n[0], n[1], n[2]), distance = tmin, collider = box };
			}
			return hitInfo.collider != null;
		}
	}

	public struct LayerMask
	{
		static Dictionary<int, string> names;

		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
		public static string LayerToName(int layer) => Names.TryGetValue(layer, out var n) ? n : "";

		// Built-ins plus "User Layer N: Name" lines of ProjectSettings/TagManager.asset.
		static Dictionary<int, string> Names
		{
			get
			{
				if (names != null)
					return names;
				names = new Dictionary<int, string> { { 0, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" }, { 5, "UI" } };
				var path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
				foreach (var line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
				{
					var m = Regex.Match(line, @"^\s*User Layer (\d+):(.*)$");
					if (m.Success && m.Groups[2].Value.Trim() != "")
						names[int.Parse(m.Groups[1].Value)] = m.Groups[2].Value.Trim();
				}
				return names;
			}
		}

		public static int NameToLayer(string layerName)
		{
			foreach (var kv in Names)
				if (kv.Value == layerName)
					return kv.Key;
			return -1;
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (var n in layerNames)
				if (NameToLayer(n) >= 0)
					mask |= 1 << NameToLayer(n);
			return mask;
		}
	}
}
