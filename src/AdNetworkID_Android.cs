/*
 * The Android build's store identity: the package id that the store URLs and the remove-ads product are
 * built from, the publisher's page for "more apps", and what the feedback mail carries.
 */
public class AdNetworkID_Android
{
	public const string PACKAGE_NAME = "com.example.busgame";
	public const string MORE_APPS_URL = "https://play.google.com/store/apps/developer?id=Example+Studio";
	public const string EMAIL_SUBJECT = "Feedback";
	public const string EMAIL_VERSION = "1.0";
}
