using UnityEngine;
using System;

/// <summary>
/// ゲーム中のすべての文字列を管理するクラス
/// すべてのパスは4言語分
/// ゲームのテキストの文字列のidを使って、文字列を取得可能
/// (id - 変数のようなもの)
/// シーンが始まった時に、 GetIndex で言語を取得して下さい
/// シーンが終わった時に、 GetIndex で言語を取得して下さい
/// 
/// また、文字サイズと行間も設定可能
/// </summary>

public class GameStrings : EL_Singleton<GameStrings> {

	public float[] characterSpacings;
	public float[] lineSpacings;
	/// <summary>
	/// 4言語分の文字列のインスペクター画面のリスト
	/// </summary>
	public GameStrings.LocalStrings[] Strings;


	/// <summary>
	/// 4言語分の格納したデータ
	/// </summary>
	static GameStrings.LocalStrings[] sStrings = null;

	/// <summary>
	/// 文字のidと、 LocalStringsのマッチした辞書データ
	/// 文字列idから、すべての言語を取得することができます
	/// </summary>
	static EL_IDMap<string, GameStrings.LocalStrings> sStringMap;

	/// <summary>
	/// 取得する文字列の言語id
	/// 0:日本語 1:英語 　2:中国語　3:韓国語
	/// SetIndex() がなくても、 GetString() 文字列を取得することが出来ます
	/// が、IndexのNULLエラーになる可能性が高い
	/// </summary>
	static int sIndex;


	/// <summary>
	/// 取得する文字列の言語インデクス
	/// iIndex = 0:日本語 1:英語 　2:中国語　3:韓国語
	/// </summary>
	public static void SetIndex(int iIndex) {
		sIndex = iIndex;
	}

	/// <summary>
	/// 取得する文字列の言語インデクスを取る
	/// </summary>
	public static int GetIndex() {
		return sIndex;
	}

	/// <summary>
	/// 文字列を取得　（SetIndex が初めに読んでください）
	/// </summary>
	/// <param name="iID">文字列id</param>
	/// <returns>独自の文字列を返します</returns>
	public static string GetString(string iID) {
		//インスタンスがNULLの場合
		if(GameStrings.GetInstance() == null) {
			return string.Empty;
		}
		//ゲームシーン以外の場合
		if (Application.loadedLevelName != "coinotoshi") {
			return string.Empty;
		}
		//セットしてない文字idの場合
		if(sStringMap.ContainsKey(iID) == false) {
			return null;
		}

		GameStrings.LocalStrings temp = sStringMap[iID];

		if(sIndex >= temp.Strings.Length) {
			return null;
		}

		return temp.Strings[sIndex];
	}


	/// <summary>
	/// 初期化
	/// sStringMap = 格納したデータ
	/// sIndex が取得するターゲットの言語id
	/// スクリプトオブジェクの機能を DISABLEする
	/// </summary>
	protected override void Initialize() {
		sStrings = Strings;

		sStringMap = new EL_IDMap<string, GameStrings.LocalStrings>(sStrings, "");

		sIndex = Property.LanguageIndex;

		enabled = false;
	}

	#region 4言語の格納しデーがのスクリプト

	/// <summary>
	/// id = 文字のid
	/// Strings[] = 4言語
	/// </summary>
	[Serializable]
	public class LocalStrings : EL_IDMapValue<string>, System.IComparable<GameStrings.LocalStrings> {

		public string ID;
		public string[] Strings = new string[4];

		//--- コンストラクタ

		public LocalStrings() {
			ID = "";
			for(int i = 0; i < 4; i++) {
				Strings[i] = "";
			}
		}

		//-- アクセッサ

		public string GetID() {
			return ID;
		}

		public int CompareTo(LocalStrings other) {
			return ID.CompareTo(other.ID);
		}

	}

	#endregion

}
