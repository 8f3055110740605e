// Stands in for the GUI plug-in's text sprite: it only holds the text it shows.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text;
}
