/*
 * Runs a trash-sorting challenge in four levels. Start loads each waste type's material and
 * residue prefabs through a VFS and builds the beach and the level table, and SetLevel hands the
 * layout to one of the nested level classes. When the player touches a residue, a callback chain
 * runs: the companion walks to it, grabs it, carries it to the camera and raises it. OnTrashRaised
 * then swaps the world object for a draggable Trash2D with arrows to every container. The
 * container outcome calls OnCorrectContainer or OnIncorrectContainer, which update the level bar
 * and cards and may advance to the next level.
 */
using System.Collections;
using System.Collections.Generic;
using NorriRex;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using NAT_KIN_1_Recycle;
using System;

public class Challenge_NAT_KIN_1_Recycle : Challenge
{
    /// <summary>
    /// Cleared in OnTrashTouched while a residue is being handled and set again in
    /// OnCorrectContainer.
    /// </summary>
    public bool hl_active = true;
    public float comp_dis = 4;
    /// <summary>
    /// Set in OnTrashRaised and reported through SetOptionInCard after each correct or incorrect
    /// drop.
    /// </summary>
    private string trashNameSelected;
    private string trashTypeIdCard;
    public float max_residue_distance = 10;
    public float min_residue_distance = 1;
    public float residue_displace_distance = 4;
    public float residue_size = 1;
    public float companion_front_dis = 1.0f;    
    public float residue_grid_step = 1;
    public float residue_grid_sd = 0.5f;
    public float residue_highlight_delay = 2.5f;
    public float residue_highlight_amount = 0.5f;
    public float residue_highlight_time = 1;
    public Color residue_highlight_color = Color.yellow;
    public float min_residue_hl_screen = 0.3f;
    public float touch_wave_distance = 1;
    public float max_containers_horizontal_size = 0.8f;
    public GameObject canvas;

    [HideInInspector]
    public string[] soundsProEnvironment = new string[] { "companion_lets_recycle", "companion_lest_care_environment" };
    [HideInInspector]
    public string[] soundIncorrectIndication = new string[] { "companion_choose_container_correct" };
    [HideInInspector]
    public string[] soundExploration = new string[] { "companion_explore_island_find_waste", "companion_classify_waste" };

    /// <summary>
    /// Static description of one residue kind; prefab stays null until Start fills it from the VFS
    /// by name.
    /// </summary>
    [Serializable]
    public class ResidueDef
    {
        public GameObject prefab;
        public string nameTrash;
        public string audio_name;
        public string name;

        public ResidueDef(string name, string aname)
        {
            this.name = name;
            this.audio_name = aname;
            // Strips the "recycling_" prefix, so "recycling_organic_apple" becomes
            // "organic_apple". Names shorter than the prefix make Substring throw.
            nameTrash = name.Substring("recycling_".Length);
        }       

    }

    [Serializable]
    public class ResType
    {
        public Color color;
        public string name;
        public string audio_path;
        public Material material;
        public ResidueDef[] residues;

        public ResType() { }

        /// <summary>
        /// audio_path reuses the type name, which SetResidueTypes passes to each container's
        /// SetAudioContainer; material is filled later in Start.
        /// </summary>
        public ResType(string name, ResidueDef[] residues)
        {
            this.audio_path = name;
            this.name = name;
            this.residues = residues;
        }
        
    }


