// Stand-in for the Prime31 Twitter and Facebook Android plug-ins (TwitterAndroid, TwitterManager,
// FacebookAndroid, FacebookManager). Nobody is logged in; posts and dialogs are written with Debug.Log and
// complete with no result (no event is raised). The events are public static fields a test can raise.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TwitterAndroid
{
	public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme)
	{
		Debug.Log("TwitterAndroid.init");
	}

	public static bool isLoggedIn()
	{
		return false;
	}

	public static void postStatusUpdate(string status)
	{
		Debug.Log("TwitterAndroid.postStatusUpdate: " + status);
	}

	public static void showLoginDialog(bool useExternalBrowserForAuthentication)
	{
		Debug.Log("TwitterAndroid.showLoginDialog");
	}
}

public static class TwitterManager
{
	public static Action<object> requestDidFinishEvent;
}

public static class FacebookAndroid
{
	public static void showDialog(string dialogType, Dictionary<string, string> options)
	{
		List<string> listPair = new List<string>();
		foreach (KeyValuePair<string, string> pair in options)
			listPair.Add(pair.Key + "=" + pair.Value);
		Debug.Log("FacebookAndroid.showDialog: " + dialogType + " | " + string.Join(" | ", listPair));
	}
}

public static class FacebookManager
{
	public static Action<bool> facebookComposerCompletedEvent;
	public static Action<string> dialogCompletedWithUrlEvent;
}
