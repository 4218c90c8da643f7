/*
 * Keeps static registries of spawned coins, prizes and pieces, keyed by instance ID, and reparents
 * each object to the Spawner transform when it is registered. The remove methods drop the entry
 * and destroy the object. A separate lock list marks coin IDs and works independently of the coin
 * registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 生成済みの各オブジェクトを管理する.
/// </summary>
public static class SpawnedObjectManager
{
	// 生成されたオブジェクトのリスト.
	private static Dictionary<int, GameObject> coinList = new Dictionary<int,GameObject>();
    private static Dictionary<int, GameObject> prizeList = new Dictionary<int, GameObject>();
    private static Dictionary<int, GameObject> pieceList = new Dictionary<int,GameObject>();
    private static List<int> lockList = new List<int>();
	
	// コイン.参照するには破壊される可能性があるので取得した時点で使用すること.---------------------------
	public static bool addCoinList( GameObject obj ){
		// Dictionary.Add throws if the same object is registered twice.
		coinList.Add( obj.GetInstanceID(), obj );
		obj.transform.parent = Spawner.GetTransform();
		return true;
	}
	/// <summary>
	/// Locking does not check that the ID is a registered coin. Duplicates are skipped, so one
	/// remove clears the lock.
	/// </summary>
	public static void addLockCoinList(int instanceId){
		if( !lockList.Contains(instanceId) ){
			lockList.Add( instanceId );
		}
	}
	public static void removeLockCoinList(int instanceId){
		if( lockList.Contains(instanceId) ){
			lockList.Remove( instanceId );
		}
	}
	public static bool isLockedCoin(int instanceId){
		return lockList.Contains( instanceId );
	}
	/// <summary>
	/// Returns false when the ID is unknown or when the stored object already compares equal to
	/// null under Unity's destroyed-object rules. Lock state is not checked here.
	/// </summary>
	public static bool removeAndDestroyCoin( int instanceId ){
		if( !coinList.ContainsKey(instanceId) ){
			return false;
		}
		GameObject coin = null;
		coinList.TryGetValue( instanceId, out coin );
		if(coin==null){
			return false;
		}
		coinList.Remove( instanceId );
		if( coin ){
			GameObject.Destroy( coin );
		}
		return true;
	}
	/// <summary>
	/// Returns the live dictionary, not a copy, so removing through the remove methods while
	/// enumerating it throws.
	/// </summary>
	public static Dictionary<int, GameObject> getCoinList(){
		return coinList;
	}
	// --------------------------------------------------

	// お菓子.参照するには破壊される可能性があるので取得した時点で使用すること.---------------------------
	public static bool addPrizeList( GameObject obj ){
        prizeList.Add(obj.GetInstanceID(), obj);
        obj.transform.parent = Spawner.GetTransform(); 
		return true;
	}
	public static bool removeAndDestroyPrize( int instanceId ){
		GameObject prize = null;
		prizeList.TryGetValue( instanceId, out prize );		if(prize==null){
			return false;
		}
		prizeList.Remove( instanceId );
		if( prize ){
			GameObject.Destroy( prize );
		}
		return true;
	}
	public static Dictionary<int, GameObject> getPrizeList(){
		return prizeList;
	}
	// --------------------------------------------------
	public static bool addPieceList( GameObject obj ){
		pieceList.Add( obj.GetInstanceID(), obj );
		obj.transform.parent = Spawner.GetTransform();	
		return true;
	}
	public static bool removeAndDestroyPiece( int instanceId ){
		GameObject piece = null;
		pieceList.TryGetValue( instanceId, out piece );		if(piece==null){
			return false;
		}
		pieceList.Remove( instanceId );
		if( piece ){
			GameObject.Destroy( piece );
		}
		return true;
	}
	public static Dictionary<int, GameObject> getPieceList(){
		return pieceList;
	}
}
