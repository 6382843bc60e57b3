// The maths, nature, music, visual and interpersonal challenges of the catalogue, played from their cards as a child plays
// them (a wrong answer first where there is one, then right ones) to their completed screen and back to Main.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static Reach;

public class PlayedMathNatureTests
{
    // The rings: a tap on the world that throws the ring beside every tower, then taps when the companion's arrow points at a
    // tower still open; a ring that comes to meet a tower's trigger enters it.
    [Fact]
    public void TheRingsPlayToTheirEnd()
    {
        Play.FreshDevice("rings");
        Play.ParentInMain();
        bool missed = false, entered = false;
        Play.ToTheEnd("MAT_VIS_1_Rings", () =>
        {
            var rings = Challenge_MAT_VIS_1_Rings.instance;
            if (rings == null || rings.gameStatus != Challenge_MAT_VIS_1_Rings.GAME_STATUS.Playing) return;
            var ring = Object.FindObjectOfType<RIN_Ring>();
            var towers = rings.ringTowersList.Where(t => t.gameObject.activeInHierarchy).ToList();
            if (ring.isFlying)
            {
                var met = towers.FirstOrDefault(t => Meet(ring.GetComponent<Collider>(), t.GetComponent<BoxCollider>()));
                if (met != null && !entered) Call(met, "OnTriggerEnter", ring.GetComponent<Collider>());
                entered |= met != null;
                return;
            }
            entered = false;
            // The companion sways; the child taps when its arrow points beside every tower first, then at a tower still open.
            var aim = rings.arrowIndicator.forward;
            float Off(RIN_Tower t)
            {
                var to = t.transform.position - rings.arrowIndicator.position;
                return Mathf.Abs(Mathf.Atan2(aim.x, aim.z) - Mathf.Atan2(to.x, to.z)) * Mathf.Rad2Deg;
            }
            if (missed ? !towers.Any(t => t.GetComponent<BoxCollider>().enabled && Off(t) < 1f) : towers.Any(t => Off(t) < 10f)) return;
            Press(new Vector3(Screen.width / 2, Screen.height / 2, 0));
            missed |= ring.isFlying;
        }, exit: () =>
        {
            // The completed screen of the bar's one level: its ring fills to full before the results view takes its place (the
            // ring goes with the old view), then the coins it gives.
            Run.Until(() => Object.FindObjectOfType<ChallengeLevelCompleted>()?.radialPogressBar.GetComponent<RadialLevelBar>().textIndicator.GetComponent<UnityEngine.UI.Text>().text == "100 %", 30);
            Run.Until(() => ChallengeController.instance.challengeFinished, 30);
            var completed = Object.FindObjectOfType<ChallengeLevelCompleted>();
            Assert.True(int.Parse(completed.textCube.GetComponent<UnityEngine.UI.Text>().text) > 0);
            Play.LeaveCompleted();
        });
    }

    // The sets' sum (opened from its hub's first card, and from its own card) and subtraction (the fruits' and the vehicles'),
    // in each language: a number card whose number is in no group dropped first, then each group's number dropped on it (a
    // card dragged over a group's number box enters its trigger), then the sum's. What the companion tells of each
    // subtraction, joined from the language's texts (Challenge_MAT_VIS_1_Subtraction_Sets.cs:498-520, 651-673, 805-831),
    // reads as a sentence: its names in lower case, the question's "how many" feminine for the feminine names only.
    [Theory]
    [InlineData("EN")]
    [InlineData("ES")]
    [InlineData("PT")]
    public void TheSetsSumAndSubtractionPlayToTheirEnd(string language)
    {
        Play.FreshDevice("sets-" + language);
        Play.ParentInMain(language);
        // {n} a number, {w} a name; {f} the names the code counts as feminine (naves, motos), {m} the others.
        var sentences = new Dictionary<string, string[]>
        {
            ["EN"] = new[] { "At first I had {n} {w}, but {n} {w} got damaged\\. How many {w} are left\\?", "I have {n} {w} left\\." },
            ["ES"] = new[] { "Al principio tenía {n} {w}, pero luego se (dañó|dañaron) {n} {w}, ¿cuántas frutas quedan\\?",
                "Al principio tenía {n} {w}, pero luego se (dañó|dañaron) {n}\\. ¿(Cuántas {f}|Cuántos {m}) quedan\\?", "¡Muy bien! Quedan? {n} {w} en buen estado\\." },
            ["PT"] = new[] { "No começo eu tinha {n} {w}, mas depois (estragou|estragaram) {n} {w}, quantas frutas sobraram\\?",
                "No começo eu tinha {n} {w}, mas depois (estragou|estragaram) {n}\\. (Quantas {f}|Quantos {m}) restam\\?", "Muito bem! Sobram? {n} {w} em bom estado\\." },
        }[language].Select(t => "^" + t.Replace("{n}", @"\d+").Replace("{w}", @"\p{Ll}+").Replace("{f}", "(naves|motos)").Replace("{m}", @"(?!naves |motos )\p{Ll}+") + "$").ToArray();
        foreach (var slug in new[] { "MAT_VIS_Sets_Hub_Sum", "MAT_VIS_1_Sum_Sets", "MAT_VIS_1_Subtraction_Sets", "MAT_VIS_3_Subtraction_Sets" })
        {
            var told = new HashSet<string>();
            var touch = Sets();
            Play.ToTheEnd(slug, () =>
            {
                // The companion's sentences that tell the set's numbers.
                if (UIViewsController.instance?.companionMsg?.textMessage.text is string text && text.Any(char.IsDigit)) told.Add(text);
                touch();
            });
            if (!slug.Contains("Subtraction")) continue;
            Assert.NotEmpty(told);
            foreach (var text in told) Assert.True(sentences.Any(p => System.Text.RegularExpressions.Regex.IsMatch(text, p)), slug + " tells in " + language + ": " + text);
        }
    }

