/*
 * Lays out the starting coins in Start, then in Update turns taps and clicks on tagged spawner
 * colliders into dropped coins. Each drop depends on CoinState allowing a coin. A held touch fires
 * at most once per 0.14 seconds, and a mouse only on button-down. A drop within 1.6 units of the
 * previous point is skipped until input stops, which resets that point. Side zones pin x to -4 or
 * 4, and top zones use their own offset.
 */
using UnityEngine;

/// <summary>
/// スポナー.
/// </summary>
public class Spawner : MonoBehaviour
{
	public bool RayEnabled = true;

	/// <summary>
	/// Prefab used for coins dropped by the player; the other coin prefabs are used only in the
	/// Start layout.
	/// </summary>
	public Transform coinPrefabSound;
	public Transform coinPrefab;
	public Transform coinSilverPrefab;
	public Transform coinBigPrefab;
	public Transform coinFeverPrefab;
	public Transform coinBoxPrefab;
	public Transform coinSlotPrefab;


	public GameObject sweetSpawnPoint;

	/// <summary>
	/// Replaced in Start by ParameterEditor.getSweetsSpawningFrequency.
	/// </summary>
	public int prizeSpawnFeq = 30; // お菓子投下頻度.

    /// <summary>
    /// BaseRayOffSet applies to the base, left and right zones, and TopRayOffSet to the three top
    /// zones.
    /// </summary>
    public Vector3 BaseRayOffSet;
    public Vector3 TopRayOffSet;
    public Vector3 LeftRayOffSet;
    public Vector3 RightRayOffSet;

    private float touchTime;
    /// <summary>
    /// Last drop point; set far away at (-10, -10, -10) whenever there is no input, so the next
    /// press is never blocked.
    /// </summary>
    private Vector3 oldThrow;
	
    // 自分のTransform(Awake時に取得)
    private static Transform s_thisTrans = null;

    /// <summary>
    /// Hidden on the first valid spawner hit.
    /// </summary>
    public GameObject TutTouch;

	private int prizeSqawnCounter;

    /// <summary>
    /// s_thisTrans is static, so with several spawners GetTransform returns the one that ran Awake
    /// last.
    /// </summary>
    void Awake()
    {
        if (!DisplayState.getAnime())
        {
            DisplayState.setAnime(false);
        }
        
        // Awake時に自分のTransformを取得しておく
        s_thisTrans = transform;
    }

	public static Transform GetTransform()
	{
		return s_thisTrans;
	}

