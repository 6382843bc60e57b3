// The pets', Calbenix art and visual, interpersonal and intrapersonal challenges of the catalogue, played from their cards
// as a child plays them (a wrong answer first where there is one, then right ones) to their completed screen and back to Main.
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static Reach;

public class PlayedPetsTests
{
    /// <summary>The child's way out where the challenge hides its exit button: the completed screen's exit, once it has come in.</summary>
    static void LeaveCompleted() => Play.LeaveCompleted();

    // The dogs by size: a dog pressed where the camera shows it and let go where it was (the order still wrong), then each dog
    // out of its place pressed and dragged to the place it takes, the engine's collision raised as its body meets another's
    // (each swaps with it), and let go there.
    [Fact]
    public void TheDogsBySizePlayToTheirEnd()
    {
        Play.FreshDevice("dogs");
        Play.CalbenixInMain("ADIV1");
        bool wrong = false;
        Challenge_VIS_KIN_Dog held = null;
        var place = Vector3.zero;
        var met = new System.Collections.Generic.HashSet<(Collider, Collider)>();
        Play.ToTheEnd("VIS_KIN_Order_Size_Dogs_1", () =>
        {
            var game = Challenge_VIS_KIN_Order_Size_Dogs_1.instance;
            if (game == null || game.blockInteraction) return;
            var dogs = game.container3d.Cast<Transform>().Select(t => t.GetComponent<Challenge_VIS_KIN_Dog>()).ToList();
            if (dogs.Count == 0 || dogs.Any(d => d == null || d.order < 0)) return;
            var camera = Camera.main;
            if (held != null)
            {
                var body = held.GetComponent<Collider>();
                foreach (var other in dogs.Where(d => d != held).Select(d => d.GetComponent<Collider>()))
                    if (Enters(met, body, other, -1e-3f)) { Collide(held, other); Collide(other, body); }
                if (Vector3.Distance(held.transform.position, place) < 0.01f)
                {
                    Input.SetMouseButton(0, false);
                    held = null;
                }
                else Input.SetMousePosition(camera.WorldToScreenPoint(Vector3.MoveTowards(held.transform.position, place, 0.2f)));
                return;
            }
            int i = dogs.FindIndex(d => d.order != dogs.IndexOf(d));
            if (i < 0) return;
            if (!wrong)
            {
                wrong = true;
                Press(camera, dogs[i].transform.position);
                return;
            }
            (held, place) = (dogs[i], dogs.First(d => d.order == i).transform.position);
            met.Clear();
            Input.SetMousePosition(camera.WorldToScreenPoint(held.transform.position));
            Input.SetMouseButton(0, true);
        });
    }

    /// <summary>The engine's collision message to a body from the collider it meets.</summary>
    static void Collide(Component body, Collider other)
    {
        var collision = new Collision();
        typeof(Collision).GetProperty("collider").SetValue(collision, other);
        body.gameObject.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
    }

    // The volumes and the visual patterns: a shape that is not the picture's, then the picture's shape, each round (a button
    // takes a tap once its picture is shown); then the finish button that fades in.
    [Fact]
    public void TheVolumesAndPatternsPlayToTheirEnd()
    {
        Play.FreshDevice("volumes");
        Play.CalbenixInMain("APLA1", "ATEM1");
        foreach (var slug in new[] { "VIS_KIN_Identify_Volumes_1", "VIS_KIN_Identify_Patterns_1" })
        {
            bool wrong = false;
            Play.ToTheEnd(slug, () =>
            {
                Challenge game = Object.FindObjectOfType<Challenge_VIS_KIN_Identify_Volumes_1>();
                game = game ?? Object.FindObjectOfType<VIS_KIN_Identify_Patterns_1>();
                if (game == null) return;
                var finish = ((FadingUI)Get(game, "nextButtonFading")).GetComponent<CanvasGroup>();
                if (finish != null && finish.interactable && finish.alpha == 1f)
                {
                    ((UnityEngine.UI.Button)Get(game, "nextButton")).Tap();
                    return;
                }
                var buttons = game.GetComponentsInChildren<ClickUI>().Where(b => b.actionOnClick != null && b.GetComponent<UnityEngine.UI.ProceduralImage.ProceduralImage>().raycastTarget).ToArray();
                var right = (ClickUI)Get(game, "correctButton");
                if (buttons.Length == 0 || !buttons.Contains(right)) return;
                var button = wrong ? right : buttons.First(b => b != right);
                wrong = true;
                ((UnityEngine.EventSystems.IPointerClickHandler)button).OnPointerClick(Pointer(button));
            });
        }
    }

