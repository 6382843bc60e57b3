/*
 * Fires queued callbacks at set times after Play, as the owner calls Update each frame.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Event sequence
/// </summary>
public class ESequence
{
    public delegate void Callback();

    class Step
    {
        public Callback cb;
        public float t;
        public Step (float T, Callback c) { cb = c; t = T;  }
    }

    List<Step> steps = new List<Step>();
    float t = 0;    //timer
    int i = 0;      //index

    public void Clear()
    {
        steps.Clear();
    }

    public void Play() { t = 0; i = 0; }

    public void Update()
    {
        t += Time.deltaTime;

        // Steps fire in insertion order, so they must be added with non-decreasing times: after
        // On(1, a) and On(0.5, b), b waits until a fires at 1 second.
        while(i < steps.Count && t >= steps[i].t)
        {
            steps[i].cb();
            ++i; 
        }
    }

    public void On(float t, Callback cb)
    {
        steps.Add(new Step(t, cb));
    }
}
