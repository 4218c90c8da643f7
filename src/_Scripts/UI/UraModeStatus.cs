using UnityEngine;

/// <summary>
/// 裏モードに必要なステータス情報
/// </summary>
public class UraModeStatus : MonoBehaviour {

	/// <summary>スター</summary>
	public UIStateToggleBtn[] stars;
	/// <summary>ゲージ</summary>
	public UISlider slider = null;
	/// <summary>テキスト</summary>
	public SpriteText text = null;
	/// <summary>ゲージの説明ボタン</summary>
	public UIStateToggleBtn sliderDesc = null;
}