    // The colour mixer: a bucket whose colour is not in the mix pressed, dragged by the pointer onto the empty bucket's first
    // place (the engine's trigger once their colliders meet) and let go, then the two colours of the mix, one on each place; in each round's minigame, the shapes of the
    // mixed colour tapped as they come, where the 3D camera shows them.
    [Fact]
    public void TheColourMixerPlaysToItsEnd()
    {
        Play.FreshDevice("colour-mixer");
        Play.CalbenixInMain("ATEM1");
        bool wrong = false;
        int tapped = 0;
        Play.ToTheEnd("VIS_MAT_Color_Mixer_1", () =>
        {
            var mixer = Challenge_VIS_MAT_Color_Mixer.instance;
            if (mixer == null) return;
            var color = (Colormix.ColorObject)Get(mixer, "currentColor");
            // (The minigame runs while the buckets take no drag; a tap where the 3D camera shows a shape meets the first collider there.)
            if (Object.FindObjectsOfType<VIS_MAT_MovingObj>().FirstOrDefault(o => o.colorObject == color) is VIS_MAT_MovingObj shape)
            {
                Press(mixer.camera3D.GetComponent<Camera>(), shape.transform.position);
                if (!shape.gameObject.activeSelf) tapped++;
            }
            if (mixer.blockInteraction) return;
            var mix = color?.GetMix().Select(c => c.ToString()).ToArray();
            var buckets = Object.FindObjectsOfType<VIS_MAT_BucketDrag>().Where(b => b.GetComponent<BoxCollider2D>().enabled && b.colorObj != null).ToArray();
            var bucket = buckets.FirstOrDefault(b => mix.Contains(b.colorObj.GetColorName(true)) == wrong);
            if (mix == null || bucket == null) return;
            wrong = true;
            var zone = mixer.dropZoneA.enabled ? mixer.dropZoneA : mixer.dropZoneB;
            var pointer = Pointer(bucket);
            bucket.OnPointerDown(pointer);
            Input.SetMousePosition(pointer.position = OnScreen(bucket, zone.transform.position));
            Host.Frame();
            if (Meet(bucket.GetComponent<BoxCollider2D>(), zone)) bucket.gameObject.SendMessage("OnTriggerEnter2D", zone);
            bucket.OnPointerUp(pointer);
        });
        Assert.True(tapped >= 3, "shapes tapped: " + tapped);
    }

    // The pet's home care (the dog's and the cat's) and its bath: past the introduction's continue, each round's option cards
    // (a first tap reads a card out, a second answers it): a wrong one, then the right ones; the pet in its bath pressed where the
    // 3D camera shows it and rubbed (the pointer dragged over it) until it is clean. The completed screen's exit, once it has come in.
    [Fact]
    public void ThePetsHomeCareAndBathPlayToTheirEnd()
    {
        Play.FreshDevice("home-care");
        Play.CalbenixInMain("ADIV1");
        foreach (var slug in new[] { "INTER_VIS_Home_Care_1", "INTER_VIS_Home_Care_2", "INTER_NAT_Home_Shower_1" })
        {
            bool wrong = false;
            Play.ToTheEnd(slug, () =>
            {
                Challenge game = Challenge_INTER_VIS_Home_Care_1.instance;
                game = game != null ? game : Challenge_INTER_NAT_Home_Shower_1.instance;
                if (game == null) return;
                if (((CanvasGroup)Get(game, "cgIntroductory")).interactable)
                {
                    ((RectTransform)Get(game, "buttonContinue")).GetComponent<UnityEngine.UI.Button>().Tap();
                    return;
                }
                if (Object.FindObjectOfType<PetRealisticBath>() is PetRealisticBath bath && bath.active && bath.petDirtPercent > 0)
                {
                    Press(game.camera3D.GetComponent<Camera>(), bath.transform.position, bath.transform.position + new Vector3(0.2f, 0, 0), 10);
                    return;
                }
                if ((bool)Get(game, "blockInteraction") || game.sounds[0].isPlaying) return;
                var card = game.GetComponentsInChildren<DCCard>().Select(c => (c.gameObject, c.correct, c.checkmark, c.wrongmark))
                    .Concat(game.GetComponentsInChildren<DCCard2>().Select(c => (c.gameObject, c.correct, c.checkmark, c.wrongmark)))
                    .FirstOrDefault(c => !c.checkmark.activeSelf && !c.wrongmark.activeSelf && c.correct == wrong && Takes(c.gameObject.GetComponent<UnityEngine.UI.Button>()));
                if (card.gameObject == null) return;
                wrong = true;
                card.gameObject.GetComponent<UnityEngine.UI.Button>().Tap();
            }, exit: LeaveCompleted);
        }
    }