    /// <summary>The sets' touches (TheSetsSumAndSubtractionPlayToTheirEnd).</summary>
    internal static System.Action Sets()
    {
        bool wrong = false;
        return () =>
        {
            if (Object.FindObjectOfType<Challenge_MAT_VIS_Sets_Hub>() is Challenge_MAT_VIS_Sets_Hub hub)
                hub.GetComponentsInChildren<UIGridGenericCard>().FirstOrDefault(c => Takes(c.GetComponent<UnityEngine.UI.Button>()))
                    ?.GetComponent<UnityEngine.UI.Button>().Tap();
            Challenge sets = Object.FindObjectOfType<Challenge_MAT_VIS_1_Sum_Sets>();
            sets = sets ?? Object.FindObjectOfType<Challenge_MAT_VIS_1_Subtraction_Sets>();
            if (sets == null) return;
            var groups = (sets is Challenge_MAT_VIS_1_Sum_Sets && (int)Get(sets, "currentPhase") == 2 ? new[] { "ssg3" }
                : sets is Challenge_MAT_VIS_1_Sum_Sets ? new[] { "ssg1", "ssg2" } : new[] { "ssg1" }).Select(g => (Sum_Sets_Group)Get(sets, g)).Where(g => g != null).ToArray();
            var cards = Object.FindObjectsOfType<ChallengeNumberCardDrag>().Where(c => c.interactable).ToArray();
            if (groups.Length == 0 || cards.Length == 0) return;
            var card = wrong ? cards.FirstOrDefault(c => groups.Any(g => g.value == c.value)) : cards.FirstOrDefault(c => groups.All(g => g.value != c.value));
            if (card == null) return;
            var group = wrong ? groups.First(g => g.value == card.value) : groups[0];
            wrong = true;
            // The card dragged from where it shows to the group's number box: the engine's trigger as their colliders meet.
            Drag(card, group.m_boxCollider2D);
        };
    }

    // The weights: each object's bubble pressed and drawn onto the robot's balance (their collision as they meet),
    // then the lighter object's card, then the heavier one's.
    [Fact]
    public void TheWeightsPlayToTheirEnd()
    {
        Play.FreshDevice("weights");
        Play.ParentInMain();
        bool wrong = false;
        Play.ToTheEnd("MAT_VIS_Comparing_Weights_1", () =>
        {
            var weights = Challenge_MAT_VIS_Comparing_Weights_1.instance;
            if (weights == null) return;
            var cards = Object.FindObjectsOfType<Comparing_Weights_Card>().Where(c => c.GetComponent<UnityEngine.UI.Button>().interactable).ToArray();
            if (cards.Length == 2 && !weights.isCheckingCard)
            {
                var heavier = ((ScaleObjectPair)Get(weights, "currentPair")).GetHeavier();
                cards.First(c => (c.obj.i18 == heavier.i18) == wrong).GetComponent<UnityEngine.UI.Button>().Tap();
                wrong = true;
                return;
            }
            var bubble = Object.FindObjectOfType<Comparing_Weights_Bubble>();
            if (!weights.enableInteraction || weights.scaling || bubble == null) return;
            // The bubble pressed and drawn over the balance; the engine reports their collision where they meet.
            var robot = Object.FindObjectOfType<Comparing_Weights_Robot>().transform.Find("robot").GetComponent<Collider>();
            Vector3 from = Camera.main.WorldToScreenPoint(bubble.transform.position), to = Camera.main.WorldToScreenPoint(robot.transform.position);
            Input.SetMousePosition(from);
            Input.SetMouseButton(0, true);
            for (int frame = 1; frame <= 10 && !Meet(bubble.GetComponent<Collider>(), robot); frame++)
            {
                Host.Frame();
                Input.SetMousePosition(Vector3.Lerp(from, to, frame / 10f));
            }
            Host.Frame();
            if (bubble != null && Meet(bubble.GetComponent<Collider>(), robot))
            {
                var balance = new Collision();
                typeof(Collision).GetProperty("collider").SetValue(balance, robot);
                Call(bubble, "OnCollisionEnter", balance);
            }
            Input.SetMouseButton(0, false);
        });
    }

    // The sequence: a number tile that fills no gap dragged onto a gap, then each gap's number dragged onto it (a tile let
    // go over a gap stays in its trigger); after each round's shower, "next" (a moment after it shows).
    [Fact]
    public void TheSequencePlaysToItsEnd()
    {
        Play.FreshDevice("sequence");
        Play.ParentInMain();
        bool wrong = false;
        int shown = 0;
        Play.ToTheEnd("MAT_VIS_1_Sequence", () =>
        {
            var sequence = Challenge_MAT_VIS_1_Sequence._instance;
            if (sequence == null) return;
            if (sequence.nextButton.gameObject.activeInHierarchy)
            {
                if (++shown % 30 == 0) sequence.nextButton.Tap();
                return;
            }
            if (sequence.blockInteraction) return;
            var gaps = Object.FindObjectsOfType<Challenge_MAT_VIS_1_Hole>().Where(h => h.IsAHole() && !h.IsOpen() && h.GetComponent<BoxCollider2D>().enabled).ToArray();
            var tiles = Object.FindObjectsOfType<Seq_Option>().Where(o => (bool)Get(o, "canDrag") && !(bool)Get(o, "done") && o.GetComponent<BoxCollider2D>().enabled).ToArray();
            var tile = wrong ? tiles.FirstOrDefault(t => gaps.Any(g => g.GetNumber() == (int)Get(t, "number")))
                : tiles.FirstOrDefault(t => gaps.All(g => g.GetNumber() != (int)Get(t, "number")));
            if (tile == null || gaps.Length == 0) return;
            var gap = wrong ? gaps.First(g => g.GetNumber() == (int)Get(tile, "number")) : gaps[0];
            wrong = true;
            // The tile dragged to the gap and let go: it stays in the gap's trigger where their colliders meet.
            var camera = tile.GetComponentInParent<UnityEngine.UI.GraphicRaycaster>()?.eventCamera;
            var drag = Pointer(tile);
            tile.OnPointerDown(drag);
            drag.position = RectTransformUtility.WorldToScreenPoint(camera, gap.transform.position);
            tile.OnDrag(drag);
            tile.OnEndDrag(drag);
            if (Meet(tile.GetComponent<BoxCollider2D>(), gap.GetComponent<BoxCollider2D>())) Call(tile, "OnTriggerStay2D", gap.GetComponent<BoxCollider2D>());
        });
    }

    // The inclusion planet: a bad value's cloud dragged onto the land first (the drop's raycast finds the land), then the good
    // values' clouds, once each has come to its place.
    [Fact]
    public void TheInclusionValuesPlayToTheirEnd()
    {
        Play.FreshDevice("inclusion");
        Play.ParentInMain();
        bool wrong = false;
        Play.ToTheEnd("INTER_LIN_1_Inclusion_Values", () =>
        {
            var inclusion = Object.FindObjectOfType<Challenge_INTER_LIN_1_Inclusion_Values>();
            if (inclusion == null || !(Get(inclusion, "goodValuesOptions") is System.Collections.IList values)) return;
            var good = values.Cast<object>().Select(v => (string)Get(v, "name")).ToList();
            var cloud = Object.FindObjectsOfType<DragUI>().FirstOrDefault(d => d.forcedInitialPosition && d.actionDroppedOnTarget != null && good.Contains(d.id) == wrong);
            if (cloud == null) return;
            wrong = true;
            DropOn(cloud, inclusion.planetLand);
        });
    }

