using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs coroutines on the main thread: started at once there, queued from other threads and
/// started in the next Update.
/// </summary>
public class MainThreadRunner : SingletonMonoBehaviour<MainThreadRunner>
{
    private static readonly ConcurrentQueue<Action> _queue = new ConcurrentQueue<Action>();
    private static int _mainThreadId = Thread.CurrentThread.ManagedThreadId;

    /// <summary>
    /// The coroutine, or null when called off the main thread (it starts next frame).
    /// </summary>
    public static Coroutine RunCoroutine(IEnumerator routine)
    {
        if (Thread.CurrentThread.ManagedThreadId != _mainThreadId)
        {
            _queue.Enqueue(() => instance.StartCoroutine(routine));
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
        while (_queue.TryDequeue(out action))
        {
            action();
        }
    }
}
