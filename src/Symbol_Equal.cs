/// <summary>
/// The turning equal symbol, built as Symbol_Plus.
/// </summary>
public class Symbol_Equal : Symbol_Plus {
    protected override string ExperienceId()
    {
        return "equals";
    }
}
