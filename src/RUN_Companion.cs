using UnityEngine;

/// <summary>
/// The runner's companion: it stays at z 0 while the road comes to it, and steps one lane left or
/// right (lanes at -sideStepSize, 0 and +sideStepSize) on a tap on that half of the screen or on
/// the arrow keys. Running into a note plays it; running into an obstacle ends the game.
/// </summary>
public class RUN_Companion : MonoBehaviour
{
    private const float laneChangeSpeed = 10f;

    private Challenge_MUS_VIS_1_Notes_Runner runner;
    private int lane;

    /// <summary>
    /// Gives the companion the kinematic body and collider its trigger contacts need.
    /// </summary>
    public void Init()
    {
        runner = Challenge_MUS_VIS_1_Notes_Runner.instance;
        if (GetComponent<Rigidbody>() == null)
            gameObject.AddComponent<Rigidbody>().isKinematic = true;
        if (GetComponent<Collider>() == null)
            gameObject.AddComponent<BoxCollider>();
    }

    void Update()
    {
        if (runner == null || runner.gameStatus != Challenge_MUS_VIS_1_Notes_Runner.GAME_STATUS.playing)
            return;

        if (Input.GetKeyDown(KeyCode.LeftArrow) || (Input.GetMouseButtonDown(0) && Input.mousePosition.x < Screen.width / 2f))
            lane = Mathf.Max(lane - 1, -1);
        else if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetMouseButtonDown(0))
            lane = Mathf.Min(lane + 1, 1);

        Vector3 target = transform.position;
        target.x = lane * runner.sideStepSize;
        transform.position = Vector3.MoveTowards(transform.position, target, laneChangeSpeed * Time.deltaTime);
    }

    void OnTriggerEnter(Collider other)
    {
        Touched(other.transform);
    }

    void OnCollisionEnter(Collision collision)
    {
        Touched(collision.transform);
    }

    void Touched(Transform other)
    {
        if (runner.gameStatus != Challenge_MUS_VIS_1_Notes_Runner.GAME_STATUS.playing)
            return;

        if (other.CompareTag("Note") || other.CompareTag("LastNote"))
        {
            other.gameObject.SetActive(false);
            runner.runNotes.PlayNote(other.name);
            return;
        }

        // Obstacles keep their prefab names (music_cone, music_box, music_frame); the touched
        // collider may be one of their children.
        for (Transform t = other; t != null; t = t.parent)
        {
            if (t.name.StartsWith("music_"))
            {
                runner.GameOver();
                return;
            }
        }
    }
}
