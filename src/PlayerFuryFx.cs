/*
 * Spawns the player's fury particle effects from two emitters that Start fetches from the shared
 * FxPool, so Start must run before either emit method is called. EmitFxFuryExplosion fires one
 * circular burst. UpdateFxFuryTrail emits trail particles at a fixed rate by adding up frame time
 * across calls. Both methods read the player's state or velocity from the PlayerMovement component
 * on the same object.
 */
using UnityEngine;

public class PlayerFuryFx : MonoBehaviour {

	PlayerMovement m_PlayerMovement;
	FxPool m_FxPool;
	ParticleEmitter m_FX_FuryExplosion;
	ParticleEmitter m_FX_FuryTrail;
	int interval;
	/// <summary>
	/// Seconds between trail particles, derived in Start from m_Trail_ParticlePerSecond.
	/// </summary>
	float m_ParticleInterval;
	/// <summary>
	/// Leftover time carried between UpdateFxFuryTrail calls, so the rate stays even across uneven
	/// frames.
	/// </summary>
	float m_deltaTime = 0;
	
	
	// ---------------------- PlayerFuryFx Variables
	
	public int m_Explosion_NumParticles = 20;
	public float m_Explosion_ParticleSpreadness = 0.25f;
	public float m_Explosion_ParticleSize = 2.5f;
	public float m_Explosion_ParticleRandSize = 1;
	public float m_Explosion_ParticleSpeed = 30;
	public float m_Explosion_ParticleRandSpeed = 0.2f;
	public float m_Explosion_ParticleEnergy = 0.5f;
	public float m_Explosion_ParticleRandEnergy = 1;
	
	public float m_Trail_ParticleSpreadness  = 1f;
	public float m_Trail_ParticleSpawnRadius = 0.8f;
	public float m_Trail_ParticleSize = 0.5f;
	public float m_Trail_ParticleRandSize = 0.8f;
	public float m_Trail_ParticleEnergy = 1.0f;
	public float m_Trail_ParticleRandEnergy  = 0.5f;
	public float m_Trail_ParticleSpeedMultiplier = 0.2f;
	public float m_Trail_ParticleAngularVelocity = 180.0f;
	public float m_Trail_ParticlePerSecond = 30.0f;
	
	// --------


	// Use this for initialization
	void Start () {
		m_FxPool = FxPool.GetInstance();
	
		m_PlayerMovement = this.gameObject.GetComponent<PlayerMovement>();
		
		m_FX_FuryExplosion = m_FxPool.get_Fx_PlayerFuryExplosion();
		m_FX_FuryTrail = m_FxPool.get_Fx_PlayerFuryTrail();
		
		// With 30 per second the interval is about 0.033 s. A value of zero gives an infinite
		// interval, and the trail then never emits.
		m_ParticleInterval = 1.0f / m_Trail_ParticlePerSecond;
	}
	
	public ParticleEmitter getFxFuryExplosion(){
		return m_FX_FuryExplosion;	
	}
	
	public void EmitFxFuryExplosion()
	{
		// When attached, the burst is detached to world space so it stays where it fired;
		// otherwise it is parented and follows the player.
		if(m_PlayerMovement.GetPlayerState() == e_PlayerMovementState.ePMS_Attached)
		{
			m_FX_FuryExplosion.transform.parent = null;
		}
		else
		{
			m_FX_FuryExplosion.transform.parent = this.transform;
		}
		
		CircleParticles_FX.Emit(m_FX_FuryExplosion, this.transform, Vector3.zero, m_Explosion_NumParticles, m_Explosion_ParticleSize, m_Explosion_ParticleRandSize,
						        m_Explosion_ParticleEnergy, m_Explosion_ParticleRandEnergy, m_Explosion_ParticleSpreadness, m_Explosion_ParticleSpeed,
						        m_Explosion_ParticleRandSpeed, m_Trail_ParticleAngularVelocity, 0);
	}
	
	
	public void UpdateFxFuryTrail()
	{
		// Skips accumulation entirely while time is paused.
		if (Time.timeScale > 0)
		{
			m_deltaTime += Time.deltaTime;
			// Emits one particle per whole interval. For example, a 0.05 s frame at 0.033 s emits
			// one and carries about 0.017 s over.
			while (m_deltaTime > m_ParticleInterval)
			{
				m_deltaTime -= m_ParticleInterval;
				
				// The particle travels against the player's motion, with a random jitter scaled by
				// spreadness. Its speed is the player's speed times the multiplier: a player speed
				// of (10,0) with 0.2 gives a magnitude of about 2, mostly toward -x.
				Vector2 speed = (-m_PlayerMovement.GetSpeed().normalized + Random.insideUnitCircle * m_Trail_ParticleSpreadness).normalized * m_PlayerMovement.GetSpeed().magnitude * m_Trail_ParticleSpeedMultiplier;
				Vector2 position = (Vector2)transform.position + Random.insideUnitCircle * m_Trail_ParticleSpawnRadius;
				
				float size = m_Trail_ParticleSize + Random.value * m_Trail_ParticleRandSize;
				
				// Energy and size each add a random share of their Rand range, and rotation starts
				// at a random angle.
				m_FX_FuryTrail.Emit(position, speed, size, m_Trail_ParticleEnergy + Random.value * m_Trail_ParticleRandEnergy, Color.white, Random.value * 360, Random.value * m_Trail_ParticleAngularVelocity);
							
			}
		}
	}

}
