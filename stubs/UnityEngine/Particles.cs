// Stand-in for Unity 4's legacy particles (ParticleEmitter, Particle, ParticleAnimator, ParticleRenderer):
// plain holders. Nothing is simulated but a particle's life: Emit adds the particle to `particles`, whose energy
// (seconds left) goes down with Time.time, and a particle is gone once it has none; ClearParticles empties them.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Particle
	{
		public Vector3 position;
		public Vector3 velocity;
		public float energy;
		public float startEnergy;
		public float size;
		public float rotation;
		public float angularVelocity;
		public Color color;
	}

	public class ParticleEmitter : Component
	{
		private readonly List<Particle> m_Particles = new List<Particle>();

		public bool enabled = true;
		public bool emit = true;
		public float minSize = 0.1f;
		public float maxSize = 0.1f;
		public float minEnergy = 3f;
		public float maxEnergy = 3f;
		public float minEmission = 50f;
		public float maxEmission = 50f;
		public Vector3 worldVelocity;
		public Vector3 localVelocity;
		public Vector3 rndVelocity;

		public Particle[] particles
		{
			get
			{
				Age();
				return m_Particles.ToArray();
			}
			set
			{
				m_Particles.Clear();
				m_Particles.AddRange(value);
				m_Particles.RemoveAll(p => p.energy <= 0f);
				m_AgedAt = Time.time;
			}
		}

		public int particleCount { get { Age(); return m_Particles.Count; } }

		private float m_AgedAt;

		private void Age()
		{
			float elapsed = Time.time - m_AgedAt;
			m_AgedAt = Time.time;
			if (elapsed <= 0f) return;
			for (int i = 0; i < m_Particles.Count; i++)
			{
				Particle p = m_Particles[i];
				p.energy -= elapsed;
				m_Particles[i] = p;
			}
			m_Particles.RemoveAll(p => p.energy <= 0f);
		}

		/// <summary>
		/// Each particle gets only the emitter's position and worldVelocity, whereas Unity also
		/// adds localVelocity and rndVelocity. The emitter never emits by itself here, whatever
		/// emit and the emission rates are set to.
		/// </summary>
		public void Emit(int count)
		{
			for (int i = 0; i < count; i++)
				Emit(transform != null ? transform.position : Vector3.zero, worldVelocity, Random.Range(minSize, maxSize), Random.Range(minEnergy, maxEnergy), Color.white);
		}

		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color)
		{
			Emit(pos, velocity, size, energy, color, 0f, 0f);
		}

		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color, float rotation, float angularVelocity)
		{
			Age();
			Particle p = new Particle();
			p.position = pos;
			p.velocity = velocity;
			p.size = size;
			p.energy = energy;
			p.startEnergy = energy;
			p.color = color;
			p.rotation = rotation;
			p.angularVelocity = angularVelocity;
			m_Particles.Add(p);
		}

		public void ClearParticles()
		{
			m_Particles.Clear();
		}
	}

	public sealed class ParticleAnimator : Component
	{
		public Vector3 force;
	}

	public sealed class ParticleRenderer : Renderer
	{
	}
}
