/*
 * Simulates a blob of water as a height field laid over a rounded-cube mesh. Start builds the
 * cube's vertex grid, a table of four neighbours per vertex and the triangles; ComputeU then turns
 * the positions into unit directions and rest distances. Each physics step, UpdateFluid adds wind
 * waves, pushes heights with capsules swept by moving obstacles, relaxes them toward their
 * neighbours while pulling the total back to the starting volume, and rebuilds the mesh. A mouse
 * press sets a flag that the next FixedUpdate turns into a raycast, and ProcessTouch sends the hit
 * to a splash or to other scene objects chosen by name.
 */
using UnityEngine;

public class Cover_LNN1_Water : MonoBehaviour {
    
    /// <summary>
    /// A segment with a radius between an obstacle's last and current positions, used to weight how
    /// deeply a point lies inside the volume swept in one step.
    /// </summary>
    private class Capsule
    {
        private Vector3 N;
        private Vector3 center;
        private float height;
        private float radius;

        /// <summary>
        /// Stores the axis as a unit vector from b to a, the segment length and the midpoint. If a
        /// equals b, N stays zero and the shape behaves as a sphere of radius r.
        /// </summary>
        public void set(Vector3 a, Vector3 b, float r)
        {
            radius = r;
            N = a - b;
            float l = N.magnitude;
            if (l > 0)
                N /= l;
            height = l;
            center = (a + b) / 2;
        }

        /// <summary>
        /// Falls off linearly from 1 on the axis to 0 at the radius, and is 0 beyond it. t is the
        /// offset along the axis and nt the distance from it; the cap test accepts points up to
        /// half the height plus the end sphere's half-chord at that distance. Example: radius 1,
        /// height 2, p 0.5 off the axis at the midpoint gives nt 0.5, s about 1.87 and t 0, so
        /// influence 0.5.
        /// </summary>
        public float influence(Vector3 p)
        {
            Vector3 l = center - p;
            float t = Vector3.Dot(l, N);
            float at = Mathf.Abs(t);
            float nt = (l - N * t).magnitude;
            if (nt > radius)
                return 0;
            else
            {
                float s = height / 2 + Mathf.Sqrt(radius * radius - nt * nt);
                if (at < s)
                    return (radius - nt) / radius;
                else
                    return 0;
            }
        }

    }

    /// <summary>
    /// Quads per cube edge; the vertex count works out to 6 * res² + 2, which is 1538 at 16.
    /// </summary>
    public int res = 16;
    /// <summary>
    /// Half-width of the cube in local units, also the size term of the rest surface in ComputeU.
    /// </summary>
    public float size = 1;

    public float wind = 0.01f;
    /// <summary>
    /// Half the exponent of the rest surface, so 4 gives exponent 8, a rounded cube; larger values
    /// come closer to sharp edges.
    /// </summary>
    public float hardness = 4;
    public float damp = 0.01f;
    public float velocity = 2;
    public float wave_length = 0.04f;

    public float volume_conservation = 0.02f;
    public float viscocity= 0.8f;
    /// <summary>
    /// Turns a height into a radial offset: a vertex sits at direction * (u * deform_factor + rest
    /// distance).
    /// </summary>
    public float deform_factor = 0.65f;
    /// <summary>
    /// Starting height of every vertex; times the vertex count, it is the volume the simulation
    /// pulls back toward.
    /// </summary>
    public float water_h = 0.3f;

    public int iterations = 2;
    public float G = 1;
    public float gravity = 1;

    public bool click_waves = true;
    public float obstacle_perturb = 0.5f;

    [Header("OTHER ELEMENTS")]
    public Cover_LNN1_Chest chest;
    public Cover_LNN1_Crab crab;


    private AudioSource[] sounds;

    /// <summary>
    /// Range each height is clamped to after every relaxation pass.
    /// </summary>
    public float max_h = 1;
    public float min_h = -1;
    private Mesh m_mesh;
    /// <summary>
    /// Four neighbour indices per vertex (previous and next in the row, previous and next row),
    /// stored flat from v*4 to v*4+3.
    /// </summary>
    private int[] ady;
    /// <summary>
    /// Distance from the centre to the rest surface along each vertex's direction.
    /// </summary>
    private float[] ou;
    /// <summary>
    /// Per-vertex height above the rest surface, with v holding its rate of change.
    /// </summary>
    private float[] u;
    private float[] v;
    /// <summary>
    /// Target for the plain sum of all heights.
    /// </summary>
    private float ivol;

