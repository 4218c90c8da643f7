/*
 * Keeps a static frame counter that countUp raises by one.
 */
using UnityEngine;

public static class FPSState {
	public static int fps = 0;
	private static double counter;
	public static double getCounter() {
		return counter;
	}
	
	public static void countUp() {
		counter += 1.0f;
	}
}
