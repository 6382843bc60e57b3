/// <summary>
/// The turning multiply symbol, built as Symbol_Plus.
/// </summary>
public class Symbol_Multiply : Symbol_Plus {
    protected override string ExperienceId()
    {
        return "multiplication";
    }
}
