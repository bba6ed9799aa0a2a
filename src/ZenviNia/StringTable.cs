/// <summary>
/// The code's own strings, hidden behind numeric ids (the older <c>aev.qms(N)</c> is
/// <c>StringTable.Get(N)</c>; the newer code calls <c>StringTable.Lookup(N)</c>). The strings
/// stay hidden: every id answers the same placeholder, <c>"#" + id</c>, which names only the id.
/// </summary>
internal static class StringTable
{
    /// <summary>The placeholder for <paramref name="id"/>.</summary>
    internal static string Lookup(int id) => Get(id);

    /// <summary>The placeholder for <paramref name="id"/>: <c>"#" + id</c>.</summary>
    internal static string Get(int id) => "#" + id;
}
