/*
 * On wake, makes 20 clones of objectToBeCloned at the world origin and makes them siblings of this
 * object.
 */
using UnityEngine;

public class sun_corona_replicator : MonoBehaviour
{

    public GameObject objectToBeCloned;

    GameObject[] gos;

    void Awake()
    {
        gos = new GameObject[20];
        for (int i = 0; i < gos.Length; i++)
        {
            GameObject go = Instantiate(objectToBeCloned, Vector3.zero, Quaternion.identity);
            gos[i] = go;
            go.transform.parent = transform.parent;
        }
    }
}
