// Stands in for the Unity engine: materials, shaders, textures, the camera and the legacy particles.
// Nothing is drawn; the values are kept so that they can be read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		public Shader shader;

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetColor(string slot, Color color)
		{
			m_Colors[slot] = color;
		}

		public Color GetColor(string slot)
		{
			Color color;
			m_Colors.TryGetValue(slot, out color);
			return color;
		}

		public void SetTexture(string slot, Texture texture)
		{
			m_Textures[slot] = texture;
		}

		public Texture GetTexture(string slot)
		{
			Texture texture;
			m_Textures.TryGetValue(slot, out texture);
			return texture;
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class ParticleRenderer : Renderer
	{
	}

	public struct Particle
	{
		public Vector3 position;
		public Vector3 velocity;
		public float size;
		public float energy;
		public Color color;
		public float rotation;
		public float angularVelocity;
	}

	// Keeps every particle it emitted, so that they can be read.
	public class ParticleEmitter : Component
	{
		List<Particle> m_Particles = new List<Particle>();
		public bool emit;
		public float minEmission = 10;
		public float maxEmission = 10;

		public int particleCount { get { return m_Particles.Count; } }
		public Particle[] particles { get { return m_Particles.ToArray(); } }

		// Emits between minEmission and maxEmission particles where the emitter stands.
		public void Emit()
		{
			int count = (int)Mathf.Lerp(minEmission, maxEmission, Random.value);
			for (int i = 0; i < count; ++i)
			{
				// Every particle gets zero velocity, size 1 and energy 1, where Unity's emitter
				// applies its own velocity, size and energy settings.
				Emit(transform.position, Vector3.zero, 1, 1, Color.white, 0, 0);
			}
		}

		public void Emit(Vector3 position, Vector3 velocity, float size, float energy, Color color, float rotation, float angularVelocity)
		{
			m_Particles.Add(new Particle { position = position, velocity = velocity, size = size, energy = energy, color = color, rotation = rotation, angularVelocity = angularVelocity });
		}

		internal override Component Copy()
		{
			ParticleEmitter copy = (ParticleEmitter)base.Copy();
			copy.m_Particles = new List<Particle>();
			return copy;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera mainCamera
		{
			get
			{
				// Returns the first camera in the world whatever its tag, where Unity looks for
				// one tagged MainCamera.
				foreach (GameObject gameObject in GameObject.s_World)
				{
					Camera camera = gameObject.GetComponent<Camera>();
					if (camera != null)
					{
						return camera;
					}
				}
				return null;
			}
		}
	}
}
