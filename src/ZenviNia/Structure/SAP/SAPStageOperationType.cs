namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Kinds of staged-construction operation; the analysis program's code is the value plus one
    /// (SAPStage sends 11 for a section change with age). LOAD and CHANGE are the load operations
    /// of the add-structure component (on new objects only, and on all), FRAMEPROPADD the section
    /// change with age.
    /// </summary>
    public enum SAPStageOperationType
    {
        ADD, REMOVE, LOADCLASSNEW, LOADCLASS, PROPFRAMECHANGE, Change_Section_Properties_and_Age,
        LOAD = LOADCLASSNEW, CHANGE = LOADCLASS, FRAMEPROPADD = Change_Section_Properties_and_Age
    }
}
