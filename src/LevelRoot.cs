using UnityEngine;

public class LevelRoot : MonoBehaviour
{
	static LevelRoot m_Instance;

	e_GameState m_GameState = e_GameState.eGS_Loading;
	e_GameState m_RequestedState = e_GameState.eGS_Loading;

	public static LevelRoot GetInstance()
	{
		return m_Instance;
	}

	void Awake()
	{
		m_Instance = this;
	}

	// A requested state takes effect here, so the rest of the frame still sees the old one.
	void Update()
	{
		m_GameState = m_RequestedState;
	}

	public e_GameState GetGameState()
	{
		return m_GameState;
	}

	public void ChangeState(e_GameState state)
	{
		m_RequestedState = state;
	}
}
