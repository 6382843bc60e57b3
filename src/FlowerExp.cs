using UnityEngine;

public class FlowerExp : MonoBehaviour
{

    Transform butterfly;

    // Start is called before the first frame update
    void Start()
    {

    }


    private void OnMouseDown()
    {

        // Each tap has about an even chance of playing the butterfly trigger or sound clip 0.
        if (Random.value < .5)
        {
            GetComponent<Animator>().SetTrigger("butterfly");
        } else {
            // Needs a TestExp on the same object, and that TestExp needs at least one sound.
            GetComponent<TestExp>().PlayAnimation(0);
        }

    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
