// Stand-in for the Unity engine (UnityEngine 4.x API): Camera, an orthographic projection along +z.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5f;
		public bool orthographic;
		public float fieldOfView = 60f;
		public float depth;
		public static Camera main => (Camera)Scene.comps.Find(c => c is Camera cam && cam.enabled && cam.go.activeInHierarchy && cam.tag == "MainCamera");
		public static Camera[] allCameras => Scene.Cast<Camera>(Scene.comps.FindAll(c => c is Camera cam && cam.enabled && cam.go.activeInHierarchy));
		/// <summary>
		/// Every camera projects orthographically here, whatever orthographic and fieldOfView say;
		/// in Unity a perspective camera uses fieldOfView.
		/// </summary>
		float Ppu => Screen.height / (2f * orthographicSize);
		public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var c = transform.position;
			return new Vector3(Screen.width / 2f + (w.x - c.x) * Ppu, Screen.height / 2f + (w.y - c.y) * Ppu, w.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			var c = transform.position;
			return new Vector3(c.x + (s.x - Screen.width / 2f) / Ppu, c.y + (s.y - Screen.height / 2f) / Ppu, c.z + s.z);
		}
	}
}
