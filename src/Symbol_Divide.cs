/// <summary>
/// The turning divide symbol, built as Symbol_Plus.
/// </summary>
public class Symbol_Divide : Symbol_Plus {
    protected override string ExperienceId()
    {
        return "division";
    }
}
