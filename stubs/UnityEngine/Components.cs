// Stand-in for Unity's engine: resources, sound, rendering, physics and effects components. Nothing is simulated:
// they hold what the scripts set, Physics.Raycast finds nothing and wheels never touch the ground.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object { }

	public class AudioClip : Object { }

	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// The game's art and sounds, blank placeholders copied beside the program from src/Assets/Resources.
		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object o)) return o;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".png")) o = new Texture { name = path };
			else if (File.Exists(file + ".wav")) o = new AudioClip { name = path };
			return loaded[path] = o;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only sets isPlaying, which stays true until Stop; in Unity a clip that does not
		/// loop ends by itself and isPlaying turns false.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
	}

	public class Collider : Component { }

	public struct WheelHit
	{
		public Vector3 point;
		public float forwardSlip;
		public float sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		public float steerAngle;
		public float motorTorque;
		public float brakeTorque;
		public float rpm;
		public float radius = 0.4f;
		public float suspensionDistance = 0.2f;

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			return false;
		}
	}

	public class ParticleEmitter : Component
	{
		public float minEmission;
		public float maxEmission;
		public float minEnergy;
		public float maxEnergy;
		public Vector3 localVelocity;
	}

	public class Camera : Behaviour { }

	public class Material
	{
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }
	}

	public class Renderer : Component
	{
		private Material instance;
		/// <summary>
		/// Starts as a new, empty Material; Unity's renderer.material gives a copy of the shared
		/// material, textures included.
		/// </summary>
		public Material material { get { return instance ?? (instance = new Material()); } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask = -1)
		{
			hit = new RaycastHit();
			return false;
		}
	}
}