    /// <summary>
    /// Array position is the type index used everywhere else (Trash.type, Container.type, the level
    /// element arrays): 0 organic, 1 glass, 2 metal, 3 plastic, 4 paper.
    /// </summary>
    private ResType[] residue_types = new ResType[]
    {
       new ResType("organic", new ResidueDef[]{
        new ResidueDef("recycling_organic_apple","apple"),
        new ResidueDef("recycling_organic_banana","bananas"),
        new ResidueDef("recycling_organic_chicken","chicken"),
        new ResidueDef("recycling_organic_sandwich","sandwich")
        }),
       new ResType("glass", new ResidueDef[]{
        new ResidueDef("recycling_glass_bottle_big","bottle"),
        new ResidueDef("recycling_glass_bottle_mayo","bottle"),
        new ResidueDef("recycling_glass_bottle_softdrink","bottle"),
        new ResidueDef("recycling_glass_bottle_juice","bottle"),
        new ResidueDef("recycling_glass_bottle_wine","bottle")
        }),
       new ResType("metal", new ResidueDef[]{
        new ResidueDef("recycling_metal_can_coke_1","can"),
        new ResidueDef("recycling_metal_can_coke_2","can"),
        new ResidueDef("recycling_metal_can_gas","can"),
        new ResidueDef("recycling_metal_can_tuna_1","can"),
        new ResidueDef("recycling_metal_can_tuna_2","can")
        }),
       new ResType("plastic", new ResidueDef[]{
        new ResidueDef("recycling_plastic_bottle_1","bottle"),
        new ResidueDef("recycling_plastic_bottle_2","bottle"),
        new ResidueDef("recycling_plastic_candy","candies_package"),
        new ResidueDef("recycling_plastic_cutlery","plastic_knife"),
        new ResidueDef("recycling_plastic_milk_pack","milk_package")
        }),
       new ResType("paper", new ResidueDef[]{
        new ResidueDef("recycling_paper_cardboard","cardboard"),
        new ResidueDef("recycling_paper_news","newspaper"),
        new ResidueDef("recycling_paper_toilet","toilet_paper"),
        new ResidueDef("recycling_paper_towel","napkins")
        })
    };

    /// <summary>
    /// Maps a type name to the card id passed to SetOptionInCard; unknown names give null.
    /// </summary>
    private string GetAchievementCardByTypeTrash(string type)
    {
        switch (type)
        {
            case "organic":
                return "UAC_ICRO";
            case "glass":
                return "UAC_ICRG";
            case "metal":
                return "UAC_ICRA";
            case "plastic":
                return "UAC_ICRPC";
            case "paper":
                return "UAC_ICRP";
            default:
                return null;
        }
    }

    public GameObject main;
    GameObject gameObjectLevel;
    public Displacer displacer;
    public GameObject recycle_hl;
    public GameObject residue;
    public GameObject companion_trash_place;
    public GameObject transparent_plane;
    public GameObject trash_up;
    public GameObject lightIsland;
    GameObject recycle_container;

    public AudioSource correct_sound;
    public AudioSource incorrect_sound;
    public GameObject trash_2d;
    public GameObject touch_wave_obj;

    public SpaceArrow link_prefab;

    public CompanionSound compSound;

    public int timesIncorrect = 0;

    /// <summary>
    /// Movement scale handed to each Trash2D as mov_scale; computed once in Start from camera and
    /// screen shape.
    /// </summary>
    float mov_fac;

    public RecyclerCompanion comp;

    /// <summary>
    /// Static, so the value is shared by all instances. SetLevel reloads it from
    /// ChallengeController.currentLevel and it indexes both levels and infoLevels.
    /// </summary>
    static int numLv;

    Camera cam;

    Trash target_trash;
    NorriRex.Level[] challengeLevels;

    /// <summary>
    /// Index i holds the generator for the (i+1)th level, matching infoLevels order.
    /// </summary>
    RecycleLevel[] levels = new RecycleLevel[] { new Level1(), new Level2(), new Level3(), new Level4() };

    public GameObject armRight;
    public GameObject magnifyingGlass;
    private VFS vfs;
    private const string folderName = "RecycleAssets";

    public GameObject backgroundSound;
    
    Collider ground_collider;

    public GameObject container_parent;
    GameObject cont_2;
    Vector3 orig_pos;