    public Vector3 windDir;

    public Vector3 wave_origin;
    public Vector3 wave_origin2;
    private float[] ul;
    /// <summary>
    /// After ComputeU, the unit direction of each vertex.
    /// </summary>
    private Vector3[] overt;
    /// <summary>
    /// Local obstacle positions at the end of the last step, indexed like obstacles.
    /// </summary>
    private Vector3[] prev_obst;
    private Vector3[] vertices;
    public GameObject[] obstacles;
    private BoxCollider box;

    float tt = 0;

    public GameObject splash;

    // Raycast
    private RaycastHit[] hits;

    // Flags to avoid presing the same thing twice
    private bool runningSplash = false;
    private bool runningChest = false;
    private bool runningCoral = false;
    private bool runningTurtle = false;
    private bool runningCrab = false;

    private SpongeAlone spongeAlone;
    private Turtle turtle;

    /// <summary>
    /// Set by OnMouseDown and consumed by the next FixedUpdate; OnMouseUp also clears it, so a
    /// press released before any physics step is dropped.
    /// </summary>
    private bool touching = false;

    /// <summary>
    /// Reallocates prev_obst from the current positions. UpdateFluid indexes prev_obst by position
    /// in obstacles, so this has to run again after that array changes.
    /// </summary>
    public void updateObstacles()
    {
        prev_obst = new Vector3[obstacles.Length];
        for (int v = 0; v < obstacles.Length; v++)
        {
            prev_obst[v] = transform.InverseTransformPoint(obstacles[v].transform.position);
        }
    }

