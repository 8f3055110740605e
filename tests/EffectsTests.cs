/*
 * Tests the player's fury effects, the yellow bird's death burst and the lag blend. Each test
 * starts from a reset engine with the pool's emitters, a player and its fury component built by
 * hand, then calls the effect methods directly and reads the resulting particles.
 */
using System;
using UnityEngine;
using Xunit;

public class EffectsTests
{
	FxPool m_Pool;
	PlayerMovement m_Player;
	PlayerFuryFx m_Fury;

	public EffectsTests()
	{
		Engine.Reset();
		m_Pool = new GameObject("FxPool").AddComponent<FxPool>();
		m_Pool.m_Fx_PlayerFuryExplosion = new GameObject("Explosion").AddComponent<ParticleEmitter>();
		m_Pool.m_Fx_PlayerFuryTrail = new GameObject("Trail").AddComponent<ParticleEmitter>();
		m_Pool.m_Fx_YellowBirdDeath = new GameObject("BirdDeath").AddComponent<FxRoot>();
		new GameObject("Feathers").AddComponent<ParticleEmitter>().transform.parent = m_Pool.m_Fx_YellowBirdDeath.transform;
		m_Player = new GameObject("Player").AddComponent<PlayerMovement>();
		m_Player.transform.position = new Vector3(4, 2, 0);
		m_Player.m_Speed = new Vector2(10, 0);
		m_Fury = m_Player.gameObject.AddComponent<PlayerFuryFx>();
		// One 0.1 s frame is played before any test acts, with the player at (4, 2, 0) moving at
		// 10 along x.
		Engine.PlayFrame(0.1f);
	}

	[Fact]
	public void FuryExplosionBurstsInARingAndFollowsAFreePlayer()
	{
		m_Fury.EmitFxFuryExplosion();

		Particle[] particles = m_Pool.m_Fx_PlayerFuryExplosion.particles;
		Assert.Equal(20, particles.Length);
		for (int i = 0; i < 20; ++i)
		{
			Vector2 velocity = particles[i].velocity;
			Assert.Equal(new Vector3(4, 2, 0), particles[i].position);
			Assert.InRange(velocity.magnitude, 29.99f, 30.21f);
			// Particle i must leave at 2π·i/20, so the 20 particles are 18° apart; i = 5 expects
			// π/2, straight up the y axis.
			float expected = 2.0f * (float)Math.PI * i / 20;
			// This is the signed angle between the velocity and the expected direction, taken from
			// atan2 of their cross and dot products; 0.26 rad lets each particle stray about 15°.
			float turn = (float)Math.Atan2(velocity.x * Math.Sin(expected) - velocity.y * Math.Cos(expected), velocity.x * Math.Cos(expected) + velocity.y * Math.Sin(expected));
			Assert.InRange(Math.Abs(turn), 0, 0.26);
			Assert.InRange(particles[i].size, 2.5f, 3.5f);
			Assert.InRange(particles[i].energy, 0.5f, 1.5f);
		}
		// While the player is free, the burst is parented to the player; once the player is
		// attached, the next burst is left unparented.
		Assert.Same(m_Player.transform, m_Pool.m_Fx_PlayerFuryExplosion.transform.parent);

		m_Player.m_PlayerState = e_PlayerMovementState.ePMS_Attached;
		m_Fury.EmitFxFuryExplosion();
		Assert.Null(m_Pool.m_Fx_PlayerFuryExplosion.transform.parent);
	}

	[Fact]
	public void FuryTrailKeepsItsRateAgainstTheMotionAndRestsWhilePaused()
	{
		ParticleEmitter trail = m_Pool.m_Fx_PlayerFuryTrail;
		for (int frame = 0; frame < 10; ++frame)
		{
			Engine.PlayFrame(0.1f);
			m_Fury.UpdateFxFuryTrail();
		}
		// Ten 0.1 s frames make 1 s, so 29 or 30 particles means a rate of about 30 per second.
		Assert.InRange(trail.particleCount, 29, 30);
		float pushX = 0;
		foreach (Particle particle in trail.particles)
		{
			Assert.InRange(((Vector2)(particle.position - m_Player.transform.position)).magnitude, 0, 0.81f);
			Assert.Equal(2.0f, ((Vector2)particle.velocity).magnitude, 3);
			pushX += particle.velocity.x;
		}
		// The player moves along +x, so a negative sum means the trail is pushed back against the
		// motion.
		Assert.True(pushX < 0);

		int before = trail.particleCount;
		Time.timeScale = 0;
		for (int frame = 0; frame < 10; ++frame)
		{
			Engine.PlayFrame(0.1f);
			m_Fury.UpdateFxFuryTrail();
		}
		// With timeScale 0 the ten frames add nothing; one scaled 0.1 s frame afterwards adds
		// about 30 × 0.1 = 3.
		Assert.Equal(before, trail.particleCount);
		Time.timeScale = 1;
		Engine.PlayFrame(0.1f);
		m_Fury.UpdateFxFuryTrail();
		Assert.InRange(trail.particleCount - before, 2, 4);
	}

	[Fact]
	public void YellowBirdDeathEmitsWhereTheBirdIs()
	{
		YellowBird_FX bird = new GameObject("YellowBird").AddComponent<YellowBird_FX>();
		bird.transform.position = new Vector3(-3, 7, 0);
		Engine.PlayFrame(0.1f);

		bird.Explode();

		ParticleEmitter feathers = m_Pool.m_Fx_YellowBirdDeath.GetComponentsInChildren<ParticleEmitter>()[0];
		Assert.Equal(10, feathers.particleCount);
		Assert.All(feathers.particles, p => Assert.Equal(bird.transform.position, p.position));
	}

	[Fact]
	public void LagCompensationBlendsTheSpeedByTime()
	{
		LagCompensation lag = new LagCompensation();

		// 1.25 lies a quarter of the way from time 1 to time 2, so speed = (2, 0) + 0.25 × ((4, 8)
		// − (2, 0)) = (2.5, 2).
		lag.Interpolate(new LagCompensation { time = 1.0f, speed = new Vector2(2, 0) }, new LagCompensation { time = 2.0f, speed = new Vector2(4, 8) }, 1.25f);

		Assert.Equal(2.5f, lag.speed.x, 4);
		Assert.Equal(2.0f, lag.speed.y, 4);
	}
}
