/*
 * A named-item table bound to its own table key, adding no columns or methods of its own.
 */
using ETABSv1;

internal class DefaultNameTable : NamedItemTableBase
{
    public DefaultNameTable(cSapModel model) : base(model, StringTable.Lookup(49123))
    {
    }
}
