/*
 * Holds the four Facebook panels that the back handlers hide.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public Transform m_FBInvite;
	public Transform m_FBRequestMenu;
	public Transform m_FBFriendsList;
	public Transform m_FBConnect;
}
