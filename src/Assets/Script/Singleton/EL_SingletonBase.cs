using UnityEngine;


/// <summary>
/// シングルトンオブジェクトのMonoBehaviour用基底
/// </summary>

public abstract class EL_SingletonBase : MonoBehaviour {
}
