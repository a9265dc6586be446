using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs coroutines on the main thread: started at once there, queued from other threads and
/// started in the next Update.
/// </summary>
public class MainThreadRunner : SingletonMonoBehaviour<MainThreadRunner>
{
    private static readonly Queue<Action> _queue = new Queue<Action>();
    private static int _mainThreadId = Thread.CurrentThread.ManagedThreadId;

    /// <summary>
    /// The coroutine, or null when called off the main thread (it starts next frame).
    /// </summary>
    public static Coroutine RunCoroutine(IEnumerator routine)
    {
        if (Thread.CurrentThread.ManagedThreadId != _mainThreadId)
        {
            lock (_queue)
            {
                _queue.Enqueue(() => { instance.StartCoroutine(routine); });
            }
            return null;
        }
        return instance.StartCoroutine(routine);
    }

    protected override void Awake()
    {
        base.Awake();
        _mainThreadId = Thread.CurrentThread.ManagedThreadId;
    }

    void Update()
    {
        Action action;
        while (true)
        {
            lock (_queue)
            {
                if (_queue.Count == 0)
                {
                    return;
                }
                action = _queue.Dequeue();
            }
            action();
        }
    }
}
