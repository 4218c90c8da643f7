/*
 * Holds global build and debug settings as static fields. The static constructor first assigns
 * development defaults and then calls init. When release is true, init overwrites most of those
 * defaults with release values and reads the device language. init then copies the release flag to
 * SocialManager. SaveVersion builds a save-key prefix from SAVE_VERSION.
 */
using UnityEngine;

public static class Property
{
	public static string BundleIdentifier;

	public static string SAVE_VERSION;

	public static bool release;

	public static bool enBinary;

	public static string enIdentifier;

	public static bool logging;

	public static string logfile;

	public static SystemLanguage language;

	public static SystemLanguage targetLanguage;

	public static int LanguageIndex;

	public static bool skipop;

	public static bool combo;

	public static bool fps;

	public static bool reset;

	public static bool chargeCoin;

	public static bool auto;

	public static bool autoReset;

	public static bool autoTest;

	public static float autoTimeScale;

	public static bool analytics;

	public static bool motionLog;

	public static int soundResume;

	public static bool drawOnGui;

	public static bool debugMax;

	public static Vector3 screen;

	static Property()
	{
		Property.BundleIdentifier = "jp.brarovik.endance2";
		Property.SAVE_VERSION = "0033";
		Property.release = true;
		Property.enBinary = false;
		Property.enIdentifier = "jp.brarovik.endance2";
		Property.logging = false;
		Property.logfile = "dance.log";
		Property.language = SystemLanguage.English;
		Property.targetLanguage = SystemLanguage.Japanese;
		Property.LanguageIndex = 1;
		Property.skipop = false;
		Property.combo = false;
		Property.fps = true;
		Property.reset = true;
		Property.chargeCoin = true;
		Property.auto = false;
		Property.autoReset = false;
		Property.autoTest = false;
		Property.autoTimeScale = 15f;
		Property.analytics = false;
		Property.motionLog = true;
		Property.soundResume = 0;
		Property.drawOnGui = true;
		Property.debugMax = false;
		Property.screen = new Vector3(480f, 800f, 0f);
		// init must run after the defaults above so that its release overrides replace them rather
		// than being replaced.
		Property.init();
	}

	public static string SaveVersion()
	{
		// An underscore is appended to the version; with release on, init sets SAVE_VERSION to
		// "9999", so this returns "9999_".
		return Property.SAVE_VERSION + "_";
	}

	public static void init()
	{
		if (Property.release)
		{
			Property.SAVE_VERSION = "9999";
			Property.language = Application.systemLanguage;
			// The index is 0 when the device language equals targetLanguage, which is Japanese by
			// default, and 1 for any other language; for example, an English device gets 1.
			Property.LanguageIndex = (Property.language == Property.targetLanguage) ? 0 : 1;
			Property.logging = false;
			Property.skipop = false;
			Property.combo = false;
			Property.fps = false;
			Property.reset = false;
			Property.chargeCoin = false;
			Property.auto = false;
			Property.autoReset = false;
			Property.autoTest = false;
			Property.analytics = true;
			Property.motionLog = false;
			Property.soundResume = 0;
			Property.drawOnGui = false;
			Property.debugMax = false;
			// The bundle identifier is swapped for enIdentifier only in a release build with
			// enBinary on.
			if (Property.enBinary)
			{
				Property.BundleIdentifier = Property.enIdentifier;
			}
		}
		// This runs whether or not release is set, so after init SocialManager holds the same flag
		// as Property.release.
		SocialManager.ReleaseFlag = Property.release;
	}
}
