/*
 * Defines the model database tables that hold hinge rows: a force kind and a deformation kind,
 * each with six subclasses bound to one looked-up table key apiece, plus a summary table. Each
 * constructor hands its key and the model to DatabaseTableBase and fills ResponseFormat with pairs
 * looked up from StringTable. A deformation table rebuilds one hinge's rows by loading the table,
 * keeping only rows of other hinge names, and appending one row per curve point, with the
 * hinge-wide properties on the first of those rows. A force table appends a single row at its end.
 */
using ZenviNia;
using System.Collections.Generic;
using ETABSv1;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.SAP.DatabaseTables;
using Rhino.Geometry;

internal class ForceHingeTable : DatabaseTableBase
{
    public ForceHingeTable(cSapModel sm, string tableKey)
        : base(sm, tableKey)
    {
        // Fourteen pairs are set through the indexer, so a key set twice would keep only its last
        // value. The first two keys map to the same looked-up value.
        this.ResponseFormat[StringTable.Lookup(46118)] = StringTable.Lookup(46188);
        this.ResponseFormat[StringTable.Lookup(46176)] = StringTable.Lookup(46188);
        this.ResponseFormat[StringTable.Lookup(46194)] = StringTable.Lookup(46231);
        this.ResponseFormat[StringTable.Lookup(46255)] = StringTable.Lookup(46267);
        this.ResponseFormat[StringTable.Lookup(46258)] = StringTable.Lookup(46302);
        this.ResponseFormat[StringTable.Lookup(46293)] = StringTable.Lookup(46310);
        this.ResponseFormat[StringTable.Lookup(46333)] = StringTable.Lookup(46340);
        this.ResponseFormat[StringTable.Lookup(46363)] = StringTable.Lookup(46352);
        this.ResponseFormat[StringTable.Lookup(46375)] = StringTable.Lookup(46386);
        this.ResponseFormat[StringTable.Lookup(46412)] = StringTable.Lookup(46400);
        this.ResponseFormat[StringTable.Lookup(46426)] = StringTable.Lookup(46446);
        this.ResponseFormat[StringTable.Lookup(46440)] = StringTable.Lookup(46460);
        this.ResponseFormat[StringTable.Lookup(46454)] = StringTable.Lookup(46474);
        this.ResponseFormat[StringTable.Lookup(46468)] = StringTable.Lookup(46488);
    }

    public void BuildForceRow(SAPHingeNonInteracting hinge, EditMode mode, double forceScale, double displacementScale)
    {
        // EnsureLoaded runs before Rows.Count is read, so the index comes from the table as loaded
        // and the inserted row lands after every existing row.
        this.EnsureLoaded(true);
        int index = this.Rows.Count;
        this.InsertRow(index);
    }
}

/// <summary>
/// Adds no ResponseFormat entries itself; those come from DeformationHingeTableBase, which every
/// concrete deformation table derives from.
/// </summary>
internal class DeformationHingeTable : DatabaseTableBase
{
    public DeformationHingeTable(cSapModel sm, string tableKey)
        : base(sm, tableKey)
    {
    }

