/// <summary>
/// Serializable grid cell holding one letter string, locked unless the constructor says otherwise.
/// </summary>
[System.Serializable]
public class GridLetter
{
    public string letter;
    public bool locked = true;

    public GridLetter(string _letter, bool _locked = true)
    {
        letter = _letter;
        locked = _locked;
    }
}
