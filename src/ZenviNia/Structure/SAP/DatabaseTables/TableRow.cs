using System.Collections.Generic;

/// <summary>
/// One row of a database table: field key to value, as text.
/// </summary>
internal class TableRow
{
    readonly Dictionary<string, string> mValues = new Dictionary<string, string>();

    internal TableRow(ModelHelper table) { }

    /// <summary>The value of the field, null when the row has none.</summary>
    internal string this[string field]
    {
        get { return mValues.TryGetValue(field, out string v) ? v : null; }
        set { mValues[field] = value; }
    }

    internal bool TryGetValueWithKey(string field, out string value)
    {
        return mValues.TryGetValue(field, out value);
    }
}
