/// <summary>
/// Serializable data for one group: a letter level, its SylWord entries, an optional sound
/// variation and a picked flag that starts false.
/// </summary>
[System.Serializable]
public class ConsonanticGroup
{
    public string letterLevel;
    public SylWord[] words;
    public string soundVariation;
    public bool picked;

    public ConsonanticGroup(string _level, SylWord[] _words, string _soundVariation = "")
    {
        letterLevel = _level;
        words = _words;
        soundVariation = _soundVariation;
        picked = false;
    }
}
