// The funny faces (INTRA_VIS_1_Creation_Emotions), played from its card as a child plays it (a wrong half first, then the
// named emotion's halves) to its completed screen and back to Main.
using System.Linq;
using UnityEngine;
using UnityEngine.UI.ProceduralImage;
using Xunit;
using Object = UnityEngine.Object;

public class PlayedEmotionsTests
{
    // Each round names an emotion: a half of another emotion dropped on the face (the first round), then the two halves that
    // go to the face's top and bottom (dragged onto them by the pointer), then the next button.
    [Fact]
    public void TheFunnyFacesPlayToTheirEnd()
    {
        Play.FreshDevice("played-emotions");
        Play.ParentInMain();
        bool wrong = false;
        Play.ToTheEnd("INTRA_VIS_1_Creation_Emotions", () =>
        {
            var game = Object.FindObjectOfType<Challenge_INTRA_VIS_1_Creation_Emotions>();
            if (game == null) return;
            var next = game.nextButtonFading.GetComponent<CanvasGroup>();
            if (next.interactable && next.alpha == 1f)
            {
                game.nextButton.Tap();
                return;
            }
            var targets = new[] { game.faceToCreateTop.name, game.faceToCreateBottom.name };
            Transform Target(DragUI half) => half.gameObjectName == targets[1] ? game.faceToCreateBottom.transform : game.faceToCreateTop.transform;
            var halves = new[] { game.threeButtonsValues, game.fourButtonsValues, game.sixButtonsValues }
                .Where(g => g.activeInHierarchy && g.GetComponent<CanvasGroup>()?.alpha == 1f)
                .SelectMany(g => g.GetComponentsInChildren<DragUI>())
                .Where(d => d.actionDroppedOnTarget != null && d.GetComponentInChildren<ProceduralImage>() != null).ToArray();
            var right = halves.FirstOrDefault(d => targets.Contains(d.gameObjectName));
            if (right == null) return;
            if (!wrong)
            {
                wrong = true;
                var other = halves.First(d => !targets.Contains(d.gameObjectName));
                Reach.DropOn(other, game.faceToCreateTop.transform);
                return;
            }
            Reach.DropOn(right, Target(right));
        });
    }
}
