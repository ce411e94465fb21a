// Stands in for GameAnalytics' GA_Wrapper (the bridge from the SDK's C# classes to its native
// library). It sends nothing: it records each event that it receives, in order, in Events.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public class GA_Wrapper
	{
		// One recorded event: a design event has its eventID and eventValue (null when none was
		// given); an error event has its severity and message, and a null eventID.
		public class RecordedEvent
		{
			public string eventID;
			public float? eventValue;
			public GA_Error.GAErrorSeverity? severity;
			public string message;

			public override string ToString()
			{
				if (severity != null)
					return "Error " + severity + ": " + message;
				return "Design " + eventID + (eventValue != null ? " = " + eventValue : "");
			}
		}

		// Host-facing: the events received so far; a test may read and clear it.
		public static List<RecordedEvent> Events = new List<RecordedEvent>();

		public static void AddDesignEvent(string eventID, float eventValue)
		{
			Events.Add(new RecordedEvent { eventID = eventID, eventValue = eventValue });
		}

		public static void AddDesignEvent(string eventID)
		{
			Events.Add(new RecordedEvent { eventID = eventID });
		}

		public static void AddErrorEvent(GA_Error.GAErrorSeverity severity, string message)
		{
			Events.Add(new RecordedEvent { severity = severity, message = message });
		}
	}
}
