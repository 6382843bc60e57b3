using UnityEngine;

/// <summary>
/// Base of the dynamic challenge components (ChallengeDynamic, ChallengeOptionBankBase).
/// </summary>
public abstract class TesteableComponent : MonoBehaviour
{
}