    // use this for initialization
    void Start()
    {
        // Splash sounds later use index 1 or 2, so three sources are expected.
        sounds = GetComponents<AudioSource>();

        box = this.GetComponent<BoxCollider>();

        // Basic variables
        m_mesh = new Mesh();
        GetComponent<MeshFilter>().mesh = m_mesh;
        // Front and back faces get full (res+1) by (res+1) grids; four side strips each get res
        // rows of res - 1 columns, leaving out the columns shared with those faces. At res 16 that
        // is 578 + 960 = 1538.
        int n = (res + 1) * (res + 1) * 2 + (res - 1) * res * 4;
        vertices = new Vector3[n]; 
        m_mesh.vertices = vertices;
        // Every vertex starts as its own neighbour; the two vertex loops below then write all four
        // slots for every index k.
        ady = new int[n * 4];
        // res² quads per face, six faces, two triangles of three indices each.
        int[] tri = new int[res * res * 6 * 2 * 3];
        int k = 0;

        ul = new float[n];
        updateObstacles();

        // Cube adjacency, n idem
        // Compute cube vertices
        for (int i = 0; i < n; i++)
        {
            ady[i * 4] = i;
            ady[i * 4 + 1] = i;
            ady[i * 4 + 2] = i;
            ady[i * 4 + 3] = i;
        }

        float r = size;

        // j 0 is the front face at z = +size and j 1 the back face at z = -size, with x mirrored.
        for (int j = 0; j < 2; j++)
            for (int u = 0; u < res + 1; u++)
                for (int v = 0; v < res + 1; v++)
                {
                    float x = ((float)v / res) * 2 - 1;
                    float y = ((float)u / res) * 2 - 1;
                    float z = 1;
                    if (j == 1) { x = -x; z = -z; }

                    vertices[k] = new Vector3(x * r, y * r, z * r);

                    // a and b are the neighbours before and after in the row, and c and d in the
                    // rows before and after, all within the same face.
                    int a = v - 1 + u * (res + 1) + j * (res + 1) * (res + 1);
                    int b = v + 1 + u * (res + 1) + j * (res + 1) * (res + 1);
                    int c = v + (u - 1) * (res + 1) + j * (res + 1) * (res + 1);
                    int d = v + (u + 1) * (res + 1) + j * (res + 1) * (res + 1);

                    // border adjacency computation
                    if (v == 0)
                    {
                        // On the face's edges the neighbour that would fall off the grid is
                        // replaced by a vertex from the side strip meeting that edge.
                        a = k;
                        if (u < res)
                        {
                            if (j == 0)
                                a = (res + 1) * (res + 1) * 2 + 0 * res + (res - 1) * u + res - 2;
                            else
                                a = (res + 1) * (res + 1) * 2 + 2 * (res - 1) * res + (res - 1) * (res - u);
                        }
                        else
                        {
                            if (j == 0)
                                a = (res + 1) * (res + 1) * 2 + (res - 1) * res + 0 + res - 2;
                            else
                                a = (res + 1) * (res + 1) * 2 + 2 * (res - 1) * res + 0;
                        }
                    }
                    if (v == res)
                    {
                        b = k;
                        if (u < res)
                        {
                            if (j == 0)
                                b = (res + 1) * (res + 1) * 2 + 2 * (res - 1) * res + (res - 1) * (res - u) + res - 2;
                            else
                                b = (res + 1) * (res + 1) * 2 + 0 * res + (res - 1) * u;
                        }
                        else
                        {
                            if (j == 0)
                                b = (res + 1) * (res + 1) * 2 + 2 * (res - 1) * res + 0 + res - 2;
                            else
                                b = (res + 1) * (res + 1) * 2 + (res - 1) * res + 0;

                        }
                    }
                    if (u == 0)
                    {
                        c = k;
                        if (j == 0)
                        {
                            if (v > 0)
                                c = (res + 1) * (res + 1) * 2 + 3 * (res - 1) * res + (res - 1) * (res - v) + res - 2;
                            else
                                c = (res + 1) * (res + 1) * 2 + 0 * res + 0 + res - 2;
                        }
                        else
                        {
                            if (v < res)
                                c = (res + 1) * (res + 1) * 2 + 3 * (res - 1) * res + (res - 1) * v;
                            else
                                c = (res + 1) * (res + 1) * 2 + 0 * res + 0;
                        }
                    }

                    if (u == res)
                    {
                        d = k;
                        if (j == 0)
                        {
                            if (v < res)
                                d = (res + 1) * (res + 1) * 2 + (res - 1) * res + (res - 1) * v + res - 2;
                            else
                                d = (res + 1) * (res + 1) * 2 + 2 * (res - 1) * res + 0 + res - 2;
                        }
                        else
                        {
                            if (v > 0)
                                d = (res + 1) * (res + 1) * 2 + (res - 1) * res + (res - 1) * (res - v);
                            else
                                d = (res + 1) * (res + 1) * 2 + 2 * (res - 1) * res + 0;
                        }
                    }

                    ady[k * 4] = a;
                    ady[k * 4 + 1] = b;
                    ady[k * 4 + 2] = c;
                    ady[k * 4 + 3] = d;

                    k++;
                }

        int l = 0;
        int o = 0;
        for (int u = 0; u < 2; u++)
        {
            for (int i = 0; i < res; i++)
                for (int j = 0; j < res; j++)
                {
                    // Two triangles per grid square; after the first pass, o moves to the back
                    // face's vertices.
                    tri[l++] = o + i * (res + 1) + j;
                    tri[l++] = o + i * (res + 1) + j + 1;
                    tri[l++] = o + (i + 1) * (res + 1) + j + 1;

                    tri[l++] = o + i * (res + 1) + j;
                    tri[l++] = o + (i + 1) * (res + 1) + j + 1;
                    tri[l++] = o + (i + 1) * (res + 1) + j; ;
                }
            // After both passes, o is 2 * (res+1)², where the side strips begin.
            o += (res + 1) * (res + 1);
        }

        // Strip u lies on x = -size, y = +size, x = +size and y = -size in turn. Row i runs around
        // the cube and continues into row 0 of strip u + 1, while j runs along z between the back
        // and front faces, excluding both.
        for (int u = 0; u < 4; u++)
        {
            for (int i = 0; i < res; i++)
                for (int j = 1; j < res; j++)
                {
                    float x = ((float)j / res) * 2 - 1;
                    float y = ((float)i / res) * 2 - 1;

                    switch (u)
                    {
                        case 0:
                            vertices[k] = new Vector3(-r, y * r, x * r);
                            break;
                        case 1:
                            vertices[k] = new Vector3(y * r, r, x * r);
                            break;
                        case 2:
                            vertices[k] = new Vector3(r, -y * r, x * r);
                            break;
                        case 3:
                            vertices[k] = new Vector3(-y * r, -r, x * r);
                            break;
                    }

                    // Indices within this strip: a and b along z, and c and d the previous and
                    // next row.
                    int a = 2 * (res + 1) * (res + 1) + u * (res - 1) * res + i * (res - 1) + j - 1 - 1;
                    int b = 2 * (res + 1) * (res + 1) + u * (res - 1) * res + i * (res - 1) + j - 1 + 1;
                    int c = 2 * (res + 1) * (res + 1) + u * (res - 1) * res + (i - 1) * (res - 1) + j - 1;
                    int d = 2 * (res + 1) * (res + 1) + u * (res - 1) * res + (i + 1) * (res - 1) + j - 1;

                    // The column next to the back face (j 1) and the one next to the front face (j
                    // res-1) link to the matching edge vertex of those grids.
                    if (j == 1)
                    { // Computing border adjacency
                        a = k;
                        switch (u)
                        {
                            case 0:
                                a = (res + 1) * (res + 1) + i * (res + 1) + res;
                                break;
                            case 1:
                                a = (res + 1) * (res + 1) + res * (res + 1) + res - i;
                                break;
                            case 2:
                                a = (res + 1) * (res + 1) + (res - i) * (res + 1);
                                break;
                            case 3:
                                a = (res + 1) * (res + 1) + 0 + i;
                                break;
                        }
                    }

                    if (j == res - 1)
                    { // Computing border adjacency
                        b = k;
                        switch (u)
                        {
                            case 0:
                                b = 0 * (res + 1) + i * (res + 1);
                                break;
                            case 1:
                                b = 0 * (res + 1) + res * (res + 1) + i;
                                break;
                            case 2:
                                b = 0 * (res + 1) + (res - i) * (res + 1) + res;
                                break;
                            case 3:
                                b = 0 * (res + 1) + 0 + res - i;
                                break;
                        }
                    }

                    // Rows at the ends of a strip link into the neighbouring strip, with the strip
                    // number wrapping between 0 and 3.
                    if (i == 0)
                    {
                        int w = u - 1;
                        if (w < 0) w += 4;
                        c = 2 * (res + 1) * (res + 1) + w * (res - 1) * res + 0 + j - 1;
                    }

                    if (i == res - 1)
                    {
                        int v = u + 1;
                        if (v >= 4) v -= 4;
                        d = 2 * (res + 1) * (res + 1) + v * (res - 1) * res + 0 + j - 1;
                    }


                    ady[k * 4] = a;
                    ady[k * 4 + 1] = b;
                    ady[k * 4 + 2] = c;
                    ady[k * 4 + 3] = d;

                    k++;
                }
        }


        int sideBase = o;

        // Computing vertex and indices of the sides
        int[] right = new int[res * 4];
        int[] left = new int[res * 4];

        // right[s*res+i] is the front-face vertex and left[s*res+i] the back-face vertex on strip
        // s's edge at row i; the strip triangles use them to close the gaps to those faces.
        for (int u = 0; u < res; u++)
        {
            right[u + res * 2] = (res - u) * (res + 1) + res; 
            left[u] = u * (res + 1) + res + (res + 1) * (res + 1);

            right[u + res] = u + res * (res + 1); 
            left[u + res] = res - u + res * (res + 1) + (res + 1) * (res + 1);

            right[u] = u * (res + 1); 
            left[u + res * 2] = (res - u) * (res + 1) + (res + 1) * (res + 1);

            right[u + res * 3] = res - u;
            left[u + res * 3] = u + (res + 1) * (res + 1);
        }

        for (int u = 0; u < 4; u++)
        {
            int u2 = (u + 1) % 4;

            int o2 = sideBase + u2 * (res - 1) * res;
            o = sideBase + u * (res - 1) * res;

            // j runs from -1 to res-2, one more quad than there are columns, so the first quad
            // reaches the back face through left and the last reaches the front face through
            // right. Row res-1 closes onto row 0 of the next strip through o2.
            for (int i = 0; i < res; i++)
            {
                for (int j = -1; j < res - 1; j++)
                {
                    // Indices of vertices of a square
                    int v1 = o + i * (res - 1) + j;
                    int v2 = o + i * (res - 1) + j + 1;
                    int v3 = o + (i + 1) * (res - 1) + j + 1;
                    int v4 = o + (i + 1) * (res - 1) + j;

                    // Border conditions
                    if (i == res - 1)
                    {
                        v3 = o2 + j + 1;
                        v4 = o2 + j;
                    }

                    if (j == -1)
                    {
                        v1 = left[u * res + i];
                        if (i < res - 1)
                            v4 = left[u * res + i + 1];
                        else
                            v4 = left[u2 * res + 0];
                    }
                    else
                    if (j == res - 2)
                    {
                        v2 = right[u * res + i];
                        if (i < res - 1)
                            v3 = right[u * res + i + 1];
                        else
                            v3 = right[u2 * res + 0];

                    }


                    // Adding faces
                    tri[l++] = v1;
                    tri[l++] = v2;
                    tri[l++] = v3;

                    tri[l++] = v1;
                    tri[l++] = v3;
                    tri[l++] = v4;
                }
            }
            o = o + (res - 1) * res;
        }


        // Rest copy of the positions, which ComputeU normalises in place.
        overt = new Vector3[n];
        for (int v = 0; v < n; v++)
            overt[v] = vertices[v];

        // Initialization of the values
        m_mesh.vertices = vertices;
        m_mesh.triangles = tri;
        m_mesh.RecalculateNormals();

        u = new float[n];
        v = new float[n];
        ou = new float[n];
        // e.g. 0.3 * 1538 = 461.4 at the defaults.
        ivol = water_h * n;
        for (int i = 0; i < vertices.Length; i++)
        {
            v[i] = 0;
            u[i] = water_h;
        }

        ComputeU();
    }

