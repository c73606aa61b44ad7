/*
 * A frame-driven timer: callers add frame time through Update and poll IsTimePassed, which stays
 * true until Restart zeroes the elapsed time.
 */
using UnityEngine;

public class Timer
{
    private float timeInterval;
    private float elapsedTime;

    private bool isStarted;

    public Timer(float timeInterval)
    {
        Start(timeInterval);
    }

    public void Start(float timeInterval)
    {
        this.timeInterval = timeInterval;
        elapsedTime = 0;
        isStarted = true;
    }

    public void Restart() {
        elapsedTime = 0;
    }

    public void Stop()
    {
        elapsedTime = 0;
        timeInterval = 0;
        isStarted = false;
    }

    public void Update(float deltaTime)
    {
        elapsedTime += deltaTime;
    }

    public bool IsTimePassed()
    {
        // The comparison is strict, so with an interval of 3 an elapsed time of exactly 3 has not
        // yet passed; a stopped timer never reports passed.
        return isStarted && elapsedTime > timeInterval;
    }
}