    // The xylophone: a bar that is not the note asked for pressed, then the right bar each time.
    [Fact]
    public void TheXylophonePlaysToItsEnd()
    {
        Play.FreshDevice("xylophone");
        Play.ParentInMain();
        bool wrong = false;
        Play.ToTheEnd("MUS_LIN_1_Xylophone", () =>
        {
            var xylophone = Object.FindObjectOfType<Challenge_MUS_LIN_1_Xylophone>();
            if (xylophone == null || !NoteKey.keyAvailable || !(Get(xylophone, "cnote") is string note)) return;
            var bar = xylophone.keys.Select(k => k.key).FirstOrDefault(k => (k.note == note) == wrong);
            if (bar == null) return;
            wrong = true;
            Press(xylophone.camera3D.GetComponent<Camera>(), bar.transform.position);
        });
    }

    // An answer button that takes a touch: a right one, or a wrong one.
    static SimpleButton AnswerButton(bool right) => Object.FindObjectsOfType<SimpleButton>().FirstOrDefault(b => b.proceduralImage != null &&
        b.proceduralImage.raycastTarget && Get(b, "siblings") != null && (b.onCorrectAnswer != null ? right : b.onWrongAnswer != null && !right));

    // The musical instruments: a wrong instrument's button, then the right one each round, once all the round's buttons are
    // out.
    [Fact]
    public void TheMusicalInstrumentsPlayToTheirEnd()
    {
        Play.FreshDevice("instruments");
        Play.ParentInMain();
        bool wrong = false;
        Play.ToTheEnd("MUS_VIS_Musical_Instruments_1", () =>
        {
            var button = AnswerButton(right: wrong);
            if (button == null) return;
            wrong = true;
            ((UnityEngine.EventSystems.IPointerClickHandler)button).OnPointerClick(Reach.Pointer(button));
        });
    }

    // Played so, the instruments keep each of their four families' cards once in the child's cards file.
    [Fact]
    public void TheMusicalInstrumentsKeepEachCardOnce()
    {
        TheMusicalInstrumentsPlayToTheirEnd();
        var cards = System.Text.Json.Nodes.JsonNode.Parse(System.IO.File.ReadAllText(ParentDevice.ChildFile("cards", ChildrensController.instance.childPlaying.id)))["cards"]["unique"].AsArray();
        Assert.Equal(new[] { "UAC_RIPSTC", "UAC_RIPSTP", "UAC_RIPSTT", "UAC_RIPSTV" }, cards.Select(c => (string)c["id"]).OrderBy(id => id));
    }

    // The ecosystems: a wrong ecosystem's button, then the right one for each animal, and "next" once it shows.
    [Fact]
    public void TheEcosystemsPlayToTheirEnd()
    {
        Play.FreshDevice("ecosystems");
        Play.ParentInMain();
        bool wrong = false;
        Play.ToTheEnd("NAT_VIS_1_Ecosystem", () =>
        {
            var ecosystem = Object.FindObjectOfType<Challenge_NAT_VIS_1_Ecosystem>();
            if (ecosystem == null) return;
            if (ecosystem.buttonNext.enabled && ecosystem.buttonNext.GetComponent<CanvasGroup>()?.alpha == 1)
            {
                ecosystem.buttonNext.Tap();
                return;
            }
            var button = AnswerButton(right: wrong);
            if (button == null) return;
            wrong = true;
            ((UnityEngine.EventSystems.IPointerClickHandler)button).OnPointerClick(Pointer(button));
        });
    }

    // The notes runner: the companion runs into the first obstacle (its trigger), the child plays again, then steps into
    // each note's lane (a tap on that side) and runs through it (its trigger where their colliders meet) to the song's last note.
    [Fact]
    public void TheNotesRunnerPlaysToItsEnd()
    {
        Play.FreshDevice("notes-runner");
        Play.ParentInMain();
        bool wrong = false;
        int notes = 0;
        Play.ToTheEnd("MUS_VIS_1_Notes_Runner", () =>
        {
            var runner = Challenge_MUS_VIS_1_Notes_Runner.instance;
            if (runner == null) return;
            if (runner.gameStatus == Challenge_MUS_VIS_1_Notes_Runner.GAME_STATUS.lose && runner.buttonPlayAgain.gameObject.activeInHierarchy) runner.buttonPlayAgain.Tap();
            if (runner.gameStatus != Challenge_MUS_VIS_1_Notes_Runner.GAME_STATUS.playing || runner.companion == null) return;
            var companion = runner.companion.GetComponent<RUN_Companion>();
            var at = runner.companion.transform.position;
            var ahead = Object.FindObjectsOfType<BoxCollider>().Where(c => c.gameObject.activeInHierarchy && c.transform.position.z > at.z - 0.5f &&
                (c.CompareTag("Note") || c.CompareTag("LastNote") || c.name.StartsWith("music_"))).OrderBy(c => c.transform.position.z).ToArray();
            var next = wrong ? ahead.FirstOrDefault(c => !c.name.StartsWith("music_")) : ahead.FirstOrDefault(c => c.name.StartsWith("music_"));
            if (next == null) return;
            int lane = (int)Get(companion, "lane"), to = Mathf.RoundToInt(next.transform.position.x / runner.sideStepSize);
            Input.SetMouseButton(0, false);
            if (lane != to)
            {
                Input.SetMousePosition(new Vector3(to < lane ? 1 : Screen.width - 1, 10, 0));
                Input.SetMouseButton(0, true);
            }
            else if (Meet(runner.companion.GetComponent<Collider>(), next))
            {
                notes += wrong ? 1 : 0;
                wrong = true;
                Call(companion, "OnTriggerEnter", next);
            }
        });
        Assert.True(notes >= 2, "notes collected: " + notes);
    }

