/*
 * Polls a list of Jobs on each Run call, completing and removing each job in the same call in
 * which its step function reports done.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Worker {
    List<Job> _jobs;

    public Worker()
    {
        _jobs = new List<Job>();
    }

    public void Run()
    {
        // Both passes iterate over a copy, so a job may add jobs and finished jobs can be removed
        // mid-loop; each job's Complete runs before that job is removed.
        new List<Job>(_jobs).ForEach(x => x.Run());
        new List<Job>(_jobs).ForEach(x => 
            { if(x.IsDone)
				    {
					    x.Complete();
					    _jobs.Remove(x);
				    }
			});
    }

    public void AddJob(Job j)
    {
        _jobs.Add(j);
    }

	public void AddJob(Func<bool> f)
	{
		_jobs.Add(new Job(f));
	}

	public void AddJob(Func<bool> f, Action onComplete)
	{
		_jobs.Add(new Job(f, onComplete));
	}

    public void ClearJobs()
    {
        _jobs.Clear();
    }


}
