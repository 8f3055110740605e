/// <summary>
/// Player states; a PlayerMovement starts as ePMS_Free.
/// </summary>
public enum e_PlayerMovementState
{
	ePMS_Free,
	ePMS_Attached
}
