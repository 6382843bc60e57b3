/*
 * Runs a memory game: child MemoryCard objects are paired two by two, and each pair gets the left
 * and right elements of one PairData drawn from the banks. Touching a card starts SelectCard,
 * which flips it. The first card of a turn is held, and the second is compared with it by
 * optionId. Matches are checked off until no pairs remain, then every card shrinks and onFinish
 * fires. When useExclusion is set, a shared HashSet passed to every bank draw is in play for the
 * whole round.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class PairRelationBank : ChallengeOptionBank<PairData> { }

[Serializable]
public class PairData : IChallengeOptionData, IExclusionOption
{
    public string optionId;
    public string achievementCardId;
    public string exclusionId;
    public ElementData left;
    public ElementData right;

    public IEnumerable<ElementData> GetOptionsData() => new ElementData[] { left, right };
    public string GetExclusionId() => exclusionId;
}

public class MemoryDynamic : ChallengeDynamic
{
    public string achievementCard;
    public bool useExclusion;
    public PairRelationBank[] banks;

    private MemoryCard[] allCards;
    public AudioSource soundRight;
    public AudioSource soundWrong;
    public Text cardLogText;

    public class Pair
    {
        public MemoryCard.Data a, b;
    }

    HashSet<string> cardsSeen = new HashSet<string>();

    bool selectingCard;
    MemoryCard selectedCard = null;
    int missingPairs;

    IEnumerator SelectCard(MemoryCard card)
    {
        selectingCard = true;
        yield return StartCoroutine(card.FlipCR(true));

        if (cardLogText)
            cardLogText.text = card.frontText.text;

        // Records every card flipped face up; a mismatch is reported only when the first card's
        // partner is in this set.
        cardsSeen.Add(card.id);
        if (selectedCard)
        {
            if (selectedCard.optionId != card.optionId)
            {
                soundWrong.Play();

                yield return StartCoroutine(card.FlipCR(false)); 
                yield return StartCoroutine(selectedCard.FlipCR(false));

                // Looks up the other card with the first card's optionId. A wrong event fires only
                // if that partner had already been seen, so missing a pair the player never saw
                // goes unreported.
                var seenOther = allCards.First(c => c != selectedCard && c.optionId == selectedCard.optionId);
                if (cardsSeen.Contains(seenOther.id))
                {
                    onWrongOption?.Invoke(new OptionData(selectedCard.ac, selectedCard.optionId));
                }
            }
            else
            {
                selectedCard.checkMark.SetActive(true);
                card.checkMark.SetActive(true);

                onRightOption?.Invoke(new OptionData(selectedCard.ac, selectedCard.optionId));

                missingPairs--;

                soundRight.Play();

                // After the last pair, waits 0.25 s, shrinks all cards and waits 1 s before
                // finishing.
                if (missingPairs == 0)
                {
                    yield return new WaitForSeconds(0.25f);
                    foreach (var c in allCards)
                        c.Shrink();

                    yield return new WaitForSeconds(1f);
                    onFinish?.Invoke();
                }
            }

            selectedCard = null;
        }
        else
            selectedCard = card;

        selectingCard = false;
    }

    void InitCard(MemoryCard card, ElementData e, PairData p)
    {
        // An empty spriteId gives the card no sprite, and an empty achievementCardId falls back to
        // the component's achievementCard.
        card.Init(e.audioId, GetAudioClip(e.audioId), e.spriteId != "" ? Experience.GetExperienceCardSprite(e.spriteId) : null, e.GetText(), p.optionId, p.achievementCardId != "" ? p.achievementCardId : achievementCard);
    }

    public override void Init()
    {
        var exclusion = useExclusion ? new HashSet<string>() : null;

        allCards = GetComponentsInChildren<MemoryCard>();

        allCards.Mess();
        // Consecutive cards become partners, so the card count must be even; an odd count makes
        // allCards[i + 1] go out of range.
        for (int i = 0; i < allCards.Length; i += 2)
        {
            allCards[i].other = allCards[i + 1];
            allCards[i + 1].other = allCards[i];

            var d = banks.GetOption(exclusion);
            InitCard(allCards[i], d.left, d);
            InitCard(allCards[i + 1], d.right, d);
        }

        foreach (var card in allCards)
        {
            card.onSelect = () =>
            {
                // Ignores touches on face-up cards and any touch while a selection is still
                // running, so turns cannot overlap.
                if (!card.flipped && !selectingCard)
                    StartCoroutine(SelectCard(card));
            };
        }


        // Eight cards give four pairs to find.
        missingPairs = allCards.Length / 2;
        
        PlayInstruction();
    }

    public override int GetTotalOptions()
    {
        // Counts child cards directly, so it works before Init has run.
        return GetComponentsInChildren<MemoryCard>().Length / 2;
    }
}
