/// <summary>
/// Enumerates three item identifiers with explicit values zero through two.
/// </summary>
public enum ItemId
{
    item1 = 0,
    item2 = 1,
    item3 = 2,
}
