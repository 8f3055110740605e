using UnityEngine;

public class FxRoot : MonoBehaviour
{
	// Each particle emitter of the effect emits where it stands.
	public void Emit()
	{
		foreach (ParticleEmitter emitter in GetComponentsInChildren<ParticleEmitter>())
		{
			emitter.Emit();
		}
	}
}
