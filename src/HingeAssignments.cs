/*
 * Gathers non-interacting hinges into twelve model database tables, one per degree of freedom for
 * each of two control kinds, and writes the ones that were used back to the model. The constructor
 * builds every table on the same model and stores the two scale factors. AddHinge then routes each
 * hinge by its control type and DOF to one table, which builds the rows and raises that table's
 * Has flag. ApplyHinges must come after the hinges are added: it writes only flagged tables and
 * then commits. No flag is ever cleared, so a later ApplyHinges call writes the same tables again.
 */
using ETABSv1;
using ZenviNia.Structure.SAP;

internal class HingeAssignments
{
    /// <summary>
    /// Each Has flag pairs with the table declared after it. It turns true the first time rows are
    /// built in that table, and it decides whether ApplyHinges writes that table.
    /// </summary>
    internal bool HasAxialForce;
    internal AxialForceTable axialForceTable;

    internal bool HasV2Force;
    internal V2ForceTable v2ForceTable;

    internal bool HasV3Force;
    internal V3ForceTable v3ForceTable;

    internal bool HasTorsionForce;
    internal TorsionForceTable torsionForceTable;

    internal bool HasM2Force;
    internal M2ForceTable m2ForceTable;

    internal bool HasM3Force;
    internal M3ForceTable m3ForceTable;

    internal bool HasAxialDeformation;
    internal AxialDeformationTable axialDeformationTable;

    internal bool HasV2Deformation;
    internal V2DeformationTable v2DeformationTable;

    internal bool HasV3Deformation;
    internal V3DeformationTable v3DeformationTable;

    internal bool HasTorsionDeformation;
    internal TorsionDeformationTable torsionDeformationTable;

    internal bool HasM2Deformation;
    internal M2DeformationTable m2DeformationTable;

    internal bool HasM3Deformation;
    internal M3DeformationTable m3DeformationTable;

    /// <summary>
    /// Both scales start at 1, but the constructor always overwrites them with its arguments.
    /// ForceScale is passed on both routing paths, while DisplacementScale reaches only the force
    /// tables.
    /// </summary>
    internal double ForceScale = 1d;
    internal double DisplacementScale = 1d;

    public HingeAssignments(cSapModel sm, double forceScale, double displacementScale)
    {
        // All twelve tables are created up front, whether or not a hinge of that kind is ever
        // added, and each is bound to the model given here.
        this.axialForceTable = new AxialForceTable(sm);
        this.v2ForceTable = new V2ForceTable(sm);
        this.v3ForceTable = new V3ForceTable(sm);
        this.torsionForceTable = new TorsionForceTable(sm);
        this.m2ForceTable = new M2ForceTable(sm);
        this.m3ForceTable = new M3ForceTable(sm);
        this.axialDeformationTable = new AxialDeformationTable(sm);
        this.v2DeformationTable = new V2DeformationTable(sm);
        this.v3DeformationTable = new V3DeformationTable(sm);
        this.torsionDeformationTable = new TorsionDeformationTable(sm);
        this.m2DeformationTable = new M2DeformationTable(sm);
        this.m3DeformationTable = new M3DeformationTable(sm);
        this.ForceScale = forceScale;
        this.DisplacementScale = displacementScale;
    }

    public bool AddHinge(SAPHinge hinge)
    {
        // Any hinge that is not a SAPHingeNonInteracting, including null, gives false and touches
        // no table. An accepted hinge always yields true.
        SAPHingeNonInteracting nonInteracting = hinge as SAPHingeNonInteracting;
        if (nonInteracting == null)
            return false;
        this.AddNonInteractingHinge(nonInteracting);
        return true;
    }

    public bool ApplyHinges(cSapModel sm)
    {
        // Only tables that received rows are written. The order is fixed: force tables first, then
        // deformation tables, each in axial, V2, V3, torsion, M2, M3 order.
        if (this.HasAxialForce)
            this.axialForceTable.WriteToDatabase(false);
        if (this.HasV2Force)
            this.v2ForceTable.WriteToDatabase(false);
        if (this.HasV3Force)
            this.v3ForceTable.WriteToDatabase(false);
        if (this.HasTorsionForce)
            this.torsionForceTable.WriteToDatabase(false);
        if (this.HasM2Force)
            this.m2ForceTable.WriteToDatabase(false);
        if (this.HasM3Force)
            this.m3ForceTable.WriteToDatabase(false);
        if (this.HasAxialDeformation)
            this.axialDeformationTable.WriteToDatabase(false);
        if (this.HasV2Deformation)
            this.v2DeformationTable.WriteToDatabase(false);
        if (this.HasV3Deformation)
            this.v3DeformationTable.WriteToDatabase(false);
        if (this.HasTorsionDeformation)
            this.torsionDeformationTable.WriteToDatabase(false);
        if (this.HasM2Deformation)
            this.m2DeformationTable.WriteToDatabase(false);
        if (this.HasM3Deformation)
            this.m3DeformationTable.WriteToDatabase(false);

        // With no flag set, nothing is committed and false is returned. The first commit goes
        // through the model exposed by the axial deformation table. The passed-in model is
        // committed only when that first commit succeeds, and the returned value is the result of
        // the first commit.
        bool committed = false;
        if (this.HasAxialForce || this.HasV2Force || this.HasV3Force || this.HasTorsionForce || this.HasM2Force || this.HasM3Force
            || this.HasAxialDeformation || this.HasV2Deformation || this.HasV3Deformation || this.HasTorsionDeformation || this.HasM2Deformation || this.HasM3Deformation)
        {
            committed = DatabaseTableBase.CommitEditedTables(this.axialDeformationTable.SapModel);
        }
        if (committed)
            DatabaseTableBase.CommitEditedTables(sm);
        return committed;
    }

