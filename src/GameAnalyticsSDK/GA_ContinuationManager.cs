/*
 * Holds a private nested type that pairs a routine enumerator with a completion predicate and a
 * continuation action. All three can be set only inside that type.
 */
using System.Collections;

namespace GameAnalyticsSDK
{
    public static class GA_ContinuationManager
    {
        private class EditorCoroutine
        {
            public EditorCoroutine(IEnumerator routine, System.Func<bool> done)
            {
                Routine = routine;
                Done = done;
            }
            public IEnumerator Routine { get; private set; }
            public System.Func<bool> Done { get; private set; }
            public System.Action ContinueWith { get; private set; }
        }
    }
}
