// The maths, nature, music, visual and interpersonal challenges of the catalogue, played from their cards as a child plays
// them (a wrong answer first where there is one, then right ones) to their completed screen and back to Main.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayedMathNatureTests
{
    static object Get(object o, string field) => o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    static void Set(object o, string field, object value) => o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
    static void Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);

    // The rings: a throw that misses, then throws at a tower still open (the companion's aim hits it: the engine's raycast);
    // a ring arriving at its tower enters its trigger.
    [Fact]
    public void TheRingsPlayToTheirEnd()
    {
        Play.FreshDevice("rings");
        Play.ParentInMain();
        bool missed = false;
        Play.ToTheEnd("MAT_VIS_1_Rings", () =>
        {
            var rings = Challenge_MAT_VIS_1_Rings.instance;
            if (rings == null || rings.gameStatus != Challenge_MAT_VIS_1_Rings.GAME_STATUS.Playing || !(bool)Get(rings, "canTrow")) return;
            var ring = Object.FindObjectOfType<RIN_Ring>();
            if (ring.isFlying)
            {
                if ((bool)Get(ring, "niceTrow") && Get(ring, "targetTower") is Transform aimed && aimed.GetComponent<BoxCollider>().enabled &&
                    (ring.transform.position - aimed.position).magnitude < 1.5f)
                    Call(aimed.GetComponent<RIN_Tower>(), "OnTriggerEnter", ring.GetComponent<Collider>());
                return;
            }
            var tower = rings.ringTowersList.FirstOrDefault(t => t.gameObject.activeInHierarchy && t.GetComponent<BoxCollider>().enabled);
            if (missed && tower != null)
            {
                Set(ring, "niceTrow", true);
                Set(ring, "targetPostion", tower.transform.position + new Vector3(0, 0.8f, 0));
                Set(ring, "targetTower", tower.transform);
            }
            missed = true;
            rings.PlayLaunchRing();
            ring.Trow();
        });
    }
}
