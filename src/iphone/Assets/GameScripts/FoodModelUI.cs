/*
 * Shows one numbered food model as a child of this object. LoadFood loads and instantiates the
 * prefab, destroys any model already shown, and fits the new one to this object's layer, position,
 * scale and tilt. ReleaseFood destroys the current model.
 */
using UnityEngine;

public class FoodModelUI : MonoBehaviour {
	GameObject Model;
	int Num = -1;
	// Use this for initialization
	void Start () {
		Num = -1;
		Model = null;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void LoadFood(int num) {
		// The number is zero-padded to three digits, so 7 loads "Food/Food007".
		GameObject obj = (GameObject)Object.Instantiate(Resources.Load("Food/"+"Food"+string.Format("{0:D3}",num)));
		if( obj != null ) {
			ReleaseFood();
			Num = num;

			obj.layer = gameObject.layer;
			// Only the root, its children and grandchildren get the layer; deeper objects keep
			// theirs.
			foreach( Transform child in obj.transform ) {
				child.gameObject.layer = gameObject.layer;
				foreach( Transform child2 in child ) {
					child2.gameObject.layer = gameObject.layer;
				}
			}
			obj.transform.parent = transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one*50f;
			obj.transform.localRotation = Quaternion.Euler(-30f,0f,0f);

			if( obj.collider != null ) {
				obj.collider.enabled = false;
			}
			if( obj.rigidbody != null ) {
				Object.Destroy(obj.rigidbody);
			}

			Model = obj;
		}
	}

	public void ReleaseFood() {
		if( Model != null ) {
			Object.Destroy(Model);
			Model = null;
		}
	}
}
