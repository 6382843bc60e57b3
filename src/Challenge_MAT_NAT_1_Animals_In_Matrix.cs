/*
 * Builds a grid called "Matrix" of boxes for a counting challenge and fills each box with an
 * animal after a delay. GetBoxes is the entry point. It picks the grid shape from `number` and a
 * pool of object names from mode and language. It draws distinct kinds for the level, lays out
 * rows with a shorter first row when the count leaves empty cells, then schedules one coroutine
 * per box. The iteration counters let coroutines left over from an earlier build do nothing.
 * NumberBoxCount components share counterTouch and currentObjectTouched, and ReviewCountObjects
 * compares currentObjectTouched with numObjects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Challenge_MAT_NAT_1_Animals_In_Matrix : Experience
{
    public string[] nameObjects;
    public GameObject[] boxes;
    public int numRow, numColumn, numObjects;
    public int number;
    public GameObject numberZeroDust;
    GameObject matrix;
    int remainingObjects, boxsNeedy, boxsEmpty;
    float posBoxX, posRowZ;
    /// <summary>
    /// Only the first row of a build may be shortened. SetInitialPositionX clears this flag after
    /// that row.
    /// </summary>
    bool firtsRow = true;

    /// <summary>
    /// iteration rises once per GetBoxes and iterToLauch rises once per FillMatrix. First build:
    /// iteration becomes 0 and coroutines carry 0. Second build: both are 1, so coroutines still
    /// holding 0 skip their box.
    /// </summary>
    int iteration = -1;
    int iterToLauch;
    /// <summary>
    /// This is the accumulated delay for the next coroutine. It is reset to 0 by
    /// SetAnimalsPosition, so each build starts filling at once.
    /// </summary>
    float second;
    float INTERVAL_OBJECT = 0.5f;
    float spaceBX = 0.3f, spaceBZ;

    List<string> animalsSelected;
    [HideInInspector] public int counterTouch;
    [HideInInspector] public int currentObjectTouched;
    public bool completedCountObjects = false;

    private List<NumberBoxCount> boxesInMatrix;

    /// <summary>
    /// Completion needs exact equality. Seven touched objects out of eight, or nine out of eight,
    /// both count as incomplete.
    /// </summary>
    public void ReviewCountObjects()
    {
        if (currentObjectTouched == numObjects)
            completedCountObjects = true;
        else
            completedCountObjects = false;
    }

    /// <summary>
    /// The counters are reset inside the loop, so they change only when at least one box exists.
    /// counterTouch restarts at 1, as in GetBoxes, and any green check clone on a box is destroyed.
    /// </summary>
    public void ResetCountObjects()
    {
        foreach (var box in boxesInMatrix)
        {
            currentObjectTouched = 0;
            counterTouch = 1;
            box.counted = false;
            var check = box.gameObject.transform.Find("circular_green_check(Clone)");
            if (check != null)
            {
                Destroy(check.gameObject);
            }
        }
    }

    /*
        Methods to create matrix for counting challenge
     */

    public void SetAnimalsPosition()
    {
        // Clearing these lets the new build shorten its own first row and start its fill delays
        // from zero.
        firtsRow = true;
        second = 0;

        animalsSelected = new List<string>();
        // A new Matrix object is created on every call and parented to this object.
        matrix = new GameObject("Matrix");
        SetParent(matrix, gameObject);

        // number chooses rows, columns, object count, scale and position. For example, 7 gives 3
        // rows by 3 columns with 7 objects, leaving 2 cells empty. 0 and 1 both give a single box,
        // and 0 is later filled with the zero object. A value outside 0 to 20 leaves the earlier
        // grid values and the new matrix unscaled.
        switch (number)
        {
            case 0:
                SetInfoBoxs(1, 1, 1, 0.95f);
                SetPosition(matrix, 0, -0.17f, 1.5f);
                break;
            case 1:
                SetInfoBoxs(1, 1, 1, 0.95f);
                SetPosition(matrix, 0, -0.17f, 1.5f);
                break;
            case 2:
                SetInfoBoxs(1, 2, 2, 0.62f);
                SetPosition(matrix, 0, -0.1f, 1.2f);
                break;
            case 3:
                SetInfoBoxs(2, 2, 3, 0.62f);
                SetPosition(matrix, 0, 0.03f, 1.5f);
                break;
            case 4:
                SetInfoBoxs(2, 2, 4, 0.62f);
                SetPosition(matrix, 0, 0.03f, 1.5f);
                break;
            case 5:
                SetInfoBoxs(3, 2, 5, 0.38f);
                SetPosition(matrix, 0, 0.1f, 1.3f);
                break;
            case 6:
                SetInfoBoxs(2, 3, 6, 0.38f);
                SetPosition(matrix, 0, 0f, 1.2f);
                break;
            case 7:
                SetInfoBoxs(3, 3, 7, 0.4f);
                SetPosition(matrix, 0, 0.05f, 1.3f);
                break;
            case 8:
                SetInfoBoxs(3, 3, 8, 0.4f);
                SetPosition(matrix, 0, 0.05f, 1.3f);
                break;
            case 9:
                SetInfoBoxs(3, 3, 9, 0.38f);
                SetPosition(matrix, 0, 0.1f, 1.3f);
                break;
            case 10:
                SetInfoBoxs(4, 3, 10, 0.3f);
                SetPosition(matrix, 0, 0.082f, 1.16f);
                break;
            case 11:
                SetInfoBoxs(4, 3, 11, 0.3f);
                SetPosition(matrix, 0, 0.082f, 1.16f);
                break;
            case 12:
                SetInfoBoxs(4, 3, 12, 0.3f);
                SetPosition(matrix, 0, 0.082f, 1.16f);
                break;
            case 13:
                SetInfoBoxs(4, 4, 13, 0.3f);
                SetPosition(matrix, 0, 0.082f, 1.16f);
                break;
            case 14:
                SetInfoBoxs(4, 4, 14, 0.3f);
                SetPosition(matrix, 0, 0.082f, 1.16f);
                break;
            case 15:
                SetInfoBoxs(4, 4, 15, 0.3f);
                SetPosition(matrix, 0, 0.082f, 1.16f);
                break;
            case 16:
                SetInfoBoxs(4, 4, 16, 0.3f);
                SetPosition(matrix, 0, 0.082f, 1.287f);
                break;
            case 17:
                SetInfoBoxs(5, 4, 17, 0.3f);
                SetPosition(matrix, 0, 0.082f, 1.491f);
                break;
            case 18:
                SetInfoBoxs(5, 4, 18, 0.3f);
                SetPosition(matrix, 0, 0.082f, 1.491f);
                break;
            case 19:
                SetInfoBoxs(5, 4, 19, 0.3f);
                SetPosition(matrix, 0, 0.082f, 1.491f);
                break;
            case 20:
                SetInfoBoxs(5, 4, 20, 0.3f);
                SetPosition(matrix, 0, 0.082f, 1.491f);
                break;
        }

        // Entry 0 is used only when number is 0, and SetRandomAnimals draws from entry 1 onward.
        // In cube mode with a language other than these three, nameObjects keeps its current
        // value.
        if (DataController.instance.IsCubeMode())
        {
            switch (DataController.lang)
            {
                case DataController.LANGUAGE.EN:
                    nameObjects = new string[] { "number_zero_dust", "elephant", "dolphin", "lion", "jaguar", "turtle", "unicorn", "lizard" };
                    break;
                case DataController.LANGUAGE.ES:
                    nameObjects = new string[] { "number_zero_dust", "elephant", "dolphin", "lion", "jaguar", "turtle", "unicorn", "lizard", "nest_chicken_01" };
                    break;
                case DataController.LANGUAGE.PT:
                    nameObjects = new string[] { "number_zero_dust", "elephant", "dolphin", "jaguar", "turtle", "unicorn", "lizard", "nest_chicken_01" };
                    break;
            }
        }
        else
        {
            nameObjects = new string[] { "number_zero_dust", "elephant", "jaguar", "turtle", "unicorn", "lizard", "nest_chicken_01" };
        }
    }
    /// <summary>
    /// Besides storing the grid, this tilts the matrix about X. Counts above 9 use -55 degrees and
    /// all others use -40.
    /// </summary>
    public void SetInfoBoxs(int nr, int nc, int no, float sc)
    {
        numRow = nr;
        numColumn = nc;
        numObjects = no;
        SetScale(matrix, sc, sc, sc);
        int rotateN = 0;
        if (no > 9)
            rotateN = -55;
        else if (no > 14)
            rotateN = -65;
        else
            rotateN = -40;
        SetRotation(matrix, rotateN, 0, 0);
    }
    public GameObject GetBoxes(int n = -1)
    {
        // A fresh list drops the boxes of any previous build from ResetCountObjects.
        boxesInMatrix = new List<NumberBoxCount>();

        counterTouch = 1;
        SetAnimalsPosition();

        // The level sets how many distinct kinds appear: one for levels 0 and 1, two for 2, three
        // for 3. Any other level leaves animalsSelected empty.
        switch (Challenge_MAT_NAT_1_Animals.numLv)
        {
            case 0:
                SetRandomAnimals(1);
                break;
            case 1:
                SetRandomAnimals(1);
                break;
            case 2:
                SetRandomAnimals(2);
                break;
            case 3:
                SetRandomAnimals(3);
                break;
        }

        boxes = new GameObject[numObjects];
        remainingObjects = 0;
        iteration++;

        // This call also sets boxsNeedy for the first row, so it must run before the inner loop.
        posBoxX = SetInitialPositionX(n);
        posRowZ = SetInitialRowPositionZ(n);

        // With 7 objects, the first row has 1 box and the next two rows have 3 each, filling
        // boxes[0] to boxes[6].
        for (int i = 1; i <= numRow; i++)
        {
            GameObject row = new GameObject("Row " + i);
            SetPosition(row, 0, 0, posRowZ);
            SetParent(row, matrix);

            for (int j = 1; j <= boxsNeedy; j++)
            {
                GameObject box = new GameObject();
                box.name = "Box " + j;

                var numberBoxComponent = box.AddComponent<NumberBoxCount>();
                numberBoxComponent.numberScript = this;
                boxesInMatrix.Add(numberBoxComponent);

                SetScale(box, 1, 1, 1);
                SetPosition(box, posBoxX, 0, 0);
                SetParent(box, row);

                AddAudioSources(box, 1);
                sounds = GetComponents<AudioSource>();
                SetAudioMixers(sounds, "Experience", "Character");

                // Boxes are stored in creation order. The total equals numObjects only when the
                // table in SetAnimalsPosition and isMatrixNotSquare agree; otherwise the array
                // index goes out of range.
                boxes[remainingObjects] = box;
                remainingObjects++;

                // Counts from 10 to 20 add a 0.3 gap, so boxes sit 1.3 apart instead of 1.
                if (numObjects >= 10 && numObjects <= 20)
                    posBoxX += 1.0f + spaceBX;
                else
                    posBoxX++;
            }

            // Since firtsRow is now false, this resets X and makes every later row a full
            // numColumn boxes.
            posBoxX = SetInitialPositionX(n);

            if (numObjects >= 10 && numObjects <= 20)
                posRowZ += 1.0f + spaceBZ;
            else
                posRowZ++;
        }

        FillMatrix(0);

        return matrix;
    }
    /// <summary>
    /// Distinct names are drawn by rejection sampling from index 1 up to the last entry. n must not
    /// exceed the pool size minus one, or the loop never ends.
    /// </summary>
    void SetRandomAnimals(int n)
    {
        if (number == 0)
        {
            animalsSelected.Add(nameObjects[0]);
            return;
        }

        while (n > 0)
        {
            int randObj;
            do
            {
                randObj = Random.Range(1, nameObjects.Length);
            } while (animalsSelected.Contains(nameObjects[randObj]));

            animalsSelected.Add(nameObjects[randObj]);
            n--;
        }
    }
    /// <summary>
    /// The table gives -(k-1)/2 for k boxes, which centres a row at unit pitch. For 10 to 20
    /// objects the start moves a further -0.3. With 4 boxes at pitch 1.3, boxes sit at -1.8, -0.5,
    /// 0.8 and 2.1. Counts above 6 start at 0.
    /// </summary>
    public float SetInitialPositionX(int n)
    {
        float val = 0;

        if (isMatrixNotSquare(numObjects) && firtsRow)
        {
            // Example for 3 objects in a 2 by 2 grid: boxsEmpty is 1, so the first row holds 1
            // box.
            boxsEmpty = (numColumn * numRow) - numObjects;
            boxsNeedy = (numColumn - boxsEmpty);
            firtsRow = false;
        }
        else
        {
            boxsNeedy = numColumn;
        }

        switch (boxsNeedy)
        {
            case 1:
                val = 0;
                break;
            case 2:
                val = -0.5f;
                break;
            case 3:
                val = -1.0f;
                break;
            case 4:
                val = -1.5f;
                break;
            case 5:
                val = -2.0f;
                break;
            case 6:
                val = -2.5f;
                break;
            default:
                break;
        }

        if (numObjects >= 10 && numObjects <= 20)
            val = val + (-spaceBX);

        return val;
    }
    /// <summary>
    /// This uses the same -(k-1)/2 rule over rows along Z. For example, 5 rows start at -2.0.
    /// </summary>
    public float SetInitialRowPositionZ(int n)
    {
        float val = 0;

        switch (numRow)
        {
            case 1:
                val = 0;
                break;
            case 2:
                val = -0.5f;
                break;
            case 3:
                val = -1.0f;
                break;
            case 4:
                val = -1.5f;
                break;
            case 5:
                val = -2.0f;
                break;
            case 6:
                val = -2.5f;
                break;
            default:
                break;
        }

        return val;
    }

    /// <summary>
    /// Each box waits 0.5 seconds longer than the last. With 7 objects, launches come at 0, 0.5 and
    /// so on up to 3.0 seconds. All of them carry the same iterToLauch, which then moves on.
    /// </summary>
    void FillMatrix(int num)
    {
        for (int i = num; i < numObjects; i++)
        {
            StartCoroutine(AddObjectInBox(second, i, iterToLauch));
            second += INTERVAL_OBJECT;
        }
        iterToLauch++;
    }
    /// <summary>
    /// The box is filled only if no later GetBoxes has raised iteration meanwhile.
    /// </summary>
    IEnumerator AddObjectInBox(float second, int i, int iter)
    {
        yield return new WaitForSeconds(second);

        if (iter == iteration)
            SetObjectInBox(boxes[i]);
    }
    /// <summary>
    /// Unknown ids return null.
    /// </summary>
    GameObject GetObjectPrefab(string id)
    {
        switch (id)
        {
            case "number_zero_dust":
                return numberZeroDust;
            case "lion":
                return GetExperiencePrefab("lion");
            case "dolphin":
                return GetExperiencePrefab("dolphin");
            case "elephant":
                return GetExperiencePrefab("elephant");
            case "Flower":
                return GetExperiencePrefab("flower");
            case "jaguar":
                return GetExperiencePrefab("jaguar");
            case "lizard":
                return GetExperiencePrefab("lizard_ar");
            case "nest_chicken_01":
                return GetExperiencePrefab("nest_chicken_01");
            case "turtle":
                return GetExperiencePrefab("turtle");
            case "unicorn":
                return GetExperiencePrefab("unicorn");
            default:
                return null;
        }
    }
    /// <summary>
    /// Each box draws its kind at random from the selected kinds, so a level with two kinds mixes
    /// them across the grid. Colliders go on the box, which carries NumberBoxCount.
    /// </summary>
    void SetObjectInBox(GameObject box)
    {
        string idAnimal = animalsSelected[Random.Range(0, animalsSelected.Count)];
        GameObject animal = Instantiate(GetObjectPrefab(idAnimal));

        switch (idAnimal)
        {
            case "number_zero_dust":
                SetScale(animal, 4, 4, 4);
                SetPosition(animal, 2.5f, -1.05f, 1.37f);
                SetParent(animal, box);
                break;
            case "lion":
                SetScale(animal, 0.7f, 0.7f, 0.7f);
                SetParent(animal, box);
                SetRotation(box, 0, SetSpecialRotation(180), 0);
                AddSphereCollider(box, 0.4f, 0, 0.3f, 0);
                break;
            case "dolphin":
                SetScale(animal, 4, 4, 4);
                SetParent(animal, box);
                SetPosition(animal, 0, 0.25f, 0.25f);
                SetRotation(box, 0, SetSpecialRotation(180), 0);
                AddCapsuleCollider(box, new Vector3(0, -0.1f, -0.15f), 0.2f, 0.9f);
                break;
            case "elephant":
                SetScale(animal, 3.2f, 3.2f, 3.2f);
                SetParent(animal, box);
                SetRotation(box, 0, SetSpecialRotation(180), 0);
                AddSphereCollider(box, 0.4f, 0, 0.3f, 0);
                break;
            case "Flower":
                SetScale(animal, 0.15f, 0.15f, 0.15f);
                SetParent(animal, box);
                SetRotation(box, 0, SetSpecialRotation(0), 0);
                AddCapsuleCollider(box, new Vector3(0, 0.3f, -0.1f), 0.2f, 0.9f);
                break;
            case "jaguar":
                SetScale(animal, 3, 3, 3);
                SetParent(animal, box);
                SetPosition(animal, 0, 0, -0.2f);
                SetRotation(box, 0, SetSpecialRotation(0), 0);
                AddCapsuleCollider(box, new Vector3(0, 0.4f, 0), 0.2f, 0.9f);
                break;
            case "lizard":
                // These child names must exist in the lizard prefab. Transform.Find returns null
                // otherwise, and the chained call then throws.
                animal.transform.Find("Lizard_branch").gameObject.SetActive(false);
                animal.transform.Find("Lizard").gameObject.transform.Find("fly").gameObject.SetActive(false);
                Destroy(animal.transform.Find("pleiq_cube_mask").gameObject);
                Destroy(animal.transform.Find("lizard_caterpillar_model_01").gameObject);
                SetScale(animal, 1f, 1f, 1f);
                SetParent(animal, box);
                SetPosition(animal, 0.15f, -0.6f, 0);
                SetRotation(box, 0, SetSpecialRotation(0), 0);
                AddSphereCollider(box, 0.4f, 0, 0.3f, 0);
                break;
            case "nest_chicken_01":
                // Replaces the instance already made on the line above; that first instance is
                // destroyed.
                Destroy(animal);
                animal = Instantiate(GetExperiencePrefab("nest_chicken_01"));
                // The nest gets its own counting animator controller.
                SetAnimator(animal, "Animations/Cube 3/nest_chicken_01_count");
                SetScale(animal, 0.75f, 0.75f, 0.75f);
                SetParent(animal, box);
                SetPosition(animal, 0.5f, -0.2f, 0.3f);
                SetRotation(box, 0, SetSpecialRotation(180), 0);
                AddSphereCollider(box, 0.4f, 0, 0.4f, 0);
                break;
            case "turtle":
                SetScale(animal, 1.3f, 1.3f, 1.3f);
                SetParent(animal, box);
                SetPosition(animal, 0, -1f, 0);
                SetRotation(box, 0, SetSpecialRotation(180), 0);
                AddSphereCollider(box, 0.4f, 0, 0.3f, 0);
                break;
            case "unicorn":
                // The rainbow particle child must exist under JOINTS and COG, or the chained Find
                // throws.
                Destroy(animal.transform.Find("JOINTS").Find("COG").Find("Particles_Rainbow").gameObject);
                SetScale(animal, 0.7f, 0.7f, 0.7f);
                SetParent(animal, box);
                SetPosition(animal, 0, 0, 0.1f);
                SetRotation(box, 0, SetSpecialRotation(180), 0);
                AddSphereCollider(box, 0.4f, 0, 0.3f, 0);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// rand is 0 to 3. 0 or 2 subtract and 1 adds an integer from 15 to 49, while 3 keeps num. For
    /// 180 the result is 131 to 165 half the time, 195 to 229 a quarter of the time, or exactly
    /// 180.
    /// </summary>
    float SetSpecialRotation(int num)
    {
        int sign;
        int rand = Random.Range(0, 4);

        if (rand == 1)
            sign = 1;
        else if (rand == 0 || rand == 2)
            sign = -1;
        else
            return num;

        return num + sign * Random.Range(15, 50);
    }

    /// <summary>
    /// These are the counts whose grid in SetAnimalsPosition has empty cells. The list must match
    /// that table; for example, 8 in a 3 by 3 grid gives a first row of 2.
    /// </summary>
    public bool isMatrixNotSquare(int n)
    {
        switch (n)
        {
            case 3:
            case 5:
            case 7:
            case 8:
            case 10:
            case 11:
            case 13:
            case 14:
            case 15:
            case 17:
            case 18:
            case 19:
                return true;
            default:
                return false;
        }
    }
}
