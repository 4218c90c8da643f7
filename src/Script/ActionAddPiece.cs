/*
 * Spawns one stage piece at the sweets spawn point on its first Update, preferring pieces the
 * player does not yet own for the stage after the current one, attaches an optional effect, and
 * destroys itself.
 */
using UnityEngine;

public class ActionAddPiece : MonoBehaviour {
	private static GameObject	sweetSpawnPoint;
	public Transform	effObj;

	// Use this for initialization
	void Start () {
		sweetSpawnPoint = null;
	}
	
	// Update is called once per frame
	void Update () {
		// The static spawn point is refreshed from SweetsState here; Start clears it, so
		// CreatePiece depends on this line running first.
		sweetSpawnPoint = SweetsState.SweetSpawnPoint;

		GameObject piece = CreatePiece();
		if (piece != null && effObj != null) {
			Transform eff = (Transform)Instantiate( effObj );
			eff.parent = piece.transform;
			eff.localPosition = Vector3.zero;
			eff.localScale = Vector3.one;
		}
		Destroy( this.gameObject );
	}


	public GameObject CreatePiece()
	{
		StageParameter param = ParamManager.GetStageParameter();
		int stage = -1;
		
		stage = Data.GetCurrentStage() + 1;	// ステージ進化してすぐ次のステージのアイテムが出ている不具合が有る為
		if (stage == -1) {
			return(null);
		}

		// ステージ上限以上には出ない
		if (stage >= param.list.Length) {
			return(null);
		}


		int	max = 0;
		
		// 取得していない数をカウント
		int[] posessionCount = new int[StageParameter.pieceCount];
		for (int i = 0; i < posessionCount.Length; i++) {
			posessionCount[i] = -1;
		}

		// Unowned piece indices are packed at the front of the array, so max counts them and
		// indexes 0 to max-1 are the valid picks.
		for (int piece = 0; piece < StageParameter.pieceCount; piece++) {
			if (Data.IsStagePiecePossession(stage, piece) == false) {
				posessionCount[max] = piece;
				max++;
			}
		}

		// すべてのピースを持っている場合は0を指定する
		if (max <= 0) {
			// When every piece is owned, piece 0 is the only candidate.
			posessionCount[max] = 0;
			max++;
		}
		
		// 現在無いピースの中からランダムで決定する
		string pieceNo = string.Format("{0:D3}", posessionCount[Random.Range(0, max)]);

		Vector3 Ang;
		Ang.x = Random.value * 90 * 4;
		Ang.y = Random.value * 90 * 4;
		Ang.z = Random.value * 90 * 4;

		GameObject obj = (GameObject)Resources.Load("Piece/Piece");
		GameObject clone = (GameObject)Instantiate( obj, sweetSpawnPoint.transform.position, Quaternion.Euler(Ang));

		GameObject item = (GameObject)Instantiate( Resources.Load( "Piece/map_p"+pieceNo ) );
		item.transform.parent = clone.transform;
		item.transform.localPosition = Vector3.zero;
		item.transform.localScale = Vector3.one * 10;
		item.transform.localRotation = Quaternion.identity;

		item.gameObject.renderer.sharedMaterial = StageManager.Instance.PieceMaterials[stage];

		// The "(Clone)" suffix is replaced with stage and piece, e.g. stage 2, piece "007" appends
		// "2007".
		clone.name = clone.name.Replace( "(Clone)", stage + pieceNo );

		// 物理演算用　レイヤー12を指定
		clone.layer = (int)Common.Layer.PUSHOBJECT;

		SpawnedObjectManager.addPieceList( clone );

		return clone;
	}
}
