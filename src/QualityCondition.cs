/// <summary>
/// EQUAL: at exactly the quality level; LESS: below it.
/// </summary>
public enum QualityCondition
{
    EQUAL,
    LESS
}
