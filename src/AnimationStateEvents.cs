/*
 * Fires callbacks at set times while one Animator state plays on layer 0. Register events with
 * AddEvent, then call Update every frame; each call turns the state's normalized time into seconds
 * and fires the events passed since the previous call.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationStateEvents
{
    private class Event {
        public float time;
        public Object param;
        public CallBack cb;

        public Event(float t, CallBack c, Object p)
        {
            time = t; cb = c; param = p;
        }
    }

    public delegate void CallBack (Object param);

    float last_time;
    
    int state_hash;
    Animator animator;

    public AnimatorStateInfo stateInfo;

    List<Event> events;

    public AnimationStateEvents (Animator a, int sh)
    {
        animator = a;
        state_hash = sh;
        last_time = 0;
        events = new System.Collections.Generic.List<Event>();
    }

    public void AddEvent (float time, CallBack cb, Object param =null)
    {
        events.Add(new Event(time, cb, param));
    }


    public void Update()
    {
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);


        // See if we are on the state we are interested in.
        if (stateInfo.fullPathHash == state_hash)
        {
            // These are seconds since the state began, counting loops: a normalizedTime of 1.5 on
            // a 2 s clip gives 3.
            float new_time = stateInfo.normalizedTime * stateInfo.length;

            foreach(Event e in events)
            {
                // If the Event is in range, call the callback.
                if(e.time > last_time && e.time <= new_time)
                {
                    e.cb(e.param);
                }
            }

            // last_time only advances while the watched state plays.
            last_time = new_time;
        }
    }
}
