// Stands in for the Android billing plug-in: it only logs that billing started; nothing can be bought or reported as paid.
using UnityEngine;

public class IABAndroid
{
	public static void init(string publicKey)
	{
		Debug.Log("IABAndroid: billing started");
	}
}
