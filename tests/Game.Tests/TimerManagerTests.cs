/*
 * Checks TimerManager's one-shot, stopped and repeating timers against game time advanced by
 * Engine.RunFor. The constructor starts GameMain so that the timers tick, and fired counts the
 * Fire calls.
 */
using UnityEngine;
using Xunit;

public class TimerManagerTests
{
    int fired;

    void Fire() => fired++;

    // TimerManager ticks on GameMain's per-frame hook, registered as GameMain starts.
    public TimerManagerTests()
    {
        GameHarness.Start();
        GameHarness.StartGameMain();
    }

    [Fact]
    public void ATimerFiresOnceAfterItsGameTime()
    {
        TimerManager.StartTimer(Fire, 0.5f);

        // 0.4s falls short of the 0.5s delay and 0.6s passes it; another second adds nothing for a
        // one-shot timer.
        Engine.RunFor(0.4f);
        Assert.Equal(0, fired);
        Engine.RunFor(0.2f);
        Assert.Equal(1, fired);
        Engine.RunFor(1f);
        Assert.Equal(1, fired);
    }

    [Fact]
    public void AStoppedTimerDoesNotFire()
    {
        TimerManager.StartTimer(Fire, 0.5f);
        Engine.RunFor(0.2f);
        // The timer is stopped by passing its callback.
        TimerManager.StopTimer(Fire);

        Engine.RunFor(1f);

        Assert.Equal(0, fired);
    }

    [Fact]
    public void ARepeatingTimerFiresEachPeriod()
    {
        TimerManager.StartTimer(Fire, 0.5f, true);

        // 1.1s covers the 0.5 and 1.0 marks but not 1.5, so Fire runs twice.
        Engine.RunFor(1.1f);

        Assert.Equal(2, fired);
    }
}
