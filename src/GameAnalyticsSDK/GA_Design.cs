namespace GameAnalyticsSDK
{
    public static class GA_Design
    {

        /// <summary>
        /// Create a new design event
        /// </summary>
        /// <param name="eventName">Dictates the 'event_id' that the event will be tagged with - up to 5 hierarchies, concatenated with ':'.</param>
        /// <param name="eventValue">Required value (Float)</param>
        public static void NewEvent(string eventName, float eventValue)
        {
            CreateNewEvent(eventName, eventValue);
        }
        /// <summary>
        /// Create a new design event
        /// </summary>
        /// <param name="eventName">Dictates the 'event_id' that the event will be tagged with - up to 5 hierarchies, concatenated with ':'.</param>
        public static void NewEvent(string eventName)
        {
            CreateNewEvent(eventName);
        }

        /// <summary>
        /// A null eventValue selects the overload without a value, so NewEvent(name) and
        /// NewEvent(name, 0) send different events.
        /// </summary>
        private static void CreateNewEvent(string eventName, float? eventValue = null)
        {
            if (eventValue != null)
            {
                GA_Wrapper.AddDesignEvent(eventName, (float)eventValue);
            }
            else
            {
                GA_Wrapper.AddDesignEvent(eventName);
            }
        }
    }
}