    public void BuildDeformationRows(SAPHingeNonInteracting hinge, double lengthScale)
    {
        this.EnsureLoaded(true);
        string nameKey = StringTable.Lookup(46498);

        // Collects each stored name other than this hinge's. The comparison is case-sensitive
        // because ignoreCase is false, so a name that differs only in letter case counts as
        // another hinge. Rows without a name value stay out of the set. Example: stored names H1,
        // H2, H1 with hinge H1 give the set {H2}.
        HashSet<string> otherHinges = new HashSet<string>();
        FieldDefinition nameField = this.GetField(nameKey);
        foreach (TableRow existing in this.Rows)
        {
            string existingName;
            if (existing.TryGetValueWithKey(nameKey, out existingName) && string.Compare(existingName, hinge.Name, false) != 0)
                otherHinges.Add(existingName);
        }
        this.KeepRowsIn(nameField, otherHinges);

        // first stays true until a row is actually written. Skipped points do not clear it, so the
        // hinge-wide columns land on the first emitted row even when earlier points were skipped.
        bool first = true;
        SAPNonInteractingHingeDeformationControl control = hinge.mHingeControl as SAPNonInteractingHingeDeformationControl;
        foreach (KeyValuePair<string, Point2d> point in control.Points)
        {
            // For symmetric hinges, points whose key starts with the looked-up prefix produce no
            // row. Example: four points, two of them with that prefix, on a symmetric hinge give
            // two rows.
            if (control.mIsSymetric && point.Key.StartsWith(StringTable.Lookup(46525)))
                continue;

            // GetFDType receives only the DOF, so every pass computes it from the same input,
            // though only the first row writes it.
            SAPNonInteractingHingeDeformationControl.FDTYPE fdType = control.GetFDType(hinge.mDOFType);
            TableRow row = this.AddRow();
            row[nameKey] = hinge.Name;
            row[StringTable.Lookup(46523)] = control.mIsSymetric ? StringTable.Lookup(46540) : StringTable.Lookup(46543);
            row[StringTable.Lookup(46536)] = point.Key;
            // Values are written with ggBasic.ni.
            row[StringTable.Lookup(46530)] = point.Value.X.ToString(ggBasic.ni);
            row[StringTable.Lookup(46556)] = point.Value.Y.ToString(ggBasic.ni);

            // Every later row carries only the name, symmetry flag, point key and the two
            // coordinates. Everything below goes on the first row only.
            if (!first)
                continue;

            row[StringTable.Lookup(46550)] = StringTable.Lookup(46543);
            row[StringTable.Lookup(46544)] = StringTable.Lookup(46543);
            // The enum member name is written with underscores turned into hyphens, so a member
            // named A_B becomes "A-B".
            row[StringTable.Lookup(46570)] = fdType.ToString().Replace('_', '-');
            row[StringTable.Lookup(46563)] = SAPTableUtils.GetYesNo(control.mUseYieldForce);
            row[StringTable.Lookup(46583)] = SAPTableUtils.GetYesNo(control.mUseYieldDisplacement);

            // Force hinges and other hinges write their force scale factors under different column
            // keys but share the displacement keys. In the second branch, each positive factor is
            // empty when its yield flag is set, and each negative factor is also empty when the
            // hinge is symmetric. Example: mUseYieldForce false on a symmetric hinge writes the
            // positive force factor and leaves the negative one empty.
            if (hinge.IsForceHinge())
            {
                row[StringTable.Lookup(46603)] = control.mUseYieldForce ? "" : control.mFDPosForSF.ToString(ggBasic.ni);
                row[StringTable.Lookup(46592)] = control.mUseYieldDisplacement ? "" : control.mFDPosDisSF.ToString(ggBasic.ni);
                row[StringTable.Lookup(46612)] = !control.mUseYieldForce || control.mIsSymetric ? "" : control.mFDNegForSF.ToString(ggBasic.ni);
                row[StringTable.Lookup(46633)] = !control.mUseYieldDisplacement || control.mIsSymetric ? "" : control.mFDNegDisSF.ToString(ggBasic.ni);
            }
            else
            {
                row[StringTable.Lookup(46783)] = control.mUseYieldForce ? "" : control.mFDPosForSF.ToString(ggBasic.ni);
                row[StringTable.Lookup(46772)] = control.mUseYieldForce || control.mIsSymetric ? "" : control.mFDNegForSF.ToString(ggBasic.ni);
                row[StringTable.Lookup(46592)] = control.mUseYieldDisplacement ? "" : control.mFDPosDisSF.ToString(ggBasic.ni);
                row[StringTable.Lookup(46633)] = control.mUseYieldDisplacement || control.mIsSymetric ? "" : control.mFDNegDisSF.ToString(ggBasic.ni);
            }

            row[StringTable.Lookup(46653)] = control.mCarryCapacityIsExtrapolated ? StringTable.Lookup(46663) : StringTable.Lookup(46645);
            // This column gets one of two looked-up values, chosen by mRelativeLength, and is
            // empty when mTypeIsCurvatureOrStrain is false.
            row[StringTable.Lookup(46682)] = control.mTypeIsCurvatureOrStrain ? (control.mRelativeLength ? StringTable.Lookup(46694) : StringTable.Lookup(46703)) : "";
            // A relative length is written unchanged to one column. An absolute length is
            // multiplied by lengthScale and written to another column: for example, 0.5 with
            // lengthScale 1000 becomes 500. Each row sets only one of the two columns, and
            // lengthScale scales nothing else in this method.
            if (control.mRelativeLength)
                row[StringTable.Lookup(46717)] = control.mHingeLength.ToString(ggBasic.ni);
            else
                row[StringTable.Lookup(46708)] = (control.mHingeLength * lengthScale).ToString(ggBasic.ni);
            row[StringTable.Lookup(46731)] = control.mImmediateOccupancyPos.ToString(ggBasic.ni);
            row[StringTable.Lookup(46725)] = control.mLifeSafetyPos.ToString(ggBasic.ni);
            row[StringTable.Lookup(46751)] = control.mCollapsePreventionPos.ToString(ggBasic.ni);
            // The three negative acceptance criteria are filled only when the hinge is non-symmetric,
            // and are empty otherwise.
            row[StringTable.Lookup(46745)] = !control.mIsSymetric ? control.mImmediateOccupancyNeg.ToString(ggBasic.ni) : "";
            row[StringTable.Lookup(46739)] = !control.mIsSymetric ? control.mLifeSafetyNeg.ToString(ggBasic.ni) : "";
            row[StringTable.Lookup(46765)] = !control.mIsSymetric ? control.mCollapsePreventionNeg.ToString(ggBasic.ni) : "";
            row[StringTable.Lookup(46759)] = control.mHyteresisType.ToString();
            first = false;
        }
    }
}

