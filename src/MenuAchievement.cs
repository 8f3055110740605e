/*
 * Reports the achievements menu as shown while its object is active.
 */
using UnityEngine;

public class MenuAchievement : MonoBehaviour
{
	public bool IsDisplayed()
	{
		return gameObject.active;
	}
}
