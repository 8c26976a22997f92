using System.Collections.Generic;

/// <summary>
/// Sequence helpers.
/// </summary>
public static class EnumerableExpands
{
    /// <summary>
    /// A sequence of the one item, to concatenate with others.
    /// </summary>
    public static IEnumerable<T> EnumerableOnce<T>(this T item)
    {
        yield return item;
    }
}