    // The first Master Pieces, a free painting with no completed screen of its own: its masterpieces folder, a template of
    // it, a stroke painted, the camera tool saving the picture; its exit goes back to Main and posts the attempt.
    [Fact]
    public void TheMasterPiecesPaintATemplateAndCloseToMain()
    {
        Play.FreshDevice("master-pieces");
        Play.ParentInMain();
        using var exceptions = new Exceptions();
        int before = Servers.Server.Requests.Count;
        Play.OpenCard("VIS_KIN_1_Master_Pieces");
        Run.Until(() => Object.FindObjectOfType<Challenge_VIS_KIN_1_Master_Pieces>() != null, 30);
        var pieces = Object.FindObjectOfType<Challenge_VIS_KIN_1_Master_Pieces>();
        Host.Run(2);
        Object.FindObjectsOfType<UITemplateDrawOptionFolder>().First(f => f.idImage == "template_masterpieces_1").GetComponent<UnityEngine.UI.Button>().Tap();
        Host.Run(2);
        Object.FindObjectsOfType<UITemplateDrawOption>().First(o => o.type == TypeTemplateOption.SINGLE_DRAW).GetComponent<UnityEngine.UI.Button>().Tap();
        Host.Run(2);
        Input.SetMouseButton(0, true);
        for (int i = 0; i < 30; i++)
        {
            Input.SetMousePosition(new Vector3(Screen.width / 2 + i * 5, Screen.height / 2, 0));
            Host.Frame();
        }
        Input.SetMouseButton(0, false);
        var tools = (GameObject)Get(pieces, "toolBar");
        tools.GetComponent<ToolBar>().OnPointerDown(Pointer(tools.transform.Find("camera")));
        Host.Run(60);
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "PleIQ", "pleiq_draw.png")));

        Play.Leave(before);
        exceptions.None();
    }

    // The animals' count: a number card that is not the animals' count, then the right one each round (a card is touched
    // through its event trigger, once the canvas takes touches and the cards are set up).
    [Fact]
    public void TheAnimalsCountPlaysToItsEnd()
    {
        Play.FreshDevice("animals");
        Play.ParentInMain();
        bool wrong = false;
        Play.ToTheEnd("MAT_NAT_1_Animals", () =>
        {
            var animals = Object.FindObjectOfType<Challenge_MAT_NAT_1_Animals>();
            if (animals == null || !((UnityEngine.UI.GraphicRaycaster)Get(animals, "canvasRaycaster")).enabled) return;
            var cards = Object.FindObjectsOfType<Challenge_MAT_NAT_1_Animals_Card>();
            if (cards.Length == 0 || cards.Any(c => c.sounds == null)) return;
            var card = cards.FirstOrDefault(c => (c.name == Get(animals, "numberCorrect").ToString()) == wrong);
            if (card == null) return;
            wrong = true;
            card.GetComponent<UnityEngine.EventSystems.EventTrigger>().OnPointerDown(Pointer(card));
        });
    }

    // The recycling island: a residue pressed where the camera shows it (the camera turned toward one by a drag first), which
    // the companion fetches; the residue it raises is pressed and drawn by the pointer over a container of another kind (its
    // trigger where their colliders meet, left once it has gone back) and let go, then over its own kind's each time.
    [Fact]
    public void TheRecyclingIslandPlaysToItsEnd()
    {
        Play.FreshDevice("recycling");
        Play.ParentInMain();
        bool wrong = false;
        NAT_KIN_1_Recycle.Trash2D held = null;
        Collider over = null;
        int pause = 0;
        Play.ToTheEnd("NAT_KIN_1_Recycle", () =>
        {
            var recycle = Object.FindObjectOfType<Challenge_NAT_KIN_1_Recycle>();
            if (recycle == null) return;
            var camera = recycle.main.GetComponent<Camera>();
            if (over != null && (!held || !Meet(held.GetComponent<Collider>(), over)))
            {
                if (held) Call(held, "OnTriggerExit", over);
                over = null;
            }
            // The child waits for the companion's praise before touching the next residue.
            if (--pause > 0 || over != null) return;
            var residue = Object.FindObjectOfType<NAT_KIN_1_Recycle.Trash2D>();
            if (residue != null)
            {
                var container = Object.FindObjectsOfType<NAT_KIN_1_Recycle.Container>().FirstOrDefault(c => (c.type == residue.type) == wrong);
                if (container == null) return;
                wrong = true;
                var from = camera.WorldToScreenPoint(residue.GetComponent<Collider>().bounds.center);
                Input.SetMousePosition(from);
                Input.SetMouseButton(0, true);
                for (int frame = 0; frame <= 5; frame++)
                {
                    Input.SetMousePosition(Vector3.Lerp(from, camera.WorldToScreenPoint(container.transform.position), frame / 5f));
                    Host.Frame();
                }
                if (Meet(residue.GetComponent<Collider>(), container.GetComponent<Collider>())) Call(residue, "OnTriggerEnter", over = container.GetComponent<Collider>());
                Host.Frame();
                Input.SetMouseButton(0, false);
                Host.Frame();
                held = residue;
                pause = 150;
                return;
            }
            // A residue is pressed while the challenge's interface shows (not over a level's celebration), where the camera
            // shows it above the containers; else the camera is turned toward the nearest by a drag across the screen.
            var residues = Object.FindObjectsOfType<NAT_KIN_1_Recycle.Trash>();
            if (recycle.comp.isBussy() || residues.Length == 0 || ChallengeController.instance.UIElementsCanvas.alpha != 1) return;
            var shown = residues.Select(r => camera.WorldToScreenPoint(r.GetComponent<Collider>().bounds.center))
                .Where(at => at.z > 0 && new Rect(Screen.width * 0.05f, Screen.height * 0.3f, Screen.width * 0.9f, Screen.height * 0.7f).Contains(at)).ToArray();
            if (shown.Length > 0)
            {
                Press(shown[0]);
                return;
            }
            float Yaw(Vector3 v) => Mathf.Atan2(v.x, v.z) * Mathf.Rad2Deg;
            float turn = residues.Select(r => ((Yaw(r.transform.position - camera.transform.position) - Yaw(camera.transform.forward)) % 360 + 540) % 360 - 180).OrderBy(Mathf.Abs).First();
            var middle = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            Press(middle, middle - new Vector3(turn * 4, 0, 0), 10);
        });
    }

    // The cells: a cell pressed (where the pointer's ray meets it first) and dragged onto another (its trigger as they meet):
    // two that make the biggest cell short of the number asked for until two pass it, those till they merge (the sum, refused,
    // is split back into cells: none shows more than the number), then two whose sum does not pass it, until the number is
    // made. The cells float (the scene table): fallen, they lay piled at the screen's foot, a press met another of the pile,
    // and the play stuck.
    [Fact]
    public void TheCellsPlayToTheirEnd()
    {
        Play.FreshDevice("cells");
        Play.ParentInMain();
        int held = 0, refused = 0;
        Cells.CollisionDetector tried = null;
        Play.ToTheEnd("MAT_NAT_1_Cells", () =>
        {
            var game = Object.FindObjectOfType<Challenge_MAT_NAT_1_Cells>();
            // A cell held over another merges once it comes near its middle (CollisionDetector.cs:193); if the other drifts off
            // first, the child lets go after a while and tries again.
            if (game == null || Get(game, "dragging") != null && ++held < 30) return;
            held = 0;
            Input.SetMouseButton(0, false);
            if ((bool)Get(game, "mixingCells")) return;
            int Number(Cells.CollisionDetector cell) => int.Parse(cell.GetComponentInChildren<TextMesh>().text);
            var cells = Object.FindObjectsOfType<Cells.CollisionDetector>().Where(c => !c.removed && int.TryParse(c.GetComponentInChildren<TextMesh>()?.text, out _)).ToArray();
            Assert.DoesNotContain(cells, c => Number(c) > game.targetValue);
            // A merged cell takes touches again a frame after.
            if (cells.Any(c => !c.GetComponent<Collider>().enabled)) return;
            // The wrong sum made: its cell (the dragged one, that took the other in) is gone.
            if (tried is { removed: true }) (refused, tried) = (refused + 1, null);
            var pairs = cells.SelectMany(a => cells.Where(b => b != a).Select(b => (a, b)))
                .Where(p => MeetsFirst(Camera.main, Camera.main.WorldToScreenPoint(p.a.transform.position), p.a.gameObject)).ToArray();
            int Sum((Cells.CollisionDetector a, Cells.CollisionDetector b) p) => Number(p.a) + Number(p.b);
            // Till the wrong sum is made, two that pass the number first, else two that make the biggest cell short of it.
            var (dragged, onto) = refused > 0 ? pairs.FirstOrDefault(p => Sum(p) <= game.targetValue) : pairs.OrderByDescending(p => Sum(p) == game.targetValue ? 0 : Sum(p)).FirstOrDefault();
            if (dragged == null) return;
            tried = Sum((dragged, onto)) > game.targetValue ? dragged : null;
            // Pressed where it shows and drawn onto the other; the engine's trigger where their colliders meet, else let go.
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(dragged.transform.position));
            Input.SetMouseButton(0, true);
            Host.Frame();
            Input.SetMousePosition(Camera.main.WorldToScreenPoint(onto.transform.position));
            Host.Frame();
            if (Meet(dragged.GetComponent<Collider>(), onto.GetComponent<Collider>())) Call(dragged, "OnTriggerEnter", onto.GetComponent<Collider>());
            else Input.SetMouseButton(0, false);
        });
        Assert.Equal(1, refused);
    }

    // The balloons: a balloon of another colour or shape, then the balloons asked for (each pressed),
    // while the balloons take touches and no instruction is playing.
    [Fact]
    public void TheBalloonsPlayToTheirEnd()
    {
        Play.FreshDevice("balloons");
        Play.ParentInMain();
        bool wrong = false;
        int frames = 0;
        Play.ToTheEnd("MAT_VIS_1_Balloons", () =>
        {
            var game = Object.FindObjectOfType<Challenge_MAT_VIS_1_Balloons>();
            if (game == null || game.DISABLE_TOUCH || Challenge_MAT_VIS_1_Balloons.playingInstrucction || ++frames % 10 != 0) return;
            var balloon = Object.FindObjectsOfType<Balloon>().FirstOrDefault(b => Get(b, "challenge") != null && !(bool)Get(b, "touch") && (bool)Get(b, "correct") == wrong);
            if (balloon == null) return;
            wrong = true;
            Press(game.camera3D.GetComponent<Camera>(), balloon.transform.position);
        });
    }

    // The uppercase letters traced (Challenge_C2), a stroke off the path first (PlayedTracingTests.Trace), through the word
    // level.
    [Fact]
    public void TheUppercaseLettersPlayToTheirEnd()
    {
        Play.FreshDevice("uppercase");
        Play.ParentInMain();
        Play.ToTheEnd("KIN_LIN_1_Uppercase", PlayedTracingTests.Trace());
    }

    // A free tracing's child: on the canvas's drawing state, a stroke is started on the stroke's first point and dragged far
    // away first, then each stroke is followed to its end with the pointer held (the canvas reads the mouse).
    sealed class FreeTracer
    {
        bool wrong;
        int along;

        static object Field(object o, string name)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
                if (t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) is FieldInfo f) return f.GetValue(o);
            return null;
        }

        public void Touch()
        {
            var tracing = Object.FindObjectsOfType<DynamicFreeTracing>().FirstOrDefault(d => d.isActiveAndEnabled && Field(d, "stateMachine") != null);
            var state = tracing == null ? null : Field(Field(tracing, "stateMachine"), "state");
            bool drawing = state?.GetType().Name == "DrawingState" && (bool)Field(state, "drawing");
            if (state?.GetType().Name != "DrawingState" || !drawing && Input.GetMouseButton(0))
            {
                Input.SetMouseButton(0, false);
                return;
            }
            var stroke = ((Vector2[][])Field(tracing, "pattern"))[(int)Field(state, "strokeIndex")];
            Call(tracing, "ComputeScreenRect");
            var area = (Rect)Field(tracing, "screenRec");
            float ax = (float)Field(tracing, "aspectRatioX"), ay = (float)Field(tracing, "aspectRatioY");
            Vector3 OnScreen(Vector2 p) => new Vector3(p.x / ax * area.width + area.x, p.y / ay * area.height + area.y, 0);
            if (!drawing)
            {
                Input.SetMousePosition(OnScreen(stroke[0]));
                Input.SetMouseButton(0, true);
                along = 0;
            }
            else if (!wrong)
            {
                Input.SetMousePosition(OnScreen(stroke[0]) + new Vector3(area.width / 2, area.height / 2, 0));
                wrong = true;
            }
            else
            {
                int at = Mathf.Min(++along, (stroke.Length - 1) * 3);
                Input.SetMousePosition(OnScreen(Vector2.Lerp(stroke[at / 3], stroke[Mathf.Min(at / 3 + 1, stroke.Length - 1)], at % 3 / 3f)));
            }
        }
    }

    // The cursive letters, capital and small, and the vowels' pairs: the first letter of the picker (the pairs' card grid)
    // tapped, then its strokes traced, one wrong first. The pairs show no completed screen: their Next goes back to the grid,
    // where the next letter is picked and traced, then Next again; the child leaves by the pairs' own exit (the shared one hidden).
    [Fact]
    public void TheCursiveLettersPlayToTheirEnd()
    {
        Play.FreshDevice("cursive");
        Play.ParentInMain();
        foreach (var slug in new[] { "KIN_LIN_Cursive_Letters_Uppercase", "KIN_LIN_Cursive_Letters_Lowercase", "KIN_LIN_Cursive_Letters_Pair_Vocals" })
        {
            var tracer = new FreeTracer();
            var picked = new System.Collections.Generic.List<UnityEngine.UI.Button>();
            bool picking = true;
            void Touch()
            {
                var letter = Object.FindObjectOfType<UIGridCursivesLetters>()?.GetComponentsInChildren<UnityEngine.UI.Button>().FirstOrDefault(b => b.interactable) ??
                    Object.FindObjectsOfType<UIGridGenericCard>().Select(c => c.GetComponent<UnityEngine.UI.Button>()).FirstOrDefault(b => b != null && b.interactable && b.isActiveAndEnabled && !picked.Contains(b));
                if (letter != null && picking)
                {
                    picking = false;
                    picked.Add(letter);
                    letter.Tap();
                }
                tracer.Touch();
            }
            Play.ToTheEnd(slug, Touch, exit: slug.EndsWith("_Pair_Vocals") ? () =>
            {
                var pair = Object.FindObjectOfType<Challenge_KIN_LIN_Cursive_Letters_Pair>();
                var next = pair.canvasGroupButtonNext.GetComponentInChildren<UnityEngine.UI.Button>();
                Run.Until(() => Takes(next));
                next.Tap();
                picking = true;
                Run.Until(() => { Touch(); return Takes(next); });
                next.Tap();
                // The letters traced second are those picked second; the grid is back, taking the picks again.
                Assert.Equal(picked[1].GetComponent<UIGridGenericCard>().option.Split(','), pair.gridGeneric.options);
                Assert.All(picked, b => Assert.True(Takes(b)));
                pair.transform.Find("ButtonExit").GetComponent<UnityEngine.UI.Button>().Tap();
            } : null);
        }
    }

    // CAL11S's script vowels, from the hub of CAL11's page 1 held up in the book's mode by a parent owning only CAL11S: the
    // first letter of the card grid tapped and traced, one wrong stroke first; Next brings the grid back and the child leaves
    // by the exit button. The letter's attempts go to its script card. That page's hub gives CAL11's own owner the cursive
    // vowels, played the same way to their cursive card.
    [Fact]
    public void AnSEditionsScriptVowelsPlayFromItsPagesHub()
    {
        void Trace(string book, string code, string slug)
        {
            Extra.ParentInMain(CameraLicenceTests.Own(code));
            CameraLicenceTests.OpenBook(book);
            var tracer = new FreeTracer();
            bool picked = false;
            Play.ToTheEnd(slug, () =>
            {
                var letter = Object.FindObjectsOfType<UIGridGenericCard>().Select(c => c.GetComponent<UnityEngine.UI.Button>()).FirstOrDefault(b => b != null && b.interactable && b.isActiveAndEnabled);
                if (letter != null && !picked)
                {
                    picked = true;
                    letter.Tap();
                }
                tracer.Touch();
            }, open: () => Play.FromHub(slug, PleIQARController.CX_CAL11.trackables[1].nameTrackable), exit: () =>
            {
                var next = Object.FindObjectOfType<Challenge_KIN_LIN_Cursive_Letters_Pair>().canvasGroupButtonNext.GetComponentInChildren<UnityEngine.UI.Button>();
                Run.Until(() => Takes(next));
                next.Tap();
                Play.Exit().Tap();
            });
        }
        Trace("CAL11", "CXJ-", "KIN_LIN_Cursive_Letters_Pair_Vocals");
        Assert.Equal(new[] { "UAC_RRLVUA" }, ParentDevice.Posted());
        Trace("CAL11S", "CXM-", "KIN_LIN_Script_Letters_Pair_Vocals");
        Assert.Equal(new[] { "UAC_RSLVUA" }, ParentDevice.Posted());
    }

    // The pattern trace: its first pattern card tapped, then the animal's road traced, one wrong stroke first.
    [Fact]
    public void ThePatternTracePlaysToItsEnd()
    {
        Play.FreshDevice("pattern-trace");
        Play.ParentInMain();
        var tracer = new FreeTracer();
        bool picked = false;
        Play.ToTheEnd("KIN_VIS_Pattern_Trace_1", () =>
        {
            var card = Object.FindObjectsOfType<UIGridGenericCard>().Select(c => c.GetComponent<UnityEngine.UI.Button>()).FirstOrDefault(b => b != null && b.interactable && b.isActiveAndEnabled);
            if (card != null && !picked)
            {
                picked = true;
                card.Tap();
            }
            tracer.Touch();
        });
    }

    // The pattern trace hides the shared exit while a pattern is traced (Challenge_KIN_VIS_Pattern_Trace_1.cs:282) and shows its
    // back, which takes the child to its grid, whose exit leaves.
    [Fact]
    public void ThePatternTracesBackGoesToItsGrid()
    {
        Play.FreshDevice("pattern-back");
        Play.ParentInMain();
        using var exceptions = new Exceptions();
        Play.OpenCard("KIN_VIS_Pattern_Trace_1");
        Run.Until(() => Object.FindObjectsOfType<UIGridGenericCard>().Any(c => c.GetComponent<UnityEngine.UI.Button>() is { } b && Takes(b)), 60);
        Object.FindObjectsOfType<UIGridGenericCard>().Select(c => c.GetComponent<UnityEngine.UI.Button>()).First(b => b != null && Takes(b)).Tap();
        Host.Run(60);
        Assert.False(Takes(ChallengeController.instance.contButtonExitScene.GetComponent<UnityEngine.UI.Button>()));
        Object.FindObjectOfType<Challenge_KIN_VIS_Pattern_Trace_1>().buttonBack.GetComponent<UnityEngine.UI.Button>().Tap();
        Play.Leave(0, posts: false);
        exceptions.None();
    }

    // The ocean: its play button, then each waste of the seabed and each one an animal brings up, pressed where the camera
    // shows it on the screen (the pointer's ray meeting it first) and drawn down to the basket on the camera, let go once it is in. Its
    // oxygen's answers go to a card that is none of the challenge's (UAC_BELVANOR), so it posts no attempt.
    [Fact]
    public void TheOceanRecyclingPlaysToItsEnd()
    {
        Play.FreshDevice("ocean");
        Play.ParentInMain();
        DragWasteObject held = null;
        Play.ToTheEnd("NAT_KIN_Recycle_Ocean_1", () =>
        {
            var ocean = Object.FindObjectOfType<Challenge_NAT_KIN_Recycle_Ocean_1>();
            if (ocean == null) return;
            if (ocean.playButton.activeInHierarchy) ocean.playButton.GetComponent<UnityEngine.UI.Button>().Tap();
            // A waste taken is held until it is in the basket; one that the press did not take (an animal's still swimming
            // up) is let go.
            if (held != null)
            {
                if ((bool)Get(held, "isDragging") && !(bool)Get(held, "onCollectedInvoked")) return;
                Input.SetMouseButton(0, false);
                Host.Frame();
            }
            var camera = ocean.camera3D.GetComponent<Camera>();
            Vector3 Shown(DragWasteObject w) => camera.WorldToScreenPoint(w.GetComponent<Collider>().bounds.center);
            held = Object.FindObjectsOfType<DragWasteObject>().FirstOrDefault(w => w.onCollected != null && (bool)Get(w, "canDrag") &&
                (bool)Get(w, "initialized") && !(bool)Get(w, "onCollectedInvoked") && new Rect(0, 0, Screen.width, Screen.height).Contains(Shown(w)) && MeetsFirst(camera, Shown(w), w.gameObject));
            if (held == null) return;
            var from = Shown(held);
            Input.SetMousePosition(from);
            Input.SetMouseButton(0, true);
            for (int frame = 0; frame <= 10; frame++)
            {
                Input.SetMousePosition(Vector3.Lerp(from, camera.WorldToScreenPoint(held.basket.position) - new Vector3(0, 20, 0), frame / 10f));
                Host.Frame();
            }
        }, posts: false, seconds: 3600);
    }

    // The energy sources: the relation first (a line from the left handle to a wrong one, then each source's line to its
    // plant), then the power plants: each landscape's wrong plant first, then its best one, dragged onto the drop target
    // (the drag over it stays in its trigger) once the resources' icons show.
    [Fact]
    public void TheEnergySourcesPlayToTheirEnd()
    {
        Play.FreshDevice("energy");
        Play.ParentInMain();
        bool wrongLine = false, wrongPlant = false;
        Play.ToTheEnd("NAT_VIS_Sources_Energy_1", () =>
        {
            var plants = Challenge_NAT_VIS_Sources_Energy_p2_1.instance;
            if (plants != null && plants.isActiveAndEnabled)
            {
                var icons = plants.canvasGroupList[0];
                var plant = ((System.Collections.Generic.List<ButtonPlantIcon>)Get(plants, "bpiList")).FirstOrDefault(p => p.isActiveAndEnabled &&
                    (p.m_energyPlant.type == EnergyPlant.energyType.ideal) == wrongPlant);
                if (icons.alpha != 1 || !icons.interactable || plant == null) return;
                wrongPlant = true;
                // The plant dragged from where it shows onto the drop target: it stays in its trigger where their colliders meet.
                var drag = plant.GetComponent<UniversalDragNDrop>();
                var camera = plant.GetComponentInParent<UnityEngine.UI.GraphicRaycaster>()?.eventCamera;
                var at = Pointer(plant);
                drag.OnPointerDown(at);
                at.position = RectTransformUtility.WorldToScreenPoint(camera, plants.dropTarget.position);
                drag.OnDrag(at);
                if (Meet(plant.GetComponent<Collider2D>(), plants.dropTarget.GetComponent<Collider2D>())) Call(plant, "OnTriggerStay2D", plants.dropTarget.GetComponent<Collider2D>());
                drag.OnPointerUp(at);
                return;
            }
            if (RelationLine(wrongLine)) wrongLine = true;
        });
    }

    // The emotion machine: its play button, then, once the thrown toys have fallen, the arm slid over the top toy of a column
    // that it reaches (one of the other kind first, then one of the kind asked) and its grab button, which stops it there and
    // sends it down; the engine raises its detector's trigger where it meets a toy.
    [Fact]
    public void TheEmotionMachinePlaysToItsEnd()
    {
        Play.FreshDevice("emotionmachine");
        Play.ParentInMain();
        bool wrongToy = false;
        var met = new System.Collections.Generic.HashSet<(Collider, Collider)>();
        Play.ToTheEnd("INTRA_VIS_Emotion_Machine_1", () =>
        {
            var machine = Object.FindObjectOfType<Challenge_INTRA_VIS_Emotion_Machine_1>();
            if (machine == null) return;
            if (machine.playButtonScreen.activeSelf)
            {
                if (machine.playButton.interactable) machine.playButton.Tap();
                return;
            }
            var robot = machine.robot;
            if (!robot.enabled || robot.actionOnTrigger == null) return;
            var toys = ((System.Collections.Generic.List<GameObject>)Get(machine, "allEmotions")).Select(t => t.GetComponent<Collider>()).ToArray();
            foreach (var toy in toys)
                if (Enters(met, robot.collisionDetectorCollider, toy)) { wrongToy |= toy.GetComponent<EmotionShape3D>().emotionType != robot.emotionType; robot.actionOnTrigger.SendMessage("OnTriggerEnter", toy); }
            if (!robot.actionButton.enabled || !(bool)Get(machine, "gameRunning") || machine.aEnv.isPlaying) return;
            // Once the toys in the machine (over its floor) lie still (one that the fingers left floating, its gravity off,
            // RoboticArmController.cs:211, falls no more).
            toys = toys.Where(t => t.bounds.min.y > -1.1f && Mathf.Abs(t.bounds.center.x) < 6).ToArray();
            if (toys.Any(t => t.attachedRigidbody.useGravity && t.attachedRigidbody.velocity.y != 0)) return;
            // The top toy of its column, under the arm's detector as wide (and the 0.1 by which the arm stops off it), that the
            // detector at the arm's top reaches and would meet alone there as it turns on (no other stands that high under it).
            Bounds reach = robot.collisionDetectorCollider.bounds;
            float half = reach.extents.x + 0.1f, x = robot.roboticArm.position.x;
            var target = toys.Where(t => (t.GetComponent<EmotionShape3D>().emotionType == robot.emotionType) == wrongToy && t.bounds.min.y < reach.max.y &&
                    !toys.Any(u => u != t && u.bounds.max.y > reach.min.y && Mathf.Abs(u.bounds.center.x - t.bounds.center.x) < half + u.bounds.extents.x) &&
                    !toys.Any(u => u.bounds.max.y > t.bounds.max.y && Mathf.Abs(u.bounds.center.x - t.bounds.center.x) < half + u.bounds.extents.x))
                .OrderBy(t => Mathf.Abs(t.bounds.center.x - x)).FirstOrDefault();
            if (target == null) return;
            float dx = target.bounds.center.x - x;
            if (Mathf.Abs(dx) < 0.1f) robot.actionButton.Tap();
            // The slider steers the arm, over its centre to -x, under it to +x (RoboticArmController.cs:142-143, 186).
            else if (robot.slider.value > 0 != dx < 0 || !(bool)Get(robot, "moveArm")) robot.slider.Slide(robot.slider.value == (dx < 0 ? 1 : -1) ? 0 : dx < 0 ? 1 : -1);
        }, seconds: 1200);
    }
    // The step drawing: the object of its grid (SceneData/Challenge_VIS_MAT_Step_Drawing_1.json: a house, its steps in its
    // bundle); no materials first, then yes; each step's stroke, shown, answered "not drawn" once, then "drawn"; each step's
    // shape's sides: a wrong number, then the right one. After its last step it goes back to its grid (it never finishes,
    // Challenge_VIS_MAT_Step_Drawing_1.cs:735-746); the child leaves from there.
    [Fact]
    public void TheStepDrawingGoesThroughItsObjectsSteps()
    {
        Play.FreshDevice("step-drawing");
        Play.CalbenixInMain("ABLO1");
        using var exceptions = new Exceptions();
        int before = Servers.Server.Requests.Count;
        Play.OpenCard("VIS_MAT_Step_Drawing_1");
        Run.Until(() => Object.FindObjectsOfType<CalbenixStepDrawingItem>().Any(i => i.OnSelect != null), 30);
        var drawing = Object.FindObjectOfType<Challenge_VIS_MAT_Step_Drawing_1>();
        Object.FindObjectsOfType<CalbenixStepDrawingItem>().Single(i => i.OnSelect != null).GetComponent<UnityEngine.UI.Button>().Tap();
        bool noMaterials = false, notDrawn = false, wrongSides = false;
        int steps = 0;
        var within = Run.Within(120);
        while (!((int)Get(drawing, "lineIndex") == drawing.objects[0].steps.Length && !drawing.canvasView.activeSelf) && exceptions.All.Count == 0 && within())
        {
            Host.Frame();
            if (Time.frameCount % 10 != 0 || Get(drawing, "qCR") != null) continue;
            if (drawing.materialView.activeInHierarchy && !(bool)Get(drawing, "hasMaterials"))
            {
                drawing.materialView.transform.Find(noMaterials ? "ButtonYes" : "ButtonNo").GetComponent<UnityEngine.UI.Button>().Tap();
                noMaterials = true;
            }
            else if (drawing.strokeQuestionContainer.activeInHierarchy)
            {
                drawing.strokeQuestionContainer.transform.Find(notDrawn ? "ButtonDrawn" : "ButtonNotDrawn").GetComponent<UnityEngine.UI.Button>().Tap();
                if (notDrawn) steps++;
                notDrawn = true;
            }
            else if (drawing.shapeQuestionView.activeInHierarchy &&
                     drawing.numberCardsContainer.GetComponentsInChildren<ChallengeCard>().FirstOrDefault(c => c.interaction && c.IsCorrect() == wrongSides) is ChallengeCard card)
            {
                card.OnPointerDown(Pointer(card));
                wrongSides = true;
            }
        }
        exceptions.None();
        Assert.Equal(2, steps);
        Assert.True(wrongSides && noMaterials, "no wrong answer");
        Play.Leave(before);
        exceptions.None();
    }
    // The modelling clay, for a parent owning its first pack (APLA1): its grid's three models (the ladybug that its code
    // names and two more, SceneData/Challenge_KIN_VIS_Modeling_Clay_1.json); the ladybug chosen, its tutorial seen, started,
    // and each step gone through (its steps Resources/Clay/clay_ladybug, its pictures the bundle video/clay/ladybug) to the
    // finish window, which is its end (it never finishes, README) and whose button shows its label; its back button then
    // goes to the grid, where the snail goes the same way (Resources/Clay/clay_snail, video/clay/snail), and out to Main.
    [Fact]
    public void TheModellingClayGoesThroughAModelsSteps()
    {
        Play.FreshDevice("modelling-clay");
        Play.CalbenixInMain("APLA1");
        using var exceptions = new Exceptions();
        int before = Servers.Server.Requests.Count;
        Play.OpenCard("KIN_VIS_Modeling_Clay_1");
        Run.Until(() => Object.FindObjectOfType<Challenge_KIN_VIS_Modeling_Clay_1>() is { canTouch: true }, 30);
        var clay = Object.FindObjectOfType<Challenge_KIN_VIS_Modeling_Clay_1>();
        Assert.Equal(new[] { "bee", "ladybug", "snail" }, clay.gridOptions.Select(o => o.info.slugObject3D).OrderBy(m => m));
        foreach (var model in new[] { "ladybug", "snail" })
        {
            Run.Until(() => clay.canTouch);
            clay.gridOptions.Single(o => o.info.slugObject3D == model).GetComponent<UnityEngine.UI.Button>().Tap();
            Run.Until(() => clay.windowsProcess.canvasGroup.alpha == 1);
            clay.windowsProcess.canvasGroup.transform.Find("ButtonSeeTutorial").GetComponent<UnityEngine.UI.Button>().Tap();
            var tutorial = clay.viewTutorial;
            Run.Until(() => tutorial.btnStart.gameObject.activeInHierarchy);
            Host.Run(30);
            tutorial.btnStart.Tap();
            var video = tutorial.m_videoTutorialController;
            int steps = 0;
            Run.Until(() =>
            {
                if (clay.windowsFinish.canvasGroup.alpha == 1) return true;
                if (video.ready && tutorial.screenTutorial.alpha == 1 && video.btnNext.interactable && video.btnNext.gameObject.activeInHierarchy)
                {
                    video.btnNext.Tap();
                    steps++;
                }
                return false;
            }, 60);
            exceptions.None();
            Assert.Equal(3, steps);
            Assert.NotEqual("", clay.windowsFinish.rectButton.GetComponentInChildren<UnityEngine.UI.Text>().text);
            clay.transform.Find("ButtonBack").GetComponent<UnityEngine.UI.Button>().Tap();
            Host.Run(30);
        }
        clay.transform.Find("ButtonBack").GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Main");
        exceptions.None();
    }
}
