using Calnoro.VME.Events;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameEventTests
{
    [Fact]
    public void RaiseCallsTheListenersAndRaiseIfNeverRaisedBeforeOnlyOnceUntilReset()
    {
        var gameEvent = new GameEvent();
        gameEvent.Raise();
        var answers = 0;
        Engine.Scenes["Listener"] = () =>
        {
            var listener = new GameObject("Listener").AddComponent<GameEventListener>();
            listener.Event = gameEvent;
            listener.Response.AddListener(() => answers++);
        };
        SceneManager.LoadScene("Listener");
        Engine.Frame(0.1f);

        gameEvent.RaiseIfNeverRaisedBefore();
        gameEvent.RaiseIfNeverRaisedBefore();
        Assert.Equal(1, answers);
        gameEvent.Raise();
        Assert.Equal(2, answers);
        gameEvent.Reset();
        gameEvent.RaiseIfNeverRaisedBefore();
        Assert.Equal(3, answers);
    }
}