    /// <summary>
    /// Force-controlled hinges go to the six force tables and deformation-controlled ones to the
    /// six deformation tables, chosen by mDOFType. Any other control type returns false. A DOF that
    /// matches none of the six branches adds no row and sets no flag, yet still returns true.
    /// </summary>
    private bool AddNonInteractingHinge(SAPHingeNonInteracting hinge)
    {
        if (hinge.mHingeControl is SAPNonInteractingHingeForceControl)
        {
            SAPHingeNonInteracting.DOFTYPE dof = hinge.mDOFType;
            DatabaseTableBase.EditMode mode = default(DatabaseTableBase.EditMode);
            if (dof == SAPHingeNonInteracting.DOFTYPE.Axial)
            {
                this.axialForceTable.BuildForceRow(hinge, mode, this.ForceScale, this.DisplacementScale);
                this.HasAxialForce = true;
            }
            else if (dof == SAPHingeNonInteracting.DOFTYPE.Shear_V2)
            {
                this.v2ForceTable.BuildForceRow(hinge, mode, this.ForceScale, this.DisplacementScale);
                this.HasV2Force = true;
            }
            else if (dof == SAPHingeNonInteracting.DOFTYPE.Shear_V3)
            {
                this.v3ForceTable.BuildForceRow(hinge, mode, this.ForceScale, this.DisplacementScale);
                this.HasV3Force = true;
            }
            else if (dof == SAPHingeNonInteracting.DOFTYPE.Torsion)
            {
                this.torsionForceTable.BuildForceRow(hinge, mode, this.ForceScale, this.DisplacementScale);
                this.HasTorsionForce = true;
            }
            else if (dof == SAPHingeNonInteracting.DOFTYPE.Moment_M2)
            {
                this.m2ForceTable.BuildForceRow(hinge, mode, this.ForceScale, this.DisplacementScale);
                this.HasM2Force = true;
            }
            else if (dof == SAPHingeNonInteracting.DOFTYPE.Moment_M3)
            {
                this.m3ForceTable.BuildForceRow(hinge, mode, this.ForceScale, this.DisplacementScale);
                this.HasM3Force = true;
            }
            return true;
        }

        if (!(hinge.mHingeControl is SAPNonInteractingHingeDeformationControl))
            return false;

        // Building deformation rows first passes the names of all other hinges to KeepRowsIn, so
        // adding a hinge of the same name twice leaves a single set of rows for it.
        SAPHingeNonInteracting.DOFTYPE deformationDof = hinge.mDOFType;
        if (deformationDof == SAPHingeNonInteracting.DOFTYPE.Axial)
        {
            this.axialDeformationTable.BuildDeformationRows(hinge, this.ForceScale);
            this.HasAxialDeformation = true;
        }
        else if (deformationDof == SAPHingeNonInteracting.DOFTYPE.Shear_V2)
        {
            this.v2DeformationTable.BuildDeformationRows(hinge, this.ForceScale);
            this.HasV2Deformation = true;
        }
        else if (deformationDof == SAPHingeNonInteracting.DOFTYPE.Shear_V3)
        {
            this.v3DeformationTable.BuildDeformationRows(hinge, this.ForceScale);
            this.HasV3Deformation = true;
        }
        else if (deformationDof == SAPHingeNonInteracting.DOFTYPE.Torsion)
        {
            this.torsionDeformationTable.BuildDeformationRows(hinge, this.ForceScale);
            this.HasTorsionDeformation = true;
        }
        else if (deformationDof == SAPHingeNonInteracting.DOFTYPE.Moment_M2)
        {
            this.m2DeformationTable.BuildDeformationRows(hinge, this.ForceScale);
            this.HasM2Deformation = true;
        }
        else if (deformationDof == SAPHingeNonInteracting.DOFTYPE.Moment_M3)
        {
            this.m3DeformationTable.BuildDeformationRows(hinge, this.ForceScale);
            this.HasM3Deformation = true;
        }
        return true;
    }
}
