// Stand-in for the Unity engine (UnityEngine 4.x API): Debug, Application, Screen, PlayerPrefs, data holders, attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum RuntimePlatform
	{
		OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor = 7, IPhonePlayer,
		Android = 11, LinuxPlayer = 13
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine(message ?? "Null");
		public static void LogWarning(object message) => Log("Warning: " + message);
		public static void LogError(object message) => Log("Error: " + message);
		/// <summary>
		/// Does nothing here; in Unity, Debug.Break pauses the editor.
		/// </summary>
		public static void Break() { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static Matrix4x4 matrix;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public static class Application
	{
		public static string lastOpenedURL;
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static bool isEditor => platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor;
		public static int targetFrameRate = -1;
		public static string dataPath { get; } = Path.Combine(AppContext.BaseDirectory, "Assets").Replace('\\', '/');
		public static string loadedLevelName = "";
		public static int loadedLevel;
		/// <summary>
		/// Only logs a line, while Unity closes the running player.
		/// </summary>
		public static void Quit() => Debug.Log("Application.Quit");

		/// <summary>
		/// Records and logs the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	// Kept in memory only.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteKey(string key) => prefs.Remove(key);
		public static void DeleteAll() => prefs.Clear();
		/// <summary>
		/// Does nothing here; Unity writes the prefs to disk, so they persist across runs there but
		/// never here.
		/// </summary>
		public static void Save() { }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture { }

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Color color = Color.white;
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public void SetTexture(string propertyName, Texture texture) => textures[propertyName] = texture;
		public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out var t) ? t : null;
	}

	public sealed class Font : Object
	{
		public Material material = new Material();
	}

	public sealed class Mesh : Object { }

	public class GUIElement : Behaviour { }

	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public Font font = new Font();
		public Material material { get => font.material; set => font.material = value; }
		public Color color = Color.white;
	}

	public sealed class GUITexture : GUIElement
	{
		public Color color = Color.gray;
		public Texture texture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		/// <summary>
		/// Returns the shared material itself; Unity's Renderer.material getter makes and returns a
		/// per-renderer copy.
		/// </summary>
		public Material material { get => sharedMaterial; set => sharedMaterial = value; }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static bool fog;
		public static Color fogColor;
	}

	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class HideInInspector : Attribute { }
	public sealed class SerializeField : Attribute { }

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;

		public RequireComponent(Type type0, Type type1 = null, Type type2 = null)
		{
			m_Type0 = type0;
			m_Type1 = type1;
			m_Type2 = type2;
		}
	}
}
