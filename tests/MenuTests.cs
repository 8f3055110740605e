/*
 * Tests what the Android back and menu keys do in each game state. In menus, back closes the
 * topmost open layer with each press, and in gameplay either key pauses; nothing happens off
 * Android or before any state is entered. The constructor builds one of each layer, with the store
 * on panel 3 of seven and the generic pop-up active. A test moves the game into the state under
 * test with LevelRoot.ChangeState followed by one frame.
 */
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time, each from an empty world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
	ButtonPointers m_Pointers;
	UIPanelManager m_StorePanels;

	public MenuTests()
	{
		Engine.Reset();
		// Keys are read only on Android, so the platform is set here; KeysDoNothingOffAndroid
		// switches it back.
		Application.platform = RuntimePlatform.Android;
		m_Pointers = new GameObject("ButtonPointers").AddComponent<ButtonPointers>();
		m_Pointers.m_LevelRoot = new GameObject("LevelRoot").AddComponent<LevelRoot>();
		m_Pointers.m_PopUpGeneric = new GameObject("PopUp").AddComponent<PopUpGeneric>();
		m_Pointers.m_MenuAchievement = new GameObject("Achievements").AddComponent<MenuAchievement>();
		m_Pointers.m_MenuObjectivesLevelUp = new GameObject("Objectives").AddComponent<MenuObjectivesLevelUp>();
		m_Pointers.m_MenuStore = new GameObject("Store").AddComponent<MenuStore>();
		m_StorePanels = m_Pointers.m_StorePanelManager = new GameObject("StorePanels").AddComponent<UIPanelManager>();
		m_StorePanels.m_Panels = new UIPanelBase[7];
		for (int i = 0; i < 7; ++i)
		{
			m_StorePanels.m_Panels[i] = new GameObject("Panel").AddComponent<UIPanelBase>();
			// Each panel carries its index so the tests can tell which one CurrentPanel is.
			m_StorePanels.m_Panels[i].index = i;
		}
		MainMenu mainMenu = m_Pointers.m_MainMenu = new GameObject("MainMenu").AddComponent<MainMenu>();
		mainMenu.m_FBInvite = new GameObject("Invite").transform;
		mainMenu.m_FBRequestMenu = new GameObject("Request").transform;
		mainMenu.m_FBFriendsList = new GameObject("Friends").transform;
		mainMenu.m_FBConnect = new GameObject("Connect").transform;
		new GameObject("GuiFlow").AddComponent<GuiFlowButton>().m_PauseButton = new GameObject("PauseButton");
		new GameObject("SinglePacmanEvent").AddComponent<SinglePacmanEvent>();
		new GameObject("AndroidInputs").AddComponent<AndroidInputs>().m_ButtonFunctions = new GameObject("ButtonFunctions").AddComponent<ButtonFunctions>();
		m_StorePanels.BringIn(3);
		m_Pointers.m_PopUpGeneric.m_Active = true;
	}

	void Enter(e_GameState state)
	{
		m_Pointers.GetLevelRoot().ChangeState(state);
		// One frame follows the state change before the test presses anything.
		Engine.PlayFrame(0.1f);
	}

	// Every layer starts open; this closes them all.
	void CloseAll()
	{
		MainMenu mainMenu = m_Pointers.GetMainMenu();
		m_Pointers.GetPopUpGeneric().DismissPopUp();
		m_Pointers.GetMenuAchievement().gameObject.active = false;
		m_Pointers.GetMenuStore().DisplayMenu(false, false);
		mainMenu.m_FBInvite.gameObject.active = mainMenu.m_FBRequestMenu.gameObject.active = false;
		mainMenu.m_FBFriendsList.gameObject.active = mainMenu.m_FBConnect.gameObject.active = false;
	}

	[Fact]
	public void BackInTheMainMenuClosesTheTopmostLayerEachPressThenOpensTheExitPopUp()
	{
		Enter(e_GameState.eGS_MainMenu);
		MainMenu mainMenu = m_Pointers.GetMainMenu();

		// Each press closes one layer, in this order: the pop-up, the achievements, the store's
		// panel 3 back to panel 0, the store itself, then the four Facebook panels from invite to
		// connect.
		Engine.PlayFrame(0.1f, KeyCode.Escape);
		Assert.False(m_Pointers.GetPopUpGeneric().m_Active);
		Assert.True(m_Pointers.GetMenuAchievement().IsDisplayed());
		Engine.PlayFrame(0.1f, KeyCode.Escape);
		Assert.False(m_Pointers.GetMenuAchievement().IsDisplayed());
		Assert.Equal(3, m_StorePanels.CurrentPanel.index);
		Engine.PlayFrame(0.1f, KeyCode.Escape);
		Assert.Equal(0, m_StorePanels.CurrentPanel.index);
		Assert.True(m_Pointers.GetMenuStore().GetIsDisplayed());
		Engine.PlayFrame(0.1f, KeyCode.Escape);
		Assert.False(m_Pointers.GetMenuStore().GetIsDisplayed());
		Transform[] facebook = { mainMenu.m_FBInvite, mainMenu.m_FBRequestMenu, mainMenu.m_FBFriendsList, mainMenu.m_FBConnect };
		for (int i = 0; i < 4; ++i)
		{
			Engine.PlayFrame(0.1f, KeyCode.Escape);
			Assert.False(facebook[i].gameObject.active);
			// Each press hides exactly one Facebook panel and leaves the next one still open.
			Assert.True(i == 3 || facebook[i + 1].gameObject.active);
		}
		Assert.False(m_Pointers.GetPopUpGeneric().m_Active);
		// With nothing left open, the next back opens the exit pop-up.
		Engine.PlayFrame(0.1f, KeyCode.Escape);
		Assert.True(m_Pointers.GetPopUpGeneric().m_Active);
		Assert.Equal(ePopUpTypes.ePUT_ExitGame, m_Pointers.GetPopUpGeneric().m_PopUpType);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	public void BackInTheStoreLeavesEachPanelForTheMainOneOrClosesTheMainOne(int panel)
	{
		Enter(e_GameState.eGS_MainMenu);
		CloseAll();
		m_Pointers.GetMenuStore().DisplayMenu(true, false);
		m_StorePanels.BringIn(panel);

		Engine.PlayFrame(0.1f, KeyCode.Escape);

		Assert.Equal(0, m_StorePanels.CurrentPanel.index);
		Assert.True(m_StorePanels.m_Panels[0].gameObject.active);
		// From any other panel, back returns to panel 0 and keeps the store open; from panel 0 it
		// closes the store, which still shows panel 0.
		Assert.Equal(panel != 0, m_Pointers.GetMenuStore().GetIsDisplayed());
	}

	[Fact]
	public void BackOnTheBareScoreScreenDoesNothing()
	{
		Enter(e_GameState.eGS_DisplayScore);
		CloseAll();

		// With every layer closed on the score screen, back opens no pop-up and leaves the state
		// as it was.
		Engine.PlayFrame(0.1f, KeyCode.Escape);

		Assert.False(m_Pointers.GetPopUpGeneric().m_Active);
		Assert.Equal(e_GameState.eGS_DisplayScore, m_Pointers.GetLevelRoot().GetGameState());
	}

	[Fact]
	public void BackInPauseDismissesThePopUpClosesOnlyTheBankThenResumesForGood()
	{
		Enter(e_GameState.eGS_Pause);
		// Time is frozen by hand, as BackOrMenuPausesGameplay shows a pause leaves it.
		Time.timeScale = 0;
		CloseAll();
		m_Pointers.GetPopUpGeneric().m_Active = true;
		m_Pointers.GetMenuStore().DisplayMenu(true, false);

		Engine.PlayFrame(0.1f, KeyCode.Escape);
		Assert.False(m_Pointers.GetPopUpGeneric().m_Active);
		Engine.PlayFrame(0.1f, KeyCode.Escape);
		// In pause, back leaves panel 3 where it is and takes panel 1 back to panel 0, but does
		// not close the store from panel 0.
		Assert.Equal(3, m_StorePanels.CurrentPanel.index);
		m_StorePanels.BringIn(1);
		Engine.PlayFrame(0.1f, KeyCode.Escape);
		Assert.Equal(0, m_StorePanels.CurrentPanel.index);
		Engine.PlayFrame(0.1f, KeyCode.Escape);
		Assert.True(m_Pointers.GetMenuStore().GetIsDisplayed());

		m_Pointers.GetMenuStore().DisplayMenu(false, false);
		// With nothing open, back resumes; two more frames check that time is 1 again and the
		// state stays gameplay.
		Engine.PlayFrame(0.1f, KeyCode.Escape);
		Engine.PlayFrame(0.1f);
		Engine.PlayFrame(0.1f);
		Assert.Equal(1.0f, Time.timeScale);
		Assert.Equal(e_GameState.eGS_Gameplay, m_Pointers.GetLevelRoot().GetGameState());
	}

	[Theory]
	[InlineData(KeyCode.Escape)]
	[InlineData(KeyCode.Menu)]
	public void BackOrMenuPausesGameplay(KeyCode key)
	{
		Enter(e_GameState.eGS_Gameplay);

		Engine.PlayFrame(0.1f, key);
		// The pause is checked after one more frame with no key held.
		Engine.PlayFrame(0.1f);

		Assert.Equal(0.0f, Time.timeScale);
		Assert.Equal(e_GameState.eGS_Pause, m_Pointers.GetLevelRoot().GetGameState());
	}

	[Fact]
	public void NoPauseDuringLastChanceWithTheButtonHiddenOrTimeFrozen()
	{
		Enter(e_GameState.eGS_Gameplay);

		SinglePacmanEvent.GetInstance().m_State = eState.e_LastChance;
		// Each of these three presses is blocked by one condition: the last-chance state, the
		// hidden pause button, and a timeScale of 0.5, which is also left unchanged.
		Engine.PlayFrame(0.1f, KeyCode.Menu);
		SinglePacmanEvent.GetInstance().m_State = eState.e_Normal;
		GuiFlowButton.GetInstance().m_PauseButton.active = false;
		Engine.PlayFrame(0.1f, KeyCode.Menu);
		GuiFlowButton.GetInstance().m_PauseButton.active = true;
		Time.timeScale = 0.5f;
		Engine.PlayFrame(0.1f, KeyCode.Menu);
		Engine.PlayFrame(0.1f);

		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(e_GameState.eGS_Gameplay, m_Pointers.GetLevelRoot().GetGameState());
	}

	[Fact]
	public void KeysDoNothingWhileLoading()
	{
		// No state was entered, so LevelRoot keeps its starting state, in which back leaves the
		// pop-up and panel 3 untouched.
		Engine.PlayFrame(0.1f, KeyCode.Escape);

		Assert.True(m_Pointers.GetPopUpGeneric().m_Active);
		Assert.Equal(3, m_StorePanels.CurrentPanel.index);
	}

	[Fact]
	public void KeysDoNothingOffAndroid()
	{
		// Off Android, back in the main menu and menu in gameplay both leave everything as it was.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Enter(e_GameState.eGS_MainMenu);
		Engine.PlayFrame(0.1f, KeyCode.Escape);
		Assert.True(m_Pointers.GetPopUpGeneric().m_Active);

		Enter(e_GameState.eGS_Gameplay);
		Engine.PlayFrame(0.1f, KeyCode.Menu);
		Engine.PlayFrame(0.1f);
		Assert.Equal(e_GameState.eGS_Gameplay, m_Pointers.GetLevelRoot().GetGameState());
	}
}
