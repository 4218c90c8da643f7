/*
 * Static helpers for Android Facebook event sending, GUITexture object creation, resolution and
 * frame-time scaling, a language prefix, weighted random choice and file logging.
 */
using UnityEngine;
using System.IO;
using System.Text;

public static class Util  
{
	public static void	sendFB(int i)
	{
		if( Property.analytics == false )
		{
			return;
		}

		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass cls	= new AndroidJavaClass( "jp.brarovik.coin.FacebookHelper" );
			cls.CallStatic("send", i);
		}
	}

	//指定されたリソース名からGUITextureつきのプレハブを形成して返す
	public static GameObject getImage(float z, string name){
		GUITexture		tempc	= new GUITexture();
		GameObject 		temp 	= new GameObject();	
		temp.transform.position = new Vector3(0, 0, z);
		temp.transform.localScale = Vector3.zero;
		temp.gameObject.AddComponent(tempc.GetType());
		temp.guiTexture.texture = (Texture2D)Resources.Load(name);
		// The object starts with zero scale and a 128x128 inset placed at 10000,10000.
		temp.gameObject.guiTexture.pixelInset = new Rect(10000, 10000,128, 128);
		return temp;
	}

	//-----------------------------
	// 480px 幅 基準低解像度修正値
	//-----------------------------
	public static float	fixRate()
	{
		if (ResolutionAdjustment.WIDTH <= Screen.width)
		{
			return 1.0f;
		}

		// Below 480 px wide the factor is width/480, e.g. 360 gives 0.75.
		return Screen.width / ResolutionAdjustment.WIDTH;
	}

	//英語判定値
	public static string language()
	{
		if ( Application.systemLanguage == Property.targetLanguage )
		{
			return string.Empty;
		}

		// Returns "en_" as a prefix whenever the system language differs from the target language.
		return "en_";
	}

	//ルーレットをランダムで回す
	public static int dice(int[] data)
	{
		// Returns an index chosen with probability proportional to its weight. E.g. {1,3,6} sums
		// to 10, so rnd 0 picks 0, 1–3 pick 1 and 4–9 pick 2. Random.Range can return 1.0, giving
		// rnd == sum, which the temp == sum test maps to the last nonzero weight. All-zero weights
		// give 0, and an empty array gives -1.
		int temp = 0;
		int sum = 0;

		// 要素数を和算する
		for (int i = 0 ; i < data.Length ; ++i) sum += data[i];
		//確率の乗った値を乱数出力する
		int rnd = (int)((double)Random.Range(0.0f,1.0f)*sum);

		temp = 0;
		int ret = -1;
		//回転が止まった時どのテーブルが当選したか走査する。順番に加算していって
		//乱数の値より大きくなったらそのテーブルの値を返す
		for (int j = 0 ; j < data.Length ; ++j)
		{
			temp += data[j];
			if (temp > rnd || temp == sum)
			{
				ret = j;
				break;
			}
		}
		return ret;
	}

	public static float GetFrameRate(float delta)
	{
		//１フレームの時間量をデフォルトの値で置き換える
		const float	frameDelta = (1.0f / 60.0f);

		//デフォルトとの誤差の差分（フレームに変換）
		return delta / frameDelta;
	}

	//ログ書き込み
	public static void logger(string line)
	{
		if (!Property.logging)
		{
			return;
		}

		Encoding	enc			=	Encoding.GetEncoding("UTF-16");
		// The file is opened in append mode and closed again after each line.
		StreamWriter	writer	=	new StreamWriter(Property.logfile, true, enc);
		writer.WriteLine(line);
		writer.Close();
	}
}
