/*
 * Lets the user drag one cube in the camera plane and snaps it into Level3a's current slot when it
 * gets close on screen. A cube that is let go glides back to where it started. Once posed is set,
 * either by a snap or by a character claiming it, the cube ignores input and stops moving itself.
 */
using UnityEngine;


public class Level3aCube : MonoBehaviour
{
    public Level3a lev;
    public bool posed;
    private float prev_z;
    private Vector3 ini_p;
    private bool drag;
    private Vector3 lp;
    private float max_cube_Vel = 15.1f;

    void Start()
    {
        ini_p  = transform.position;
        // The screen depth of the cube's start position. The cube is dragged at this depth
        // throughout.
        prev_z = Camera.main.WorldToScreenPoint(gameObject.transform.position).z;
    }

    void OnMouseDown()
    {
        // Touches are refused on the user's turn only for already placed cubes. They are refused
        // for every cube while another player is moving, and the level is told in both cases.
        if (posed || lev.turn != 0)
        {
            lev.cubeTouchBadMoment = true;
            return;
        }
        drag = true;
        lev.tcube.SetActive(true);
        // The cursor's world point is stored so that drags move the cube by the cursor's change,
        // which keeps the grab offset.
        lp = Camera.main.ScreenToWorldPoint( new Vector3(Input.mousePosition.x, 
                                                         Input.mousePosition.y, 
                                                         prev_z));
    }

    void OnMouseUp()
    {
        if (posed)
            return;
        
        lev.tcube.SetActive(false);
        drag = false;
    }

    void Update()
    {
        if (posed)
            return;

        if (drag)
        {
            var np = Camera.main.ScreenToWorldPoint( new Vector3(Input.mousePosition.x, 
                                                                 Input.mousePosition.y, 
                                                                 prev_z));
            gameObject.transform.position += (np - lp);
            lp = np;

            // Closeness is judged in viewport space with depth dropped. A cdis_2d of 0.1 means
            // within a tenth of the screen span, wherever the slot is in depth.
            var cvpos = Camera.main.WorldToViewportPoint(gameObject.transform.position);
            var tgvp  = Camera.main.WorldToViewportPoint(lev.ctarget);

            cvpos.z = 0;
            tgvp.z  = 0;
            if ((cvpos - tgvp).magnitude < lev.cdis_2d)
            {
                // Snapping calls OnCubePositioned, which sets posed and advances the level. drag
                // is cleared afterwards, and posed stops further Update work.
                transform.position = lev.ctarget;
                lev.OnCubePositioned(this);
                drag = false;
            }
        }
        else
        {
            var pd = ini_p - this.transform.position;
            // Returning speed is capped at max_cube_Vel units per second. At a deltaTime of 0.02
            // that is at most about 0.3 units per frame.
            if (pd.magnitude > max_cube_Vel * Time.deltaTime)
            {
                pd = pd * (max_cube_Vel * Time.deltaTime) / pd.magnitude;
            }

            transform.position += pd;
        }
    }
}
