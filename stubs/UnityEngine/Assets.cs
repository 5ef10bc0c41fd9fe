// Stand-in for the Unity engine, not the engine itself: assets, settings and the small static
// services that the game's scripts call. Nothing is drawn or played; they hold what is set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Font : Object
	{
		public Material material = new Material(null);

		public Font(string name) { this.name = name; }
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; }

		public void SetVector(string name, Vector4 value) { vectors[name] = value; }
		public Vector4 GetVector(string name) { return vectors.TryGetValue(name, out Vector4 v) ? v : default(Vector4); }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }

		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class TextAsset : Object
	{
		public string text { get; }

		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		/// <summary>
		/// Reads Resources/&lt;path&gt;.* beside the game as a TextAsset; null when there is none.
		/// </summary>
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = path };
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static bool fullScreen { get; set; }
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	public static class Graphics
	{
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat, int pass = -1) { }
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }

		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class AudioSettings
	{
		public static double dspTime { get { return Time.time; } }
		public static int outputSampleRate { get { return 48000; } }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum KeyCode { Escape, F, N, T, UpArrow, DownArrow, LeftArrow, RightArrow }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class TextAreaAttribute : Attribute
	{
		public TextAreaAttribute(int minLines, int maxLines) { }
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}
