// Stand-in for what Unity draws or plays: renderers, materials, cameras, lights,
// RenderSettings, particles and audio. They hold their values and draw or play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] mats = { new Material() };
		public bool enabled { get; set; } = true;
		public Material material { get => mats.Length > 0 ? mats[0] : null; set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
		public Material sharedMaterial { get => material; set => material = value; }
		public Material[] materials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
		public Material[] sharedMaterials { get => materials; set => materials = value; }
		public Bounds bounds => new Bounds(transform.position, Vector3.one);
		public bool isVisible => enabled && gameObject.activeInHierarchy;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer { }

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000f;
		public float nearClipPlane = 0.3f;
		public float fieldOfView = 60f;
		public float depth;
		public bool useOcclusionCulling = true;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;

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

	public enum LightType { Spot, Directional, Point }

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public LightType type = LightType.Point;
	}

	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor = Color.gray;
		public static float fogDensity = 0.01f;
		public static float fogStartDistance;
		public static float fogEndDistance = 300f;
		public static FogMode fogMode = FogMode.Linear;
		public static Color ambientLight = Color.gray;
		public static Material skybox;
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying => playing;
		public bool isStopped => !playing;
		public bool enableEmission { get; set; } = true;
		public bool loop = true;
		public void Play() { playing = true; }
		public void Play(bool withChildren) { playing = true; }
		public void Stop() { playing = false; }
		public void Stop(bool withChildren) { playing = false; }
		public void Pause() { playing = false; }
		public void Clear() { }
		public void Emit(int count) { }
	}

	// The legacy particle components that Unity 2018.3 removed.
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public bool enabled { get; set; } = true;
		public void ClearParticles() { }
	}
	public class ParticleRenderer : Renderer { }

	public class AudioClip : Object
	{
		public float length => 1f;
	}

	public class AudioSource : Behaviour
	{
		float playEnd = -1;
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float time;
		/// <summary>The last clip started (Play or PlayOneShot), for the host to show.</summary>
		public AudioClip lastPlayed { get; private set; }
		public bool isPlaying => clip != null && playEnd >= 0 && (loop || Time.time < playEnd);
		public void Play()
		{
			lastPlayed = clip;
			playEnd = Time.time + (clip != null ? clip.length : 0);
		}
		public void Play(ulong delay) => Play();
		public void Stop() { playEnd = -1; }
		public void Pause() { playEnd = -1; }
		public void UnPause() => Play();
		public void PlayOneShot(AudioClip oneShot) { lastPlayed = oneShot; }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { lastPlayed = oneShot; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
}
