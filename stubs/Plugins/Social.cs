// Stand-in for the Prime31 Twitter and Facebook Android plug-ins (TwitterAndroid, TwitterManager,
// FacebookAndroid, FacebookManager). Posts and dialogs are written with Debug.Log. Nobody is signed in to
// Twitter until the user answers its sign-in with Sign in; a signed-in user's post is done at once
// (requestDidFinishEvent). A Facebook dialog stays open until the user answers it: Share completes it
// (dialogCompletedWithUrlEvent), Cancel closes it. The events are public static fields a test can raise.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TwitterAndroid
{
	static bool s_bLoggedIn, s_bLoginDialog;

	public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme)
	{
		Debug.Log("TwitterAndroid.init");
	}

	public static bool isLoggedIn()
	{
		return s_bLoggedIn;
	}

	public static void postStatusUpdate(string status)
	{
		Debug.Log("TwitterAndroid.postStatusUpdate: " + status);
		if (s_bLoggedIn && TwitterManager.requestDidFinishEvent != null) TwitterManager.requestDidFinishEvent(status);
	}

	public static void showLoginDialog(bool useExternalBrowserForAuthentication)
	{
		Debug.Log("TwitterAndroid.showLoginDialog");
		s_bLoginDialog = true;
	}

	// The user answers the open sign-in (Sign in or Cancel); false when none is open or it has no such button.
	public static bool Answer(string button)
	{
		if (!s_bLoginDialog || (button != "Sign in" && button != "Cancel")) return false;
		s_bLoginDialog = false;
		s_bLoggedIn = button == "Sign in";
		return true;
	}
}

public static class TwitterManager
{
	public static Action<object> requestDidFinishEvent;
}

public static class FacebookAndroid
{
	static bool s_bDialog;

	public static void showDialog(string dialogType, Dictionary<string, string> options)
	{
		List<string> listPair = new List<string>();
		foreach (KeyValuePair<string, string> pair in options)
			listPair.Add(pair.Key + "=" + pair.Value);
		Debug.Log("FacebookAndroid.showDialog: " + dialogType + " | " + string.Join(" | ", listPair));
		s_bDialog = true;
	}

	// The user answers the open dialog (Share or Cancel); false when none is open or it has no such button.
	public static bool Answer(string button)
	{
		if (!s_bDialog || (button != "Share" && button != "Cancel")) return false;
		s_bDialog = false;
		if (button == "Share" && FacebookManager.dialogCompletedWithUrlEvent != null) FacebookManager.dialogCompletedWithUrlEvent("fbconnect://success?post_id=1");
		return true;
	}
}

public static class FacebookManager
{
	public static Action<bool> facebookComposerCompletedEvent;
	public static Action<string> dialogCompletedWithUrlEvent;
}