    // The flock: its play button (once the scene is set up), then the leader pressed where the touch camera shows it and
    // steered (held, the pointer before it) into a bad face's cloud's way, then into good ones', each stage until the flock's
    // bar is full; the engine's trigger as a bird's collider meets a face's. It posts no attempt: its concepts' calls are empty
    // (Challenge_INTER_KIN_Lead_Flock_1.cs:546-552), so it records no option.
    [Fact]
    public void TheFlockPlaysToItsEnd()
    {
        Play.FreshDevice("flock");
        Play.ParentInMain();
        bool wrong = false;
        var met = new System.Collections.Generic.HashSet<(Collider, Collider)>();
        Play.ToTheEnd("INTER_KIN_Lead_Flock_1", () =>
        {
            var flock = Challenge_INTER_KIN_Lead_Flock_1.instance;
            if (flock == null) return;
            if (flock.playButton.activeInHierarchy && Get(flock, "challengeLevels") != null) flock.playButton.GetComponent<UnityEngine.UI.Button>().Tap();
            var leader = flock.birdList.FirstOrDefault(b => b.isLeader && b.gameObject.activeInHierarchy);
            if (flock.gameStatus != Challenge_INTER_KIN_Lead_Flock_1.GAME_STATUS.PLAYING || leader == null)
            {
                Input.SetMouseButton(0, false);
                return;
            }
            foreach (var bird in flock.birdList)
                foreach (var face in flock.faceList)
                {
                    var pair = (bird.GetComponent<Collider>(), (Collider)face.GetComponent<BoxCollider>());
                    if (Enters(met, pair.Item1, pair.Item2))
                    {
                        bird.gameObject.SendMessage("OnTriggerEnter", pair.Item2);
                        wrong |= face.isBad;
                    }
                }
            if (!Input.GetMouseButton(0))
            {
                // (The leader takes a touch once it has flown in, ALB_bird.cs:58.)
                if (!(bool)Get(leader, "isReady")) return;
                Input.SetMousePosition(flock.camTouch.WorldToScreenPoint(leader.transform.position));
                Input.SetMouseButton(0, true);
                return;
            }
            var next = flock.faceList.Where(f => f.gameObject.activeInHierarchy && f.GetComponent<BoxCollider>().enabled && f.isBad != wrong && f.transform.position.z > 0)
                .OrderBy(f => f.transform.position.z).FirstOrDefault();
            Input.SetMousePosition(flock.camTouch.WorldToScreenPoint(new Vector3(next != null ? next.transform.position.x : 0, 0, -flock.zAdjust)));
        }, posts: false);
    }

