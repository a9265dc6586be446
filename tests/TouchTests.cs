/*
 * Checks the touch hit rules with stacked 100 by 100 touchables at the origin. The object with the
 * lower z takes a touch first and hands it to the one behind only when its down handler returns
 * false; untouchable objects are skipped. A drag sends move deltas to the object that took the
 * down and ends without a click.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TouchTests
{
    private readonly List<string> _log = new List<string>();

    /// <summary>
    /// The down handler returns stop: true keeps the touch, false lets it go on to objects behind.
    /// </summary>
    private TouchableObject Make(string name, float z, bool stop = true)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(0, 0, z);
        go.AddComponent<Rectangle>().Size = new Vector2(100, 100);
        var t = go.AddComponent<TouchableObject>();
        t.SetDownEvent(w => { _log.Add(name + " down"); return stop; });
        t.SetUpEvent(w => _log.Add(name + " up"));
        t.SetClickEvent(w => _log.Add(name + " click"));
        return t;
    }

    /// <summary>
    /// Clears the log, taps the origin and returns the handlers' calls in order, joined by commas.
    /// </summary>
    private string Tap()
    {
        _log.Clear();
        TestHost.Touch(Vector3.zero, TouchPhase.Began);
        TestHost.Touch(Vector3.zero, TouchPhase.Ended);
        return string.Join(",", _log);
    }

    [Fact]
    public void FrontMostTakesTheTouchAndPassesItOnOnlyWhenDownSaysFalse()
    {
        TestHost.Reset();
        Make("back", 0);
        TouchableObject front = Make("front", -1);
        Assert.Equal("front down,front up,front click", Tap());

        // Once the touch is handed on, both objects get down, and each still gets its own up and
        // click, front first.
        front.SetDownEvent(w => { _log.Add("front down"); return false; });
        Assert.Equal("front down,back down,front up,front click,back up,back click", Tap());

        front.isTouchAble = false;
        Assert.Equal("back down,back up,back click", Tap());

        TouchManager.SetAllTouchAble(false);
        Assert.Equal("", Tap());
    }

    [Fact]
    public void DragIsNoClickAndMovesGoToTheObjectThatTookTheDown()
    {
        TestHost.Reset();
        TouchableObject o = Make("o", 0);
        var moves = new List<Vector2>();
        o.SetMoveEvent(w => moves.Add(w.deltaPosition));

        // Moving 30 to the right gives one delta of (30, 0). The further 15 in the Ended step
        // reaches no move handler, and the drag ends with no click.
        TestHost.Touch(Vector3.zero, TouchPhase.Began);
        TestHost.Touch(new Vector3(30, 0, 0), TouchPhase.Moved);
        TestHost.Touch(new Vector3(45, 0, 0), TouchPhase.Ended);
        Assert.Equal("o down,o up", string.Join(",", _log));
        Assert.Equal(new[] { new Vector2(30, 0) }, moves);
        Assert.Equal("o down,o up,o click", Tap());
    }
}
