/*
 * Reports error events to the analytics wrapper by passing severity and message through a private
 * helper to GA_Wrapper.AddErrorEvent.
 */
namespace GameAnalyticsSDK
{
    public static class GA_Error
    {
        /// <summary>
        /// Severities run from 1 to 5, least to most severe. No member is 0, so the enum's default
        /// value matches none of them.
        /// </summary>
        public enum GAErrorSeverity
        {
            GAErrorSeverityDebug       = 1,
            GAErrorSeverityInfo        = 2,
            GAErrorSeverityWarning     = 3,
            GAErrorSeverityError       = 4,
            GAErrorSeverityCritical    = 5,
        }

        /// <summary>
        /// Create a new error event
        /// </summary>
        /// <param name="severity">Severity of error.</param>
        /// <param name="message">Error message.</param>
        public static void NewEvent(GAErrorSeverity severity, string message)
        {
            CreateNewEvent(severity, message);
        }

        private static void CreateNewEvent(GAErrorSeverity severity, string message)
        {
            GA_Wrapper.AddErrorEvent(severity, message);
        }
    }
}
