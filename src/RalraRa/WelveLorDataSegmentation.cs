/*
 * Data model for AR tracking. Node ties a trackable name and letter to an object slug, the group
 * classes map letters or page numbers to trackables, and Relationship links two nodes.
 * Relationship's static members hold shared state: the pool of known relationships, the nodes
 * currently in use and the last relationship activated. NewReviewRelationship matches tracked
 * trackables to cube nodes, activates at most one inactive relationship whose two nodes are both
 * present, and spawns a CubeLink connection for it. The reset methods clear the actived flag
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RalraRa
{
    public class Node
    {

        #region members
        public string objectTrackable;
        public string nameTrackable;
        public char letter;
        public string slugObject;
        public List<Relationship> relationships = new List<Relationship>();

        #endregion

        #region constructors

        /// <summary>
        /// objectTrackable and nameTrackable both take nt. SetConnection later uses objectTrackable
        /// to find the scene object by name and takes its last character as the link letter.
        /// </summary>
        public Node(string nt, char lt, string s)
        {
            this.objectTrackable = nt;
            this.nameTrackable = nt;
            this.letter = lt;
            this.slugObject = s;
        }
        #endregion
    }

    /// <summary>
    /// Shared flags for all trackable groups; the subclasses differ only in how their trackables
    /// dictionary is keyed.
    /// </summary>
    public class WelveLorGroup
    {
        public bool experienceInCube;
        public string currentExpInCube;
    }
    public class WelveLorCube : WelveLorGroup
    {
        /// <summary>
        /// Keyed by letter, unlike the page-number keys of the other groups.
        /// </summary>
        public Dictionary<char, string> trackables = new Dictionary<char, string>();
    }
    public class WelveLorBook : WelveLorGroup
    {
        public Dictionary<int, string> trackables = new Dictionary<int, string>();
    }
    public class WelveLorBookCX : WelveLorGroup
    {
        public Dictionary<int, InfoPage> trackables = new Dictionary<int, InfoPage>();
    }
    public class PleIQJA : WelveLorGroup
    {
        public Dictionary<int, string> trackables = new Dictionary<int, string>();
    }

    public class WelveLorAfla : WelveLorGroup
    {
        public Dictionary<int, string> trackables = new Dictionary<int, string>();
    }

    public class WelveLorCalbenix : WelveLorGroup
    {
        public Dictionary<int, InfoPage> trackables = new Dictionary<int, InfoPage>();
    }

    public class WelveLorDino : WelveLorGroup
    {
        public Dictionary<int, string> trackables = new Dictionary<int, string>();
    }

    public class InfoPage
    {
        public string book;
        public string nameTrackable;
        public int numPage;

        public InfoPage(int np, string nt, string bk)
        {
            this.book = bk;
            this.numPage = np;
            this.nameTrackable = nt;
        }

        public string GetName()
        {
            return this.nameTrackable;
        }
    }
    public class Relationship
    {
        public string idNode1;
        public string idNode2;

        public bool actived;

        public Node node1;
        public Node node2;
        /// <summary>
        /// Last relationship activated by NewReviewRelationship; NewResetRelatioship needs it to be
        /// non-null.
        /// </summary>
        public static Relationship currentRelation;
        public static List<Node> currentNodes = new List<Node>();
        /// <summary>
        /// The pool that NewReviewRelationship searches; AddRelationships adds to node lists, not
        /// to this list.
        /// </summary>
        public static List<Relationship> relationships = new List<Relationship>();


        public Relationship() { }

        public Relationship(Node n1, Node n2)
        {
            this.node1 = n1;
            this.node2 = n2;
        }

        public Relationship(string idn1, string idn2)
        {
            this.idNode1 = idn1;
            this.idNode2 = idn2;
        }
        /// <summary>
        /// A cube node whose letter equals id1's first character stores the pair as (id1, id2).
        /// Otherwise, a node whose letter equals id2's first character stores it as (id2, id1), so
        /// each node keeps its own id first.
        /// </summary>
        public void AddRelationships(string id1, string id2)
        {

            Relationship r;
            foreach (Node n in PleIQARController.cubeNodes)
            {
                if (n.letter.Equals(id1[0]))
                {
                    r = new Relationship(id1, id2);
                    n.relationships.Add(r);
                }
                else if (n.letter.Equals(id2[0]))
                {
                    r = new Relationship(id2, id1);
                    n.relationships.Add(r);
                }
            }

        }
        /// <summary>
        /// Case-insensitive membership test against the slugs currently in tracking.
        /// </summary>
        static bool ObjectRelationshipInUse(string ns)
        {
            foreach (var s in PleIQDataTrackable.slugsObjectsInTracking)
            {
                if (s.ToLower() == ns.ToLower())
                {
                    return true;
                }
            }
            return false;
        }
        public static void NewReviewRelationship()
        {
            Debug.LogWarning("<ar><relations> = NewReviewRelationship() " + PleIQDataTrackable.slugsObjectsInTracking.Count);
            // currentNodes is rebuilt on every call. For each tracked trackable, the first cube
            // node with that name and an in-use slug is added.
            currentNodes = new List<Node>();
            for (var n = 0; n < PleIQDataTrackable.trackableInTracking.Count; n++)
            {
                var t = PleIQDataTrackable.trackableInTracking[n];

                foreach (var cn in PleIQARController.cubeNodes)
                {
                    if (cn.nameTrackable.Equals(t))
                    {
                        if (ObjectRelationshipInUse(cn.slugObject))
                        {
                            Debug.Log("<ar><relations> = Using Node:  " + cn.slugObject);
                            currentNodes.Add(cn);
                            break;
                        }
                    }

                }
            }

            bool n1exist = false;
            bool n2exist = false;

            // Only the first inactive relationship with both nodes present is activated per call;
            // any further matches wait for later calls. Slugs are compared exactly here.
            foreach (var r in relationships)
            {
                if (!r.actived)
                {
                    n1exist = false;
                    n2exist = false;
                    foreach (var n in currentNodes)
                    {
                        if (r.node1.slugObject == n.slugObject)
                            n1exist = true;

                        if (r.node2.slugObject == n.slugObject)
                            n2exist = true;

                    }
                    if (n1exist && n2exist)
                    {
                        Debug.Log("<ar><relations> = FOUND RELATION:  " + r.node1.slugObject + " " + r.node2.slugObject);
                        SetConnection(r.node1.objectTrackable, r.node2.objectTrackable);
                        currentRelation = r;
                        r.actived = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Clears actived on the last activated relationship only; connectionsActived is left
        /// unchanged.
        /// </summary>
        public static void NewResetRelatioship()
        {
            Debug.Log("<ar><relations> - NewResetRelatioship() " +
                currentRelation.node1.slugObject + " " + currentRelation.node2.slugObject);
            currentRelation.actived = false;
        }

        /// <summary>
        /// Case-insensitive letter match; returns the first node found, or null with a warning.
        /// </summary>
        static Node GetNodeByLetterNode(char letter)
        {
            foreach (var n in PleIQARController.cubeNodes)
            {
                char l1 = char.ToLower(n.letter);
                char l2 = char.ToLower(letter);

                if (char.ToLower(l1) == char.ToLower(l2))
                {
                    return n;
                }
            }

            Debug.LogWarning("<ar><relations> - GetNodeByLetterNode() - NULL for: " + letter);
            return null;
        }

        /// <summary>
        /// Clears actived on the first relationship of l1's node whose stored ids start with l1 and
        /// l2. The stored characters are lowercased but l1 and l2 are compared as given, so they
        /// must be lowercase to match.
        /// </summary>
        public static void ResetRelatioship(char l1, char l2)

        {
            Debug.Log("<ar><relations> - ResetRelatioship() " + l1 + " " + l2);



            Node nG1 = GetNodeByLetterNode(l1);

            if (nG1 != null)
            {
                foreach (var r in nG1.relationships)
                {

                    char id1 = char.ToLower(r.idNode1[0]);
                    char id2 = char.ToLower(r.idNode2[0]);

                    if (id1 == l1 && id2 == l2)
                    {
                        r.actived = false;
                        return;
                    }
                }
            }
            else
            {
                Debug.LogWarning("<ar><relations> - ResetRelatioship() - NULL node");
            }
        }

        /// <summary>
        /// Spawns a CubeLink prefab and takes each connection letter from the last character of a
        /// trackable name. Each end attaches to the named object's Character child, or to its
        /// Environment child when there is no Character; both named objects must exist in the
        /// scene.
        /// </summary>
        private static void SetConnection(string n1, string n2)
        {
            GameObject g = GameObject.Instantiate(Resources.Load("Prefabs/Relationship/CubeLink")) as GameObject;
            CubeConnection l = g.GetComponent<CubeConnection>();

            l.letterA = n1[n1.Length - 1];
            l.letterB = n2[n2.Length - 1];
            l.connectionInScene = g;

            var cx1 = GameObject.Find(n1);
            var cx2 = GameObject.Find(n2);
            if (GameObject.Find(n1).transform.Find("Character") == null)
            {
                l.a = GameObject.Find(n1).transform.Find("Environment").gameObject;
            }
            else
            {
                l.a = GameObject.Find(n1).transform.Find("Character").gameObject;
            }

            if (GameObject.Find(n2).transform.Find("Character") == null)
            {
                l.b = GameObject.Find(n2).transform.Find("Environment").gameObject;
            }
            else
            {
                l.b = GameObject.Find(n2).transform.Find("Character").gameObject;
            }
            PleIQDataTrackable.connectionsActived.Add(l);
        }

        /// <summary>
        /// Exact, case-sensitive slug match; returns null if there is none.
        /// </summary>
        public static Node GetNodeBySlug(string n)
        {
            foreach (var cn in PleIQARController.cubeNodes)
            {
                if (cn.slugObject == n)
                {
                    return cn;
                }
            }
            return null;
        }

        /// <summary>
        /// Case-sensitive, unlike GetNodeByLetterNode; returns the first match or null.
        /// </summary>
        public static Node GetNodeOfLetter(char lt)
        {
            foreach (var cn in PleIQARController.cubeNodes)
            {
                if (cn.letter.Equals(lt))
                {

                    return cn;
                }
            }
            return null;
        }
    }
}
