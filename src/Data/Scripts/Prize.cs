/*
 * Describes a prize item as serializable data and maps prize IDs to texture assets under
 * Resources. Prize loads its object from an asset name built from Index, while the PrizeTexture
 * helper turns a numeric ID into a folder and file path through a fixed switch. The
 * Prize.PrizeTexture field is a separate value and is not filled by that helper.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable lets Unity store and edit these public fields, including the Vector3 and texture
/// references, as part of another serialized object.
/// </summary>
[System.Serializable]
public class Prize
{
		public string	PrizeName;
		public string	PrizeNameEnglish;
		public string 	PrizeDescription;
		public string	PrizeDescriptionEnglish;
		/// <summary>
		/// Index feeds the asset name in PrizeObject, so it must match the numbering of the Food
		/// assets.
		/// </summary>
		public int		Index;
		public int		Rarelity;
		public int		AppearanceLevel;
		public int		AppearancePer;
		public int		SweetsPoint;
		public Vector3	DetailOffset;
		public Vector3 DetailRotation;
		/// <summary>
		/// Held as an assigned texture, unlike PrizeObject, which loads on each access.
		/// </summary>
		public Texture2D PrizeTexture;
		public string	Category;
	
		public GameObject PrizeObject{
				get {
						// Index is zero-padded to at least three digits, so Index 7 loads
						// Food/Food007 and Index 1234 loads Food/Food1234; each access calls
						// Resources.Load again, and the result is null when no asset sits at that
						// path.
						return (GameObject) Resources.Load ("Food/Food" + string.Format ("{0:D3}", Index));
				}
		}
	
}


public static class PrizeTexture
{
		/// <summary>
		/// Returns null for any prizeID outside 0 to 59, and also when Resources.Load finds no
		/// asset at the path.
		/// </summary>
		public static Texture2D Load (int prizeID)
		{
				Texture2D texPrize = null;
				// The cases follow one pattern: the folder number is prizeID / 3 and the file
				// suffix is prizeID % 3, so prizeID 40 gives 40 / 3 = 13 and 40 % 3 = 1, which is
				// prize/OBJ13/OBJ13_01.
				switch (prizeID) {
				case 0:
						// IDs 0 to 2 share the OBJ00 folder, and every later group of three IDs
						// moves to the next folder.
						texPrize = (Texture2D)Resources.Load ("prize/OBJ00/OBJ00_00");
						break;
				case 1:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ00/OBJ00_01");
						break;
				case 2:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ00/OBJ00_02");
						break;
				case 3:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ01/OBJ01_00");
						break;
				case 4:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ01/OBJ01_01");
						break;
				case 5:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ01/OBJ01_02");
						break;
				case 6:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ02/OBJ02_00");
						break;
				case 7:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ02/OBJ02_01");
						break;
				case 8:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ02/OBJ02_02");
						break;
				case 9:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ03/OBJ03_00");
						break;
				case 10:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ03/OBJ03_01");
						break;
				case 11:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ03/OBJ03_02");
						break;
				case 12:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ04/OBJ04_00");
						break;
				case 13:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ04/OBJ04_01");
						break;
				case 14:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ04/OBJ04_02");
						break;
				case 15:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ05/OBJ05_00");
						break;
				case 16:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ05/OBJ05_01");
						break;
				case 17:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ05/OBJ05_02");
						break;
				case 18:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ06/OBJ06_00");
						break;
				case 19:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ06/OBJ06_01");
						break;
				case 20:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ06/OBJ06_02");
						break;
				case 21:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ07/OBJ07_00");
						break;
				case 22:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ07/OBJ07_01");
						break;
				case 23:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ07/OBJ07_02");
						break;
				case 24:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ08/OBJ08_00");
						break;
				case 25:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ08/OBJ08_01");
						break;
				case 26:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ08/OBJ08_02");
						break;
				case 27:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ09/OBJ09_00");
						break;
				case 28:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ09/OBJ09_01");
						break;
				case 29:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ09/OBJ09_02");
						break;
				case 30:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ10/OBJ10_00");
						break;
				case 31:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ10/OBJ10_01");
						break;
				case 32:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ10/OBJ10_02");
						break;
				case 33:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ11/OBJ11_00");
						break;
				case 34:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ11/OBJ11_01");
						break;
				case 35:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ11/OBJ11_02");
						break;
				case 36:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ12/OBJ12_00");
						break;
				case 37:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ12/OBJ12_01");
						break;
				case 38:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ12/OBJ12_02");
						break;
				case 39:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ13/OBJ13_00");
						break;
				case 40:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ13/OBJ13_01");
						break;
				case 41:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ13/OBJ13_02");
						break;
				case 42:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ14/OBJ14_00");
						break;
				case 43:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ14/OBJ14_01");
						break;
				case 44:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ14/OBJ14_02");
						break;
				case 45:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ15/OBJ15_00");
						break;
				case 46:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ15/OBJ15_01");
						break;
				case 47:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ15/OBJ15_02");
						break;
				case 48:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ16/OBJ16_00");
						break;
				case 49:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ16/OBJ16_01");
						break;
				case 50:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ16/OBJ16_02");
						break;
				case 51:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ17/OBJ17_00");
						break;
				case 52:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ17/OBJ17_01");
						break;
				case 53:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ17/OBJ17_02");
						break;
				case 54:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ18/OBJ18_00");
						break;
				case 55:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ18/OBJ18_01");
						break;
				case 56:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ18/OBJ18_02");
						break;
				case 57:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ19/OBJ19_00");
						break;
				case 58:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ19/OBJ19_01");
						break;
				case 59:
						texPrize = (Texture2D)Resources.Load ("prize/OBJ19/OBJ19_02");
						break;
				// Negative IDs and IDs from 60 up fall through here and keep texPrize null.
				default:
						break;
						
				}
				// Callers must handle a null result; the cast to Texture2D also throws if the
				// asset at a path is some other type.
				return texPrize;
		}
}
