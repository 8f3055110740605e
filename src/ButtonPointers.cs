/*
 * Holds the menu objects that the button handlers need and hands itself out as a static instance
 * set in Awake: GetInstance gives null until one has woken, and the last to wake replaces any
 * earlier one. The getters return the fields unchanged, so an unset field gives null.
 */
using UnityEngine;

public class ButtonPointers : MonoBehaviour
{
	static ButtonPointers m_Instance;

	public LevelRoot m_LevelRoot;
	public PopUpGeneric m_PopUpGeneric;
	public MenuAchievement m_MenuAchievement;
	public MenuObjectivesLevelUp m_MenuObjectivesLevelUp;
	public MenuStore m_MenuStore;
	public UIPanelManager m_StorePanelManager;
	public MainMenu m_MainMenu;

	public static ButtonPointers GetInstance()
	{
		return m_Instance;
	}

	void Awake()
	{
		m_Instance = this;
	}

	public LevelRoot GetLevelRoot()
	{
		return m_LevelRoot;
	}

	public PopUpGeneric GetPopUpGeneric()
	{
		return m_PopUpGeneric;
	}

	public MenuAchievement GetMenuAchievement()
	{
		return m_MenuAchievement;
	}

	public MenuObjectivesLevelUp GetMenuObjectivesLevelUp()
	{
		return m_MenuObjectivesLevelUp;
	}

	public MenuStore GetMenuStore()
	{
		return m_MenuStore;
	}

	public UIPanelManager GetStorePanelManager()
	{
		return m_StorePanelManager;
	}

	public MainMenu GetMainMenu()
	{
		return m_MainMenu;
	}
}
