/// <summary>
/// Pop-up kinds; exit-game is the only one.
/// </summary>
public enum ePopUpTypes
{
	ePUT_ExitGame
}
