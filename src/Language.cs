/// <summary>
/// Language, in the order of the columns of the strings table.
/// </summary>
public enum Language
{
    English,
    Portuguese,
    Spanish,
    French
}