    // The stickers' stories (the places', the dogs' and the cats'), a free collage with no completed screen of its own: a
    // template chosen, a stroke painted, undone and redone, the stickers' panel opened for each of six stickers put on it, their animation played, the picture taken;
    // back (its exit window's exit to the templates, then back out) goes to Main and posts the attempt.
    [Fact]
    public void TheStickersStoriesMakeACollageAndCloseToMain()
    {
        Play.FreshDevice("stickers");
        Play.CalbenixInMain("ABLO1", "ADIV1");
        foreach (var slug in new[] { "VIS_NAT_Stickers_Histories_1", "VIS_NAT_Stickers_Histories_2", "VIS_NAT_Stickers_Histories_3" })
        {
            using var exceptions = new Exceptions();
            int before = Servers.Server.Requests.Count;
            Play.OpenCard(slug);
            Run.Until(() => Object.FindObjectOfType<Challenge_VIS_NAT_Stickers_Histories_1>() != null, 30);
            var stickers = Object.FindObjectOfType<Challenge_VIS_NAT_Stickers_Histories_1>();
            Host.Run(30);
            Object.FindObjectsOfType<UITemplateDrawOption_Stickers>().First().GetComponent<UnityEngine.UI.Button>().Tap();
            Host.Run(30);
            // A stroke painted, undone and redone by the canvas's buttons.
            StrokeUndoneRedone(stickers.drawer, stickers.drawingCanvas, OnScreen(stickers.drawer));
            // The toolbar's stickers tool opens the stickers' panel; a sticker put on closes it: the tool's button, shown in
            // sticker mode, opens it again for the next.
            var tools = stickers.drawingCanvas.GetComponentInChildren<ToolBar>();
            for (int i = 0; i < 6; i++)
            {
                if (i == 0) tools.OnPointerDown(Pointer(tools.transform.Find("stickers")));
                else tools.transform.Find("stickers/button").GetComponent<UnityEngine.UI.Button>().Tap();
                Host.Run(10);
                stickers.stickersScroll.content.GetComponentsInChildren<UnityEngine.UI.Button>()[i].Tap();
                Host.Run(10);
            }
            Assert.Equal(6, stickers.drawer.GetComponentsInChildren<StickerElement>().Length);
            stickers.drawingCanvas.transform.Find("ButtonAnimate").GetComponent<UnityEngine.UI.Button>().Tap();
            Host.Run(100);
            tools.OnPointerDown(Pointer(tools.transform.Find("camera")));
            Host.Run(100);
            stickers.buttonBack.GetComponent<UnityEngine.UI.Button>().Tap();
            Host.Run(10);
            stickers.exitWindowContainer.transform.Find("ButtonExit").GetComponent<UnityEngine.UI.Button>().Tap();
            Host.Run(10);
            stickers.buttonBack.GetComponent<UnityEngine.UI.Button>().Tap();
            Run.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Main" && Servers.Server.Requests.Skip(before).Contains("POST /challenge_attempts"));
            exceptions.None();
        }
    }

    // The vet (the dog's and the cat's): past the introduction's continue, each round a part's name pressed, dragged by the
    // pointer onto the pet's part it names (the engine's trigger once its collider meets that box's) and let go: first one
    // that is not the part asked for, then the right one.
    // The completed screen's exit, once it has come in.
    [Fact]
    public void ThePetsVetPlaysToItsEnd()
    {
        Play.FreshDevice("vet");
        Play.CalbenixInMain("ADIV1");
        foreach (var slug in new[] { "VIS_NAT_Pet_Take_Care_1", "VIS_NAT_Pet_Take_Care_2" })
        {
            bool wrong = false;
            Play.ToTheEnd(slug, () =>
            {
                var vet = Challenge_VIS_NAT_Pet_Take_Care_1.instance;
                if (vet == null) return;
                if (vet.cgIntroductory.interactable) vet.buttonContinue.GetComponent<UnityEngine.UI.Button>().Tap();
                if (!vet.cgActivity.interactable || vet.currentPoint == null) return;
                string asked = vet.currentPoint.point.ToString();
                var part = vet.glgDragOptions.GetComponentsInChildren<VIS_NAT_Pet_Take_Care_Drag>().FirstOrDefault(p => (p.name == asked) == wrong);
                var box = vet.glgDropOptions.GetComponentsInChildren<BoxCollider2D>().FirstOrDefault(b => b.name == part?.name);
                if (box == null) return;
                wrong = true;
                Drag(part, box);
            }, exit: LeaveCompleted);
        }
    }

