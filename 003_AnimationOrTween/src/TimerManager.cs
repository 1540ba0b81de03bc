using System;
using System.Collections.Generic;

/// <summary>
/// Timers ticked once a frame by GameMain on game time, so they stand still while timeScale is
/// 0. A timer is known by its delegate (and argument): starting one that is pending restarts
/// it, and a new delegate of the same method stops it.
/// </summary>
public static class TimerManager
{
    private class Timer
    {
        public Delegate Callback;
        public object Arg;
        public float Time;
        public float Elapsed;
        public bool Repeat;
        public bool Paused;
    }

    private static List<Timer> m_timers = new List<Timer>();

    public static void Init()
    {
        GameMain.RegisterUpdate(Update);
    }

    public static void StartTimer(TimerCallBack cb, float seconds, bool repeat = false)
    {
        Start(cb, null, seconds, repeat);
    }

    /// <summary>
    /// Timers of one method with different arguments run side by side.
    /// </summary>
    public static void StartTimer(TimerCallBack1 cb, float seconds, object arg)
    {
        Start(cb, arg, seconds, false);
    }

    public static void StopTimer(TimerCallBack cb)
    {
        m_timers.RemoveAll(t => t.Callback.Equals(cb));
    }

    public static void StopTimer(TimerCallBack1 cb)
    {
        m_timers.RemoveAll(t => t.Callback.Equals(cb));
    }

    public static void StopAllTimerByTarget(object target)
    {
        m_timers.RemoveAll(t => t.Callback.Target == target);
    }

    /// <summary>
    /// Pauses (true) or resumes (false) a pending timer; a paused timer does not count.
    /// </summary>
    public static void StartPauseTimer(TimerCallBack cb, bool pause)
    {
        foreach (Timer t in m_timers)
        {
            if (t.Callback.Equals(cb)) t.Paused = pause;
        }
    }

    /// <summary>
    /// Seconds counted so far by a pending timer, 0 when none is pending.
    /// </summary>
    public static float GetCurTimerElapsed(TimerCallBack cb)
    {
        Timer timer = m_timers.Find(t => t.Callback.Equals(cb));
        return timer == null ? 0f : timer.Elapsed;
    }

    private static void Start(Delegate cb, object arg, float seconds, bool repeat)
    {
        m_timers.RemoveAll(t => t.Callback.Equals(cb) && Equals(t.Arg, arg));
        m_timers.Add(new Timer { Callback = cb, Arg = arg, Time = seconds, Repeat = repeat });
    }

    /// <summary>
    /// Fires each due timer once. Timers started during the frame count from the next one, and a
    /// timer stopped by an earlier callback does not fire.
    /// </summary>
    private static void Update(float deltaTime)
    {
        foreach (Timer t in m_timers.ToArray())
        {
            if (t.Paused || !m_timers.Contains(t)) continue;
            t.Elapsed += deltaTime;
            if (t.Elapsed < t.Time) continue;
            if (t.Repeat)
            {
                t.Elapsed -= t.Time;
            }
            else
            {
                m_timers.Remove(t);
            }
            TimerCallBack1 cb1 = t.Callback as TimerCallBack1;
            if (cb1 != null)
            {
                cb1(t.Arg);
            }
            else
            {
                ((TimerCallBack)t.Callback)();
            }
        }
    }
}
