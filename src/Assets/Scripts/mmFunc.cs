/// <summary>
/// Enumerates four operation identifiers with explicit values zero through three.
/// </summary>
public enum mmFunc
{
    order_n = 0,
    order_time = 1,
    query = 2,
    unsubscribe = 3,
}
