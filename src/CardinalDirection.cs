/// <summary>
/// <para>
///  The purpose of this class is to express a cardinal direction in terms of a
///  2D vector.
/// </para>
/// </summary>
internal class CardinalDirection
{
    // Up vector
    public static readonly UnityEngine.Vector2 Up = new UnityEngine.Vector2(0f, 1f);
    // Down vector
    public static readonly UnityEngine.Vector2 Down = new UnityEngine.Vector2(0f, -1f);
    // Right vector
    public static readonly UnityEngine.Vector2 Right = new UnityEngine.Vector2(1f, 0f);
    // Left vector
    public static readonly UnityEngine.Vector2 Left = new UnityEngine.Vector2(-1f, 0f);
    // Up and right vector
    public static readonly UnityEngine.Vector2 UpRight = new UnityEngine.Vector2(1f, 1f);
    // Up and left vector
    public static readonly UnityEngine.Vector2 UpLeft = new UnityEngine.Vector2(-1f, 1f);
    // Bottom and right vector
    public static readonly UnityEngine.Vector2 DownRight = new UnityEngine.Vector2(1f, -1f);
    // Bottom and left vector
    public static readonly UnityEngine.Vector2 DownLeft = new UnityEngine.Vector2(-1f, -1f);
}
