/*
 * Gives static access, set in Awake, to the object holding the pause button.
 */
using UnityEngine;

public class GuiFlowButton : MonoBehaviour
{
	static GuiFlowButton m_Instance;

	public GameObject m_PauseButton;

	public static GuiFlowButton GetInstance()
	{
		return m_Instance;
	}

	void Awake()
	{
		m_Instance = this;
	}
}
