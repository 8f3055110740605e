/*
 * Holds one string, the store key, set on the object.
 */
using UnityEngine;

public class BuildInformation : MonoBehaviour
{
	public string m_StoreKey;
}
