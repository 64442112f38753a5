// Stand-in for Unity's built-in components and assets (AudioSource, AudioClip, Collider, SphereCollider,
// Renderer, MeshRenderer, Material). There is no sound device or renderer: they keep their state. Not Unity.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	/// <summary>
	/// Keeps its state and prints a line naming each clip that it starts.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float pitch = 1;
		public float volume = 1;
		public float spatialBlend;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log(name + " plays " + clip.name + (loop ? " in a loop" : ""));
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log(name + " plays " + clip.name + " once");
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
	}

	public class Renderer : Component
	{
		Material own;

		public bool enabled = true;

		// This renderer's own material.
		public Material material
		{
			get
			{
				if (own == null)
					own = new Material { name = name + " (Instance)" };
				return own;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}
}
