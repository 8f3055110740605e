/*
 * Shows a pop-up of a given type or hides it, keeping m_Active in step with the active flag of the
 * object and its children.
 */
using UnityEngine;

public class PopUpGeneric : MonoBehaviour
{
	public bool m_Active = false;
	public ePopUpTypes m_PopUpType;

	public void InitializePopUp(ePopUpTypes popUpType)
	{
		m_PopUpType = popUpType;
		m_Active = true;
		gameObject.SetActiveRecursively(true);
	}

	public void DismissPopUp()
	{
		m_Active = false;
		gameObject.SetActiveRecursively(false);
	}
}
