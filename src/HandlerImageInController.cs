/// <summary>
/// An entry of the list of loaded cover images that UIViewsController keeps. No code reads its
/// contents.
/// </summary>
[System.Serializable]
public class HandlerImageInController
{
}