/// <summary>
/// Each of the six force subclasses only binds ForceHingeTable to its own looked-up table key;
/// nothing else differs between them.
/// </summary>
internal class AxialForceTable : ForceHingeTable
{
    public AxialForceTable(cSapModel sm)
        : base(sm, StringTable.Lookup(43427))
    {
    }
}

internal class V2ForceTable : ForceHingeTable
{
    public V2ForceTable(cSapModel sm)
        : base(sm, StringTable.Lookup(43497))
    {
    }
}

internal class V3ForceTable : ForceHingeTable
{
    public V3ForceTable(cSapModel sm)
        : base(sm, StringTable.Lookup(43558))
    {
    }
}

internal class TorsionForceTable : ForceHingeTable
{
    public TorsionForceTable(cSapModel sm)
        : base(sm, StringTable.Lookup(46879))
    {
    }
}

internal class M2ForceTable : ForceHingeTable
{
    public M2ForceTable(cSapModel sm)
        : base(sm, StringTable.Lookup(46926))
    {
    }
}

internal class M3ForceTable : ForceHingeTable
{
    public M3ForceTable(cSapModel sm)
        : base(sm, StringTable.Lookup(46973))
    {
    }
}

/// <summary>
/// Abstract, so only the six concrete subclasses below are created, each with its own table key.
/// All of them share the forty-nine ResponseFormat pairs set here.
/// </summary>
internal abstract class DeformationHingeTableBase : DeformationHingeTable
{
    internal DeformationHingeTableBase(cSapModel sm, string tableKey)
        : base(sm, tableKey)
    {
        this.ResponseFormat[StringTable.Lookup(47020)] = StringTable.Lookup(47038);
        this.ResponseFormat[StringTable.Lookup(47032)] = StringTable.Lookup(47050);
        this.ResponseFormat[StringTable.Lookup(47044)] = StringTable.Lookup(47084);
        this.ResponseFormat[StringTable.Lookup(47077)] = StringTable.Lookup(43034);
        this.ResponseFormat[StringTable.Lookup(43062)] = StringTable.Lookup(43077);
        this.ResponseFormat[StringTable.Lookup(43097)] = StringTable.Lookup(43105);
        this.ResponseFormat[StringTable.Lookup(43173)] = StringTable.Lookup(43187);
        this.ResponseFormat[StringTable.Lookup(43208)] = StringTable.Lookup(43247);
        this.ResponseFormat[StringTable.Lookup(43256)] = StringTable.Lookup(43270);
        this.ResponseFormat[StringTable.Lookup(43291)] = StringTable.Lookup(43298);
        this.ResponseFormat[StringTable.Lookup(43347)] = StringTable.Lookup(43360);
        this.ResponseFormat[StringTable.Lookup(43381)] = StringTable.Lookup(43394);
        this.ResponseFormat[StringTable.Lookup(43414)] = StringTable.Lookup(43476);
        this.ResponseFormat[StringTable.Lookup(43545)] = StringTable.Lookup(43606);
        this.ResponseFormat[StringTable.Lookup(43626)] = StringTable.Lookup(43617);
        this.ResponseFormat[StringTable.Lookup(43641)] = StringTable.Lookup(43655);
        this.ResponseFormat[StringTable.Lookup(43667)] = StringTable.Lookup(43709);
        this.ResponseFormat[StringTable.Lookup(43700)] = StringTable.Lookup(43742);
        this.ResponseFormat[StringTable.Lookup(43733)] = StringTable.Lookup(43749);
        this.ResponseFormat[StringTable.Lookup(43773)] = StringTable.Lookup(43760);
        this.ResponseFormat[StringTable.Lookup(43780)] = StringTable.Lookup(43799);
        this.ResponseFormat[StringTable.Lookup(43810)] = StringTable.Lookup(43827);
        this.ResponseFormat[StringTable.Lookup(43874)] = StringTable.Lookup(43894);
        this.ResponseFormat[StringTable.Lookup(43915)] = StringTable.Lookup(43905);
        this.ResponseFormat[StringTable.Lookup(44002)] = StringTable.Lookup(44040);
        this.ResponseFormat[StringTable.Lookup(44059)] = StringTable.Lookup(44066);
        this.ResponseFormat[StringTable.Lookup(44091)] = StringTable.Lookup(44126);
        this.ResponseFormat[StringTable.Lookup(44116)] = StringTable.Lookup(44170);
        this.ResponseFormat[StringTable.Lookup(44191)] = StringTable.Lookup(44237);
        this.ResponseFormat[StringTable.Lookup(44226)] = StringTable.Lookup(44258);
        this.ResponseFormat[StringTable.Lookup(44279)] = StringTable.Lookup(44310);
        this.ResponseFormat[StringTable.Lookup(44332)] = StringTable.Lookup(44382);
        this.ResponseFormat[StringTable.Lookup(44371)] = StringTable.Lookup(44445);
        this.ResponseFormat[StringTable.Lookup(44434)] = StringTable.Lookup(44471);
        this.ResponseFormat[StringTable.Lookup(44492)] = StringTable.Lookup(44503);
        this.ResponseFormat[StringTable.Lookup(37886)] = StringTable.Lookup(37916);
        this.ResponseFormat[StringTable.Lookup(37906)] = StringTable.Lookup(37949);
        this.ResponseFormat[StringTable.Lookup(37939)] = StringTable.Lookup(37982);
        this.ResponseFormat[StringTable.Lookup(37972)] = StringTable.Lookup(38015);
        this.ResponseFormat[StringTable.Lookup(38005)] = StringTable.Lookup(38016);
        this.ResponseFormat[StringTable.Lookup(38038)] = StringTable.Lookup(38084);
        this.ResponseFormat[StringTable.Lookup(38104)] = StringTable.Lookup(38130);
        this.ResponseFormat[StringTable.Lookup(38152)] = StringTable.Lookup(38191);
        this.ResponseFormat[StringTable.Lookup(38181)] = StringTable.Lookup(38236);
        this.ResponseFormat[StringTable.Lookup(38286)] = StringTable.Lookup(38293);
        this.ResponseFormat[StringTable.Lookup(38315)] = StringTable.Lookup(38322);
        this.ResponseFormat[StringTable.Lookup(38344)] = StringTable.Lookup(38386);
        this.ResponseFormat[StringTable.Lookup(38406)] = StringTable.Lookup(38456);
        this.ResponseFormat[StringTable.Lookup(38477)] = StringTable.Lookup(38497);
    }
}

