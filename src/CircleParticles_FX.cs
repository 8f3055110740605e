using UnityEngine;

public class CircleParticles_FX
{
	// Emits count particles from the transform's position plus offset, their directions evenly round
	// the circle and jittered by spreadness; each random part is added to its base value.
	public static void Emit(ParticleEmitter emitter, Transform transform, Vector3 offset, int count, float size, float randSize,
	                        float energy, float randEnergy, float spreadness, float speed,
	                        float randSpeed, float angularVelocity, float randAngularVelocity)
	{
		Vector3 position = transform.position + offset;
		for (int i = 0; i < count; ++i)
		{
			float angle = 2.0f * Mathf.PI * i / count;
			Vector2 direction = (new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) + Random.insideUnitCircle * spreadness).normalized;
			emitter.Emit(position, direction * (speed + Random.value * randSpeed), size + Random.value * randSize, energy + Random.value * randEnergy,
			             Color.white, Random.value * 360, angularVelocity + Random.value * randAngularVelocity);
		}
	}
}