    // Compute the depth of a point outside the mesh in certain direction
    private void ComputeU() {
        // For each direction d, finds the distance to the surface |x|^n + |y|^n + |z|^n = size^n
        // with n = 2 * hardness: t*d lies on it when t = (size^n / Σ d_i^n)^(1/n). At n 8, an axis
        // direction gives size, and the diagonal (1,1,1)/√3 gives 27^(1/8) ≈ 1.51 times size,
        // between a sphere's 1 and a cube corner's 1.73. Powers of negative coordinates stay
        // positive only while n is an even whole number.
        float r = size;
        float n = hardness * 2;
        float p = 1 / n;
        float pr = Mathf.Pow(r, n);

        for (int v = 0; v < vertices.Length; v++)
        {
            // From here on, overt holds the unit direction used for every displaced position.
            overt[v] /= overt[v].magnitude;
            float rp = Mathf.Pow(overt[v].x, n) + Mathf.Pow(overt[v].y, n) + Mathf.Pow(overt[v].z, n);
            ou[v] = Mathf.Pow(pr / rp, p);
        }
    }


    public void FixedUpdate() {
        // The simulation steps before touches are handled, so a splash perturbation takes effect
        // in the next step.
        UpdateFluid(Time.fixedDeltaTime);

        if (touching)
        {
            touching = false;

            // Update ray casting with the mouse position, when pressed
            hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), Mathf.Infinity);