internal class AxialDeformationTable : DeformationHingeTableBase
{
    public AxialDeformationTable(cSapModel sm)
        : base(sm, StringTable.Lookup(38615))
    {
    }
}

internal class V2DeformationTable : DeformationHingeTableBase
{
    public V2DeformationTable(cSapModel sm)
        : base(sm, StringTable.Lookup(38731))
    {
    }
}

internal class V3DeformationTable : DeformationHingeTableBase
{
    public V3DeformationTable(cSapModel sm)
        : base(sm, StringTable.Lookup(33879))
    {
    }
}

internal class TorsionDeformationTable : DeformationHingeTableBase
{
    public TorsionDeformationTable(cSapModel sm)
        : base(sm, StringTable.Lookup(33943))
    {
    }
}

internal class M2DeformationTable : DeformationHingeTableBase
{
    public M2DeformationTable(cSapModel sm)
        : base(sm, StringTable.Lookup(47096))
    {
    }
}

internal class M3DeformationTable : DeformationHingeTableBase
{
    public M3DeformationTable(cSapModel sm)
        : base(sm, StringTable.Lookup(43028))
    {
    }
}

/// <summary>
/// Binds DatabaseTableBase to its own looked-up key and adds no ResponseFormat entries or row
/// logic.
/// </summary>
internal class HingeSummaryTable : DatabaseTableBase
{
    public HingeSummaryTable(cSapModel sm)
        : base(sm, StringTable.Lookup(43125))
    {
    }
}
