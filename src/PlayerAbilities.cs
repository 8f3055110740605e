/*
 * Groups the player's tuning values in one component. The m_Def fields carry defaults in code,
 * while the other numeric fields start at zero unless they are set elsewhere. No logic in this
 * class reads or writes any of them.
 */
using UnityEngine;

public class PlayerAbilities : MonoBehaviour {

	public string m_Default = "-----Default Values-----";
	
	public float m_DefGravity = -9.81f;
	public float m_DefGravityFieldHeightEnd = 30;
	/// <summary>
	/// Starts at zero, not at m_DefGravity; nothing here copies the default into it.
	/// </summary>
	public float m_Gravity;

	public float m_DefGravityFieldAnimationHeight = 26.5f;
	public float m_HovGravityFieldAnimationHeight;
	public float m_DefDropSpeedBoost = 1.2f;
	public float m_DropSpeedBoost;
	public float m_RBGravityFieldAnimationHeight;
	public float m_PickUpCollRadius;

	public float m_DefMaxLinearSpeed = 22;
	public float m_HSMaxLinearSpeed;
	public float m_DefMaxAngularSpeed = 6.5f;
	public float m_HSMaxAngularSpeed;

	public float m_TSMaxLinearSpeed;
	public float m_TSMaxAngularSpeed;

	public float m_DefRevertDeceleration = 150;
	public float m_RevertDeceleration;
	
	
	/// <summary>
	/// These strings hold only heading text, and nothing in this class reads them.
	/// </summary>
	public string m_Abilities01 = "-----Hovering-----";
	
	public string m_Abilities02 = "-----Rocket Boost-----";
	
	public string m_Abilities03 = "-----Attractiveness-----";
		
	public string m_Abilities06 = "-----High Speed-----";
	public string m_Abilities07 = "-----Turbo Speed-----";
		
	public string m_Abilities08 = "-----Instant Reversing-----";
}
