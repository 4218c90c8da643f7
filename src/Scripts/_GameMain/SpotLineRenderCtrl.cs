/*
 * Orbits a line-rendered spotlight beam around a target point. Each enabled Update rotates the
 * offset (0, 16, 3) by m_Rotate.y degrees about world y, places the object at the target plus that
 * offset, and points its y axis away from the target. Both colour setters rebuild a gradient that
 * starts fully transparent and ends at m_Alpha. Start disables the object, so SetEnable(true) only
 * holds if called after Start, and the colour setters need Start's LineRenderer.
 */
using UnityEngine;

public class SpotLineRenderCtrl : MonoBehaviour 
{
    // 有効フラグ
    private bool m_Enable;
    // 目標座標
    private Vector3 m_TargetPosition;
    // 回転角度
    private Vector3 m_Rotate;
    // LineRenderer
    private LineRenderer m_LineRenderer;
    // 色
    private Color m_Color;
    // α
    private float m_Alpha;

	// Use this for initialization
	void Start () 
    {
        // 変数初期化
        m_TargetPosition = Vector3.zero;
        m_Rotate = Vector3.zero;
        m_LineRenderer = GetComponent<LineRenderer>();
        m_Color = Color.white;
        m_Alpha = 1.0f;

        // 初期は無効化
        SetEnable( false );
	}
	
	// Update is called once per frame
	void Update () 
    {
        // 有効フラグがない場合は更新処理をしない
        if ( !m_Enable )
        {
            return;
        }

        //回転位置設定
        Vector3 tBasePos = Vector3.zero;
        Vector3 tPos = Vector3.zero;
        // Every component is overwritten below, so the base offset is always (0, 16, 3) whatever
        // the target.
        tBasePos = m_TargetPosition;
        tBasePos.x = 0.0f;
        tBasePos.y = 16.0f;
        tBasePos.z = 3.0f;
        Quaternion tQuaternion = Quaternion.AngleAxis( m_Rotate.y, new Vector3( 0, 1, 0 ) );
        // With m_Rotate.y = 90, (0, 16, 3) becomes (3, 16, 0), putting the object 3 units along +x
        // from the target.
        tPos = tQuaternion * tBasePos;
        transform.position = tPos + m_TargetPosition;

        // 中心を見るように回転させる
        Vector3 dir = transform.position - m_TargetPosition;
        Vector3 yaxis = new Vector3( 0, 1, 0 );
        Quaternion q = new Quaternion( 0, 0, 0, 1 );
        // Turns the local up axis along the line from the target to the object.
        q.SetFromToRotation( yaxis, dir );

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
    /// 目標座標設定
    /// </summary>
    /// <param name="pos">目標座標</param>
    public void SetTargetPosition( Vector3 pos )
    {
        m_TargetPosition = pos;
    }
    /// <summary>
    /// 回転角度設定
    /// </summary>
    /// <param name="rot">回転角度</param>
    public void SetRotate( Vector3 rot )
    {
        m_Rotate = rot;
    }
    /// <summary>
    /// 色設定
    /// </summary>
    /// <param name="col">設定する色</param>
    public void SetColor( Color col )
    {
        m_Color = col;
        Color tColorSrc = col;
        Color tColorDst = col;
        tColorSrc.a = 0.0f;
        tColorDst.a = m_Alpha;
        // Start alpha 0 fades the beam in toward m_Alpha; the stored m_Alpha lets SetColor keep an
        // earlier SetAlpha.
        m_LineRenderer.SetColors( tColorSrc, tColorDst );
    }
    /// <summary>
    /// α値設定
    /// </summary>
    /// <param name="alpha">設定する値</param>
    public void SetAlpha( float alpha )
    {
        m_Alpha = alpha;
        Color tColorSrc = m_Color;
        Color tColorDst = m_Color;
        tColorSrc.a = 0.0f;
        tColorDst.a = m_Alpha;
        m_LineRenderer.SetColors( tColorSrc, tColorDst );
    }
}
