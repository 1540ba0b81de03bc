/*
 * Checks Messenger's listener rules for one event id. It covers the order in which listeners run
 * by priority and by the order they were added, removal from inside a running broadcast, and
 * removal of listeners that were never added. xUnit builds a new instance for every fact, so each
 * test gets a fresh calls list to record callback names in.
 */
using System.Collections.Generic;
using Xunit;

public class MessengerTests
{
    const uint Id = 990001;
    readonly List<string> calls = new List<string>();

    public MessengerTests() => GameHarness.Start();

    [Fact]
    public void HigherPriorityRunsFirstThenOrderAdded()
    {
        Messenger.AddListener(Id, () => calls.Add("a0"));
        Messenger.AddListener(Id, () => calls.Add("b5"), false, 5);
        Messenger.AddListener(Id, () => calls.Add("c0"));
        Messenger.AddListener(Id, () => calls.Add("d5"), false, 5);

        Messenger.Broadcast(Id);

        // Priority 5 listeners run ahead of the default ones, and listeners with the same priority
        // keep the order they were added.
        Assert.Equal(new[] { "b5", "d5", "a0", "c0" }, calls);
    }

    [Fact]
    public void RemovalDuringABroadcast()
    {
        // first is declared before it is assigned so that its own lambda can refer to it when it
        // removes itself.
        Callback<int> first = null, third = n => calls.Add("third" + n);
        first = n =>
        {
            calls.Add("first" + n);
            Messenger.RemoveListener(Id, first);
            Messenger.RemoveListener(Id, third);
        };
        Messenger.AddListener(Id, first);
        Messenger.AddListener<int>(Id, n => calls.Add("second" + n));
        Messenger.AddListener(Id, third);

        Messenger.Broadcast(Id, 1);
        Messenger.Broadcast(Id, 2);

        // third1 is missing because third was removed from inside first while broadcast 1 was
        // running, yet second still ran; by broadcast 2 only second is left.
        Assert.Equal(new[] { "first1", "second1", "second2" }, calls);
    }

    [Fact]
    public void RemovingAnAbsentListenerIsIgnored()
    {
        Callback kept = () => calls.Add("kept");
        Messenger.RemoveListener(Id, kept);
        Messenger.AddListener(Id, kept);
        // A new lambda is a different delegate from kept, so this removal matches nothing and kept
        // still runs.
        Messenger.RemoveListener(Id, () => calls.Add("other"));

        Messenger.Broadcast(Id);

        Assert.Equal(new[] { "kept" }, calls);
    }
}
