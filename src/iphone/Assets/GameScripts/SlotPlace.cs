/*
 * Builds each SlotTest reel at start. For every slot it clones BasePlane LineLength times around
 * the reel. It then puts a copy of the panel prefab chosen by that line's kinds onto each clone.
 * Afterwards the BasePlane and Panels templates are deactivated, so only the copies show.
 */
using UnityEngine;

public class SlotPlace : MonoBehaviour {
	public static int MaxPlane = 13;
	public Transform BasePlane;
	public Transform[] ClonePlanes;

	public SlotTest[] Slots;
	public Transform[] Panels;

	// Use this for initialization
	void Start () {
		SlotParameter slp = ParamManager.GetSlotParameter();
		for( int i = 0 ; i < Slots.Length; i++ ) {
			SettingBasePlane(Slots[i]);
			for( int j = 0 ; j < SlotParameter.LineLength; j++ ) {
				SetPanel(Slots[i],j,(int)slp.lines[i].kinds[j]);
			}
		}
		if( BasePlane != null ) {
			BasePlane.gameObject.SetActiveRecursively(false);
		}

		if( Panels != null ) {
			for( int i = 0; i < Panels.Length; i++ ) {
				Panels[i].gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void SettingBasePlane(SlotTest target) {
		if( BasePlane != null && target != null ) {
			target.ClonePlanes = new Transform[SlotParameter.LineLength];

			for( int i = 0; i < SlotParameter.LineLength; i++ ) {
				target.ClonePlanes[i] = null;
				
				Transform obj = (Transform)Instantiate(BasePlane);
				if( obj != null ) {
					// Replacing the "(Clone)" suffix with the index gives each plane a distinct
					// name.
					obj.name = obj.name.Replace("(Clone)",i.ToString());
					obj.parent = target.transform;

					// Planes are spaced 360/LineLength degrees apart, stepping downward from 270.
					// If LineLength were 12, plane 1 would get (-30+270)%360 = 240.
					obj.localRotation = Quaternion.Euler(new Vector3((360f/SlotParameter.LineLength*-i+270)%360f,180f,180f));
					// Each plane is pushed out along its rotated up direction by 0.4875 times
					// LineLength, forming a ring.
					obj.localPosition = obj.up * 0.4875f * SlotParameter.LineLength;
					obj.localScale = Vector3.one;

					target.ClonePlanes[i] = obj;
				}
			}
		}
	}

	public void SetPanel(SlotTest target, int elem, int panel) {
		if( target == null ) {
			return;
		}
		if( elem < 0 || elem >= SlotParameter.LineLength ) {
			return;
		}
		// Out-of-range element or panel indices return silently, placing nothing.
		if( panel < 0 || panel >= Panels.Length ) {
			return;
		}

		Transform obj = (Transform)Instantiate(Panels[panel]);
		if( obj != null ) {
			// Needs SettingBasePlane to have filled the target's ClonePlanes first.
			obj.parent = target.ClonePlanes[elem];
			obj.localPosition = Vector3.up*0.1f;
			obj.localRotation = Quaternion.Euler(new Vector3(270f,180f,0f));
			obj.localScale = Vector3.one * 1.05f;
		}
	}
}
