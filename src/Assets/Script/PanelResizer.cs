/*
 * Scales the object once by the screen aspect ratio plus 0.4, shifts it along local Y by the root
 * camera's orthographic size times (factor - 1), negated, then removes this component.
 */
using UnityEngine;

public class PanelResizer : MonoBehaviour {
	
	public float AdjustMentSize = 0.05f;
	
	void Awake () {

		// レイアウト崩れ解消対策 2012.07.10(TUE)
		float i_scaleRate = ((float)Screen.width / (float)(Screen.height));
		
		// Example: 1920x1080 gives 1.78 + 0.4 = 2.18; with orthographic size 5 the shift is -5.89.
		i_scaleRate += 0.4f;

		Vector3 initScale = gameObject.transform.localScale;
		Vector3 setScale = new Vector3( i_scaleRate * initScale.x , i_scaleRate * initScale.y ,1 );
		
		gameObject.transform.localScale = setScale;

		float t_Adjust = ( transform.root.camera.orthographicSize * (i_scaleRate -1.0f) ) * -1;
		
		transform.Translate(0, t_Adjust, 0);
		
		Destroy( this );
	}
}
