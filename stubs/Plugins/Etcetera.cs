// Stand-in for the Prime31 Etcetera plug-ins (Android and iOS alerts, dialogs, web view, mail, gallery, review).
// Nothing is shown: each call writes what it was asked with Debug.Log. The events are public static
// fields, so a test can raise a button press: EtceteraAndroidManager.alertButtonClickedEvent("Yes").
// An Android alert stays open until the user answers it with one of its buttons (the player's answer).
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	// The buttons of the open alert.
	internal static string[] s_arrButton;

	public static void showAlert(string title, string message, string positiveButton)
	{
		Debug.Log("EtceteraAndroid.showAlert: " + title + " | " + message + " | " + positiveButton);
		s_arrButton = new[] { positiveButton };
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Debug.Log("EtceteraAndroid.showAlert: " + title + " | " + message + " | " + positiveButton + " | " + negativeButton);
		s_arrButton = new[] { positiveButton, negativeButton };
	}

	// No gallery here: nothing is saved.
	public static bool saveImageToGallery(string pathToPhoto, string title)
	{
		Debug.Log("EtceteraAndroid.saveImageToGallery: " + pathToPhoto + " | " + title);
		return false;
	}

	public static void showProgressDialog(string title, string message)
	{
		Debug.Log("EtceteraAndroid.showProgressDialog: " + title + " | " + message);
	}

	public static void hideProgressDialog()
	{
		Debug.Log("EtceteraAndroid.hideProgressDialog");
	}

	public static void resetAskForReview()
	{
		Debug.Log("EtceteraAndroid.resetAskForReview");
	}

	public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
	{
		Debug.Log("EtceteraAndroid.askForReviewNow: " + title + " | " + message + " | " + isAmazonAppStore);
	}

	public static void showWebView(string url)
	{
		Debug.Log("EtceteraAndroid.showWebView: " + url);
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Debug.Log("EtceteraAndroid.showEmailComposer: " + toAddress + " | " + subject + " | " + text + " | " + isHTML);
	}
}

public static class EtceteraAndroidManager
{
	// Raised with the text of the pressed button.
	public static Action<string> alertButtonClickedEvent;

	// The user presses the open alert's button; false when no open alert has it.
	public static bool Answer(string button)
	{
		if (EtceteraAndroid.s_arrButton == null || Array.IndexOf(EtceteraAndroid.s_arrButton, button) < 0) return false;
		EtceteraAndroid.s_arrButton = null;
		if (alertButtonClickedEvent != null) alertButtonClickedEvent(button);
		return true;
	}
}

public static class EtceteraBinding
{
	public static void showAlertWithTitleMessageAndButton(string title, string message, string buttonTitle)
	{
		Debug.Log("EtceteraBinding.showAlertWithTitleMessageAndButton: " + title + " | " + message + " | " + buttonTitle);
	}

	public static void showAlertWithTitleMessageAndButtons(string title, string message, string[] buttons)
	{
		Debug.Log("EtceteraBinding.showAlertWithTitleMessageAndButtons: " + title + " | " + message + " | " + string.Join(" | ", buttons));
	}

	public static void hideActivityView()
	{
		Debug.Log("EtceteraBinding.hideActivityView");
	}
}

public static class EtceteraManager
{
	// Raised with the two texts entered in a two-field prompt.
	public static Action<string, string> twoFieldPromptTextEntered;
}
