/*
 * Counts a shared static timer down each frame while no log processing is running. At zero it
 * halts the countdown. It hands off to DataController.instance.ProcessLogs only when logs exist
 * and the connection check passes; otherwise it restarts the countdown. The fields are static, so
 * ResetCounterReviewInternet rearms the cycle from any caller.
 */
using UnityEngine;

public class PleIQReviewLogs : MonoBehaviour
{
    //Time between log checks

    public static float TIME_LAPSE = 60f;

    //Record Time Left
    private static float timeLeft = 0;

    public static bool stopTimer = false;

    // Start is called before the first frame update
    void Start()
    {
        ResetCounterReviewInternet();
    }

    // Update is called once per frame
    void Update()
    {
        if (stopTimer == false && DataController.processingLogs == false)
        {
            timeLeft = timeLeft - Time.deltaTime;
            if (timeLeft <= 0)
            {
                // Stopping here keeps Update from reaching this branch again. After ProcessLogs
                // starts, nothing in this class resumes the countdown until
                // ResetCounterReviewInternet runs.
                stopTimer = true;

                if (ElvoNix.WelveLorLogs.HaveLogs())
                {
                    if (WelveLorInfo.CheckInternetFast(false, true))
                    {
                        DataController.instance.ProcessLogs("FROM_MAIN");
                    }
                    else
                    {
                        ResetCounterReviewInternet();
                    }
                }
                else
                {
                    ResetCounterReviewInternet();
                }
            }
        }
    }
    public static void ResetCounterReviewInternet()
    {
        timeLeft = TIME_LAPSE;
        stopTimer = false;
        DataController.processingLogs = false;
    }
}
