/*
 * Evaluates parametric curves at a parameter t, normally 0 to 1. Bezier sums control points
 * weighted by the Bernstein terms C(n,i)·t^i·(1−t)^(n−i). Ferguson blends two end positions and
 * two end velocities with cubic Hermite weights, so it returns sPos at t=0 and dPos at t=1.
 */
using UnityEngine;

public static class Curve
{
	public static Vector3 Bezier (Vector3[] pt, float t)
	{
		Vector3 ret = Vector3.zero;
		
		int n = pt.Length - 1;
		for (int i = 0; i < pt.Length; i++) {
			ret += pt [i] * combi (n, i) * Mathf.Pow (t, i) * Mathf.Pow (1 - t, n - i);
		}
		
		return ret;
	}
	
	/// <summary>
	/// Builds C(m,n) one factor at a time, and each step divides exactly, e.g. C(3,2): 1·3/1=3,
	/// then 3·2/2=3.
	/// </summary>
	private static float combi (int m, int n)
	{
		int f;
		int result = 1;
		f = m;
		for (int cnt = 1; cnt <= n; cnt++) {
			result = result * f / cnt;
			f--;
		}
		
		return result;
	}
	
	public static Vector3 Ferguson (Vector3 sPos, Vector3 dPos, Vector3 sVel, Vector3 dVel, float time)
	{
		Vector3 ret	= Vector3.zero;

		float t3 = Mathf.Pow (time, 3);
		float t2 = Mathf.Pow (time, 2);
		float t1 = Mathf.Pow (time, 1);

		Vector3 pt0Pos = (t3 * 2 + t2 * -3 + t1 * 0 + 1 * 1) * sPos;
		Vector3 pt3Pos = (t3 * (-2) + t2 * 3 + t1 * 0 + 1 * 0) * dPos;
		Vector3 sVelPos =  (t3 * 1 + t2 * -2 + t1 * 1 + 1 * 0) * sVel;
		Vector3 dVelPos = (t3 * 1 + t2 * -1 + t1 * 0 + 1 * 0) * dVel;

		ret.x = pt0Pos.x + pt3Pos.x + sVelPos.x + dVelPos.x;
		ret.y = pt0Pos.y + pt3Pos.y + sVelPos.y + dVelPos.y;
		ret.z = pt0Pos.z + pt3Pos.z + sVelPos.z + dVelPos.z;
		
		return ret;
	}
	
}
