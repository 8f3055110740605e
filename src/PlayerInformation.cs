/*
 * Small value types for player physics: a collision record, and a timed speed sample whose
 * Interpolate blends two samples by time.
 */
using UnityEngine;

public struct PlayerCollInfo
{
	public Vector2 normal;
	public Vector2 point;
	public float bounciness;
	
	public PlayerCollInfo(Vector2 norm, Vector2 pts, float bounce)
	{
		normal = norm;
		point = pts;
		bounciness = bounce;
	}
}

public struct LagCompensation
{
	public float time;
	public Vector2 speed;
	
	public void Interpolate(LagCompensation FirstLag, LagCompensation SecondLag, float time)
	{
		 float timeDistance = FirstLag.time - SecondLag.time;
		 float timeLag = time - SecondLag.time;
		
		 // For samples at times 1 and 2, time 1.5 gives alpha 0.5, an even blend. Alpha is not
		 // clamped.
		 float alpha = timeLag / timeDistance;
		 speed = (1 - alpha) * SecondLag.speed + alpha * FirstLag.speed;
	}
}
