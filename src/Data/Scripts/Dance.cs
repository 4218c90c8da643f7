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
						int tmp_int = index + 1;
						Texture2D tmpTex = (Texture2D) Resources.Load ("Dances/" + tmp_int);
						return tmpTex;
				}

		}

}
