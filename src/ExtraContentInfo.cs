/// <summary>
/// An entry of the extra content listed in the activities access data, set in the inspector.
/// No code reads its contents.
/// </summary>
[System.Serializable]
public class ExtraContentInfo
{
}
