// Stand-in for the Unity engine (UnityEngine 4.x API): Transform (parents add position and angles only).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform par;
		internal List<Transform> kids = new List<Transform>();
		Vector3 euler;

		internal Transform() { }

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 position { get => par != null ? par.position + localPosition : localPosition; set => localPosition = par != null ? value - par.position : value; }
		public Vector3 localEulerAngles { get => Quaternion.Wrap(euler); set => euler = value; }
		public Vector3 eulerAngles { get => Quaternion.Wrap(par != null ? par.eulerAngles + euler : euler); set => euler = par != null ? value - par.eulerAngles : value; }
		public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }
		public Matrix4x4 localToWorldMatrix => Matrix4x4.TRS(position, rotation, localScale);
		public Transform parent { get => par; set => SetParent(value); }
		public Transform root => par != null ? par.root : this;
		public int childCount => kids.Count;
		public int GetChildCount() => kids.Count;
		public Transform GetChild(int index) => kids[index];
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
		/// <summary>
		/// Moves in world space; Unity's Translate with one argument moves along the transform's
		/// own axes.
		/// </summary>
		public void Translate(Vector3 translation) => position += translation;
		public void Rotate(Vector3 eulerAngles) => euler += eulerAngles;

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			for (var t = p; t != null; t = t.par)
				if (t == this)
					return;
			var wp = position;
			var we = eulerAngles;
			bool was = go.activeInHierarchy;
			par?.kids.Remove(this);
			par = p;
			p?.kids.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				eulerAngles = we;
			}
			if (go.activeInHierarchy != was)
				Scene.RefreshTree(go);
		}

		// Direct children, active or not.
		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
				if ((t = t.kids.Find(k => k.name == part)) == null)
					return null;
			return t;
		}
	}
}
