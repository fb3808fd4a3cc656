
/// <summary>
/// The app's own identifiers for the store, the feedback mail and the publisher's page.
/// </summary>
public class AdNetworkID_Android {

	public const string PACKAGE_NAME = "com.example.roadbuilder";
	public const string EMAIL_SUBJECT = "Road Builder Feedback";
	public const string EMAIL_VERSION = "1.0";
	public const string MORE_APPS_URL = "market://search?q=pub:Example+Games";
}
