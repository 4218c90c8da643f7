/*
 * Holds a dance entry; its texture loads from Resources at Dances/(index + 1), so index 0 reads
 * Dances/1.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Dance
{
		public string DanceName;
		public string DanceNameEnglish;
		public int	index;
	
		public Texture2D DanceTexture{
				get {
						return (Texture2D) Resources.Load ("Dances/" + (index + 1));
				}

		}

}
