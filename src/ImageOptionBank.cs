/*
 * Declares the challenge option bank type whose entries are ImageOption values.
 */
using UnityEngine;

public class ImageOptionBank : ChallengeOptionBank<ImageOption>
{
}
