using UnityEngine;

public class SpotLightCtrl : MonoBehaviour
{
    // 有効フラグ
    private bool m_Enable;
    // 目標地点
    private Vector3 m_TargetPosition;
    // 回転の元位置
    private Vector3 m_BasePosition;
    // ライトコンポーネント
    private Light m_Light;

	// Use this for initialization
	void Start () 
    {
        // 変数初期化
        m_TargetPosition = Vector3.zero;
        m_BasePosition = Vector3.zero;
        // ライトコンポーネント取得
        m_Light = gameObject.GetComponent<Light>();

        // 初期は無効にしておく
        SetEnable( false );
    }
	
	// Update is called once per frame
	void Update () 
    {
        // 有効でない場合は処理を行わない
        if ( !m_Enable )
        {
            return;
        }

		transform.position = m_BasePosition;

		// Z方向を向くように回転させる
		Vector3 dir = transform.position - m_TargetPosition;
		Vector3 zaxis = new Vector3(0,0,-1);
		Quaternion q = new Quaternion(0, 0, 0, 1);
		q.SetFromToRotation(zaxis, dir);

		transform.rotation = q;
    }

    /// <summary>
    /// 有効フラグ設定
    /// </summary>
    /// <param name="flg">設定する値</param>
    public void SetEnable( bool flg )
    {
        m_Enable = flg;
        gameObject.active = flg;
    }

    /// <summary>
    /// 目標地点設定
    /// </summary>
    /// <param name="pos">目標地点</param>
    public void SetTargetPosition( Vector3 pos )
    {
        m_TargetPosition = pos;
    }

    /// <summary>
    /// 回転の元位置設定
    /// </summary>
    /// <param name="pos">回転の元位置</param>
    public void SetBasePosition( Vector3 pos )
    {
        m_BasePosition = pos;
    }

    /// <summary>
    /// 色を設定
    /// </summary>
    /// <param name="col">設定するカラー</param>
    public void SetColor( Color col )
    {
        m_Light.color = col;
    }

    /// <summary>
    /// スポット範囲設定
    /// </summary>
    /// <param name="angle">範囲</param>
    public void SetSpotAngle( float angle )
    {
        m_Light.spotAngle = angle;
    }

    /// <summary>
    /// α値を設定
    /// </summary>
    /// <param name="alpha">設定するの値</param>
    public void SetAlpha( float alpha )
    {
        Color tColor = m_Light.color;
        tColor.a = alpha;
        m_Light.color = tColor;
    }
}
