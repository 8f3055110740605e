using UnityEngine;

public class MenuStore : MonoBehaviour
{
	public bool GetIsDisplayed()
	{
		return gameObject.active;
	}

	// No caller shows what the second flag does, so it changes nothing.
	public void DisplayMenu(bool display, bool instant)
	{
		gameObject.active = display;
	}
}