    void Start()
    {
        // Asset lookups go through the VFS. The search locations differ depending on whether an
        // ABManager instance exists, so the same relative names work from Resources or from asset
        // bundles.
        ChallengeController.instance.PlayTimer();
        vfs = new VFS();

        if (ABManager.GetInstance() == null)
        {
            vfs.AddLocation("AssetBundle/Challenges/NAT_KIN_1_Recycle/" + DataController.lang + "/Sounds/");
            vfs.AddLocation("AssetBundle/RecycleAssets/");
            vfs.AddLocation("AssetBundle/RecycleAssets/Prefabs/");
            vfs.AddLocation("AssetBundle/Residues/");
            vfs.AddLocation("AssetBundle/Companion/Instructions/Sounds/" + DataController.lang + "/");
        }
        else
        {
            vfs.useAB = true;
            vfs.AddLocation("/" + DataController.lang + "/");
            vfs.AddLocation("/Prefabs/");
            vfs.AddLocation("/");
        }

        // Every later use of material and prefab depends on this loop running before SetLevel.
        foreach (ResType t in residue_types)
        {
            t.material = vfs.Get<Material>("Materials/" + t.name);
            foreach (ResidueDef d in t.residues)
            {
                d.prefab = vfs.Get<GameObject>(d.name);
            }
        }

        recycle_container = vfs.Get<GameObject>("Prefabs/Container");
        GameObject beach_environment = Instantiate(vfs.Get<GameObject>("Prefabs/Beach_Environment"));
        ground_collider = SceneUtils.GetObject(beach_environment.transform, "beach_sand").GetComponent<Collider>();

        // Resets counts kept by Container before any containers are spawned.
        Container.ResetCounts();

        complexity = TypeComplexity.Moderate;

        cam = main.GetComponent<Camera>();

        float aspect = (float)Screen.width / Screen.height;
        // Resolves to num = 2 / (z * sin(fov/2) * aspect), with fieldOfView being Unity's vertical
        // angle. mov_fac is then near * z * sin(fov/2) * aspect / 2. For example near 0.3, z 1,
        // fov 60 and aspect 16/9 give 0.3 * 0.5 * 1.778 / 2 ≈ 0.133.
        float num = 2 * (1 / trash_up.transform.localPosition.z * 1 / (Mathf.Sin(0.5f * cam.fieldOfView * Mathf.PI / 180) * aspect));
        float den = cam.nearClipPlane;

        mov_fac = 1 / (num / den);

        GetSizesCanvas(canvas);
        compSound = companion.GetComponent<CompanionSound>();
        // Camera start position reused by every SetLevel to reset the player and as the centre for
        // spawning residues.
        orig_pos = main.transform.position;
        if (DataController.instance.IsNormalMode())
        {
            challengeLevels = new NorriRex.Level[]{
                new NorriRex.Level(1,2),
                new NorriRex.Level(2,2),
                new NorriRex.Level(3,3),
                new NorriRex.Level(4,3)
            };
        }
        else
        {
            challengeLevels = new NorriRex.Level[]{
                new NorriRex.Level(1,2),
                new NorriRex.Level(2,2),
                new NorriRex.Level(3,3),
                new NorriRex.Level(4,3)
            };
        }
        ChallengeController.instance.ShowUICanvas();
        ChallengeController.instance.leverBar.SetLevelInfo(challengeLevels, 0, false);
        SetLevel(ChallengeController.instance.leverBar.infoLevels[0]);
        displacer.par = this;
        comp.camera_ob = main;

        // Creates an empty "Grab" point under the right arm, offset 0.56 down, and gives it to the
        // companion as the hold point for grabbed trash.
        GameObject grab_ = new GameObject("Grab");
        SetParent(grab_, armRight, false);
        SetPosition(grab_, 0, -0.56f, 0);
        companion.GetComponent<RecyclerCompanion>().grab_ = grab_;
    }

    void Update()
    {
        if (magnifyingGlass.activeSelf)
        {
            magnifyingGlass.SetActive(false);
        }
        // Keeps the displacer at the companion's horizontal position but at camera height.
        Vector3 dh = main.transform.position;
        Vector3 fcp = comp.transform.position;
        fcp.y = dh.y;
        displacer.GoTo(fcp);

        // Picks the residue whose direction from the camera is closest to the view direction,
        // using the largest dot product, as the companion's nt. Slots nulled by OnTrashTouched are
        // skipped, and nt stays null when none remain.
        comp.nt = null;
        float sumax = -100;
        Vector3 forward = cam.transform.forward;
        for (int i = 0; i < residues.Length; i++)
        {
            Trash r = residues[i];
            if (!r) continue;
            Vector3 obF = r.transform.position - cam.transform.position;
            obF = obF.normalized;
            float dot = Vector3.Dot(forward, obF);
            if (dot > sumax)
            {
                sumax = dot;
                comp.nt = r;
            }
        }
    }

    /// <summary>
    /// Live residues of the current level, indexed by Trash.index; entries become null once
    /// touched.
    /// </summary>
    Trash[] residues;
    Container[] cons;

