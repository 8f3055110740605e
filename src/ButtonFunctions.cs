/*
 * Handlers for menu buttons and keys; each reaches its menu through the ButtonPointers singleton,
 * so that object must have woken and had its fields set before any handler runs. Every store leave
 * or close handler returns the store to panel 0, and each Facebook back handler hides one panel
 * with its children, which leaves the panel beneath it in view.
 */
using UnityEngine;

public class ButtonFunctions : MonoBehaviour
{
	public void DismissPopUpWithCloseButton()
	{
		ButtonPointers.GetInstance().GetPopUpGeneric().DismissPopUp();
	}

	public void DismissStore()
	{
		ButtonPointers.GetInstance().GetMenuStore().DisplayMenu(false, false);
	}

	public void CloseBankPanel()
	{
		BringInStoreMainPanel();
	}

	public void StoreLeaveJewel()
	{
		BringInStoreMainPanel();
	}

	public void StoreLeaveKnights()
	{
		BringInStoreMainPanel();
	}

	public void StoreLeaveLastChance()
	{
		BringInStoreMainPanel();
	}

	public void StoreLeaveLives()
	{
		BringInStoreMainPanel();
	}

	public void StoreLeaveMagnet()
	{
		BringInStoreMainPanel();
	}

	// Hiding a Facebook panel shows the one under it.
	public void FBInvite_Back()
	{
		HidePanel(ButtonPointers.GetInstance().GetMainMenu().m_FBInvite);
	}

	public void FB_Request_Back()
	{
		HidePanel(ButtonPointers.GetInstance().GetMainMenu().m_FBRequestMenu);
	}

	public void FB_Friends_Back()
	{
		HidePanel(ButtonPointers.GetInstance().GetMainMenu().m_FBFriendsList);
	}

	public void FBConnect_Back()
	{
		HidePanel(ButtonPointers.GetInstance().GetMainMenu().m_FBConnect);
	}

	// Pauses gameplay, or resumes it from the pause.
	public void PauseGame()
	{
		LevelRoot levelRoot = ButtonPointers.GetInstance().GetLevelRoot();
		if (levelRoot.GetGameState() == e_GameState.eGS_Pause)
		{
			Time.timeScale = 1.0f;
			levelRoot.ChangeState(e_GameState.eGS_Gameplay);
		}
		else
		{
			// A time scale of 0 makes later frames add no time, while the pause state itself waits
			// for LevelRoot's next Update.
			Time.timeScale = 0.0f;
			levelRoot.ChangeState(e_GameState.eGS_Pause);
		}
	}

	void BringInStoreMainPanel()
	{
		ButtonPointers.GetInstance().GetStorePanelManager().BringIn(0);
	}

	void HidePanel(Transform panel)
	{
		panel.gameObject.SetActiveRecursively(false);
	}
}
