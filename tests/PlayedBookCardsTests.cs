// The letter cards in a book's mode (TLN1, whose page 14's hub opens them), played from their card to their end as a child
// plays them: a vowel's round asks for the word that ends with it.
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayedBookCardsTests
{
    // A parent owning TLN1's workbook code chooses the book on the shelf (Spanish, whose five vowels each end a word of the
    // book's list); then a card whose word does not end with the round's vowel once, in the first round whose grid holds one
    // (a filler is kept off only when its slug starts with the vowel, so a grid may hold only right cards), and each round's
    // card whose word does.
    [Fact]
    public void TheLetterCardsPlayToTheirEndInTheBooksMode()
    {
        Extra.ParentInMain(email => Servers.Server.GrantBookCode(email, "CXA-", System.DateTime.Today.AddYears(1)));
        Object.FindObjectOfType<UIController>().DisplayShelfProductsCX();
        Object.FindObjectsOfType<UIGridCoverCX>().Single(c => c.slugItem == "TLN1").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Run.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Main" && DataController.ARDisplay == ARDISPLAY.BOOKS);
        Assert.False(DataController.instance.IsNormalMode());
        // Main in the book's mode settles first: the child's progress that it asks the server for comes back.
        var settled = System.DateTime.Now.AddSeconds(1);
        Run.Until(() => System.DateTime.Now > settled);

        bool wrong = false;
        int frames = 0;
        var shown = new System.Collections.Generic.HashSet<Challenge_C1_Card>();
        Play.ToTheEnd("LIN_VIS_1_Cards", () =>
        {
            // A card takes a touch once it has started (from the frame after it appears); the child taps a card every
            // twentieth frame, while the grid takes touches.
            var cards = Object.FindObjectsOfType<Challenge_C1_Card>().Where(c => !shown.Add(c)).ToArray();
            if (++frames % 20 != 0) return;
            var game = Object.FindObjectOfType<Challenge_LIN_VIS_1_Cards>();
            if (game == null || !game.canvasRaycaster.enabled) return;
            var vowel = char.ToLower((char)typeof(Challenge_LIN_VIS_1_Cards).GetField("letter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(game));
            bool EndsWithVowel(Challenge_C1_Card card)
            {
                card.SetId();
                var word = DataController.instance.GetTextNameCharacter(card.wordId);
                return word.Length > 0 && WelveLorInfo.ReviewLetterAcent(word[word.Length - 1]) == vowel;
            }
            var touched = (wrong ? null : cards.FirstOrDefault(c => !EndsWithVowel(c))) ?? cards.FirstOrDefault(EndsWithVowel);
            if (touched == null) return;
            wrong |= !EndsWithVowel(touched);
            touched.GetComponent<UnityEngine.EventSystems.EventTrigger>().OnPointerDown(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
        });
        Assert.True(wrong, "no wrong card was touched");
    }
}