    void SetLevel(NorriRex.Level lv)
    {
        numLv = ChallengeController.instance.currentLevel;
        Vector3 forw = main.transform.forward;
        // Flattens the camera's forward onto the ground plane. If the camera looks straight up or
        // down the magnitude is zero, so world X is used instead of dividing by zero.
        forw.y = 0;
        float mag = forw.magnitude;
        if (mag == 0)
        {
            forw = new Vector3(1, 0, 0);
        }
        else
        {
            forw /= mag;
        }
        
        // Puts the camera back at its start and places the companion comp_dis ahead of it, at the
        // companion's own height, facing the camera.
        main.transform.position = orig_pos;
        Vector3 pos_comp = orig_pos + forw * comp_dis;
        pos_comp.y = comp.transform.position.y;
        comp.transform.position = pos_comp;
        comp.LookTo(orig_pos);
        
        timesIncorrect = 0;
        level = ChallengeController.instance.leverBar.infoLevels[numLv];
        levels[numLv].Gen(this);
        // Random.Range with ints excludes the upper bound, so this picks one of the two
        // exploration clips.
        StartCoroutine(PlayInstruction(soundExploration[UnityEngine.Random.Range(0,2)]));
    }

    NorriRex.Level level;

    Trash2D tr_2d;

    GameObject arp;

    public void OnCorrectContainer()
    {
        // Removes the dragged 2D trash and its arrows and restores the companion and highlight
        // state that OnTrashRaised and OnTrashTouched changed.
        tr_2d.Kill();
        if (arp != null)
        {
            Destroy(arp.gameObject);
            arp = null;
        }
        transparent_plane.SetActive(false);
        comp.paused_avoid = false;
        hl_active = true;
        StartCoroutine(CorrectContainer());
    }

    IEnumerator CorrectContainer()
    {
        ChallengeController.instance.leverBar.IncreaseLevelBar();
        ChallengeController.instance.SetOptionInCard(trashNameSelected, true, trashTypeIdCard);
        correct_sound.Play();
        // Clips play one after another by waiting each clip's length before starting the next.
        yield return new WaitForSeconds(correct_sound.clip.length);
        compSound.clip = ChallengeController.instance.GetAudioClipRandomCongratulation();
        compSound.PlayAudio();
        yield return new WaitForSeconds(compSound.clip.length);
        if(level.CheckIfWin())
        {
            level.ReviewDoneChallenge();
            // numLv advances here; the next SetLevel then reloads it from the controller's current
            // level.
            numLv++;
            if (level.numLevel == 4)
            {
                yield return new WaitForSeconds(0.5f);
            }
            backgroundSound.SetActive(false);
            lightIsland.SetActive(false);
            ChallengeController.instance.HideUICanvas();
            SetCameraElements3DInLevelCompleted(level.numLevel, GetComponent<Canvas>());
            yield return new WaitForSeconds(Challenge.timeShowLevelCompleted);
            FinishLevelCompleted(GetComponent<Canvas>(), level.numLevel);
            // After level 4, or once the controller reports the challenge finished, the
            // environment and UI stay hidden and no new level is generated.
            if (level.numLevel != 4 && !ChallengeController.instance.finishChallenge)
            {
                backgroundSound.SetActive(true);
                lightIsland.SetActive(true);
                SetLevel(ChallengeController.instance.leverBar.infoLevels[numLv]);
                ChallengeController.instance.ShowUICanvas();
            }
        }
    }

    public void OnIncorrectContainer()
    {
        StartCoroutine(IncorrectContainer());
    }

    IEnumerator PlayInstruction(string id)
    {
        compSound.clip = vfs.Get<AudioClip>("Instructions/" + id);
        compSound.PlayAudio();
        yield return new WaitForSeconds(compSound.clip.length);
    }

    IEnumerator IncorrectContainer()
    {
        ChallengeController.instance.SetOptionInCard(trashNameSelected, false, trashTypeIdCard);
        incorrect_sound.Play();
        yield return new WaitForSeconds(incorrect_sound.clip.length);
        timesIncorrect++;
        // Every second wrong drop plays the hint clip and restarts the count; SetLevel also zeroes
        // it.
        if (timesIncorrect == 2)
        {
            yield return StartCoroutine(PlayInstruction(soundIncorrectIndication[0]));
            timesIncorrect = 0;
        }
    }

