/// <summary>
/// States a SinglePacmanEvent reports; it starts at e_Normal.
/// </summary>
public enum eState
{
	e_Normal,
	e_LastChance
}
