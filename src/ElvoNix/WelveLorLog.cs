/*
 * Serializable log records for child changes, challenge attempts, collected experiences and coins,
 * all held in one WelveLorLogs object stored at DataController.instance.logs. The static helpers
 * work on that shared instance. HaveLogs creates the container and any missing list it reaches,
 * then reports whether any list has entries. ChangeChildIdInLogs rewrites a child id in child and
 * challenge entries. DeletedChildLogs removes a deleted child's entries and then calls
 * SaveUserLogs. Each challenge entry holds a Challenge_Attempt, whose options_data keeps one
 * AchievementCardLog per card, each with its own list of QuestionDataLog counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ElvoNix
{
    [System.Serializable]
    public class WelveLorLog
    {
        public System.DateTime date;
        public string childId;
    }

    /// <summary>
    /// Holds the four log lists. The constructor starts each list empty, but HaveLogs still checks
    /// every list for null and replaces a null list with an empty one.
    /// </summary>
    [System.Serializable]
    public class WelveLorLogs
    {
        public List<WelveLorLog_CHILD> childrenlogs;
        public List<WelveLorLog_CHALLENGE_PLAYED> challengesPlayedLogs;
        public List<WelveLorLog_EXP> experiencesCollectedLogs;
        public List<WelveLorLog_COINS> coinsLogs;

        public WelveLorLogs()
        {
            childrenlogs = new List<WelveLorLog_CHILD>();
            challengesPlayedLogs = new List<WelveLorLog_CHALLENGE_PLAYED>();
            experiencesCollectedLogs = new List<WelveLorLog_EXP>();
            coinsLogs = new List<WelveLorLog_COINS>();
        }

        /// <summary>
        /// Returns true at the first non-empty list, checked in this order: children, experiences,
        /// challenges played, coins. The first two lists are checked only when USER_TYPE_APP equals
        /// "PARENT". Because the method returns early, a null list that comes after the first
        /// non-empty one stays null for that call. Example: a non-parent with one coin entry and a
        /// null challenge list gets the challenge list created, then returns true at coins.
        /// </summary>
        public static bool HaveLogs()
        {
            // Creates the shared container on first use, so none of the checks below dereferences
            // null.
            if (DataController.instance.logs == null)
            {
                DataController.instance.logs = new WelveLorLogs();
            }

            //only for the PARENT
            if (WelveLorInfo.USER_TYPE_APP.Equals("PARENT"))
            {
                if (DataController.instance.logs.childrenlogs != null)
                {
                    if (DataController.instance.logs.childrenlogs.Count > 0)
                    {
                        return true;
                    }
                }
                else
                {
                    DataController.instance.logs.childrenlogs = new List<WelveLorLog_CHILD>();
                }
                if (DataController.instance.logs.experiencesCollectedLogs != null)
                {
                    if (DataController.instance.logs.experiencesCollectedLogs.Count > 0)
                    {
                        return true;
                    }
                }
                else
                {
                    DataController.instance.logs.experiencesCollectedLogs = new List<WelveLorLog_EXP>();
                }
            }
            //only for the PARENT


            if (DataController.instance.logs.challengesPlayedLogs != null)
            {
                if (DataController.instance.logs.challengesPlayedLogs.Count > 0)
                {
                    return true;
                }
            }
            else
            {
                DataController.instance.logs.challengesPlayedLogs = new List<WelveLorLog_CHALLENGE_PLAYED>();
            }

            if (DataController.instance.logs.coinsLogs != null)
            {
                if (DataController.instance.logs.coinsLogs.Count > 0)
                {
                    return true;
                }
            }
            else
            {
                DataController.instance.logs.coinsLogs = new List<WelveLorLog_COINS>();
            }
            return false;
        }

        /// <summary>
        /// Replaces oldId with newId in every child entry and every challenge-played entry;
        /// experience and coin entries are left as they are. Both lists must be non-null before the
        /// loops run, for example after HaveLogs has been called.
        /// </summary>
        public static void ChangeChildIdInLogs(string oldId, string newId)
        {
            Debug.Log("<log><children> = ChangeChildIdInLogs");
            Debug.LogWarning("<log><children> - CHILDREN LOGS");
            foreach (var l in DataController.instance.logs.childrenlogs)
            {
                if (l.child.id.Equals(oldId))
                {
                    l.child.id = newId;
                }
            }
            Debug.LogWarning("<log><children> - CHALLENGE PLAYED LOGS");
            foreach (var l in DataController.instance.logs.challengesPlayedLogs)
            {
                if (l.child_id.Equals(oldId))
                {
                    l.child_id = newId;
                }
            }
        }

        /// <summary>
        /// Coroutine that removes one child's entries from the shared logs, saves them and then
        /// reports true through action. All the work runs before the first yield, so the callback
        /// fires on the coroutine's first step.
        /// </summary>
        public static IEnumerator DeletedChildLogs(string id, System.Action<bool> action)
        {

            Debug.Log("<log><children> = DeletedChildLogs " + id);
            var isBeenCreatedInSession = false;
            //remove child logs (only 'add', 'deleted' remains)
            for (var i = DataController.instance.logs.childrenlogs.Count - 1; i >= 0; i--)
            {
                if (DataController.instance.logs.childrenlogs[i].child.id.Equals(id) && DataController.instance.logs.childrenlogs[i].type.Equals("add"))
                {
                    DataController.instance.logs.childrenlogs.RemoveAt(i);
                    isBeenCreatedInSession = true;
                }
            }

            // Second pass: if an "add" entry was found, every remaining entry for the child is
            // removed; otherwise every entry except "deleted" ones is removed. Example: [add,
            // deleted] leaves nothing, while [any other type, deleted] leaves only the deleted
            // entry.
            for (var i = DataController.instance.logs.childrenlogs.Count - 1; i >= 0; i--)
            {
                if (isBeenCreatedInSession)
                {
                    if (DataController.instance.logs.childrenlogs[i].child.id.Equals(id))
                    {
                        DataController.instance.logs.childrenlogs.RemoveAt(i);
                    }
                }
                else
                {
                    if (DataController.instance.logs.childrenlogs[i].child.id.Equals(id) && !DataController.instance.logs.childrenlogs[i].type.Equals("deleted"))
                    {
                        DataController.instance.logs.childrenlogs.RemoveAt(i);
                    }
                }
            }

            // remove challenge logs
            for (var i = DataController.instance.logs.challengesPlayedLogs.Count - 1; i >= 0; i--)
            {
                if (DataController.instance.logs.challengesPlayedLogs[i].child_id.Equals(id))
                {
                    DataController.instance.logs.challengesPlayedLogs.RemoveAt(i);
                }
            }
            // The trimmed lists are saved before the caller is notified.
            DataController.instance.SaveUserLogs();
            action.Invoke(true);
            yield return new WaitForSeconds(0f);
        }
    }


    [System.Serializable]
    public class WelveLorLog_CHALLENGE_PLAYED
    {
        public string child_id;
        public Challenge_Attempt challenge_attempt;

        /// <summary>
        /// Records the current DataController.cxMode, lowercased, as the book. It also stores
        /// duration 0, the local current time as a string and an empty card list; completed starts
        /// at 0 through the optional parameter.
        /// </summary>
        public WelveLorLog_CHALLENGE_PLAYED(string cid, string chSlug)
        {
            child_id = cid;
            challenge_attempt = new Challenge_Attempt(DataController.cxMode.ToString().ToLower(), 0, System.DateTime.Now.ToString(), chSlug, new List<AchievementCardLog>());
            // book, duration, date, challenge_slug, acl
        }

        public WelveLorLog_CHALLENGE_PLAYED()
        {
            child_id = "";
            challenge_attempt = new Challenge_Attempt("", 0, "", "", new List<AchievementCardLog>());
        }

        /// <summary>
        /// Sets the int flag to 1; nothing in the shown code sets it back to 0.
        /// </summary>
        public void SetCompleted()
        {
            challenge_attempt.completed = 1;

        }
    }

    [System.Serializable]
    public class Challenge_Attempt
    {
        public string cx_book;
        public int duration;
        public string date;
        public string challenge_slug;
        public List<AchievementCardLog> options_data;
        public int completed;

        public Challenge_Attempt()
        {
            this.cx_book = "";
            this.duration = 0;
            this.date = "";
            this.challenge_slug = "";
            this.options_data = new List<AchievementCardLog>();
            this.completed = 0;

        }

        /// <summary>
        /// options_data keeps the passed list object itself, so later changes to that list show up
        /// in the attempt.
        /// </summary>
        public Challenge_Attempt(string book, int d, string dt, string cs, List<AchievementCardLog> acl, int cd = 0)
        {
            this.cx_book = book;
            this.duration = d;
            this.date = dt;
            this.challenge_slug = cs;
            this.options_data = acl;
            this.completed = cd;
        }
    }

    [System.Serializable]
    public class AchievementCardLog
    {
        public string card_slug;
        public List<QuestionDataLog> options;
        /// <summary>
        /// Starts with an empty list for this card's question counts.
        /// </summary>
        public AchievementCardLog(string id)
        {
            this.card_slug = id;
            this.options = new List<QuestionDataLog>();
        }
    }

    [System.Serializable]
    public class QuestionDataLog
    {
        public string name;
        public int attempts;
        public int success;
        public QuestionDataLog(string q, int att, int suc)
        {
            this.name = q;
            this.attempts = att;
            this.success = suc;
        }
    }

    [System.Serializable]
    public class WelveLorLog_CHILD
    {
        /// <summary>
        /// Entry kind; DeletedChildLogs compares it against "add" and "deleted".
        /// </summary>
        public string type;
        public Children child;
        public System.DateTime date;

        /// <summary>
        /// Every constructor stamps date with the local current time. This overload and the id-only
        /// one each build a new Children that holds the given values.
        /// </summary>
        public WelveLorLog_CHILD(string id, string name, string type)
        {
            this.date = System.DateTime.Now;
            this.child = new Children();
            this.child.id = id;
            this.child.name = name;
            this.type = type;
        }

        public WelveLorLog_CHILD(string id, string type)
        {
            this.date = System.DateTime.Now;
            this.child = new Children();
            this.child.id = id;
            this.type = type;
        }

        public WelveLorLog_CHILD(Children child, string type)
        {
            this.date = System.DateTime.Now;
            this.child = child;
            this.type = type;
        }

        /// <summary>
        /// Scans from the end, so the latest entry for the id is the one found; returns 0 when no
        /// entry matches.
        /// </summary>
        public static int GetPositionLogChild(string id)
        {
            for (var i = DataController.instance.logs.childrenlogs.Count - 1; i >= 0; i--)
            {
                if (DataController.instance.logs.childrenlogs[i].child.id.Equals(id))
                {
                    return i;
                }
            }
            return 0;
        }
    }

    [System.Serializable]
    public class WelveLorLog_EXP
    {
        public List<string> experiences;

        public WelveLorLog_EXP()
        {
            experiences = new List<string>();
        }
    }

    [System.Serializable]
    public class WelveLorLog_COINS
    {
        public string id;
        public int coins;
        public WelveLorLog_COINS(string s, int c)
        {
            this.id = s;
            this.coins = c;
        }
    }
}
