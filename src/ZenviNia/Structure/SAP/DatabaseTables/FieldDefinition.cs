/// <summary>
/// A field of a database table as the program reports it: key and name, description, units,
/// whether it may be imported, and its position in the table.
/// </summary>
internal class FieldDefinition
{
    internal string Name, Units;

    internal FieldDefinition(string key, string name, string description, string units, bool importable, int index)
    {
        Name = string.IsNullOrEmpty(name) ? key : name;
        Units = units;
    }
}