            ProcessTouch(hits);

        }
    }

    private void ProcessTouch(RaycastHit[] hits){

        runningSplash = runningChest = runningCoral = runningTurtle = false;

        // Hits are checked in the order RaycastAll returns them, by case-sensitive substring of
        // the object's name. A water hit only marks a splash and keeps looking, so a click can
        // still reach an object behind the water; every other match ends the loop, so at most one
        // such object responds.
        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit hit = hits[i];

            string objName = hit.transform.gameObject.name;

            if(objName.Contains("water") && !runningSplash){

                runningSplash = true;

            }else if(objName.Contains("chest") && !runningChest){

                runningChest = true;
                break;

            }else if(objName.Contains("coral") && !runningCoral){

                // Coral and turtle components are fetched here but used after the loop, and a
                // missing component makes that later call do nothing.
                spongeAlone = hit.transform.gameObject.GetComponent<SpongeAlone>();

                runningCoral = true;
                break;

            }else if(objName.Contains("COG")){

                turtle = hit.transform.gameObject.GetComponent<Turtle>();

                runningTurtle = true;
                break;
            }
            else if(objName.Contains("crab")){

                LaunchCrab();
                break;

            }else if(objName.Contains("number")){

                // Number, shape and symbol objects each play their own AudioSource.
                hit.transform.gameObject.GetComponent<AudioSource>().Play();
                break;

            }else if(objName.Contains("shape")){

                hit.transform.gameObject.GetComponent<AudioSource>().Play();
                break;

            }else if(objName.Contains("symbol")){

            hit.transform.gameObject.GetComponent<AudioSource>().Play();
            break;

            }else if(objName.Contains("fishes")){

            LauchFishes(hit.transform.gameObject);
            break;
            }
        }

        if(runningSplash){

            LaunchSplash();

        }
        if(runningChest){
            LaunchChest();
        }

        if(runningCoral){
            LaunchCoral();
        }
        if(runningTurtle){
            LaunchTurtle();
        }
        if(runningCrab){
            LaunchCrab();
        }
    }

    /// <summary>
    /// Unity calls this only for a press over this object's collider, so every touch raycast starts
    /// from a click on the water.
    /// </summary>
    private void OnMouseDown()
    {
        touching = true;
    }

    private void OnMouseUp()
    {
        touching = false;
    }

    /// <summary>
    /// The crab must carry a PlaySoundInObject component.
    /// </summary>
    private void LaunchCrab(){
        if(crab != null){
            crab.Touch();

            crab.GetComponent<PlaySoundInObject>().PlaySound();

            runningCrab = false;
        }
    }

    private void LauchFishes(GameObject fs){
        fs.GetComponent<PlaySoundInObject>().PlaySound();
    }

    private void LaunchTurtle(){
        if(turtle != null){
            turtle.Touch();
        }
    }

    private void LaunchCoral(){

        if(spongeAlone != null){
            spongeAlone.Touch();
        }
    }

    private void LaunchChest(){
        chest.TouchChest();

    }

    private void LaunchSplash()
    {

        runningSplash = false;

        // Get background sound if it has not been touched yet
        if (sounds.Length == 0) sounds = gameObject.transform.parent.gameObject.GetComponents<AudioSource>();

        // IF THERE IS A SPLASH
        if (splash != null)
        {
            Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit h;
            // Tests the ray only against this object's BoxCollider, up to 100000 units.
            if (box.Raycast(r, out h, 100000))
            {
                // play sound
                if (sounds != null)
                    if (sounds.Length != 0)
                    {
                        // With ints, Random.Range excludes the upper bound, so this picks source 1
                        // or 2; three sources are needed.
                        int random = Random.Range(1, 3);
                        sounds[random].Play();
                    }

                // Splah particle
                GameObject sp = Instantiate(splash, h.point, transform.rotation);
                // Turns the particle's forward axis into the surface, opposite the hit normal.
                sp.transform.LookAt(sp.transform.position - h.normal);
            }

            // Nested in the splash check, so click waves need a splash prefab too.
            if (click_waves)
            {
                // Compute closest point
                Vector3 p = transform.InverseTransformPoint(h.point);

                // Modify its surrounding values by obstacle_perturb, in a radius of 1.2
                for (int v = 0; v < vertices.Length; v++)
                {
                    // Measured against each vertex's current displaced position in local space;
                    // each vertex within range rises by a random amount up to obstacle_perturb, 0
                    // to 0.5 at the default.
                    if ((overt[v] * (u[v] * deform_factor + ou[v]) - p).magnitude < 1.2f)
                    {
                        u[v] += obstacle_perturb * UnityEngine.Random.Range(0.0f, 1.0f);
                    }
                }
            }
        }
    }

    // Main physics function
    private void UpdateFluid(float dt)
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so tt advances by velocity
        // per simulated second and sets how fast the waves travel.
        tt += Time.deltaTime * velocity;

        // Update windforce, plus periodic wind movement
        for (int v = 0; v < vertices.Length; v++)
        {
            ul[v] = u[v];
            // Velocity shrinks by damp each step (1% at 0.01). Each wave's phase is tt plus the
            // distance from its origin divided by wave_length, and wind sets its strength.
            this.v[v] *= 1 - damp; // "wind resistance"
            this.v[v] += Mathf.Sin(tt + (overt[v] - wave_origin).magnitude / wave_length) * wind;
            this.v[v] += Mathf.Sin(tt + 0.3f + (overt[v] - wave_origin2).magnitude / wave_length) * wind;
            u[v] += this.v[v] * dt;
        }

        // Update water after perturbation by an obstacle
        for (int vo = 0; vo < obstacles.Length; vo++)
        {
            GameObject obstacle = obstacles[vo];
            // Converts the collider radius to this object's local units using the x scale of both
            // objects.
            float radius = obstacle.GetComponent<CapsuleCollider>().radius * obstacle.transform.lossyScale[0] / transform.lossyScale[0];
            Vector3 sc = transform.InverseTransformPoint(obstacle.transform.position);
            // dif is the obstacle's movement since the last step, in local space; the capsule
            // spans that sweep.
            Vector3 dif = sc - prev_obst[vo];
            Capsule cap = new Capsule();
            cap.set(sc, prev_obst[vo], radius);

            if (splash != null)
            {
                // For a move above 0.001 local units, a ray from last step's world position toward
                // the current one, limited to the distance moved, finds whether the obstacle
                // crossed into the box; if so it plays a sound and spawns a splash.
                if (dif.magnitude > 0.001)
                {
                    Vector3 start = transform.TransformPoint(prev_obst[vo]);
                    Vector3 process = obstacle.transform.position - start;
                    Vector3 normal = process / process.magnitude;
                    Ray r = new Ray(start, normal);
                    RaycastHit h;
                    if (box.Raycast(r, out h, process.magnitude))
                    {
                        // Index 1 or 2, played only if that source exists.
                        int random = Random.Range(1, 3);
                        if (random < sounds.Length)
                            sounds[random].Play();
                        GameObject sp = Instantiate(splash, h.point, transform.rotation);
                        sp.transform.LookAt(sp.transform.position - h.normal);
                    }
                }
            }

            for (int v = 0; v < vertices.Length; v++)
            {
                // The push is the obstacle's movement along the vertex's outward direction,
                // weighted by how deep the vertex sits in the swept capsule, so moving outward
                // under a vertex raises it. Example: a 0.1 move along the direction, influence 0.5
                // and obstacle_perturb 0.5 add 0.025.
                float elv = Vector3.Dot(dif, overt[v]) * cap.influence(overt[v] * (u[v] * deform_factor + ou[v]));
                u[v] += obstacle_perturb * elv;
            }
        }

        float vol;

        // Apply fluid motion and tension
        for (int i = 0; i < iterations; i++)
        {
            
            vol = 0;
            

            for (int v = 0; v < vertices.Length; v++)
            {
                vol += u[v];
            }
            


            // e.g. a sum of 471.4 against 461.4 over 1538 vertices gives about -0.0065 per vertex,
            // of which volume_conservation 0.02 is applied each pass.
            float debt = -(vol - ivol) / (vertices.Length); // Difference between volume and current distribution, i.e volume debt

            for (int v = 0; v < vertices.Length; v++)
            {
                u[v] += debt * volume_conservation; // debt pullback
                // u 0.5 with a neighbour mean of 0.3 at viscocity 0.8 becomes 0.34. Heights are
                // updated in place, so later vertices in the same pass already see their earlier
                // neighbours' new values.
                u[v] += (((u[ady[v * 4]] + u[ady[v * 4 + 1]] + u[ady[v * 4 + 2]] + u[ady[v * 4 + 3]]) / 4.0f) - (u[v])) * viscocity; // viscosity

                // Clamped every pass, so the volume pull cannot push heights beyond this range.
                if (u[v] < min_h) u[v] = min_h;
                if (u[v] > max_h) u[v] = max_h;
            }
        }



        for (int v = 0; v < vertices.Length; v++)
        {
            // Velocity is recomputed from the net height change, so smoothing, the volume pull and
            // clamping all carry into the next step's motion.
            this.v[v] = (u[v] - ul[v]) / dt;
            vertices[v] = overt[v] * (u[v] * deform_factor + ou[v]);
        }

        m_mesh.vertices = vertices;
        m_mesh.RecalculateNormals();
        // Obstacle update
        for (int v = 0; v < obstacles.Length; v++)
        {
            // Recorded after the step, so the next step's dif covers only that step's movement.
            prev_obst[v] = transform.InverseTransformPoint(obstacles[v].transform.position);
        }
    }
}
