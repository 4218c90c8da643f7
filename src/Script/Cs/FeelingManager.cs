/*
 * Shows a love or an anger particle effect over the bear's head for ten seconds. Start creates one
 * instance of each effect. ReqStart turns one on and clears the other. Update counts the shared
 * m_LifeTime down while an effect is emitting, keeps it at the head bone plus m_Compensation, and
 * stops it at zero. ReqEnd stops both at once.
 */
using UnityEngine;

public class FeelingManager : MonoBehaviour
{
	public GameObject p_FeelingLoveParticle;
	public GameObject p_FeelingAngerParticle;
	public GameObject feelingObject;
	public Vector3 m_Compensation;				// 補正値

	private SkinnedMeshRenderer m_KumaSkin;		// クマのスキン

	private GameObject m_LoveParticle;
	private GameObject m_AngerParticle;

	private float m_LifeTime;							// 表示時間

	void Start ()
	{
		if(GameObject.Find("kuma_head"))
		{
			m_KumaSkin = GameObject.Find("kuma_head").GetComponent<SkinnedMeshRenderer>();
		}

		m_LoveParticle = GameObject.Instantiate(p_FeelingLoveParticle) as GameObject;
		m_AngerParticle = GameObject.Instantiate(p_FeelingAngerParticle) as GameObject;

		m_LifeTime = 0.0f;
		// The anger effect starts with no particles showing.
		m_AngerParticle.particleEmitter.ClearParticles();
	}

	void Update ()
	{
		// This guards frames before Start has created the instances.
		if(m_LoveParticle == null){ return;
		}
		// Love is checked first. ReqStart leaves only one emitter on, so only one timer branch
		// runs.
		if(m_LoveParticle.particleEmitter.emit)
		{
			m_LifeTime -= Time.deltaTime;
			m_LoveParticle.transform.position = GetKumaPosition() + m_Compensation;
			if(m_LifeTime <= 0.0f)
			{
				m_LoveParticle.particleEmitter.emit = false;
				m_LifeTime = 0.0f;
			}
		}
		else if (m_AngerParticle.particleEmitter.emit)
		{
			m_LifeTime -= Time.deltaTime;
			m_AngerParticle.transform.position = GetKumaPosition() + m_Compensation;
			if(m_LifeTime <= 0.0f)
			{
				m_AngerParticle.particleEmitter.emit = false;
				m_LifeTime = 0.0f;
			}
		}
	}

	/// <summary>
	/// フィーリングの表示開始.
	/// </summary>
	public bool ReqStart(FeelingObjectCtrl.KIND kind)
	{
		// 時間設定
		float displaytime = 10.0f;

		m_LifeTime = displaytime;
		// ANGER and NG both use the anger effect. Every other kind uses love.
		if(kind == FeelingObjectCtrl.KIND.ANGER || kind == FeelingObjectCtrl.KIND.NG)
		{
			m_LoveParticle.particleEmitter.ClearParticles();
			m_LoveParticle.particleEmitter.emit = false;
			m_AngerParticle.particleEmitter.emit = true; 
		}
		else
		{
			m_AngerParticle.particleEmitter.ClearParticles();
			m_AngerParticle.particleEmitter.emit = false;
			m_LoveParticle.particleEmitter.emit = true; 

		}

		// ReqStart always returns false, and ReqEnd always returns true.
		return false;
	}

	/// <summary>
	/// フィーリングの終了.
	/// </summary>
	public bool ReqEnd()
	{
		m_LifeTime = 0.0f;
		m_LoveParticle.particleEmitter.emit = false;
		m_AngerParticle.particleEmitter.emit = false;

		return true;
	}

	/// <summary>
	/// クマの顔ボーン位置取得.
	/// </summary>
	private Vector3 GetKumaPosition()
	{
		int headbone = 6;
		// This needs kuma_head to have been found in Start, with at least seven bones in its skin.
		return m_KumaSkin.bones[headbone].position;
	}
}
