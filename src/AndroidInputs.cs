/*
 * On Android only, turns the hardware Escape and Menu keys into the same actions as the on-screen
 * buttons. Escape first closes whatever sits on top in the score, main-menu and pause states,
 * checking overlays in a fixed priority. Then Escape or Menu during gameplay freezes time and
 * switches to the pause state. Both blocks run in the same frame and re-read the game state, and
 * the button pointers are fetched on the first key press and cached.
 */
using UnityEngine;

public class AndroidInputs : MonoBehaviour
{
	public ButtonFunctions m_ButtonFunctions;
	
    private bool m_Android;
    ButtonPointers m_Pointers;

    /// <summary>
    /// The platform is fixed for the run, so it is read once; on every other platform Update
    /// returns at once.
    /// </summary>
    void Start()
    {
        m_Android = false;
        if (Application.platform == RuntimePlatform.Android)
        {
            m_Android = true;
        }
    }

	void Update ()
	{
        if (!m_Android)
            return;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Fetched on the first key press rather than in Start, then reused.
            if (m_Pointers == null)
                m_Pointers = ButtonPointers.GetInstance();

            switch (m_Pointers.GetLevelRoot().GetGameState())
            {
                case e_GameState.eGS_DisplayScore:
                case e_GameState.eGS_MainMenu:
                    // Checks run from the topmost overlay down, so one Escape closes only one
                    // layer: a generic popup beats the achievement menu, which beats the store,
                    // then the social panels.
                    if (m_Pointers.GetPopUpGeneric().m_Active)
                    {
                        m_ButtonFunctions.DismissPopUpWithCloseButton();
                    }
                    else if (m_Pointers.GetMenuAchievement().IsDisplayed())
                    {
                        m_Pointers.GetMenuObjectivesLevelUp().DismissMenuAchievement();
                    }
                    else if (m_Pointers.GetMenuStore().GetIsDisplayed())
                    {
                        // Panel 0 closes the whole store; panels 1 to 6 each leave their own
                        // sub-panel; any other index leaves Escape unhandled.
                        switch (m_Pointers.GetStorePanelManager().CurrentPanel.index)
                        {
                            case 0:
                                m_ButtonFunctions.DismissStore();
                                break;

                            case 1:
                                m_ButtonFunctions.CloseBankPanel();
                                break;

                            case 2:
                                m_ButtonFunctions.StoreLeaveJewel();
                                break;

                            case 3:
                                m_ButtonFunctions.StoreLeaveKnights();
                                break;

                            case 4:
                                m_ButtonFunctions.StoreLeaveLastChance();
                                break;

                            case 5:
                                m_ButtonFunctions.StoreLeaveLives();
                                break;

                            case 6:
                                m_ButtonFunctions.StoreLeaveMagnet();
                                break;
                        }
                    }
                    else if (m_Pointers.GetMainMenu().m_FBInvite.gameObject.active)
                    {
                        m_ButtonFunctions.FBInvite_Back();
                    }
                    else if (m_Pointers.GetMainMenu().m_FBRequestMenu.gameObject.active)
                    {
                        m_ButtonFunctions.FB_Request_Back();
                    }
                    else if (m_Pointers.GetMainMenu().m_FBFriendsList.gameObject.active)
                    {
                        m_ButtonFunctions.FB_Friends_Back();
                    }
                    else if (m_Pointers.GetMainMenu().m_FBConnect.gameObject.active)
                    {
                        m_ButtonFunctions.FBConnect_Back();
                    }
                    else if (m_Pointers.GetLevelRoot().GetGameState() == e_GameState.eGS_MainMenu)
                    {
                        m_Pointers.GetPopUpGeneric().InitializePopUp(ePopUpTypes.ePUT_ExitGame);
                    }
                    break;

                case e_GameState.eGS_Pause:
                    if (m_Pointers.GetPopUpGeneric().m_Active)
                    {
                        m_Pointers.GetPopUpGeneric().DismissPopUp();
                    }
                    else if (m_Pointers.GetMenuStore().GetIsDisplayed())
                    {
                        // While paused, only the bank panel (index 1) reacts; other store panels
                        // ignore Escape.
                        if (m_Pointers.GetStorePanelManager().CurrentPanel.index == 1)
                        {
                            m_ButtonFunctions.CloseBankPanel();
                        }
                    }
                    else
                    {
                        m_ButtonFunctions.PauseGame();
                    }
                    break;
            }
        }

        if ( Input.GetKeyDown( KeyCode.Menu ) || Input.GetKeyDown( KeyCode.Escape ) )
        {
            if (m_Pointers == null)
                m_Pointers = ButtonPointers.GetInstance();

            // Pauses only in live gameplay with the pause button shown and time at normal speed,
            // so a frozen or slowed game is not paused again.
            if (m_Pointers.GetLevelRoot().GetGameState() == e_GameState.eGS_Gameplay && GuiFlowButton.GetInstance().m_PauseButton.active && Time.timeScale == 1.0f)
            {
               
                // Check if the game is in the last chance modal.
                // If it's the case, return
                // If it's not the case, proceed to the pause as defined below
                if (SinglePacmanEvent.GetInstance().GetState() == eState.e_LastChance)
                    return;

                Time.timeScale = 0.0f;
                m_Pointers.GetLevelRoot().ChangeState(e_GameState.eGS_Pause);
            }
        }
	}
}
