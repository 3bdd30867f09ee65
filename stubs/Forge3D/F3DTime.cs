// Stand-in for Forge3D: F3DTime, repeating timers on scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

public class F3DTime : MonoBehaviour
{
    public static F3DTime time;

    class Timer
    {
        public int id;
        public float interval, left;
        public Action callback;
    }

    readonly List<Timer> timers = new();
    int nextId;

    void Awake() => time = this;

    public int AddTimer(float interval, Action callback)
    {
        timers.Add(new Timer { id = nextId, interval = interval, left = interval, callback = callback });
        return nextId++;
    }

    public void RemoveTimer(int id) => timers.RemoveAll(t => t.id == id);

    void Update()
    {
        foreach (Timer t in timers.ToArray())
        {
            // Skip timers removed by an earlier callback, and drop those whose owner was destroyed.
            if (!timers.Contains(t)) continue;
            if (t.callback.Target is UnityEngine.Object owner && owner == null)
            {
                timers.Remove(t);
                continue;
            }
            t.left -= Time.deltaTime;
            if (t.left <= 0f)
            {
                t.left += t.interval;
                t.callback();
            }
        }
    }
}
