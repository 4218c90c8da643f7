/*
 * Draws the coin counter in the top-left corner with GUIText and two GUITexture images, plus a
 * no-coin notice when the balance is zero. Each frame it reads CoinState, switches to the small
 * font above 9999 coins, and right-aligns the number against fontStartX. While the main camera's
 * "Camera" animation plays, the text is cleared and the coin icon is moved off screen.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
	GameObject coin;
	GameObject noCoin;
	int offset = 0;
	bool isFontSizeSmall = false;
	Font normalFont;
	Material normalFontMaterial;
	int fontStartY = 0;

	int fontStartX = 63;
	int fontWidthSize = 12;

	public Font smallFont;
	public Material smallFontMaterial;

	void Awake()
	{
		// Screens 400 px wide or less pull every element 20 px toward the corner and move the
		// number's right edge to 47.
		if (Screen.width <= 400) {
			offset = 20;
			fontStartX = 47;
			fontStartY = 0;
		}

		normalFont = gameObject.guiText.font;
		normalFontMaterial = gameObject.guiText.material;
		noCoin = Util.getImage (1f, Util.language () + "noCoin");
		coin = Util.getImage (-20f, "coinOne");
		guiText.material.color = new Color (0.1f, 0, 0);
		fixFontSize(CoinState.get ());
	}
	
	void Start(){ }

	/// <summary>
	/// Changes font only when the count crosses 9999, so repeated calls on the same side of that
	/// threshold do nothing.
	/// </summary>
	void fixFontSize(int coinCount) {
		if (isFontSizeSmall != true) {
			if(coinCount > 9999) {
				isFontSizeSmall = true;
				guiText.font = smallFont;
				guiText.material = smallFontMaterial;
				guiText.material.color = new Color(0.1f,0f,0f);
				fontWidthSize = 9;
				fontStartY = -5;
			}
		} else {
			if(coinCount <= 9999) {
				isFontSizeSmall = false;
				guiText.font = normalFont;
				guiText.material = normalFontMaterial;
				guiText.material.color = new Color(0.1f,0f,0f);
				fontWidthSize = 12;
				fontStartY = 0;
			}
		}
	}

	void Update ()
	{
		if (Camera.main.animation.IsPlaying ("Camera")) {
			guiText.text = string.Empty;
			coin.gameObject.guiTexture.pixelInset = new Rect (-1000, -1000, 122, 122);
			
		} else {			
			coin.gameObject.guiTexture.pixelInset = new Rect (0 - offset, Screen.height - 122 - offset, 122, 122);
		
			int count = CoinState.get ();
			fixFontSize(count);

			string countString = count + string.Empty;
			// Right-aligns the digits: 1234 at normal size starts at 63 - 4*12 = 15, and 12345 in
			// the small font starts at 63 - 5*9 = 18.
			int startX = fontStartX - countString.Length * fontWidthSize;
			guiText.pixelOffset = new Vector2 (startX, Screen.height - 39 - offset + fontStartY);
			guiText.text = countString;
	
			if (count == 0) {
				noCoin.gameObject.guiTexture.pixelInset = new Rect (80 - offset, Screen.height - 80 - 156 - offset, 270, 156);
			} else {
				noCoin.gameObject.guiTexture.pixelInset = new Rect (-10000, -10000, 270, 156);
			}
		}
	}
}
