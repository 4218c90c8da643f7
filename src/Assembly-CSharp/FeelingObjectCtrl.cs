/*
 * Keeps a GUI texture near the Kuma object on screen. Each frame it converts Kuma's world position
 * to 0–1 screen coordinates and picks a target offset by up to m_Random on each axis. It then
 * steps the current position toward that target by m_TrackSpeed, so the texture drifts around
 * Kuma. Init puts the texture straight at Kuma's spot and applies the texture before tracking
 * begins.
 */
using UnityEngine;

public class FeelingObjectCtrl : MonoBehaviour {
	public enum KIND {
		ANGER = 0,
		LOVE,
		GOODJOB,
		NG,

		NUM,
	}
	
	public float	m_TrackSpeed;			// 追従速度
	public float 	m_TrackNearLength;
	public float 	m_TrackFarLength;
	public float 	m_Random;				// 大まかな方向および距離に追加する乱数
	public Vector3	m_Compensation;		// 補正
	
	private GameObject	m_Kuma;
	private Camera		m_MainCamera;
	private Vector3 	m_Position;
	private Vector3 	m_TargetPosition;
	private Vector3 	m_Scale;
	
	void Awake(){
		m_Position = Vector3.zero;
		m_Scale = Vector3.zero;
		m_TargetPosition = Vector3.zero;

		Vector2 screen = ResolutionAdjustment.GetScreenRate2();
		m_Kuma = GameObject.Find("Kuma");
		m_MainCamera = Camera.mainCamera;
		// Scale is 0.1 of the screen rate on each axis, and z stays zero.
		m_Scale.x = 0.1f * screen.x;
		m_Scale.y = 0.1f * screen.y;
	}
	
	void Update () {
		TargetUpdate();
		TrackUpdate();
		
		transform.localPosition = m_Position + m_Compensation;
		transform.localScale = m_Scale;
	}
	
	// 初期化
	public void Init(KIND kind, Texture tex)
	{
		ParamUpdate();
		TargetUpdate();
		guiTexture.texture = tex;
		transform.localPosition = m_Position + m_Compensation;
		transform.localScale = m_Scale;
	}
	
	void ParamUpdate()
	{
		Vector3 screenPosition = m_MainCamera.WorldToScreenPoint(m_Kuma.transform.position);
		m_Position.x = screenPosition.x/Screen.width;
		// This works out to screenPosition.y divided by the height. With a height of 480 and y of
		// 120, it gives 1 - 360/480 = 0.25.
		m_Position.y = 1.0f - (Screen.height - screenPosition.y)/Screen.height;
	}
	
	void TargetUpdate()
	{
		Vector3 screenPosition;
		Vector3 position = new Vector3(0.0f, 0.0f, 0.0f);
		
		screenPosition = m_MainCamera.WorldToScreenPoint(m_Kuma.transform.position);
		position.x = screenPosition.x/Screen.width;
		position.y = 1.0f - (Screen.height - screenPosition.y)/Screen.height;
		// A new random offset is drawn every frame, so the target keeps moving.
		position.x += Random.Range(-m_Random, m_Random);
		position.y += Random.Range(-m_Random, m_Random);
		
		m_TargetPosition = position;
	}
	
	void TrackUpdate()
	{	
		Vector3 distance = m_TargetPosition - m_Position;
		float targetLength = Vector3.Magnitude(distance);
		distance.Normalize();
		distance *= m_TrackSpeed;

		float currentLength = Vector3.Magnitude(distance);
		// The texture snaps to the target when the remaining gap is shorter than one step. With a
		// speed of 0.02 and a gap of 0.01, it lands exactly instead of overshooting.
		if(targetLength < currentLength){
			m_Position = m_TargetPosition;
		}else{
			m_Position += distance;
		}
	}
}
