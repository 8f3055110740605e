// Stands in for the GUI plug-in's panel switcher: one panel of its set shows at a time.
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
	public UIPanelBase[] m_Panels;
	public UIPanelBase CurrentPanel;

	public void BringIn(int index)
	{
		foreach (UIPanelBase panel in m_Panels)
		{
			panel.gameObject.SetActiveRecursively(panel.index == index);
			if (panel.index == index)
			{
				CurrentPanel = panel;
			}
		}
	}
}

public class UIPanelBase : MonoBehaviour
{
	public int index;
}
