/*
 * Hides the achievements menu and its children, found through ButtonPointers.
 */
using UnityEngine;

public class MenuObjectivesLevelUp : MonoBehaviour
{
	public void DismissMenuAchievement()
	{
		ButtonPointers.GetInstance().GetMenuAchievement().gameObject.SetActiveRecursively(false);
	}
}
