// The pets', Calbenix art and visual, interpersonal and intrapersonal challenges of the catalogue, played from their cards
// as a child plays them (a wrong answer first where there is one, then right ones) to their completed screen and back to Main.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayedPetsTests
{
    static object Get(object o, string field) => o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    static void Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);

    // The dogs by size: a dog picked up and let go where it was (the order still wrong), then each dog out of its place
    // dragged onto the one whose place it takes (the engine's mouse hit on the dog, their bodies' collision) and let go.
    [Fact]
    public void TheDogsBySizePlayToTheirEnd()
    {
        Play.FreshDevice("dogs");
        Play.ParentInMain();
        bool wrong = false;
        Play.ToTheEnd("VIS_KIN_Order_Size_Dogs_1", () =>
        {
            var game = Challenge_VIS_KIN_Order_Size_Dogs_1.instance;
            if (game == null || game.blockInteraction) return;
            var dogs = game.container3d.Cast<Transform>().Select(t => t.GetComponent<Challenge_VIS_KIN_Dog>()).ToList();
            if (dogs.Count == 0 || dogs.Any(d => d == null || d.order < 0)) return;
            int i = dogs.FindIndex(d => d.order != dogs.IndexOf(d));
            if (i < 0) return;
            var dog = dogs[i];
            Call(dog, "OnMouseDown");
            if (wrong)
            {
                var collision = new Collision();
                typeof(Collision).GetProperty("collider").SetValue(collision, dogs.First(d => d.order == i).GetComponentInChildren<Collider>());
                Call(dog, "OnCollisionEnter", collision);
            }
            wrong = true;
            Call(dog, "OnMouseUp");
        });
    }
}
