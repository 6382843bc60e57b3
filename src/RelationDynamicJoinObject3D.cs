/*
 * After a correct match, hides the canvas group, shows the 3D model for the matched optionId
 * tinted with the start handle's color, runs the base feedback, keeps the model up for
 * showObjectDuration seconds, then removes it and shows the canvas again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RelationDynamicJoinObject3D : PairRelationDynamic
{
    public Transform objectSpot;

    public float showObjectDuration = 2;

    protected override IEnumerator RightOptionAnim(string optionId)
    {
        var c = GetComponent<CanvasGroup>();
        c.alpha = 0;

        var obj = Instantiate(GetModel(optionId), objectSpot, false);

        foreach (var mr in obj.GetComponentsInChildren<MeshRenderer>())
        {
            // Uses the start handle's image color, so with randomizeColor the model matches the
            // pair's color.
            mr.material.color = startHandle.image.color;
        }

        yield return StartCoroutine(base.RightOptionAnim(optionId));

        yield return new WaitForSeconds(showObjectDuration);
        Destroy(obj);

        c.alpha = 1;
    }
}
