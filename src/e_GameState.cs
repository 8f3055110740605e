/// <summary>
/// Game states LevelRoot moves through; it starts at eGS_Loading until a change is applied.
/// </summary>
public enum e_GameState
{
	eGS_Loading,
	eGS_MainMenu,
	eGS_Gameplay,
	eGS_Pause,
	eGS_DisplayScore
}
