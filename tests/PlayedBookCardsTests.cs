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
        Object.FindObjectsOfType<UIGridCoverCX>().Single(c => c.slugItem == "TLN1").GetComponent<UnityEngine.UI.Button>().Tap();
        Run.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Main" && DataController.ARDisplay == ARDISPLAY.BOOKS);
        Assert.False(DataController.instance.IsNormalMode());
        // Main in the book's mode settles first: the child's progress that it asks the server for comes back.
        var settled = System.DateTime.Now.AddSeconds(1);
        Run.Until(() => System.DateTime.Now > settled);

        var wrong = new System.Runtime.CompilerServices.StrongBox<bool>();
        Play.ToTheEnd("LIN_VIS_1_Cards", PlayedSyllablesTests.LetterCards(wrong));
        Assert.True(wrong.Value, "no wrong card was touched");
    }
}
