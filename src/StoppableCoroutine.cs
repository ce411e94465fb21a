using System.Collections;

/// <summary>
/// Runs the wrapped routine until Stop is called; after that MoveNext returns false, so the
/// coroutine running it ends.
/// </summary>
public class StoppableCoroutine : IEnumerator
{
	private IEnumerator routine;
	private bool stopped;

	public StoppableCoroutine(IEnumerator routine)
	{
		this.routine = routine;
	}

	public object Current
	{
		get { return routine.Current; }
	}

	public bool MoveNext()
	{
		return !stopped && routine.MoveNext();
	}

	public void Reset()
	{
		routine.Reset();
	}

	public void Stop()
	{
		stopped = true;
	}
}
