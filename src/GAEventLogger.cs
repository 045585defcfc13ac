/// <summary>
/// Event flows: each flow is its events joined with ':' and is logged whole as a design event.
/// </summary>
public static class GAEventLogger {

	public static string MainGameFlow = "";
	public static string TutorialFlow = "";
	public static string IAPStoreFlow = "";
	public static string OneTimeOfferFlow = "";

	public static void AppendEvent (ref string flow, string eventName) {
		flow = string.IsNullOrEmpty (flow) ? eventName : flow + ":" + eventName;
	}

	// An empty flow starts with the start events, e.g. "IAPStore", before eventName is added.
	public static void AppendAndLogEvent (ref string flow, string eventName, params string[] start) {
		if (string.IsNullOrEmpty (flow)) {
			foreach (string e in start)
				AppendEvent (ref flow, e);
		}
		AppendEvent (ref flow, eventName);
		LogDesignEvent (flow);
	}

	public static void ResetEventFlow (ref string flow) {
		flow = "";
	}

	public static void LogDesignEvent (string eventName) {
		GameAnalytics.NewDesignEvent (eventName);
	}
}