    // The pet's feeding (the dog's and the cat's): past the introduction's continue, each round's foods (a first tap names a
    // food, a second answers it, both where the 3D camera shows it): a wrong one, then the right one; then the ball thrown
    // (pressed, dragged away and let go), and while the pet runs after it (the bag takes a drag only then,
    // Feed_Pet_Food.cs:81-115), the bag pressed and held over the bowl until the scale shows the right amount, and let go. The
    // completed screen's exit, once it has come in.
    [Fact]
    public void ThePetsFeedingPlaysToItsEnd()
    {
        Play.FreshDevice("feed-pet");
        Play.CalbenixInMain("ADIV1");
        foreach (var slug in new[] { "VIS_NAT_Feed_Pet_1", "VIS_NAT_Feed_Pet_2" })
        {
            bool wrong = false;
            var answered = new System.Collections.Generic.HashSet<Feed_Pet_Food_Option>();
            Play.ToTheEnd(slug, () =>
            {
                var feed = Challenge_VIS_NAT_Feed_Pet_1.instance;
                if (feed == null) return;
                if (feed.cgIntroductory.interactable)
                {
                    feed.buttonContinue.GetComponent<UnityEngine.UI.Button>().Tap();
                    return;
                }
                var camera = Camera.main;
                var options = feed.containerFoods.GetComponentsInChildren<Feed_Pet_Food_Option>();
                var option = options.FirstOrDefault(o => !answered.Contains(o) && (bool)Get(o, "good") == wrong);
                // (The foods show once their container has lined them up.)
                if (option != null && options.Select(o => o.transform.position).Distinct().Count() < options.Length) return;
                if (option != null)
                {
                    wrong = true;
                    Press(camera, option.transform.position);
                    Press(camera, option.transform.position);
                    if ((bool)Get(option, "good")) answered.UnionWith(options);
                    else answered.Add(option);
                    return;
                }
                var world = feed.m_feedPetWorld;
                if (world == null || feed.blockInteraction || !world.food.gameObject.activeInHierarchy) return;
                if (feed.obj3dPet.followObject != world.ball.transform)
                {
                    Press(camera, world.ball.transform.position, world.ball.transform.position + new Vector3(0, 0.5f, 1));
                    return;
                }
                if (!Input.GetMouseButton(0) && !world.scale.IsInCorrectFill())
                {
                    Input.SetMousePosition(camera.WorldToScreenPoint(world.food.transform.position));
                    Input.SetMouseButton(0, true);
                    return;
                }
                Input.SetMousePosition(camera.WorldToScreenPoint(new Vector3(0.1f, 0.2f, 0)));
                if (world.scale.IsInCorrectFill()) Input.SetMouseButton(0, false);
            }, exit: LeaveCompleted);
        }
    }

    // The lost pets' adoption: the child walks with the joystick (its handler gets the touch: turning until the pet is ahead,
    // then forward) until a pet is near, taps it (the engine's mouse hit), and answers its question: an option worth no
    // points, then one that is worth some (a first tap reads an option out, a second chooses it); six pets in all. It posts
    // no attempt: it sets no UNAME_AC and records no option (Challenge_VIS_NAT_Home_Adopt_1.cs calls no SetOptionInCard).
    [Fact]
    public void TheLostPetsAdoptionPlaysToItsEnd()
    {
        Play.FreshDevice("adopt");
        Play.CalbenixInMain("ADIV1");
        bool wrong = false;
        Play.ToTheEnd("VIS_NAT_Home_Adopt_1", () =>
        {
            var adopt = Challenge_VIS_NAT_Home_Adopt_1.instance;
            if (adopt == null) return;
            var joystick = adopt.cameraPet.joystick;
            if (adopt.inQuestion)
            {
                var answers = adopt.GetComponentsInChildren<VIS_NAT_Home_Adopt_Answer>().Where(a => a.gameObject.activeInHierarchy && !a.checkMark.activeSelf).ToArray();
                var answer = answers.FirstOrDefault(a => a.lostPetQuestion.points == 0 && !wrong) ?? answers.FirstOrDefault(a => a.lostPetQuestion.points > 0);
                if (!adopt.cgQuestions.interactable || adopt.sounds[0].isPlaying || answer == null) return;
                wrong = true;
                answer.GetComponent<UnityEngine.UI.Button>().Tap();
                answer.GetComponent<UnityEngine.UI.Button>().Tap();
                return;
            }
            if (!adopt.cameraPet.canWalk) return;
            var camera = adopt.camera3D.transform;
            var pet = Object.FindObjectsOfType<VIS_NAT_Home_Adopt_Pet>().Where(p => !(bool)Get(p, "initiated"))
                .OrderBy(p => Vector3.Distance(p.transform.position, camera.position)).FirstOrDefault();
            if (pet == null) return;
            if (Vector3.Distance(pet.transform.position, camera.position) < 5)
            {
                joystick.OnPointerUp(Pointer(joystick));
                Press(adopt.camera3D.GetComponent<Camera>(), pet.transform.position);
                return;
            }
            var to = pet.transform.position - camera.position;
            float angle = ((Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg - camera.eulerAngles.y) % 360 + 540) % 360 - 180;
            var offset = Mathf.Abs(angle) > 10 ? new Vector2(Mathf.Sign(angle), 0) : new Vector2(0, 1);
            var pointer = Pointer(joystick);
            joystick.OnPointerDown(pointer);
            pointer.position += offset * joystick.maxMovRadius;
            joystick.OnDrag(pointer);
        }, posts: false, seconds: 240, exit: LeaveCompleted);
    }
}
