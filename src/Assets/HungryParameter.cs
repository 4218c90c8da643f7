/*
 * Holds inspector-set hunger decay timing and two six-slot point tables.
 */
using UnityEngine;

public class HungryParameter : MonoBehaviour {
	public double hungryReduceInrervalHour; //Hungryが減る間隔。
	public double hungryReducePoint;
	public int[] hungryPointRange = new int[6];
	public int[] hungryPoint = new int[6];
}
