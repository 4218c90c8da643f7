/*
 * Keeps one persistent instance for each subclass T: the first object to run Awake initializes and
 * registers itself, and later copies destroy their GameObject.
 */
using UnityEngine;


/// <summary>
/// シングルトンオブジェクトのMonoBehaviour用
/// </summary>

public abstract class EL_Singleton<T> : MonoBehaviour where T : EL_Singleton<T> {

	static T sInstance;


	//---- オーバーライド用 ----

	protected abstract void Initialize();


	//---- アクセッサ ----

	public static T GetInstance() {
		return sInstance;
	}


	//---- MonoBehaviourデフォルト ----

	void Awake() {
		if(sInstance != null && sInstance != this) {
			Destroy(gameObject);
			return;
		}

		Initialize();

		DontDestroyOnLoad(gameObject);

		// Set only after Initialize, so GetInstance still returns null while the first Initialize
		// runs.
		sInstance = (T)this;
	}

}
