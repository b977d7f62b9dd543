// Stand-in for the push SDK's OneSignal, not the SDK: setting up keeps the app id and the handler and says
// so. No notification ever arrives.
using System;

public class OneSignal {
	public delegate void NotificationOpened (OSNotificationOpenedResult result);

	public static NotificationOpened notificationOpened;

	public static Builder StartInit (string appId) {
		return new Builder { appId = appId };
	}

	public class Builder {
		internal string appId;
		NotificationOpened handler;

		public Builder HandleNotificationOpened (NotificationOpened handler) {
			this.handler = handler;
			return this;
		}

		public void EndInit () {
			notificationOpened = handler;
			Console.WriteLine ("Push set up for " + appId + ", opened notifications to " + handler.Method.Name);
		}
	}
}

public class OSNotificationOpenedResult {
}
