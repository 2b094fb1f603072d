// Stand-in for what Unity draws or plays: renderers, materials, cameras, lights,
// RenderSettings, particles and audio. They hold their values and draw or play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] mats = { new Material() };
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Unlike Unity, material here is the shared object rather than a per-renderer copy, and
		/// sharedMaterial returns that same one.
		/// </summary>
		public Material material { get => mats.Length > 0 ? mats[0] : null; set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
		public Material sharedMaterial { get => material; set => material = value; }
		public Material[] materials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
	}
	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000f;
		public float depth;
		public bool useOcclusionCulling = true;

		/// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor = Color.gray;
		public static Color ambientLight = Color.gray;
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying => playing;
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	// The legacy particle components that Unity 2018.3 removed.
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
	public class ParticleRenderer : Renderer { }

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts one second here, while Unity gives the clip's real duration.
		/// </summary>
		public float length => 1f;
	}

	public class AudioSource : Behaviour
	{
		float playEnd = -1;
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying => clip != null && playEnd >= 0 && Time.time < playEnd;
		public void Play()
		{
			playEnd = Time.time + (clip != null ? clip.length : 0);
		}
		public void PlayOneShot(AudioClip oneShot) { }
	}

	public class AudioListener : Behaviour { }
}
