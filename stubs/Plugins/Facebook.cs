// Stand-in for the Prime31 Facebook plug-in for Android (a sign-in and social service), without network: a session
// opens when the game asks to log in (its access token is made then); posting an image with a valid token keeps the
// image and message in the working folder (fb_post.png, fb_post.txt) and calls back with the new post's id.
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public static class FacebookAndroid {
	static string appId;
	static string accessToken;
	static int logins;

	public static void init(string id) { appId = id; }

	public static bool isSessionValid() { return accessToken != null; }

	public static string getAccessToken() { return accessToken ?? string.Empty; }

	public static void loginWithRequestedPermissions(string[] permissions) {
		if (appId == null) {
			Debug.LogError("FacebookAndroid: init was not called before log-in");
			return;
		}
		logins++;
		accessToken = "session-" + appId + "-" + logins + ":" + string.Join(",", permissions ?? new string[0]);
	}
}

public class Facebook {
	static Facebook shared = new Facebook();
	static int posts;
	public string accessToken;

	public static Facebook instance {
		get { return shared; }
	}

	public void postImage(byte[] image, string message, Action<string, object> completionHandler) {
		string error = null;
		object result = null;
		if (string.IsNullOrEmpty(accessToken) || accessToken != FacebookAndroid.getAccessToken()) {
			error = "OAuthException: no valid access token";
		} else {
			File.WriteAllBytes("fb_post.png", image ?? new byte[0]);
			File.WriteAllText("fb_post.txt", message ?? string.Empty);
			posts++;
			Dictionary<string, object> post = new Dictionary<string, object>();
			post["id"] = "post-" + posts;
			result = post;
		}
		if (completionHandler != null) {
			completionHandler(error, result);
		}
	}
}

public static class ResultLogger {
	public static void logObject(object result) {
		Console.Error.WriteLine(Describe(result));
	}

	static string Describe(object o) {
		if (o == null) {
			return "null";
		}
		if (o is string) {
			return (string)o;
		}
		List<string> parts = new List<string>();
		if (o is IDictionary) {
			foreach (DictionaryEntry e in (IDictionary)o) {
				parts.Add(e.Key + ": " + Describe(e.Value));
			}
			return "{ " + string.Join(", ", parts) + " }";
		}
		if (o is IEnumerable) {
			foreach (object item in (IEnumerable)o) {
				parts.Add(Describe(item));
			}
			return "[ " + string.Join(", ", parts) + " ]";
		}
		return o.ToString();
	}
}
