/*
 * Wraps a step function that is polled until it returns true, plus an optional callback for when
 * it finishes.
 */
using System;

public class Job {

	private Func<bool> _f;
	private Action _c;
    bool _isDone;

	public Job(Func<bool> f)
		:this(f, null)
	{}

	public Job(Func<bool> f, Action onComplete)
	{
        _isDone = false;
        _f = f;
		_c = onComplete;
	}

    public bool IsDone { get { return _isDone; } }

	public void Run()
	{
		// Once f has returned true it is never called again.
		if(!_isDone)
			_isDone = _f();
	}

	public void Complete()
	{
		if(_c != null)
			_c();
	}
}
