/*
 * Starts OneSignal push notifications when the scene loads, with an empty handler for opened
 * notifications; any exception during setup is caught and ignored so the scene carries on.
 */
using UnityEngine;

public class OneSignalSetup : MonoBehaviour {

	private static OneSignal.NotificationOpened _HandleNotificationOpened;

	// Use this for initialization
	void Start () {
		try {

			OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
				.HandleNotificationOpened(HandleNotificationOpened)
				.EndInit();
		}
		catch (System.Exception) {
		}
	}

	private static void HandleNotificationOpened(OSNotificationOpenedResult result)
	{
	}

}
