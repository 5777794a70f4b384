// Stand-in for the Loom main-thread dispatcher script: actions queued from any thread run in its Update on the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Loom : MonoBehaviour
{
    private struct DelayedItem
    {
        public float time;
        public Action action;
    }

    private static readonly object _lock = new object();
    private static readonly List<Action> _actions = new List<Action>();
    private static readonly List<DelayedItem> _delayed = new List<DelayedItem>();
    private static Loom _current;

    private readonly List<Action> _running = new List<Action>();

    // Creates the hidden dispatcher object once; call it from the main thread.
    public static void Initialize()
    {
        lock (_lock)
        {
            if (_current != null)
                return;
            var go = new GameObject("Loom");
            DontDestroyOnLoad(go);
            _current = go.AddComponent<Loom>();
        }
    }

    public static void QueueOnMainThread(Action action)
    {
        QueueOnMainThread(action, 0f);
    }

    // The action runs in the first frame whose Time.time is at least `time` seconds after it was queued.
    public static void QueueOnMainThread(Action action, float time)
    {
        if (action == null)
            return;
        Initialize();
        lock (_lock)
        {
            if (time > 0f)
                _delayed.Add(new DelayedItem { time = Time.time + time, action = action });
            else
                _actions.Add(action);
        }
    }

    void Update()
    {
        lock (_lock)
        {
            _running.AddRange(_actions);
            _actions.Clear();
            foreach (DelayedItem item in _delayed)
            {
                if (item.time <= Time.time)
                    _running.Add(item.action);
            }
            _delayed.RemoveAll(item => item.time <= Time.time);
        }
        foreach (Action action in _running)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
        _running.Clear();
    }

    // Like the engine's object, the queue goes with it.
    void OnDestroy()
    {
        lock (_lock)
        {
            if (_current != this)
                return;
            _current = null;
            _actions.Clear();
            _delayed.Clear();
        }
    }
}