    /// <summary>
    /// Shuffles in place by swapping list.Length random pairs; a pair with j1 == j2 leaves the
    /// array unchanged.
    /// </summary>
    void permut<T>(T[] list)
    {
        for (int i = 0; i < list.Length; i++)
        {
            int j1 = UnityEngine.Random.Range(0, list.Length);
            int j2 = UnityEngine.Random.Range(0, list.Length);
            T tmp = list[j1];
            list[j1] = list[j2];
            list[j2] = tmp;
        }
    }

    /// <summary>
    /// Casts straight down from P onto the beach collider only. If the ray misses within 1000
    /// units, the residue stays at P, which is usually at height 100.
    /// </summary>
    void MoveRes(int i, Vector3 P)
    {
        Trash g = residues[i];
        Ray R = new Ray(P, new Vector3(0, -1, 0));
        RaycastHit H;
        if (ground_collider.Raycast(R, out H, 1000))
        {
            P = H.point;
        }
        g.transform.position = P;
    }

    void UpdateResiduesY()
    {
        for (int i = 0;i < residues.Length; i++)
        {
            Component g = residues[i];
            Vector3 P = g.transform.position;
            // Raising to y = 100 before casting down grounds the residue even if it is currently
            // below the sand surface.
            P.y = 100;
            Ray R = new Ray(P, new Vector3(0, -1, 0));
            RaycastHit H;
            if (ground_collider.Raycast(R, out H, 1000))
            {
                P = H.point;
            }
            g.transform.position = P;
        }
    }

    public int max_separation_iterations = 10;

    /// <summary>
    /// Pushes residues apart pairwise until no two are closer than min_residue_distance
    /// horizontally, and none is that close to the camera. It stops after a clean pass or
    /// max_separation_iterations passes.
    /// </summary>
    void SeparateResidues()
    {
        Vector3 P;
        float d;
        bool ended = false;
        for (int iter = 0; iter < max_separation_iterations && !ended; iter++)
        {
            ended = true;
            for (int i = 0; i < residues.Length; i++)
            {
                Trash r1 = residues[i];
                for (int j = i + 1; j < residues.Length; j++)
                {
                    Trash r2 = residues[j];
                    P = r1.transform.position - r2.transform.position;
                    P.y = 0;
                    d = P.magnitude;
                    if (d < min_residue_distance)
                    {
                        // Scales the offset so the pair ends 1.1 × the minimum apart. With minimum
                        // 1 and d = 0.4, P grows by (1.1 - 0.4) / 0.4 = 1.75 to length 0.7, and
                        // each side moves 0.35, giving 1.1.
                        P = P * (min_residue_distance * 1.1f - d) / d;
                        r1.transform.position = r1.transform.position + P * 0.5f;
                        r2.transform.position = r2.transform.position - P * 0.5f;
                        ended = false;
                    }
                }

                P = r1.transform.position - cam.transform.position;
                P.y = 0;
                d = P.magnitude;
                if (d < min_residue_distance)
                {
                    // Puts the residue exactly min_residue_distance from the camera along the same
                    // horizontal direction.
                    r1.transform.position = cam.transform.position + P * min_residue_distance / d;
                    ended = false;
                }
            }
        }
        // Pushes change x and z only, so heights are re-snapped to the sand afterwards.
        UpdateResiduesY();
    }

    public float residues_near = 4;
    public float residues_far = 10;
    public float cont_sep = 0.1f;

    public float r2d_size = 1;
    


