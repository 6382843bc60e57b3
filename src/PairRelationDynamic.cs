/*
 * Fills a relation game with optionCount pairs drawn from the banks. Each pair becomes a left and
 * a right CircleHandle sharing the pair's optionId, achievement card and color. The handles are
 * then passed to NewGame for placement and dragging.
 */
using UnityEngine;

public class PairRelationDynamic : RelationDynamic
{
    public PairRelationBank[] banks;
    public string achievementCard;

    public bool randomizeColor;
    public bool useExclusion;

    public override void Init()
    {
        var leftO = new CircleHandle[optionCount];
        var rightO = new CircleHandle[optionCount];
        // With useExclusion set, the same set is passed to every draw for this game.
        var exclusion = useExclusion ? new System.Collections.Generic.HashSet<string>() : null;

        for (int i = 0; i < optionCount; i++)
        {
            var d = banks.GetOption(exclusion);
            Color c = Color.white;
            // Both handles of a pair get the same random hue at saturation 0.65 and full value, so
            // a matching pair shares its color; otherwise both are white.
            if (randomizeColor)
                c = Color.HSVToRGB(Random.value, 0.65f, 1f);

            leftO[i] = Instantiate(leftPrefab);
            // An empty achievementCardId on the pair falls back to this component's
            // achievementCard.
            leftO[i].SetParameters(d.optionId, d.achievementCardId != "" ? d.achievementCardId : achievementCard, d.left.GetText(), GetSpriteTexture(d.left.spriteId) , GetAudioClip(d.left.audioId));
            leftO[i].ImgColor = c;
            rightO[i] = Instantiate(rightPrefab);
            rightO[i].SetParameters(d.optionId, d.achievementCardId != "" ? d.achievementCardId : achievementCard, d.right.GetText(), GetSpriteTexture(d.right.spriteId) , GetAudioClip(d.right.audioId));
            rightO[i].ImgColor = c;
        }

        NewGame(leftO, rightO);
    }
}
