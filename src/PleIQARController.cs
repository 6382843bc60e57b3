using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RalraRa;

/// <summary>
/// The AR markers of every product and the checks made when one is found. The marker sets (cube
/// faces, book pages, Calbenix and partner markers) are static and read from the marker list in
/// Resources (TRACKABLES_RESOURCE), again whenever needSetTrackables is set: PleIQDataTrackable
/// picks an experience by comparing the found marker's name with them. IsPartOfItem decides from
/// the user's codes whether the found marker belongs to a product the user owns, and
/// EnableExperience admits a marker to the list of markers in tracking. The inspector fields are
/// the shared prefabs and materials the experiences use.
/// </summary>
/// <remarks>
/// The marker list is JSON: {"groups":[{"group":"Cube1","markers":[{"key":"A","trackable":
/// "cube_01_letter_a","slug":"apple"}]}, {"group":"CX_TLN1","markers":[{"key":"0","trackable":
/// "...","book":"TLN1","page":3}]}], "relationships":[{"slug1":"apple","slug2":"bee"}]}. A group is
/// named after the static field it fills; a cube key is the face character, any other key the
/// index the experience code uses. For books and Calbenix sets, book is the product slug (TLN1,
/// CAL20, APLA1, ...) whose licence the marker needs. Relationships link two cube faces by the
/// slugs of their objects.
/// </remarks>
public class PleIQARController : MonoBehaviour
{
    public const string TRACKABLES_RESOURCE = "Trackables/trackables";

    public static PleIQARController instance;

    /// <summary>
    /// Set by whoever changes the AR mode or product; the marker sets are read again on the next
    /// frame.
    /// </summary>
    public static bool needSetTrackables = false;

    /// <summary>
    /// True while an AR challenge (3D colouring, modelling clay) shows experiences inside it.
    /// </summary>
    public static bool arInChallenge = false;

    public static ARTELMODE specificModeCalbenix;

    /// <summary>
    /// The "aim at the marker" overlay of the Calbenix AR views, hidden while a marker is tracked.
    /// </summary>
    public static GameObject maskTargetAux;

    // ---- Cubes (face character -> marker)
    public static WelveLorCube Cube1, Cube2, Cube3, Cube4, Cube5, Cube6, Cube7, Cube8;
    public static List<Node> cubeNodes = new List<Node>();

    // ---- Books (index -> page marker)
    public static WelveLorBookCX CX_COVERS, CX_OTHERS, CX_TV, CX_CFIL, CX_QUADAVIK,
        CX_TLN1, CX_TLN2, CX_LNN1, CX_LNN2, CX_BN3, CX_JCS1, CX_JCS2, CX_JCS3,
        CX_CAL11, CX_CAL12, CX_CAL20, CX_CAL30, CX_CAL40, CX_VAL1, CX_FSC45, CX_FSC56;

    // ---- Calbenix products (index -> marker)
    public static WelveLorCalbenix PlaCalbenix, TemCalbenix, ColCalbenix, MarCalbenix, BloCalbenix, Coloring3D,
        CoverPets, DivPetsCalbenix, BasPetsCalbenix, SetPetsCalbenix, FunPetsCalbenix, StiPetsCalbenix, PuzPetsCalbenix;

    // ---- Partner and promotion markers
    public static WelveLorAfla Afla;
    public static WelveLorDino DINO;

    public GameObject companionPreprocessed;
    public GameObject handHint;
    public GameObject objVisualLoaderExp;
    [HideInInspector]
    public GameObject objectCreated;
    public Material redMaterial;
    public Material blueMaterial;
    public Light lightAR;

    [Serializable]
    class MarkerData
    {
        public string key;
        public string trackable;
        public string slug;
        public string book;
        public int page;
    }

    [Serializable]
    class GroupData
    {
        public string group;
        public MarkerData[] markers;
    }

    [Serializable]
    class RelationData
    {
        public string slug1;
        public string slug2;
    }

    [Serializable]
    class TrackablesData
    {
        public GroupData[] groups;
        public RelationData[] relationships;
    }

