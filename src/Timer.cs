/*
 * Measures seconds since the timer's start in level time, minus time spent paused. While paused,
 * reads return the last computed value. Toggle turns that elapsed time into a tick that repeats
 * every timeDelay seconds.
 */
using UnityEngine;

public class Timer : MonoBehaviour 
{
	private bool isStarted;
	private bool isPaused;

	double start = -1;
	double startTime = -1;

	double seconds = -1;

	double start_paused_seconds = -1;
	double paused_seconds = -1;
	private float timeDelay;

	public Timer()
	{
	}

	public void reset()
	{
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}

	public void Start()
	{
		reset();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}

	public void pause()
	{
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}

	public void resume()
	{
		isPaused = false;
		// Example: started at 2, paused at 10 and resumed at 15, a read at 20 gives 20 - 2 - 5 =
		// 13.
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}

	public void SetTimeDuration(float t)
	{
		timeDelay = t;
	}

	public void Increment(float t)
	{
		// Moving start later shortens the elapsed time; if that puts start in the future, the
		// timer resets.
		start += t; 

		if (start > Time.timeSinceLevelLoad){
			reset();
		}
	}
	
	public void Decrement(float t)
	{
		start -= t; 
		
		if (start < 0){
			reset();
		}
	}

	public int GetElapsedTime()
	{
		if(!isPaused)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds;
		}
		else
			return (int)seconds;
	}

	public float GetElapsedSeconds()
	{
		if(!isPaused)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float)seconds;
		}
		else
			return (float)seconds;
	}

	public bool Toggle()
	{
		if(!isPaused)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			if(seconds - startTime >= timeDelay)
			{
				startTime = seconds;
				return true;
			}else
				return false;
		}else
			return false;
	}
}
