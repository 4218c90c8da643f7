/*
 * Spawns the sound prefab on the first collision, then removes this component so later hits play
 * nothing.
 */
using UnityEngine;

	
	/// <summary>
	/// スイーツサウンド.
	/// </summary>
	public class SweetSound : MonoBehaviour 
	{
		// サウンド再生用のプレハブ.
        public GameObject sound;
		 
        void OnCollisionEnter(Collision collision)
        {
			// とりあえず生成して消す.
			Instantiate( sound );
			Destroy( this );
        }
    }