    /// <summary>
    /// elements lists type indices into residue_types, one container each. nr residues are spawned
    /// within ±ran of orig_pos in x and z, and previous residues and containers are destroyed
    /// first.
    /// </summary>
    void SetResidueTypes(int[] elements, int nr, float ran = 10)
    {
        if (residues != null)
        {
            for (int i = 0;i < residues.Length; i++)
            {
                if (residues[i])
                    Destroy(residues[i].gameObject);
            }
        }
        if(cont_2 != null)
        {
            Destroy(cont_2);
        }
        // A fresh holder under container_parent keeps each level's containers together, so the
        // whole row can be destroyed or rescaled at once.
        cont_2 = new GameObject();
        cont_2.transform.SetParent(container_parent.transform);
        cont_2.transform.localPosition = Vector3.zero;
        cont_2.transform.localRotation = Quaternion.identity;
        cont_2.transform.localScale = Vector3.one;
        cons = new Container[elements.Length];

        for (int j = 0; j < elements.Length; j++)
        {
            GameObject contClone = Instantiate(recycle_container);
            contClone.GetComponent<Renderer>().material = residue_types[elements[j]].material;
            contClone.transform.SetParent(cont_2.transform, false);
            // Centres the row on the holder: with 3 containers and cont_sep 0.1, x is -0.1, 0 and
            // 0.1.
            contClone.transform.localPosition = new Vector3((j - elements.Length / 2f + 0.5f) * cont_sep, 0f, 0f);
            contClone.GetComponent<Container>().type = elements[j];
            cons[j] = contClone.GetComponent<Container>();
            cons[j].SetAudioContainer(residue_types[elements[j]].audio_path);
        }

        container_parent.GetComponent<ContainerSet>().containers = cons;

        // Shrinks the whole row when its width exceeds max_containers_horizontal_size × aspect.
        // For example 5 × 0.1 = 0.5 against 0.8 × 0.5 = 0.4 gives a scale of 0.8.
        float w = elements.Length * cont_sep;
        float q = 1;
        float aspect = (float)Screen.width / Screen.height;
        if (w > max_containers_horizontal_size * aspect)
        {
            q = max_containers_horizontal_size * aspect / w;
        }
        cont_2.transform.localScale = Vector3.one * q;

        residues = new Trash[nr];

        int ind = 0;

        // Per type, a shuffled list of that type's residue indices, so repeated picks of a type
        // walk through different models.
        int[][] residue_inds = new int[elements.Length][];

        for (int i = 0; i < elements.Length; i++)
        {
            ResidueDef[] def = residue_types[elements[i]].residues;
            residue_inds[i] = new int[def.Length];
            for (int j = 0; j < def.Length; j++)
            {
                residue_inds[i][j] = j;
            }
            permut(residue_inds[i]);
        }

        for (int i = 0; i < nr; i++) {
            // The first elements.Length residues take one type each, so when nr is at least the
            // number of types every container gets a residue; the rest choose a type at random.
            int c = i;
            if (c >= elements.Length)
            {
                c = UnityEngine.Random.Range(0, elements.Length);
            }
            // Uses i modulo the list length. In Level1 (organic, plastic, 4 residues) a random
            // residue at i = 2 takes the shuffled entry at position 2 of its type.
            int t_ind = residue_inds[c][i % residue_inds[c].Length];
            GameObject rc = Instantiate(residue_types[elements[c]].residues[t_ind].prefab);
            GameObject hl = Instantiate(recycle_hl);
            hl.transform.SetParent(rc.transform);
            hl.transform.localPosition = Vector3.zero;
            SSSCollider c1 = rc.AddComponent<SSSCollider>();
            c1.hl = hl;
            c1.min_radius = min_residue_hl_screen;
            Trash c2 = rc.AddComponent<Trash>();
            c2.type = elements[c];
            c2.par = this;
            c2.hl_mat = hl.GetComponent<Renderer>().material;
            c2.em_freq = 1 / residue_highlight_delay;
            c2.em_amount = residue_highlight_amount;
            c2.em_time = residue_highlight_time;
            c2.em_color = residue_highlight_color;
            c2.par = this;
            // Spawned at height 100; SeparateResidues later drops them onto the sand.
            c2.transform.position = new Vector3(UnityEngine.Random.Range(-ran, ran) + orig_pos.x, 100, UnityEngine.Random.Range(-ran, ran) + orig_pos.z);

            BoundingSphere cb = ComputeBS(rc);
            // Scales the model so its bounding radius equals residue_size. The collider and
            // highlight then use the unscaled local sphere, which scales with the object.
            float s = residue_size / cb.radius;
            rc.transform.localScale = new Vector3(s, s, s);
            SphereCollider sc = rc.AddComponent<SphereCollider>();
            sc.center = cb.position;
            sc.radius = cb.radius;
            sc.isTrigger = true;
            
            hl.transform.localPosition = cb.position;
            hl.transform.localScale = Vector3.one * cb.radius * 2;

            c2.ri = t_ind;
            // index ties the Trash to its slot in residues so OnTrashTouched can clear it.
            c2.index = ind;
            residues[ind] = c2;
            ind++;

        }
        displacer.residues = residues;
    }

