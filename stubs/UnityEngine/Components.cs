// Stand-in for the Unity engine, not the engine itself: the built-in components that the game's
// scripts use. Nothing is drawn or played; they hold what is set, and bounds follow the transform.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Behaviour
	{
		public Material material { get; set; }

		// A plain mesh is a unit cube scaled by its transform.
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class SpriteRenderer : Renderer
	{
		// The sprite's size in units, given by the host.
		public Vector2 size = Vector2.one;
		public Color color = Color.white;

		public override Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(transform.lossyScale, size)); } }
	}

	public class MeshRenderer : Renderer
	{
		// A TextMesh's box is 0.1 wide a character of its longest line and 0.2 high a line.
		public override Bounds bounds
		{
			get {
				TextMesh tm = GetComponent<TextMesh>();
				if (tm == null) {
					return base.bounds;
				}
				string[] lines = tm.text.Split('\n');
				var size = new Vector3(0.1f * lines.Max(l => l.Length), 0.2f * lines.Length, 0);
				return new Bounds(transform.position, Vector3.Scale(transform.lossyScale, size));
			}
		}
	}

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Engine.components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera"); }
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		// The clips played, oldest first; nothing is heard.
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { played.Add(clip); }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public string state;

		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
		public void Play(string stateName) { state = stateName; }
		public void StopPlayback() { }
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;

		public void AddForce(Vector2 force) { }
	}

	public class Collider2D : Behaviour
	{
		// The box's size in units, scaled by the transform.
		public Vector2 size = Vector2.one;

		internal bool Overlaps(Collider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			Vector3 ha = Vector3.Scale(transform.lossyScale, size) / 2, hb = Vector3.Scale(other.transform.lossyScale, other.size) / 2;
			return Mathf.Abs(a.x - b.x) < Mathf.Abs(ha.x) + Mathf.Abs(hb.x) && Mathf.Abs(a.y - b.y) < Mathf.Abs(ha.y) + Mathf.Abs(hb.y);
		}
	}

	public class CapsuleCollider2D : Collider2D
	{
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Font font;
		public Material material;
	}
}
