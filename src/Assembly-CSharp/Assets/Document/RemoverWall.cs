/*
 * Trigger that retires coins, prizes and pieces touching it almost at once. Each is renamed with a
 * category prefix, tagged "fall" and, after a 0.01 s wait, handed to SpawnedObjectManager, with
 * Destroy as fallback. Child colliders stand for their parent coin, and prize and piece handling
 * are exclusive. An object tagged "kuma" starts balloon mode on the KumaAction manager.
 */
using UnityEngine;
using System.Collections;

public class RemoverWall : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	private void OnTriggerEnter (Collider other)
	{
		
		string tag = other.gameObject.tag;
		string objName = other.gameObject.name;
		
		// Returning here keeps a coin's child collider out of the prize, piece and kuma checks.
		if (tag == "childCollider") {
			other.transform.parent.gameObject.name = "fc_" + other.transform.parent.gameObject.name;
			other.transform.parent.gameObject.tag = "fall";
			StartCoroutine (waitDestroy(other.transform.parent.gameObject));
			return;
		}
		
		// Prizeで先頭文字が Food か fs_ なら削除対象.
		bool parentIsPrize = other.transform.parent != null && (other.transform.parent.gameObject.name.StartsWith ("Food") || other.transform.parent.gameObject.name.StartsWith ("fs_"));
		
		// Pieceで先頭文字が Piece の時削除.
		bool parentIsPiece = other.transform.parent != null && other.transform.parent.gameObject.name.StartsWith ("Piece");
		
		if (objName.StartsWith ("Food") || objName.StartsWith ("fs_") || parentIsPrize) {
			if (parentIsPrize) {
				other.transform.parent.gameObject.name = "fs_" + other.transform.parent.gameObject.name;
				other.transform.parent.gameObject.tag = "fall";
				StartCoroutine(waitDestroy(other.transform.parent.gameObject));
			} else {
				other.gameObject.name = "fs_" + other.gameObject.name;
				other.gameObject.tag = "fall";
				StartCoroutine(waitDestroy(other.gameObject));
			}
		} else if (objName.StartsWith ("Piece") || objName.StartsWith ("fp_") || parentIsPiece) {
			if (parentIsPiece) {
				other.transform.parent.gameObject.name = "fp_" + other.transform.parent.gameObject.name;
				other.transform.parent.gameObject.tag = "fall";
				StartCoroutine(waitDestroy(other.transform.parent.gameObject));
			} else {
				other.gameObject.name = "fp_" + other.gameObject.name;
				other.gameObject.tag = "fall";
				StartCoroutine(waitDestroy(other.gameObject));
			}
		}
		
		// GameObject.Find runs on each such hit and needs an object named KumaAction that carries
		// a KumaActionManager.
		if (tag == "kuma") {
			KumaActionManager kumaAction = GameObject.Find ("KumaAction").GetComponent<KumaActionManager> ();
			kumaAction.StartBaloonMode ();
		}
		
	}
	
	IEnumerator waitDestroy (GameObject go)
	{
		// The 0.01 s wait moves removal to a later frame rather than inside the trigger callback.
		// Removal then checks prize, piece and coin prefixes in that order, as in the other
		// removers, with Destroy as fallback.
		yield return new WaitForSeconds (0.01f);
		
		if (go != null) {
			//発射したオブジェクトを破壊.
			bool success = true;
			if (go.gameObject.name.StartsWith ("Food") || go.gameObject.name.StartsWith ("fs_")) {
				success = SpawnedObjectManager.removeAndDestroyPrize (go.GetInstanceID ());
			} else if (go.gameObject.tag.StartsWith ("Piece") || go.gameObject.name.StartsWith ("fp_")) {
				success = SpawnedObjectManager.removeAndDestroyPiece (go.GetInstanceID ());
			} else if (go.gameObject.tag.StartsWith ("coin") || go.gameObject.name.StartsWith ("fc_")) {
				success = SpawnedObjectManager.removeAndDestroyCoin (go.GetInstanceID ());
			} else if (go.tag == "childCollider") {
				success = SpawnedObjectManager.removeAndDestroyCoin (go.transform.parent.GetInstanceID ());
			} else {
				success = false;
			}
			if (!success) {
				Destroy (go);
			}
		}	
	}
}
