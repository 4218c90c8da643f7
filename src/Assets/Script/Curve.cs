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
	
	private static float combi (int m, int n)
	{
		int f;
		int samplem = 1;
		f = m;
		for (int cnt = 1; cnt <= n; cnt++) {
			samplem = samplem * f / cnt;
			f--;
		}
		
		return samplem;
	}
	
	public static Vector3 Ferguson (Vector3 sPos, Vector3 dPos, Vector3 sVel, Vector3 dVel, float time)
	{
		Vector3 ret	= Vector3.zero;

		float ti = Mathf.Pow (time, 3);
		float si = Mathf.Pow (time, 2);
		float sa = Mathf.Pow (time, 1);

		Vector3 pt0Pos = (ti * 2 + si * -3 + sa * 0 + 1 * 1) * sPos;
		Vector3 pt3Pos = (ti * (-2) + si * 3 + sa * 0 + 1 * 0) * dPos;
		Vector3 dVelPos =  (ti * 1 + si * -2 + sa * 1 + 1 * 0) * sVel;
		Vector3 dVelPos2 = (ti * 1 + si * -1 + sa * 0 + 1 * 0) * dVel;

		ret.x = pt0Pos.x + pt3Pos.x + dVelPos.x + dVelPos2.x;
		ret.y = pt0Pos.y + pt3Pos.y + dVelPos.y + dVelPos2.y;
		ret.z = pt0Pos.z + pt3Pos.z + dVelPos.z + dVelPos2.z;
		
		return ret;
	}
	
}
