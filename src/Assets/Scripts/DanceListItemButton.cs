/*
 * Passes name text, character spacing and size to the assigned label, which is not checked for
 * null.
 */
using UnityEngine;

public class DanceListItemButton : MonoBehaviour
{
	public SpriteText label;
	public SimpleSprite thumb;
	public void SetName(string s){
		label.Text = s;
	}
	
	public void SetCharacterSpacing(float space){
		label.CharacterSpacing = space;
	}
	
	public void SetCharacterSize(float size){
		label.SetCharacterSize(size);
	}
}
