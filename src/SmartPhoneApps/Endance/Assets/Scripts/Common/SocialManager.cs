using UnityEngine;

/// <summary>
/// ソーシャル機能の管理 (Property.Init でリリースかどうかを受け取る)
/// </summary>
public class SocialManager
{
	public static bool ReleaseFlag = false;
}