    static FieldInfo[] GroupFields
    {
        get
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            foreach (FieldInfo f in typeof(PleIQARController).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (typeof(WelveLorGroup).IsAssignableFrom(f.FieldType))
                    fields.Add(f);
            }
            return fields.ToArray();
        }
    }

    void Awake()
    {
        instance = this;
        SetTrackables();
    }

    void Update()
    {
        if (needSetTrackables)
        {
            needSetTrackables = false;
            SetTrackables();
        }
    }

    /// <summary>
    /// Reads the marker sets from the marker list. A set the list does not hold stays null, except
    /// the cubes, which are always there (empty when not listed).
    /// </summary>
    static void SetTrackables()
    {
        foreach (FieldInfo f in GroupFields)
            f.SetValue(null, null);
        cubeNodes = new List<Node>();
        Relationship.relationships = new List<Relationship>();

        TextAsset text = Resources.Load<TextAsset>(TRACKABLES_RESOURCE);
        TrackablesData data = text != null ? JsonUtility.FromJson<TrackablesData>(text.text) : null;
        if (data == null || data.groups == null)
            Debug.LogWarning("<ar><trackables> - No marker list at Resources/" + TRACKABLES_RESOURCE);
        else
        {
            foreach (GroupData g in data.groups)
                SetGroup(g);
        }

        Cube1 = Cube1 ?? new WelveLorCube();
        Cube2 = Cube2 ?? new WelveLorCube();
        Cube3 = Cube3 ?? new WelveLorCube();
        Cube4 = Cube4 ?? new WelveLorCube();
        Cube5 = Cube5 ?? new WelveLorCube();
        Cube6 = Cube6 ?? new WelveLorCube();
        Cube7 = Cube7 ?? new WelveLorCube();
        Cube8 = Cube8 ?? new WelveLorCube();

        if (data != null && data.relationships != null)
        {
            foreach (RelationData r in data.relationships)
            {
                Node n1 = Relationship.GetNodeBySlug(r.slug1);
                Node n2 = Relationship.GetNodeBySlug(r.slug2);
                if (n1 != null && n2 != null)
                    Relationship.relationships.Add(new Relationship(n1, n2));
            }
        }
        Debug.Log("<ar><trackables> - SetTrackables() " + cubeNodes.Count + " cube faces");
    }

    static void SetGroup(GroupData g)
    {
        FieldInfo field = typeof(PleIQARController).GetField(g.group, BindingFlags.Public | BindingFlags.Static);
        if (field == null || !typeof(WelveLorGroup).IsAssignableFrom(field.FieldType))
        {
            Debug.LogWarning("<ar><trackables> - Unknown marker set " + g.group);
            return;
        }

        object group = Activator.CreateInstance(field.FieldType);
        foreach (MarkerData m in g.markers ?? new MarkerData[0])
        {
            if (group is WelveLorCube cube)
            {
                cube.trackables[m.key[0]] = m.trackable;
                if (!string.IsNullOrEmpty(m.slug))
                    cubeNodes.Add(new Node(m.trackable, m.key[0], m.slug));
            }
            else if (group is WelveLorBookCX book)
                book.trackables[int.Parse(m.key)] = new InfoPage(m.page, m.trackable, m.book);
            else if (group is WelveLorCalbenix calbenix)
                calbenix.trackables[int.Parse(m.key)] = new InfoPage(m.page, m.trackable, m.book);
            else if (group is WelveLorAfla afla)
                afla.trackables[int.Parse(m.key)] = m.trackable;
            else if (group is WelveLorDino dino)
                dino.trackables[int.Parse(m.key)] = m.trackable;
        }
        field.SetValue(null, group);
    }

    /// <summary>
    /// Makes sure every book set exists for the experiences list, empty for a book the marker list
    /// does not hold.
    /// </summary>
    public void SetBravefenBooksInfo()
    {
        foreach (FieldInfo f in GroupFields)
        {
            if (f.FieldType == typeof(WelveLorBookCX) && f.GetValue(null) == null)
                f.SetValue(null, new WelveLorBookCX());
        }
    }

    /// <summary>
    /// True when the marker just found (PleIQDataTrackable.trackableFound) belongs to a product the
    /// user owns: cube faces need cubes among the user's codes (a school has them; the free trial
    /// plays the printable cube templates; in book mode the open book's licence covers its cube
    /// content), book pages need a running licence of their book, Calbenix markers the purchased
    /// product, the partner marker its own mode and the dinosaur markers the Eldalin edition.
    /// A marker in no set belongs to nothing.
    /// </summary>
    public bool IsPartOfItem()
    {
        string found = PleIQDataTrackable.trackableFound;
        if (string.IsNullOrEmpty(found))
            return false;

        foreach (FieldInfo f in GroupFields)
        {
            object group = f.GetValue(null);
            if (group is WelveLorCube cube)
            {
                if (cube.trackables.ContainsValue(found) && OwnsCubes())
                    return true;
            }
            else if (group is WelveLorBookCX book)
            {
                // A page listed under another book than its marker's own (the set's name after "CX_"; a set that
                // names no book lists only its own) opens only in that book's mode.
                string own = f.Name.Substring(3);
                foreach (InfoPage page in book.trackables.Values)
                {
                    if (page != null && page.nameTrackable == found && OwnsBook(page.book) && (page.book.StartsWith(own) ||
                        DataController.instance.GetCXMode(own) == CXMODE.NULL || DataController.cxMode.ToString() == page.book))
                        return true;
                }
            }
            else if (group is WelveLorCalbenix calbenix)
            {
                foreach (InfoPage page in calbenix.trackables.Values)
                {
                    if (page != null && page.nameTrackable == found && OwnsCalbenix(page.book))
                        return true;
                }
            }
            else if (group is WelveLorAfla afla)
            {
                if (afla.trackables.ContainsValue(found) && DataController.appType == APPTYPE.AFLA)
                    return true;
            }
            else if (group is WelveLorDino dino)
            {
                if (dino.trackables.ContainsValue(found) && DataController.instance.IsEnabledForEldalinMode())
                    return true;
            }
        }
        Debug.Log("<ar><license> - IsPartOfItem() - not owned: " + found);
        return false;
    }

    static bool OwnsCubes()
    {
        if (DataController.instance.InTrialdMode())
            return true;
        if (DataController.instance.HavePleIQCubesByCodes())
            return true;
        return DataController.appType == APPTYPE.CX && OwnsBook(DataController.cxMode.ToString());
    }

    static bool OwnsBook(string book)
    {
        if (string.IsNullOrEmpty(book) || DataController.instance.GetCXMode(book) == CXMODE.NULL)
            return false;
        if (DataController.instance.IsASchool())
            return DataController.instance.HaveItem(book);
        if (DataController.instance.parent == null)
            return false;
        STATUS_LICENSE status = DataController.instance.parent.GetStatusLicenseBook(book);
        return status == STATUS_LICENSE.ACTIVED || status == STATUS_LICENSE.TO_EXPIRED;
    }

    static bool OwnsCalbenix(string product)
    {
        if (string.IsNullOrEmpty(product) || DataController.instance.IsASchool() || DataController.instance.parent == null)
            return false;
        return DataController.instance.parent.GetStatusLicenseCalbenix(product) == STATUS_LICENSE.ACTIVED;
    }

    /// <summary>
    /// Adds the marker to the markers in tracking. False when it is there already, so a repeated
    /// found report for a marker in view does not launch its experience twice.
    /// </summary>
    public bool EnableExperience(string trackable)
    {
        if (AlreadyExistsInTrackablesList(trackable))
            return false;
        PleIQDataTrackable.trackableInTracking.Add(trackable);
        return true;
    }

    public static bool AlreadyExistsInTrackablesList(string trackable)
    {
        return PleIQDataTrackable.trackableInTracking.Contains(trackable);
    }

    /// <summary>
    /// Records the object shown on a cube face as in tracking, and tells whether two or more cube
    /// faces are in tracking, which is when their objects may link.
    /// </summary>
    public static bool AreCubesInTracking(string slugObject)
    {
        if (!string.IsNullOrEmpty(slugObject) && !PleIQDataTrackable.slugsObjectsInTracking.Contains(slugObject))
            PleIQDataTrackable.slugsObjectsInTracking.Add(slugObject);

        int cubeFaces = 0;
        foreach (string t in PleIQDataTrackable.trackableInTracking)
        {
            foreach (Node n in cubeNodes)
            {
                if (n.nameTrackable == t)
                {
                    cubeFaces++;
                    break;
                }
            }
        }
        return cubeFaces >= 2;
    }

    /// <summary>
    /// True when the found marker is one of the FIL book-fair markers, shown in book mode like a
    /// cube experience.
    /// </summary>
    public bool IsAExpCubeFIL1()
    {
        return IsFILMarker(PleIQDataTrackable.trackableFound);
    }

    /// <summary>
    /// True when the found marker is one of the FIL book-fair markers. In cube mode they take no
    /// numbered cube slot (their names hold digits of the year) and use the book hubs.
    /// </summary>
    public bool IsAExpCubeFIL2()
    {
        return IsFILMarker(PleIQDataTrackable.trackableFound);
    }

    static bool IsFILMarker(string trackable)
    {
        if (CX_CFIL == null || string.IsNullOrEmpty(trackable))
            return false;
        foreach (InfoPage page in CX_CFIL.trackables.Values)
        {
            if (page != null && page.nameTrackable == trackable)
                return true;
        }
        return false;
    }
}
