/*
 * Writes the model's automatic meshing options into two single-row tables, each cleared before its
 * row is added. One holds the floor mesh method, two flags and the floor mesh size; the other
 * holds only the wall mesh size.
 */
using ZenviNia;
using ZenviNia.Structure.SAP;

using ETABSv1;

class AutoMeshOptionsTable : DatabaseTableBase
{
    public AutoMeshOptionsTable(cSapModel model) : base(model, StringTable.Lookup(40810))
    {
        ResponseFormat[StringTable.Lookup(40891)] = StringTable.Lookup(40908);
        ResponseFormat[StringTable.Lookup(40900)] = StringTable.Lookup(40944);
        ResponseFormat[StringTable.Lookup(36952)] = StringTable.Lookup(36971);
        ResponseFormat[StringTable.Lookup(36991)] = StringTable.Lookup(37023);
    }
    public void WriteAutoMeshOptions(SAPModelAutoMeshOptions options, double scale)
    {
        ClearRows();
        // The floor method is written by its enum name, and each flag maps to one of two fixed
        // strings.
        TableRow data = AddRow();
        data[StringTable.Lookup(37130)] = options.mFloorAutoMesh.ToString();
        data[StringTable.Lookup(37145)] = options.mUseLocalizedMesh ? StringTable.Lookup(37401) : StringTable.Lookup(37404);
        data[StringTable.Lookup(37397)] = options.mMergeJoints ? StringTable.Lookup(37401) : StringTable.Lookup(37404);
        // Only the mesh sizes are multiplied by scale. Example: with scale 1000, a size of 1.2 is
        // written from 1200.
        data[StringTable.Lookup(37417)] = (options.mMaximumMeshSizeFloor * scale).ToString(ggBasic.ni);
    }
}

class AutoMeshWallTable : DatabaseTableBase
{
    public AutoMeshWallTable(cSapModel model) : base(model, StringTable.Lookup(37437))
    {
        ResponseFormat[StringTable.Lookup(37501)] = StringTable.Lookup(37515);
    }
    public void WriteMaxWallMeshSize(SAPModelAutoMeshOptions options, double scale, double tolerance)
    {
        ClearRows();
        // The wall size is scaled the same way as the floor size, and the tolerance argument plays
        // no part in the row.
        AddRow()[StringTable.Lookup(37535)] = (options.mMaximumMeshSizeWall * scale).ToString(ggBasic.ni);
    }
}
