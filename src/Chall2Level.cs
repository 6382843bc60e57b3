/*
 * Lets a level report completion through a callback that the caller sets.
 */
using UnityEngine;
using NorriRex;

public class Chall2Level : MonoBehaviour
{
    public Chall2Level next;

    public delegate void Callback();

    Callback completed_callback;

    public void SetCompletedCallback(Callback c)
    {
        completed_callback = c;
    }

    /// <summary>
    /// Does nothing if no callback has been set.
    /// </summary>
    protected void Complete()
    {
        if(completed_callback != null)
        {
            completed_callback();
        }
    }
}