    void OnTrashBring()
    {
        comp.LookTo(main.transform.position, OnTrashReady);
    }

    void OnTrashReached()
    {
        comp.GrabObject(target_trash.gameObject);
        comp.GoToFront(main.transform, companion_front_dis, OnTrashBring);
    }

    /// <summary>
    /// Ignored while the companion is busy. Otherwise the companion walks to the residue, and
    /// OnTrashReached, OnTrashBring, OnTrashReady and OnTrashRaised follow in turn through
    /// callbacks.
    /// </summary>
    public void OnTrashTouched(Trash p)
    {
        if (comp.isBussy()) return;
        hl_active = false;
        residues[p.index] = null;
        target_trash = p;
        Vector3 dif = p.transform.position - main.transform.position;
        if (dif.magnitude > residue_displace_distance)
        {
            Vector3 pp = p.transform.position;
            pp.y = main.transform.position.y;
        }
        comp.GoTo(p.transform.position, OnTrashReached);
        if (touch_wave_obj != null)
        {
            GameObject wave = Instantiate(touch_wave_obj);


            Vector3 forw = main.transform.forward;
            Vector3 front = forw.normalized;

            // Defines a plane facing the camera, touch_wave_distance in front of it, as Dot(front,
            // X) + k = 0.
            float k = -Vector3.Dot(front, main.transform.position + front * touch_wave_distance);

            Vector3 hl_pos = p.transform.position;

            Vector3 look = main.transform.position - hl_pos;

            // Intersects the line from the residue toward the camera with that plane. Camera at
            // origin facing +Z with distance 1 and residue at (2, 0, 4) gives t = 0.75 and a wave
            // at (0.5, 0, 1).
            float t = -(Vector3.Dot(front, hl_pos) + k) / Vector3.Dot(front, look);
            Vector3 pry = hl_pos + look * t;

            wave.transform.position = pry;
            wave.transform.LookAt(main.transform);
        }
    }

    /// <summary>
    /// Approximates a bounding sphere from all child renderers: the centre is the mean of their
    /// bounds centres, and the radius is the farthest centre distance plus that bounds'
    /// half-diagonal. Needs at least one Renderer.
    /// </summary>
    BoundingSphere ComputeBS(GameObject o)
    {
        BoundingSphere r = new BoundingSphere();

        Renderer[] rends = o.GetComponentsInChildren<Renderer>();
        Vector3 center = Vector3.zero;
        foreach (Renderer v in rends)
        {
            center += v.bounds.center;
        }
        center /= rends.Length;
        float maxDist = 0;
        foreach (Renderer v in rends)
        {
            float tdis = (v.bounds.center - center).magnitude + v.bounds.extents.magnitude;
            if (tdis > maxDist)
                maxDist = tdis;
        }

        // Returned in the object's local space; dividing by localScale.x treats the scale as
        // uniform.
        r.position = o.transform.worldToLocalMatrix.MultiplyPoint(center);
        r.radius = maxDist / o.transform.localScale.x;
        return (r);
    }

