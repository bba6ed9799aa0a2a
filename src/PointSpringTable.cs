/*
 * Writes point spring properties to one table, clearing it first. Each property yields one row per
 * support link, or a single row when it has none. The type column and the six stiffness values go
 * on a property's first row only. Null entries in the array are skipped.
 */
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

using ETABSv1;

class PointSpringTable : DatabaseTableBase
{
    public PointSpringTable(cSapModel model) : base(model, StringTable.Lookup(40104))
    {
        ResponseFormat[StringTable.Lookup(40173)] = StringTable.Lookup(40188);
        ResponseFormat[StringTable.Lookup(40179)] = StringTable.Lookup(40199);
        ResponseFormat[StringTable.Lookup(40268)] = StringTable.Lookup(40256);
        ResponseFormat[StringTable.Lookup(40280)] = StringTable.Lookup(40300);
        ResponseFormat[StringTable.Lookup(40292)] = StringTable.Lookup(40312);
        ResponseFormat[StringTable.Lookup(40304)] = StringTable.Lookup(40324);
        ResponseFormat[StringTable.Lookup(40348)] = StringTable.Lookup(40336);
        ResponseFormat[StringTable.Lookup(40360)] = StringTable.Lookup(40378);
        ResponseFormat[StringTable.Lookup(40369)] = StringTable.Lookup(40412);
        ResponseFormat[StringTable.Lookup(40403)] = StringTable.Lookup(40417);
        ResponseFormat[StringTable.Lookup(40438)] = StringTable.Lookup(40457);
        ResponseFormat[StringTable.Lookup(40477)] = StringTable.Lookup(40485);
        ResponseFormat[StringTable.Lookup(40507)] = StringTable.Lookup(40553);
    }
    /// <summary>
    /// Example: a property with two support links gives two rows, both with its name and that
    /// link's data, and only the first carries the stiffness block. A property with no links gives
    /// one row holding its name and the stiffness block.
    /// </summary>
    public int WritePointSpringProps(StructureArray<SAPPointSpringProp> nodeSupports, double implicitstiffness, double scale)
    {
        ClearRows();
        foreach (SAPPointSpringProp spr in nodeSupports)
        {
            if (spr == null)
                continue;
            if (spr.mSupportLinks.Count > 0)
            {
                for (int i = 0; i < spr.mSupportLinks.Count; i++)
                {
                    TableRow data = AddRow();
                    data[StringTable.Lookup(40597)] = spr.Name;
                    SAPNodeSupportLink link = spr.mSupportLinks[i];
                    data[StringTable.Lookup(40628)] = link.mLinkName;
                    // The direction text is a sign prefix chosen by mNegativeDirc, followed by the
                    // direction's enum name.
                    data[StringTable.Lookup(40651)] = (link.mNegativeDirc ? StringTable.Lookup(40640) : StringTable.Lookup(40642)) + link.mDirection.ToString();
                    data[StringTable.Lookup(40670)] = link.mAngle.ToString(ggBasic.ni);
                    if (i == 0)
                    {
                        data[StringTable.Lookup(40659)] = StringTable.Lookup(40682);
                        // Translational then rotational stiffnesses are written as stored, each
                        // formatted with ggBasic.ni.
                        data[StringTable.Lookup(40677)] = (spr.mStiffX).ToString(ggBasic.ni);
                        data[StringTable.Lookup(40701)] = (spr.mStiffY).ToString(ggBasic.ni);
                        data[StringTable.Lookup(40693)] = (spr.mStiffZ).ToString(ggBasic.ni);
                        data[StringTable.Lookup(40717)] = (spr.mStiffXX).ToString(ggBasic.ni);
                        data[StringTable.Lookup(40707)] = (spr.mStiffYY).ToString(ggBasic.ni);
                        data[StringTable.Lookup(40731)] = (spr.mStiffZZ).ToString(ggBasic.ni);
                    }
                }
            }
            else
            {
                // Without links, the single row repeats the first-row type and stiffness block so
                // the property is still listed.
                TableRow data = AddRow();
                data[StringTable.Lookup(40597)] = spr.Name;
                data[StringTable.Lookup(40659)] = StringTable.Lookup(40682);
                data[StringTable.Lookup(40677)] = (spr.mStiffX).ToString(ggBasic.ni);
                data[StringTable.Lookup(40701)] = (spr.mStiffY).ToString(ggBasic.ni);
                data[StringTable.Lookup(40693)] = (spr.mStiffZ).ToString(ggBasic.ni);
                data[StringTable.Lookup(40717)] = (spr.mStiffXX).ToString(ggBasic.ni);
                data[StringTable.Lookup(40707)] = (spr.mStiffYY).ToString(ggBasic.ni);
                data[StringTable.Lookup(40731)] = (spr.mStiffZZ).ToString(ggBasic.ni);
            }
        }
        return 1;
    }
}
