/*
 * Builds one balloon round at start. It hides every example balloon, shows one picked at random,
 * and spawns a copy of that one at a random spot on the minimum-z face of randomArea's bounds. It
 * then fills each marker in balloonPositions with a copy of a different example in a random
 * material. Each copy is flagged through its BalloonDrag as chosen or not, and a non-chosen copy
 * that enters this object's trigger is sent back to its recorded start.
 */
using UnityEngine;

public class ChallengeLevel1c : MonoBehaviour
{
    private int chosenId;
    private Bounds _bounds;

    [Range(1,30)]
    public int randomBalloons = 6;

    public GameObject randomArea;
    public GameObject[] balloonExamples;
    public GameObject[] balloonPositions;
    public Material[] materialList;

    // Start is called before the first frame update
    void Start()
    {
        for(int i = 0;i<balloonExamples.Length;i++)
        {
            balloonExamples[i].SetActive(false);
        }
        // The int overload excludes the upper bound, so the index falls between 0 and Length - 1.
        chosenId = Random.Range(0, balloonExamples.Length);
        balloonExamples[chosenId].SetActive(true);
        _bounds = randomArea.GetComponent<Renderer>().bounds;

        GameObject instance;
        float scale;

        instance = Instantiate(balloonExamples[chosenId]);
        scale = Random.Range(0.7f, 1f);
        instance.transform.localScale = new Vector3(scale, scale, scale);
        instance.transform.localScale = Vector3.one;
        Vector3 vectorRND = GetRandomPointInArea(_bounds);
        // Pins the spawn to the minimum-z face of the area box rather than a point inside it.
        vectorRND.z = _bounds.min.z;

        instance.transform.position = vectorRND;
        BalloonDrag _balloonDrag = instance.GetComponent<BalloonDrag>();
        _balloonDrag.isExample = false;
        _balloonDrag.isChosenOne = true;



        for(int i = 0;i<balloonPositions.Length;i++)
        {
            balloonPositions[i].gameObject.SetActive(false);

            Vector3 positions = balloonPositions[i].transform.position;
            int rndballoon;
            // Rerolls until the pick differs from the chosen one, so balloonExamples needs at
            // least two entries or this loop never ends.
            do
            {
                rndballoon = Random.Range(0, balloonExamples.Length);
            } while (rndballoon == chosenId);

            int rndMat = Random.Range(0, materialList.Length);
            Material _mat = materialList[rndMat];

            instance = Instantiate(balloonExamples[rndballoon]);
            instance.SetActive(true);
            scale = Random.Range(0.7f, 1f);
            instance.transform.localScale = new Vector3(scale, scale, scale);
            instance.transform.position = positions;
            instance.GetComponent<Renderer>().material = _mat;
            _balloonDrag = instance.GetComponent<BalloonDrag>();
            _balloonDrag.isExample = false;
            _balloonDrag.isChosenOne = false;
            // Recorded so that OnTriggerEnter can send a wrong balloon back here.
            _balloonDrag.initialPosition = instance.transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public Vector3 GetRandomPointInArea(Bounds b)
    {
        Vector3 position = Vector3.zero;
        position.x = Random.Range(b.min.x, b.max.x);
        position.y = Random.Range(b.min.y, b.max.y);
        position.z = Random.Range(b.min.z, b.max.z);
        return position;
    }

    public void OnTriggerEnter(Collider other)
    {
        BalloonDrag _balloonDrag = other.gameObject.GetComponent<BalloonDrag>();
        // Example balloons are left alone; every other balloon has isTouched cleared, and only a
        // non-chosen one is moved back.
        if (_balloonDrag.isExample)
            return;

        _balloonDrag.isTouched = false;
        if (!_balloonDrag.isChosenOne)
        {
            _balloonDrag.transform.position = _balloonDrag.initialPosition;
            return;
        }
    }

}
