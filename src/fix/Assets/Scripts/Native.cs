/*
 * Wraps static calls into Android Java helper classes named from Property.BundleIdentifier,
 * covering billing, analytics, app settings and invites. Outside release builds the Java calls are
 * skipped and getters return fixed values: true for screen lock and daily present, 0 for sound
 * resume, null for the invite code and DateTime.MinValue for boot time. The Track*Count helpers
 * build paths such as "/L/5" for TrackPageView, which also needs Property.analytics. Only
 * GetApplicationBootTime changes isNativeTimeReceived.
 */
using UnityEngine;
using System;

public static class Native {
	private static bool isNativeTimeReceived = false;
	
	public static void ShowIndicator(){
		if (!Property.release) {
			return;
		}
	}
	public static void HideIndicator(){
		if (!Property.release) {
			return;
		}
	}
	public static void RequestPurchase(int index){
		if (!Property.release) {
			return;
		}
		// A new Java class handle is created per call, and the index is passed to requestMarket
		// unchanged.
		AndroidJavaClass javaClass = new AndroidJavaClass(Property.BundleIdentifier+".InAppBillingHelper");
		javaClass.CallStatic("requestMarket",index);
	}
	
	public static void CallItemList(){
		if (!Property.release) {
			return;
		}
		AndroidJavaClass javaClass = new AndroidJavaClass(Property.BundleIdentifier+".InAppBillingHelper");
		javaClass.CallStatic("showItemList");
	}
	
	/// <summary>
	/// Outside release builds the page is only logged. In release, nothing is sent unless analytics
	/// is enabled.
	/// </summary>
	public static void TrackPageView(string page){
		if (!Property.release) {
			Debug.Log("TrackPageView : "+ page);
			return;
		}
		if (!Property.analytics) {
			return;
		}
		AndroidJavaClass javaClass = new AndroidJavaClass(Property.BundleIdentifier+".AnalyticsHelper");
		javaClass.CallStatic("trackPageView",page);
	}
	public static void TrackLevelCount(int level){
		TrackPageView("/L/"+level);
	}
	public static void TrackDanceCount(int dance){
		TrackPageView("/D/"+dance);
	}
	
	public static void TrackPrizeCount(int prize){
		TrackPageView("/F/"+prize);
	}
	
	public static void TrackCostumeNum(int cos){
		TrackPageView("/C/"+cos);
	}
	
	public static void TrackStageNum(int stage){
		TrackPageView("/S/"+stage);
	}
	
	public static void goReview(){
		if (!Property.release) {
			return;
		}
		AndroidJavaClass javaClass = new AndroidJavaClass(Property.BundleIdentifier+".AppHelper");
		if (javaClass != null) {
			javaClass.CallStatic("goReview");
		}
	}
	public static void goDeveloperSite(){
		if (!Property.release) {
			return;
		}
		AndroidJavaClass javaClass = new AndroidJavaClass(Property.BundleIdentifier+".AppHelper");
		if (javaClass != null) {
			javaClass.CallStatic("goDeveloperSite");
		}
	}
	
	public static bool getScreenLockMode(){
		if (!Property.release) {
			return true;
		}
		bool ret = true;
		AndroidJavaClass javaClass = new AndroidJavaClass(Property.BundleIdentifier+".AppHelper");
		if (javaClass != null) {
			string retVal = javaClass.CallStatic<string>("getScreenLockMode");
			// Only the exact reply "true" counts as locked; any other string gives false.
			ret = retVal.Equals("true");
		}
		return ret;
	}
	
	public static void setScreenLockMode(bool flag){
		if (!Property.release) {
			return;
		}
		AndroidJavaClass javaClass = new AndroidJavaClass(Property.BundleIdentifier+".AppHelper");
		if (javaClass != null) {
			// The flag travels as the string "true" or "false", the same form getScreenLockMode
			// parses.
			javaClass.CallStatic("setScreenLockMode",flag ? "true" : "false");
		}
	}
	
	public static int getSoundResume(){
		if (!Property.release) {
			return 0;
		}

		AndroidJavaClass javaClass = new AndroidJavaClass(Property.BundleIdentifier+".AppHelper");
		if (javaClass != null) {
			return javaClass.CallStatic<int>("getSoundResume");
		}
		return 0;
	}
	
	
	public static void SetShopMenuButton(bool flag){
		if (!Property.release) {
			return;
		}
		AndroidJavaClass javaClass = new AndroidJavaClass(Property.BundleIdentifier+".AppHelper");
		javaClass.CallStatic("setShopMode",flag);
	}

	public static bool IsDailyPresentEnable(){
		if (!Property.release) {
			return true;
		}
		AndroidJavaClass javaClass = new AndroidJavaClass(Property.BundleIdentifier+".AppHelper");
		// The Java side answers with an int, and only 1 means enabled.
		int ret = javaClass.CallStatic<int>("isDailyPresentEnable");
		return ret == 1;
	}

	public static bool IsNativeTimeReceived() {
		return isNativeTimeReceived;
	}

	/// <summary>
	/// Outside release, the flag is set and MinValue returned at once.
	/// </summary>
	public static DateTime GetApplicationBootTime(){
		if (!Property.release) {
			isNativeTimeReceived = true;
			return DateTime.MinValue;
		}
		AndroidJavaClass javaClass = new AndroidJavaClass(Property.BundleIdentifier+".AppHelper");
		string retVal = javaClass.CallStatic<string>("getApplicationBootTime");
		// The flag is cleared first and set again only when a non-empty reply parses. For a null,
		// empty or unparsable reply, callers can tell the MinValue result from a real time through
		// IsNativeTimeReceived.
		isNativeTimeReceived = false;
		if(retVal!=null && !retVal.Equals(string.Empty)){
			try {
				DateTime ret = DateTime.Parse(retVal); 
				isNativeTimeReceived = true;
				return ret;
			} catch (Exception) {
				return DateTime.MinValue;
			}
		}
		return DateTime.MinValue;
	}

	/// <summary>
	/// Returns the Java string as received, or null outside release.
	/// </summary>
	public static String RequestInviteCreate(){
		if (!Property.release) {
			return null;
		}
		AndroidJavaClass javaClass = new AndroidJavaClass(Property.BundleIdentifier+".KumaApiHelper");
		return javaClass.CallStatic<string>("RequestInviteCreate");
	}

	public static void ShowInviteInput(){
		if (!Property.release) {
			return;
		}
		AndroidJavaClass javaClass = new AndroidJavaClass(Property.BundleIdentifier+".KumaApiHelper");
		javaClass.CallStatic("StartInviteInput");
		
	}

	public static void RequestInviteCheck(){
		if (!Property.release) {
			return;
		}
		AndroidJavaClass javaClass = new AndroidJavaClass(Property.BundleIdentifier+".KumaApiHelper");
		javaClass.CallStatic("CheckInviteOwnerStatus");

	}
}