    void Start()
    {
        // 3段目
        Vector3 pos = new Vector3(-4.1f, 5, 2.8f);
        Vector3 diffx = new Vector3(2.1f, 0, 0);
        Vector3 diffy = new Vector3(0, 0, -2.1f);
        int[] tDices = { 50, 100 };
        Transform[] tTrans = { coinSlotPrefab, coinPrefab };
        // Third tier: a 5 by 4 grid of 20 coins, 2.1 apart on x and -z, from (-4.1, 5, 2.8) to
        // (4.3, 5, -3.5). Util.dice picks the index into tTrans using tDices.
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                Transform trans = (Transform)Instantiate(tTrans[Util.dice(tDices)], pos + (diffx * i) + (diffy * j), Quaternion.Euler(new Vector3(0, -90, 0)));
                trans.parent = transform;
                SpawnedObjectManager.addCoinList( trans.gameObject );
            }
        }

        // 2段目
        pos = new Vector3(-1.6f, 6, 1.1f);
        diffx = new Vector3(3, 0, 0);
        diffy = new Vector3(0, 0, -3);
        int[] tDices2 = { 4, 40 };
        Transform[] tTrans2 = { coinBigPrefab, coinSilverPrefab };
        // Second tier: a 2 by 2 grid of 4 coins, 3 apart, each chosen from tTrans2 the same way.
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                Transform trans = (Transform)Instantiate(tTrans2[Util.dice(tDices2)], pos + (diffx * i) + (diffy * j), Quaternion.Euler(new Vector3(0, -90, 0)));
                trans.parent = transform;
                SpawnedObjectManager.addCoinList( trans.gameObject );
            }
        }

        // 利用数からお菓子投下頻度を決定
		prizeSpawnFeq = ParameterEditor.getSweetsSpawningFrequency();

        touchTime = 0;
        if (Property.auto)
        {
            Screen.sleepTimeout = 0;
        }
    }

    void Update()
    {
        // Runs every frame, before the state and camera checks.
        CoinState.setAllowCoinNum();

        
        // 基本的にはここの処理でＯＫ
        if (GameStateManager.getInstance().GetState() != GameStateManager.STATE.MAIN)
        {
            return;
        }

        //カメラが移動している時とか…
        if (Camera.main.animation.IsPlaying("Camera"))
        {
            // Input is ignored while the camera animation plays.
            return;
        }


        if (!DisplayState.getTouch() && !Property.auto)
        {
            
        }
        
        Vector2 pos;
        if( Input.touchCount > 0 )
        {
            touchTime += Time.deltaTime;

            // At 60 frames per second, the 0.14 second gate lets a held touch drop a coin about
            // every ninth frame.
            if( touchTime >= 0.14f )
            {
                pos = Input.GetTouch( 0 ).position;
                touchTime = 0;
            }
            else
            {
                return;
            }
        }
        else if( Input.GetButtonDown( "Fire1" ) )
        {
            pos = new Vector2( Input.mousePosition.x, Input.mousePosition.y );
        }
        else
        {
            // Releasing all input clears the distance lock, so the same spot can be tapped again.
            oldThrow = new Vector3( -10, -10, -10 );
            return;
        }

        if( !RayEnabled )
        {
            return;
        }

        if( Input.touchCount <= 0 && !Input.GetButtonDown( "Fire1" ) )
        {
            return;
        }

        bool rayCon = false;
        Ray ray = Camera.main.ScreenPointToRay( pos );
        RaycastHit rayHit = new RaycastHit();
        Vector3 offset = new Vector3(0, 0, 0);
        // The ray is limited to the spawner layer and 100 units, and a hit counts only on objects
        // tagged spawnerPoint.
        int layerMask = Common.LayerMask(Common.Layer.SPAWNER);

	    if(Physics.Raycast( ray, out rayHit, 100, layerMask) &&
	        rayHit.transform.transform.gameObject.tag == "spawnerPoint")
        {
            //消せる
            if (TutTouch != null)
            {
                TutTouch.SetActiveRecursively(false);
            }
            
            Vector3 hitPoint = rayHit.point;

            if (rayHit.transform.transform.gameObject.name == "SpawnerPointBase")
            {
                rayCon = true;
                offset += BaseRayOffSet;
            }
            else if (rayHit.transform.transform.gameObject.name == "SpawnerPointLeft")
            {
                rayCon = true;
                // Side zones pin the drop x to -4 or 4 and keep the hit's y and z.
                hitPoint.x = -4f;
                rayHit.point = hitPoint;
                offset += BaseRayOffSet;
            }
            else if (rayHit.transform.transform.gameObject.name == "SpawnerPointRight")
            {
                rayCon = true;
                hitPoint.x = 4f;
                rayHit.point = hitPoint;
                offset += BaseRayOffSet;
            }
            else if (rayHit.transform.transform.gameObject.name == "SpawnerPointTop")
            {
                rayCon = true;
                
                offset += TopRayOffSet;
            }
            else if (rayHit.transform.transform.gameObject.name == "SpawnerPointTopLeft")
            {
                rayCon = true;
                hitPoint.x = -4f;
                rayHit.point = hitPoint;
                offset += TopRayOffSet;
            }
            else if (rayHit.transform.transform.gameObject.name == "SpawnerPointTopRight")
            {
                rayCon = true;
                hitPoint.x = 4f;
                rayHit.point = hitPoint;
                offset += TopRayOffSet;
            }
        }

        if (rayCon)
        {
            // Stops a held touch from stacking coins on one spot: it must move at least 1.6 units.
            if (Vector3.Distance(rayHit.point, oldThrow) < 1.6f)
            {
                return;
            }

            oldThrow = rayHit.point;

            // A coin spawns only if CoinState.subAllowCoin returns true; CoinState.sub is then
            // called for that coin.
            if (CoinState.subAllowCoin())
            {
                Transform newObj = (Transform)Instantiate(coinPrefabSound, rayHit.point + offset, Quaternion.Euler(new Vector3(0, -90, 0)));
                SpawnedObjectManager.addCoinList(newObj.gameObject);
                CoinState.sub();

                if (!DisplayState.getTouch())
                {
                    DisplayState.setTouch(true);
                }
            }
        }
    }
}
