using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Synchronization scene, opened for a user saved as logged in: DataController.ProcessLogs
/// sends the logs kept on the device and refreshes the account, its children and their
/// intelligences, writing its steps in myMsg and on the progress bar. Once the intelligences are
/// in, Main loads. With no connection, Main loads at once with the data kept on the device.
/// </summary>
public class UISceneSynchronization : MonoBehaviour
{
    public static Text myMsg;

    public Text textMessage;

    void Awake()
    {
        myMsg = textMessage;
    }

    void Start()
    {
        if (WelveLorInfo.CheckInternetFast(false, false))
        {
            DataController.instance.ProcessLogs("FROM_OPEN_APP");
        }
        else
        {
            ChallengeController.instance.LoadMainScene();
        }
    }

    void Update()
    {
        if (DataController.instance.DONE_INTELLIGENCES_OBTAINED)
        {
            DataController.instance.DONE_INTELLIGENCES_OBTAINED = false;
            ChallengeController.instance.LoadMainScene();
        }
    }
}
