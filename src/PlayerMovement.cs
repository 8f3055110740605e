using UnityEngine;

// The player's physics is not in these files: it sets the state and the speed.
public class PlayerMovement : MonoBehaviour
{
	public e_PlayerMovementState m_PlayerState = e_PlayerMovementState.ePMS_Free;
	public Vector2 m_Speed;

	public e_PlayerMovementState GetPlayerState()
	{
		return m_PlayerState;
	}

	public Vector2 GetSpeed()
	{
		return m_Speed;
	}
}