    public void OnTrashRaised()
    {
        // type and ri were stored on the Trash in SetResidueTypes, so the same definition is
        // looked up here for a fresh, unscaled copy.
        ResidueDef def = residue_types[target_trash.type].residues[target_trash.ri];
        GameObject g = Instantiate(def.prefab);
        trashTypeIdCard = GetAchievementCardByTypeTrash(residue_types[target_trash.type].name);
        trashNameSelected = def.nameTrash;

        BoundingSphere cation = ComputeBS(g);
        AudioSource sc = g.AddComponent<AudioSource>();
        // The spoken name of the waste comes from the asset bundle when an ABManager exists,
        // otherwise from Resources.
        sc.clip = ABManager.GetInstance() != null ? 
            ABManager.GetInstance().GetAsset<AudioClip>("/" + WelveLorInfo.GetLanguage() + "/Sounds/Wastes/" + def.audio_name)
            : Resources.Load<AudioClip>("AssetBundle/Challenges/NAT_KIN_1_Recycle/" + WelveLorInfo.GetLanguage()
            + "/Sounds/Wastes/" + def.audio_name);

        tr_2d = g.AddComponent<Trash2D>();
        tr_2d.type = target_trash.type;
        Destroy(target_trash.gameObject);
        transparent_plane.SetActive(true);
        tr_2d.transform.SetParent(container_parent.transform);
        tr_2d.transform.position = trash_up.transform.position;

        // Same sizing rule as in the world, using r2d_size. The bounding sphere was taken before
        // the scale was applied.
        float s = r2d_size / cation.radius;
        tr_2d.transform.localScale = new Vector3(s, s, s);
        // Records the start position after reparenting, so it is local to container_parent.
        tr_2d.src_pos = tr_2d.transform.localPosition;
        tr_2d.mov_scale = mov_fac;
        tr_2d.par = this;
        tr_2d.cam = cam;
        tr_2d.cset = container_parent.GetComponent<ContainerSet>();
        SphereCollider sc2 = g.AddComponent<SphereCollider>();
        sc2.center = cation.position;
        sc2.radius = cation.radius;
        sc2.isTrigger = true;
        // Unity reports trigger contacts only when one of the objects has a Rigidbody; kinematic
        // and gravity-free keeps physics from moving it.
        Rigidbody r = g.AddComponent<Rigidbody>();
        r.isKinematic = true;
        r.useGravity = false;

        if (arp != null)
        {
            Destroy(arp.gameObject);
        }

        // Arrows from the raised trash to every container's arrow_target, grouped under the camera
        // so OnCorrectContainer or the next raise can remove them in one Destroy.
        arp = new GameObject();
        arp.transform.SetParent(main.transform);

        for (int i = 0; i < cons.Length; i++)
        {
            Container cr = cons[i];
            SpaceArrow a = Instantiate(link_prefab);
            a.SetPoints(tr_2d.transform.position, cr.arrow_target.position, 0.35f);
            a.transform.SetParent(arp.transform);
        }
        tr_2d.arrows_go = arp;
        

        comp.paused_avoid = true;
    }

    public void OnTrashReady()
    {
        comp.RaiseTrash(OnTrashRaised);
    }



    private abstract class RecycleLevel
    {
        public abstract void Gen(Challenge_NAT_KIN_1_Recycle p);
    }

    private class Level1 : RecycleLevel
    {
        public override void Gen(Challenge_NAT_KIN_1_Recycle p)
        {
            // Organic and plastic: four residues close to the start.
            p.SetResidueTypes(new int[] { 0, 3 }, 4, p.residues_near);
            p.SeparateResidues();
        }
    }

    private class Level2 : RecycleLevel
    {
        public override void Gen(Challenge_NAT_KIN_1_Recycle p)
        {
            // Organic, plastic and metal with six residues. Twice, a random residue is moved to
            // horizontal distance residues_far from the world origin; the same one can be chosen
            // twice.
            float dis = p.residues_far;
            p.SetResidueTypes(new int[] { 0, 3, 2 }, 6, p.residues_near);
            for (int i = 0; i < 2; i++)
            {
                float a = UnityEngine.Random.Range(0f, 180f);
                Vector3 N = new Vector3(dis * Mathf.Sin(a), 100, dis * Mathf.Cos(a));
                p.MoveRes(UnityEngine.Random.Range(0, p.residues.Length), N);
            }
            p.SeparateResidues();
        }
    }

    private class Level3 : RecycleLevel
    {
        public override void Gen(Challenge_NAT_KIN_1_Recycle p)
        {
            float dis = p.residues_far;
            // Paper, organic, plastic and metal with eight residues, four random relocations to
            // residues_far.
            p.SetResidueTypes(new int[] { 4, 0, 3, 2 }, 8, p.residues_near);
            for (int i = 0; i < 4; i++)
            {
                float a = UnityEngine.Random.Range(0f, 180f);
                Vector3 N = new Vector3(dis * Mathf.Sin(a), 100, dis * Mathf.Cos(a));
                p.MoveRes(UnityEngine.Random.Range(0, p.residues.Length), N);
            }
            p.SeparateResidues();
        }
    }

    private class Level4 : RecycleLevel
    {
        public override void Gen(Challenge_NAT_KIN_1_Recycle p)
        {
            // All five types with ten residues scattered across the wider residues_far range.
            p.SetResidueTypes(new int[] { 1, 4, 0, 3, 2 }, 10, p.residues_far);
            p.SeparateResidues();
        }
    }

}
