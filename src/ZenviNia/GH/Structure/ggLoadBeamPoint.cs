/*
 * Creates point loads on curve elements for one load pattern, from a position, a magnitude, a
 * direction, projection and axis flags, and a force unit. SolveInstance converts the position and
 * magnitude, then calls valroLixUtil.allocateLoadBeamPoint either once for an element list or once
 * for a single beam. Each created load's ID goes into mExistData, and ClearData passes those IDs
 * to valroLixUtil.clearLoads, so loads from earlier solves are released. A missing pattern,
 * element, position or magnitude gives no output, and an unsupported element input gives an error.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using System.Collections.Generic;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class ggLoadBeamPoint : valroLixComp
    {
        public ggLoadBeamPoint() : base(valroLix.mPref + "LoadCrvPoint", "ggCLP", "Create Point Loads for Curve Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads Assign") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Load Pattern", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            // The default -0.5 is negative, so it passes on without scaling.
            pManager.AddNumberParameter("Position", "P", "Position, -ve propotional, +ve distance rhino document units", GH_ParamAccess.item, -0.5);
            pManager.AddNumberParameter("Load Intensity", "L", "Load Intensity at Position 1", GH_ParamAccess.item);
            string[] it = Enum.GetNames(typeof(DIRECTION));
            pManager.AddIntegerParameter("Direction", "D", "Direction " + valroLixBasic.summarizeEnum(it), GH_ParamAccess.item, (int)DIRECTION.GZ);
            // Param(4) is the direction integer just added.
            valroLixBasic.setIntParameterWithEnum(pManager.Param(4) as Param_Integer, it);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, false);
            it = Enum.GetNames(typeof(Units.Force));
            pManager.AddIntegerParameter("Load Units", "U", "Load Unit " + valroLixBasic.summarizeEnum(it), GH_ParamAccess.item, (int)Units.Force.kN);
            // Param(7) is the load-unit integer just added.
            valroLixBasic.setIntParameterWithEnum(pManager.Param(7) as Param_Integer, it);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Curve Element Point Load", "L", "Curve Element Point Load", GH_ParamAccess.list); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            GH_LoadCase glc = null;
            if (DA.GetData(0, ref glc) && DA.GetData(1, ref goo))
            {
                double pos = 0, magnit = 0;
                if (DA.GetData(2, ref pos) && DA.GetData(3, ref magnit))
                {
                    DIRECTION dir = DIRECTION.GZ;
                    int itemp = 0;
                    // If input 4 gives nothing, dir keeps GZ.
                    if (DA.GetData(4, ref itemp))
                    {
                        try { dir = (DIRECTION)itemp; }
                        catch (Exception) { }
                    }
                    bool projected = false, locAxis = false;
                    DA.GetData(5, ref projected);
                    DA.GetData(6, ref locAxis);
                    Units.Force frcUnits = Units.Force.kN;
                    // itemp may still hold the direction read from input 4; when input 7 gives
                    // nothing, this body is skipped and frcUnits stays kN.
                    if (DA.GetData(7, ref itemp))
                    {
                        try
                        {
                            frcUnits = (Units.Force)itemp;
                        }
                        catch (Exception) { }
                    }
                    // N keeps a factor of 1. Any other unit divides the magnitude by
                    // Units.getForceUnitFactor for that unit, so with a unit factor f a magnitude
                    // of 5 is passed as 5/f.
                    double multFactor = 1;
                    if (frcUnits != Units.Force.N)
                        multFactor = 1.0 / Units.getForceUnitFactor(frcUnits);
                    GH_List ghl = goo as GH_List;
                    if (ghl != null)
                    {
                        ZenviNia.Structure.StructLists.StructList sl = ghl.Value as ZenviNia.Structure.StructLists.StructList;
                        if (sl != null)
                        {
                            // An element list without frames is reported as an error and ends the
                            // solve with no output.
                            if (sl.mFrameIds.Count == 0)
                            {
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List " + sl.Name + " has no frame elements");
                                return;
                            }
                            // Positive positions are distances in Rhino units and are multiplied
                            // by mScaleFromCAD, so 2.0 with a scale of 1000 gives 2000. Zero and
                            // negative positions pass unchanged as proportions. The call receives
                            // the negation of the Local Axis flag.
                            List<StructLoad> ldls = valroLixUtil.allocateLoadBeamPoint(sl, glc.Value, !locAxis, dir, pos > 0 ? GGRhino.GGRhino.mScaleFromCAD * pos : pos, multFactor * magnit, projected);
                            // IDs are recorded before output so that ClearData can release these
                            // loads.
                            mExistData.AddRange(ldls.ConvertAll(x => x.ID));
                            DA.SetDataList(0, ldls.ConvertAll(x => new GH_StructLoad(x)));
                            return;
                        }
                    }
                    GH_Beam ghb = goo as GH_Beam;
                    // Reached only when the input was not a GH_List holding a StructList; an
                    // invalid beam falls through to the error below.
                    if (ghb != null && ghb.IsValid)
                    {
                        StructLoad ldl = valroLixUtil.allocateLoadBeamPoint(ghb.Value, glc.Value, !locAxis, dir, pos > 0 ? GGRhino.GGRhino.mScaleFromCAD * pos : pos, multFactor * magnit, projected);
                        mExistData.Add(ldl.ID);
                        DA.SetDataList(0, new List<GH_StructLoad>() { new GH_StructLoad(ldl) });
                        return;
                    }
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
                }
            }
        }
        public override void ClearData()
        {
            // Releases every load made by earlier solves, then empties the list so no ID is
            // released twice.
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{697E61B0-4514-442E-AB98-D772A85C5703}"); } }
    }
}
