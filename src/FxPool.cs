/*
 * Keeps the shared effect emitters behind a static instance set in Awake, the last FxPool to wake
 * winning; the getters return the fields as assigned, null if unset.
 */
using UnityEngine;

public class FxPool : MonoBehaviour
{
	static FxPool m_Instance;

	public ParticleEmitter m_Fx_PlayerFuryExplosion;
	public ParticleEmitter m_Fx_PlayerFuryTrail;
	public FxRoot m_Fx_YellowBirdDeath;

	public static FxPool GetInstance()
	{
		return m_Instance;
	}

	void Awake()
	{
		m_Instance = this;
	}

	public ParticleEmitter get_Fx_PlayerFuryExplosion()
	{
		return m_Fx_PlayerFuryExplosion;
	}

	public ParticleEmitter get_Fx_PlayerFuryTrail()
	{
		return m_Fx_PlayerFuryTrail;
	}

	public FxRoot get_Fx_YellowBirdDeath()
	{
		return m_Fx_YellowBirdDeath;
	}
}
