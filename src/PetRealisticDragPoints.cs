/*
 * Holds the pet's named body points and serves them in shuffled orders. It can connect each point
 * to a same-named child of another transform with a LineRenderer. Update keeps every line's ends
 * on its moving transforms.
 */
using System.Collections.Generic;
using UnityEngine;

public class PetRealisticDragPoints : MonoBehaviour
{
    public enum Point {Ears, Eyes, Mouth, Paws, Fur, Nose};

    public PetRealisticPoint[] petPoints;
    private PetRealisticPoint[] pickedPointsRnd;
    private PetRealisticPoint[] pickedPointsRndForOptions;
    private int internalIndex;

    
    public void ShufflePoints()
    {
        // Uses only the first five entries, so petPoints needs at least five.
        pickedPointsRnd = new PetRealisticPoint[] { petPoints[0], petPoints[1], petPoints[2], petPoints[3], petPoints[4]};
        MathUtils.Shuffle(pickedPointsRnd);
    }

    public PetRealisticPoint GetPoint()
    {
        if (pickedPointsRnd == null)
            ShufflePoints();

        // Successive calls walk the shuffled order. ShufflePoints does not reset the index.
        PetRealisticPoint pickedPoint = pickedPointsRnd[internalIndex];
        internalIndex += 1;
        return pickedPoint;
    }

    public PetRealisticPoint[] GetPointsShuffled()
    {
        // A separate array, so this does not disturb the order GetPoint walks.
        pickedPointsRndForOptions = new PetRealisticPoint[] { petPoints[0], petPoints[1], petPoints[2], petPoints[3], petPoints[4] };
        MathUtils.Shuffle(pickedPointsRndForOptions);
        return pickedPointsRndForOptions;
    }

    public PetRealisticPoint[] GetPoints()
    {
        return petPoints;
    }

    public void DrawLines(Transform destinationTransform, Material lineMaterial)
    {
        foreach (PetRealisticPoint pPoint in petPoints)
        {
            foreach (Transform child in destinationTransform)
            {
                // A point pairs with a child whose name equals its enum name, for example
                // Point.Ears with a child named "Ears".
                if (child.name == pPoint.point.ToString())
                {
                    LineRenderer lr = pPoint.pointTransform.gameObject.AddComponent<LineRenderer>();
                    lr.gameObject.layer = 14;
                    lr.SetPosition(0, pPoint.pointTransform.position);
                    lr.SetPosition(1, child.position);
                    lr.startWidth = 0.005f;
                    lr.endWidth = 0.004f;
                    lr.material = lineMaterial;

                    lrs.Add(new LineRendererPetUpdate(lr, pPoint.pointTransform, child));
                }
            }
        }
        linesCreated = true;
    }

    public void ShowLines(bool show)
    {
        foreach (PetRealisticPoint pPoint in petPoints)
        {
            // The LineRenderers live on these objects, so hiding a point hides its line too.
            pPoint.pointTransform.gameObject.SetActive(show);
        }
    }

    public bool linesCreated;

    /// <summary>
    /// Re-reads both endpoints every frame, because SetPosition stores positions rather than
    /// following transforms.
    /// </summary>
    public class LineRendererPetUpdate
    {
        public LineRenderer lr;
        public Transform from;
        public Transform to;

        public LineRendererPetUpdate(LineRenderer l, Transform f, Transform t)
        {
            lr = l;
            from = f;
            to = t;
        }

        public void Update()
        {
            lr.SetPosition(0, from.position);
            lr.SetPosition(1, to.position);
        }
    }

    List<LineRendererPetUpdate> lrs = new List<LineRendererPetUpdate>();

    private void Update()
    {
        if (linesCreated)
        {
            foreach(LineRendererPetUpdate lr in lrs)
            {
                lr.Update();
            }
        }
    }
}

[System.Serializable]
public class PetRealisticPoint
{
    public PetRealisticDragPoints.Point point;
    public Transform pointTransform;
}
