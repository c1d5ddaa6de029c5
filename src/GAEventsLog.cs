/// <summary>
/// Holds string names for analytics events and forwards a design-event string to
/// GA.API.Design.NewEvent only while the static isLogEvents flag is true. The GA_EVENTS strings are
/// plain static fields, so any code can reassign them.
/// </summary>
public class GAEventsLog
{
    public static bool isLogEvents = true;
	public static class GA_EVENTS
	{
		public static string LEVEL = "Level";
		public static string SUCCESS = "Success";
		public static string FAIL = "Fail";
		public static string UPGRADE = "Upgrade";
        public static string STORE = "STORE";
        public static string INAPP = "IAP";
        public static string RATE_OF_FIRE = "RATE_OF_FIRE";
        public static string BULLET_DAMAGE = "BULLET_DAMAGE";
        public static string MAX_GERNADE_PAYLOAD = "MAX_GERNADE_PAYLOAD";
        public static string GERNADE_DAMAGE = "GERNADE_DAMAGE";
        public static string TRAIN_HEALTH_UPGRADE = "TRAIN_HEALTH_UPGRADE";
	}

	public static void logLevelDesignEvent(string logString)
	{
        if (isLogEvents) {
            GA.API.Design.NewEvent (logString);
        }
	}
}
