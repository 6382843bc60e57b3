/// <summary>
/// The sight-words setting as PlayerPrefs "SIGHT_WORD" stores it: 1 on, 2 off, and NEW (nothing
/// chosen yet, read as off) for a new user.
/// </summary>
public enum SIGHTWORD
{
    NEW = 0,
}
