/*
 * Spawns one prefab on start, taking it from the asset bundle manager when an instance exists and
 * otherwise loading it from Resources.
 */
using UnityEngine;

public class ABInstancer : MonoBehaviour
{
    public string prefabLocProject;
    public string prefabLocAB;

    void Start()
    {
        if (ABManager.GetInstance() != null)
        {
            Instantiate(ABManager.GetInstance().GetAsset<GameObject>(prefabLocAB));
        }
        else
        {
            Instantiate(Resources.Load<GameObject>(prefabLocProject));
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
