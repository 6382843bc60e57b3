/*
 * Lets two draggable number cells merge into one cell whose value is their sum. While a cell is
 * dragged its collider is a trigger, so OnTriggerEnter records the touched cell and both values.
 * Update then shows a plus sign between the cells when they are closer than 2.2 units and starts
 * the MixMerg coroutine when they are closer than 1.7. MixMerg slides this cell onto the other and
 * grows it, writes the sum, destroys the other cell through WaitAndMerge and reports to the parent
 * challenge. The parent's dragging and mixingCells flags are shared with every cell. Size and
 * colour follow the value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Cells
{
    public class CollisionDetector : MonoBehaviour
    {
        /// <summary>
        /// The cell this one touched while being dragged, or null when no merge is pending; it is
        /// cleared on mouse release unless a merge is already running.
        /// </summary>
        private GameObject colliderPos;
        private float dist;
        /// <summary>
        /// Local x scale captured once in Start; it is the size of a cell worth 1, and the size for
        /// every other value is derived from it.
        /// </summary>
        private float initialScale;
        private TextMesh cellNumber;
        private int colliderNumber;
        private float mixingCellsSpeed = 1.5f;
        private List<GameObject> currentObjects = new List<GameObject>();
        /// <summary>
        /// Value n is scaled by scaleMultiplier^(n-1), so a 4 is 1.1^3 ≈ 1.331 times the size of a
        /// 1.
        /// </summary>
        private float scaleMultiplier = 1.1f;

        /// <summary>
        /// Values of this cell and the touched cell, parsed from their labels when the trigger
        /// fires and added together in MixMerg.
        /// </summary>
        private int currentNumber;
        private float currentRadius;

        public GameObject cellPlusSignPrefab;

        private GameObject cellPlusSign;

        private bool plusSignVisible;
        public bool removed;

        // this needs to be static because otherwise they don't get updated promptly
        public static bool mixingCellsSuccess;

        /// <summary>
        /// we set <see cref="number"/> as initial value (normally 1)
        /// </summary>
        /// <param name="number"></param>
        public void SetNumber(int number)
        {
            // Calling Start here makes initialScale and the plus sign exist before scaling, and
            // the started flag stops Unity's own Start call from doing it again. For number 3 the
            // scale becomes 1.1^2 = 1.21 times initialScale.
            Start();
            cellNumber = GetComponentInChildren<TextMesh>();
            cellNumber.text = number.ToString();
            transform.localScale = Vector3.one * Mathf.Pow(scaleMultiplier, number - 1) * initialScale;

            UpdateColor();
        }

        [HideInInspector] public Challenge_MAT_NAT_1_Cells parent;
        bool started = false;

        private void Start()
        {
            if (started)
            {
                return;
            }

            started = true;
            initialScale = transform.localScale.x;

            // The plus sign is a sibling under the same parent, not a child, so it neither scales
            // nor moves with this cell; Kill destroys it separately.
            cellPlusSign = Instantiate(cellPlusSignPrefab, transform.position, transform.rotation);
            cellPlusSign.transform.SetParent(transform.parent);

            cellPlusSign.SetActive(false);
        }

        public void Deselect()
        {
            if (cellPlusSign != null)
            {
                cellPlusSign.SetActive(false);
            }
        }

        public void Kill()
        {
            removed = true;
            Destroy(cellPlusSign);
            Destroy(gameObject);
        }

        /// <summary>
        /// StartCoroutine runs this method up to its first yield at once, so mixingCells is already
        /// true by the next Update and the merge is not started a second time.
        /// </summary>
        private IEnumerator MixMerg()
        {
            cellPlusSign.SetActive(false);
            parent.dragging = null;
            parent.mixingCells = true;

            float t = 0;
            // Target size for the sum: for 2 + 3 it is 1.1^4 ≈ 1.464 times initialScale.
            Vector3 tgScale = Vector3.one * Mathf.Pow(scaleMultiplier, currentNumber + colliderNumber - 1) * initialScale;

            // this is needed because if this is kept on, then the total bound of all bubbles increases
            GetComponent<Collider>().enabled = false;
            GetComponent<Mover>().enabled = false;

            // Each frame moves position and scale a fraction t² of the remaining way toward the
            // partner and the target size. Because t gains 2 per second, the glide lasts about
            // half a second and speeds up toward its end.
            while (t < 1)
            {
                yield return new WaitForEndOfFrame();

                float curve = Vector3.Distance(colliderPos.gameObject.transform.position, transform.position);
                float curve2 = t * t;
                transform.position = Vector3.Lerp(transform.position, colliderPos.gameObject.transform.position, curve2);
                transform.localScale = Vector3.Lerp(transform.localScale, tgScale, curve2);


                t += Time.deltaTime * 2f;
            }


            Vector3 tmpPos = transform.position;

            Debug.Log("<challenge> - MixMerg() " + currentNumber + " + " + colliderNumber);
            // The label also stores the value, because later trigger entries read it back with
            // int.Parse.
            cellNumber.text = (currentNumber + colliderNumber).ToString();
            Debug.Log(cellNumber.text);
            // If the new label equals targetValue, the parent's OnNumberCompleted runs here,
            // before the sum check below.
            WaitAndMerge();

            parent.mixingCells = false;

            GetComponent<Mover>().enabled = true;
            colliderPos = null;

            // A sum above targetValue is reported as wrong together with this cell; otherwise the
            // parent checks the remaining cells.
            if (currentNumber + colliderNumber > parent.targetValue)
            {
                // incorrect number of cells
                parent.IncorrectSum(this.gameObject);
            }
            else
            {
                parent.AmountCheck();
            }


            cellPlusSign.SetActive(false);
            GetComponent<Collider>().isTrigger = false;
            transform.position = tmpPos;

            // after we merged here we need to wait so that the trigger doesn't rerun
            yield return new WaitForEndOfFrame();
            GetComponent<Collider>().enabled = true;
        }

        private void Update()
        {
            // Each cell turns its trigger off once the mouse is up, so only a cell that is being
            // dragged can pick up a partner.
            if (!Input.GetMouseButton(0))
            {
                GetComponent<Collider>().isTrigger = false;

                if (colliderPos != null && !parent.mixingCells)
                {
                    colliderPos = null;
                    Deselect();
                }
            }

            if (colliderPos != null && !parent.mixingCells)
            {
                dist =
                    Vector3.Distance(colliderPos.gameObject.transform.position,
                        transform.position);

                if (dist < 2.2f)
                {
                    cellPlusSign.transform.position =
                        Vector3.Lerp(transform.position, colliderPos.gameObject.transform.position, 0.5f);
                    cellPlusSign.SetActive(true);
                }
                else if (cellPlusSign)
                {
                    cellPlusSign.SetActive(false);
                }

                if (dist < 1.7f)
                {
                    StartCoroutine(MixMerg());
                }
            }
        }


        private void OnTriggerEnter(Collider col)
        {
            // DragObject makes a collider a trigger during OnMouseDrag, so only the dragged cell
            // gets past this check and the still cell's event is ignored.
            if (!GetComponent<Collider>().isTrigger) return;

            Debug.Log("<challenge> - OnTriggerEnter()");

            Collider colls = GetComponent<Collider>();
            colliderPos = col.gameObject;
            // Overwrites any earlier partner, so the cell entered last is the one that gets
            // merged.
            currentObjects.Add(colliderPos);

            cellNumber = GetComponentInChildren<TextMesh>();
            // int.Parse throws if a label does not hold an integer.
            currentNumber = int.Parse(cellNumber.text);
            colliderNumber = int.Parse(colliderPos.GetComponentInChildren<TextMesh>().text);
        }

        public void WaitAndMerge()
        {
            // Kill marks the partner as removed and destroys both the partner and its plus sign.
            colliderPos.GetComponent<CollisionDetector>().Kill();
            mixingCellsSuccess = true;
            UpdateColor();
        }

        /// <summary>
        /// The colour is chosen by the exact label text for 2 through 10; any other value keeps the
        /// current colour.
        /// </summary>
        private void UpdateColor()
        {
            //cells the color changes
            if (cellNumber.text == "2")
            {
                GetComponent<SpriteRenderer>().color = new Color32(255, 75, 161, 255);
            }

            if (cellNumber.text == "3")
            {
                GetComponent<SpriteRenderer>().color = new Color32(22, 186, 30, 255);
            }

            if (cellNumber.text == "4")
            {
                GetComponent<SpriteRenderer>().color = new Color32(0, 196, 204, 255);
            }

            if (cellNumber.text == "5")
            {
                GetComponent<SpriteRenderer>().color = new Color32(198, 153, 0, 255);
            }

            if (cellNumber.text == "6")
            {
                GetComponent<SpriteRenderer>().color = new Color32(220, 100, 30, 255);
            }

            if (cellNumber.text == "7")
            {
                GetComponent<SpriteRenderer>().color = new Color32(255, 69, 30, 117);
            }

            if (cellNumber.text == "8")
            {
                GetComponent<SpriteRenderer>().color = new Color32(10, 230, 250, 255);
            }

            if (cellNumber.text == "9")
            {
                GetComponent<SpriteRenderer>().color = new Color32(255, 75, 161, 255);
            }

            if (cellNumber.text == "10")
            {
                GetComponent<SpriteRenderer>().color = new Color32(22, 186, 30, 255);
            }


            // Because the label text is compared with targetValue, a matching SetNumber call also
            // reports completion.
            if (cellNumber.text == parent.targetValue.ToString())
            {
                parent.OnNumberCompleted();
            }
        }
    }
}
