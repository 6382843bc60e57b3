/*
 * Each frame, eases this object toward the target on X and Z by a deltaTime fraction of the gap,
 * holding its height at 1.
 */
using UnityEngine;

public class cameraFollow : MonoBehaviour
{
    public GameObject target;
    Vector3 shouldPos;

    // Update is called once per frame
    void Update()
    {

        shouldPos = Vector3.Lerp(this.gameObject.transform.position, target.transform.position, Time.deltaTime);
        this.gameObject.transform.position = new Vector3(shouldPos.x,1,shouldPos.z);
    }
}
