/*
 * Plays a named sprite animation on the assigned exSprite character.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
	public	exSprite	character;

	//スプライトアニメを再生
	private void PlaySpriteAnim( string _name ) 
	{
		character.spanim.Play( _name );
	}
}
