/*
 * Forwards logging and debug line drawing to UnityEngine.Debug only when the build is a
 * development build and Property.release is false; otherwise each call does nothing. Every method
 * applies the same two-part check, with IsEnable supplying the build flag.
 */
using System;
using UnityEngine;

public static class Debug {
	public static void Break ()
	{
		if (IsEnable () && !Property.release) {
			// Inside this class an unqualified Debug would bind to this class itself, so every
			// call names UnityEngine.Debug in full.
			UnityEngine.Debug.Break ();
		}
	}

	public static void Log (object message)
	{
		if (IsEnable () && !Property.release) {
			UnityEngine.Debug.Log (message);
		}
	}

	public static void Log (object message, UnityEngine.Object context)
	{
		if (IsEnable () && !Property.release) {
			UnityEngine.Debug.Log (message, context);
		}
	}

	public static void LogError (object message)
	{
		if (IsEnable () && !Property.release) {
			UnityEngine.Debug.LogError (message);
		}
	}

	public static void LogError (object message, UnityEngine.Object context)
	{
		if (IsEnable () && !Property.release) {
			UnityEngine.Debug.LogError (message, context);
		}
	}

	public static void LogWarning (object message)
	{
		if (IsEnable () && !Property.release) {
			UnityEngine.Debug.LogWarning (message);
		}
	}

	public static void LogWarning (object message, UnityEngine.Object context)
	{
		if (IsEnable () && !Property.release) {
			UnityEngine.Debug.LogWarning (message, context);
		}
	}

	public static void DrawRay (Vector3 start, Vector3 dir, Color color)
	{
		if (IsEnable () && !Property.release) {
			UnityEngine.Debug.DrawRay (start, dir, color);
		}
	}

	public static void DrawLine (Vector3 start, Vector3 end, Color color)
	{
		if (IsEnable () && !Property.release) {
			UnityEngine.Debug.DrawLine (start, end, color);
		}
	}

	public static void DrawLine (Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
	{
		if (IsEnable () && !Property.release) {
			UnityEngine.Debug.DrawLine (start, end, color, duration, depthTest);
		}
	}

	/// <summary>
	/// Reads Unity's development-build flag at call time, so release player builds drop every call
	/// before Property.release is even read.
	/// </summary>
	private static bool IsEnable ()
	{
		return UnityEngine.Debug.isDebugBuild;
	}
}
