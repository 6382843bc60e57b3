// The monster of letters played from its catalogue card as a child plays it: a letter picked on its menu, then cookies
// dragged to the monster and let go there (the drop is judged by what the code's ray meets under it, Drag3DSimple.cs:102).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Reach;
using Object = UnityEngine.Object;

public class PlayedMonsterLettersTests
{
    // The letter A's card, then a cookie of another letter dropped on the monster, then the right cookies through the three
    // levels (capitals, small letters, both) of the four letters it plays. Its code never finishes the challenge: after the
    // fourth letter it deals no more cookies (Challenge_LIN_VIS_1_Monster_Letters.cs:766) and nothing sets finishChallenge;
    // the child leaves with the exit button, which posts the attempt. After a letter the menu scrolls to the card it last
    // took and plays it; then it takes the card on its right (ScrollRectSnap.SelectNextItem), so A is played twice.
    [Fact]
    public void TheMonsterOfLettersEatsTheCookiesOfFourLetters()
    {
        Play.FreshDevice("played-monster");
        Play.ParentInMain();
        using var exceptions = new Exceptions();
        int before = Servers.Server.Requests.Count;
        Play.OpenCard("LIN_VIS_1_Monster_Letters");
        Run.Until(() => Object.FindObjectOfType<Challenge_LIN_VIS_1_Monster_Letters>() != null, 30);
        var monster = Object.FindObjectOfType<Challenge_LIN_VIS_1_Monster_Letters>();

        bool picked = false, wrong = true;
        int wait = 0, wrongDrops = 0;
        var eaten = new HashSet<Drag3DSimple>();
        var played = new List<char>();
        var within = Run.Within(1200);
        while (Get<int>(monster, "playedLetters") < 4 && exceptions.All.Count == 0 && within())
        {
            Host.Frame();
            if (!picked)
            {
                if (!monster.canClickCard || Get<MenuCardItem[]>(monster, "letterOptions") == null) continue;
                var snapped = Object.FindObjectsOfType<ScrollRectSnapItem>().First(c => c.name == "A");
                snapped.OnPointerClick(Pointer(snapped));
                picked = true;
                continue;
            }
            // A cookie takes drops once it has started (OnMouseUp ignores them until then), and not while the monster eats.
            var cookies = Get<Drag3DSimple[]>(monster, "cookies")?.Where(c => c != null && !eaten.Contains(c)).ToArray();
            if (--wait > 0 || cookies == null || cookies.Length == 0 || cookies.Any(c => c.t == null)) continue;
            if (Get<bool>(monster, "monsterIsEating") || Get<bool>(monster, "lettersMenuShown")) continue;
            char letter = Get<char>(monster, "letterSelected");
            var cookie = cookies.FirstOrDefault(c => (c.id.ToUpper()[0] != letter) == wrong);
            if (cookie == null) continue;
            // The cookie taken, dragged over the monster and let go there.
            Press(monster.cam, cookie.transform.position, monster.monsterOfCookies.GetComponent<Collider2D>().bounds.center);
            if (wrong) wrongDrops++;
            else
            {
                eaten.Add(cookie);
                played.Add(letter);
            }
            wrong = false;
            wait = 30;
        }
        exceptions.None();
        Assert.Equal(4, Get<int>(monster, "playedLetters"));
        Assert.Equal(1, wrongDrops);
        // Four letters of three levels, two cookies a level.
        Assert.Equal(24, eaten.Count);
        // A twice, then the cards on its right in the menu's order.
        var menu = Get<MenuCardItem[]>(monster, "letterOptions").Select(c => c.itemId[0]).ToList();
        Assert.Equal(new[] { 0, 0, 1, 2 }.Select(i => menu[(menu.IndexOf('A') + i) % menu.Count]), played.Where((_, i) => i % 6 == 0));

        // No more cookies come, and the challenge is not finished.
        Host.Run(600);
        Assert.DoesNotContain(Get<Drag3DSimple[]>(monster, "cookies"), c => c != null);
        Assert.False(ChallengeController.instance.finishChallenge);

        Play.Leave(before);
        exceptions.None();
    }
}
