namespace ZenviNia.Structure.StructLists
{
    /// <summary>
    /// What a list selects: nodes, elements, members, areas or load cases.
    /// </summary>
    public enum StructListType { NODE, ELEMENT, MEMBER, AREA, CASE }
}
