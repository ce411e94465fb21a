/*
 * Wraps any IEnumerator in a StoppableCoroutine with one extension call.
 */
using System.Collections;

public static class StoppableCoroutineExtensions
{
	public static StoppableCoroutine MakeStoppable(this IEnumerator enumerator)
	{
		return new StoppableCoroutine(enumerator);
	}
}
