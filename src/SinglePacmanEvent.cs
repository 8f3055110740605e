/*
 * Exposes a state, normal or last chance, through a static instance set in Awake.
 */
using UnityEngine;

public class SinglePacmanEvent : MonoBehaviour
{
	static SinglePacmanEvent m_Instance;

	// Set by the game's flow.
	public eState m_State = eState.e_Normal;

	public static SinglePacmanEvent GetInstance()
	{
		return m_Instance;
	}

	void Awake()
	{
		m_Instance = this;
	}

	public eState GetState()
	{
		return m_State;
	}
}
