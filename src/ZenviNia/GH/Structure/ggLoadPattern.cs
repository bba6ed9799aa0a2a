/*
 * Grasshopper components that turn canvas inputs into SAP analysis objects. Two build modal load
 * cases (eigen and Ritz), two build auto-seismic and auto-wind load patterns from user loadsets,
 * and two build those user loadsets from per-storey forces. Each SolveInstance reads its inputs by
 * index in the order RegisterInputParams added them, so reordering the registrations shifts every
 * GetData index. The case and pattern components pass each new object to a valroLixUtil allocate
 * call and keep its ID in mExistData; their ClearData hands those IDs to the matching release
 * call. The loadset components track nothing, and their output feeds the LoadSets input of the
 * pattern components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Grasshopper.Kernel;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.GGRhino;
using Grasshopper.Kernel.Parameters;
using SAP = ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Builds an SAPLoadCaseModalEigen from a name, an optional initial case, optional applied
    /// loads, mode limits and eigen solver settings, and outputs it wrapped in a GH_AnalysisCase.
    /// </summary>
    public class fensaNoAnalysisModalEigen : valroLixComp
    {
        public fensaNoAnalysisModalEigen() : base(valroLix.mPref + "LoadCaseModalEigen", "ggMLC", "Create Modal Eigen Load Case", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Initial Load Case", "I", "If No intial load case is Set Preset P-Delta Settings are Used. You can set Preset P-Delta Settings via the Bake component.", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loads Applied", "L", "Applied Modal Loads", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Max Modes", "M", "Maximum Number of modes", GH_ParamAccess.item, 12);
            pManager.AddIntegerParameter("Min Modes", "M", "Minimum Number of modes", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Eigen Value Shift", "S", "Eigen Value Shift", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Eigen Value Cutoff", "C", "Eigen Value Cutoff", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Convergence", "C", "Convergence", GH_ParamAccess.item, 1E-9);
            pManager.AddBooleanParameter("Allow Eigen Shift", "S", "Allow Eigen Shift", GH_ParamAccess.item, false);
            // Only the initial case and the applied loads may stay unconnected. Inputs 3 to 8
            // carry defaults. Name has neither, so without it SolveInstance outputs nothing.
            pManager[1].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Modal Load Case", "C", "Modal Load Case", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            // Everything depends on Name: if it cannot be read, no case is built, the output stays
            // empty and mExistData is untouched.
            if (DA.GetData(0, ref name))
            {
                GH_AnalysisCase gh_AC = null;
                // These locals repeat the registered defaults, so a GetData call below that fails
                // leaves the same value the input would have supplied.
                int maxModes = 12, minModes = 1;
                double shift = 0, cutoff = 0, convergence = 1e-9;
                bool allowShift = false;
                SAP.SAPLoadCase analysisCassL = null;
                // The as cast leaves analysisCassL null when nothing is connected or when the
                // wrapped value is not an SAPLoadCase, and that null is passed to the constructor
                // unchanged.
                if (DA.GetData(1, ref gh_AC))
                    analysisCassL = gh_AC.Value as SAP.SAPLoadCase;
                List<GH_ModalAppliedLoad> loads = new List<GH_ModalAppliedLoad>();
                List<SAP.SAPModalCaseAppliedLoad> load = new List<SAP.SAPModalCaseAppliedLoad>();
                // With the list unconnected, load stays an empty list rather than null. When it is
                // connected, each wrapper is unwrapped to its SAPModalCaseAppliedLoad.
                if (DA.GetDataList(2, loads))
                    load = loads.ConvertAll(x => x.Value);
                DA.GetData(3, ref maxModes);
                DA.GetData(4, ref minModes);
                DA.GetData(5, ref shift);
                DA.GetData(6, ref cutoff);
                DA.GetData(7, ref convergence);
                DA.GetData(8, ref allowShift);
                SAP.SAPLoadCaseModalEigen etlc = new SAP.SAPLoadCaseModalEigen(name, maxModes, minModes, shift, cutoff, convergence, allowShift, analysisCassL, load);
                // The case is output first, then handed to valroLixUtil.allocateAnalysisCase, and
                // its ID is stored so ClearData can release exactly what this component allocated.
                // Each solve adds one ID, so a run over three data branches records three.
                DA.SetData(0, new GH_AnalysisCase(etlc));
                valroLixUtil.allocateAnalysisCase(etlc);
                mExistData.Add(etlc.ID);
            }
        }
        public override void ClearData()
        {
            // Every ID gathered since the last clear is released before mExistData is emptied.
            // Clearing the list first would leave nothing to release. base.ClearData runs last.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseAnalysisCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid => new Guid("{7973D306-6BA2-4E4D-BB7E-FE4D21D0EB5C}");
        protected override Bitmap Icon => Properties.Resources.TributoryLoad;
    }
    /// <summary>
    /// Follows the same flow as the eigen component but takes only mode limits. The name, optional
    /// initial case, optional applied loads and max and min modes become an SAPLoadCaseModalRitz.
    /// </summary>
    public class fensaNoAnalysisModalRitz : valroLixComp
    {
        public fensaNoAnalysisModalRitz() : base(valroLix.mPref + "LoadCaseModalRitz", "ggMRLC", "Create Ritz Modal Load Case", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Initial Load Case", "I", "Initial Load Case. If No intial load case is Set Preset P-Delta Settings are Used. You can set Preset P-Delta Settings via the Bake component.", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loads Applied", "L", "Applied Modal Loads", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Max Modes", "M", "Maximum Number of modes", GH_ParamAccess.item, 12);
            pManager.AddIntegerParameter("Min Modes", "M", "Minimum Number of modes", GH_ParamAccess.item, 1);
            // Name is the only required input. Max and Min Modes fall back to 12 and 1.
            pManager[1].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Modal Load Case", "C", "Modal Load Case", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (DA.GetData(0, ref name))
            {
                int maxModes = 12, minModes = 1;
                GH_AnalysisCase gh_AC = null;
                SAP.SAPLoadCase analysisCassL = null;
                // As in the eigen component, a missing or non-SAPLoadCase initial case reaches the
                // constructor as null.
                if (DA.GetData(1, ref gh_AC))
                    analysisCassL = gh_AC.Value as SAP.SAPLoadCase;
                List<GH_ModalAppliedLoad> loads = new List<GH_ModalAppliedLoad>();
                List<SAP.SAPModalCaseAppliedLoad> load = new List<SAP.SAPModalCaseAppliedLoad>();
                // An unconnected loads input leaves an empty list of SAPModalCaseAppliedLoad,
                // never null.
                if (DA.GetDataList(2, loads))
                    load = loads.ConvertAll(x => x.Value);
                DA.GetData(3, ref maxModes);
                DA.GetData(4, ref minModes);
                SAP.SAPLoadCaseModalRitz etlc = new SAP.SAPLoadCaseModalRitz(name, maxModes, minModes, analysisCassL, load);
                // The output is set before allocation, and the ID recorded afterwards is the one
                // ClearData later releases.
                DA.SetData(0, new GH_AnalysisCase(etlc));
                valroLixUtil.allocateAnalysisCase(etlc);
                mExistData.Add(etlc.ID);
            }
        }
        public override void ClearData()
        {
            // Uses the analysis-case release to match the allocateAnalysisCase call in
            // SolveInstance.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseAnalysisCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid => new Guid("{E45C7542-27A1-4EE2-B8EA-E9FE0FE24673}");
        protected override Bitmap Icon => Properties.Resources.TributoryLoad;
    }

    /// <summary>
    /// Wraps a list of user seismic loadsets into one SAPLoadPatternAutoSeismicUser and outputs it
    /// as a GH_LoadCase.
    /// </summary>
    public class ggLoadPatternAutoSeismicUser : valroLixComp
    {
        public ggLoadPatternAutoSeismicUser() : base(valroLix.mPref + "LoadPatternAutoSeismicUser", "ggLPASUser", "Create Load Pattern AutoSeismic Based on User Load Input Loadsets", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("LoadSets", "L", "Loadsets to applied to the Load Pattern", GH_ParamAccess.list);
            // Grafting Name puts each name in its own branch, so a list of names gives one solve,
            // and one pattern, per name.
            pManager[0].DataMapping = GH_DataMapping.Graft;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Structural Load Pattern", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (DA.GetData(0, ref name))
            {
                List<GH_UserSeismicLoadset> ghls = new List<GH_UserSeismicLoadset>();
                // Both Name and a successful read of LoadSets are needed. Otherwise nothing is
                // output or allocated.
                if (DA.GetDataList(1, ghls))
                {
                    // The first constructor argument is passed as 0. The ID stored below is read
                    // from lp after allocateLoadCase has run.
                    SAP.SAPLoadPatternAutoSeismicUser lp = new SAP.SAPLoadPatternAutoSeismicUser(0, name, ghls.ConvertAll(x => x.Value));
                    GH_LoadCase ghlp = new GH_LoadCase(lp);
                    DA.SetData(0, ghlp);
                    // Patterns use the load-case allocate and release pair, not the analysis-case
                    // pair used by the modal components. ClearData below must use the matching
                    // release.
                    valroLixUtil.allocateLoadCase( lp);
                    mExistData.Add(lp.ID);
                }
            }
        }
        public override Guid ComponentGuid => new Guid("{78948D76-B9D6-4FA7-9B89-4A168C7A3536}");
        protected override Bitmap Icon => Properties.Resources.TributoryLoad;
        public override void ClearData()
        {
            // Releases each pattern ID recorded by SolveInstance, then empties the list before the
            // base clear.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseLoadCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
    /// <summary>
    /// Does the same work as the seismic pattern component and adds a Reversible flag. Name is not
    /// grafted here.
    /// </summary>
    public class ggLoadPatternAutoWindUser : valroLixComp
    {
        public ggLoadPatternAutoWindUser() : base(valroLix.mPref + "LoadPatternAutoWindUser", "ggLPASUser", "Create Load Pattern AutoWind Based on User Load Input Loadsets", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("LoadSets", "L", "Loadsets to applied to the Load Pattern", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Reversible", "R", "Is Load Reversible for Combinations", GH_ParamAccess.item, false);
            // Only Reversible is optional. Name and LoadSets must both arrive for anything to be
            // built.
            pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Structural Load Pattern", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (DA.GetData(0, ref name))
            {
                bool reversible = false;
                List<GH_UserWindLoadset> ghls = new List<GH_UserWindLoadset>();
                if (DA.GetDataList(1, ghls))
                {
                    // Reversible is read only once the loadsets have arrived, and it stays false
                    // when unconnected.
                    DA.GetData(2, ref reversible);
                    SAP.SAPLoadPatternAutoWindUser lp = new SAP.SAPLoadPatternAutoWindUser(0, name, ghls.ConvertAll(x => x.Value), reversible);
                    GH_LoadCase ghlp = new GH_LoadCase(lp);
                    DA.SetData(0, ghlp);
                    // The wind pattern is tracked and released through the same load-case pair as
                    // the seismic pattern.
                    valroLixUtil.allocateLoadCase(lp);
                    mExistData.Add(lp.ID);
                }
            }
        }
        public override Guid ComponentGuid => new Guid("{75559B95-5AD0-4CAD-93B7-EF73184D7BD8}");
        protected override Bitmap Icon => Properties.Resources.TributoryLoad;
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseLoadCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
    /// <summary>
    /// Builds one SAPAutoSeismicUserLoadset from parallel per-storey lists: storeys, diaphragms,
    /// optional Fx, Fy, Mz and load points. It also takes an eccentricity ratio and a force unit.
    /// Nothing is registered with valroLixUtil, and ClearData is not overridden.
    /// </summary>
    public class ggLoadPatternAutoSeismicUserLoadset : valroLixComp
    {
        public ggLoadPatternAutoSeismicUserLoadset() : base(valroLix.mPref + "LoadPatternAutoSeismicUserLoadset", "ggLPASUS", "Create User Load Input Loadsets to be provided inputed into Load Pattern AutoSeismic", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Storey", "S", "Building Storey", GH_ParamAccess.list);
            pManager.AddGenericParameter("Diaphram", "D", "Diaphram for the load to be applied", GH_ParamAccess.list);
            pManager.AddNumberParameter("Fx", "X", "Force in Global X Direction", GH_ParamAccess.list);
            pManager.AddNumberParameter("Fy", "Y", "Force in Global Y Direction", GH_ParamAccess.list);
            pManager.AddNumberParameter("Mz", "M", "Moment around Global Z Direction", GH_ParamAccess.list);
            pManager.AddPointParameter("Centre of Mass", "M", "Load to be applied at Centre of Mass.", GH_ParamAccess.list);
            pManager.AddNumberParameter("EccentricityRatio", "E", "Eccentricity Ratio to be Applied", GH_ParamAccess.item, 0.05);
            string[] loadUnits = Enum.GetNames(typeof(Units.Force));
            // Load Units is an integer, and setIntParameterWithEnum ties its choices to the
            // Units.Force names. The default is 1.
            pManager.AddIntegerParameter("Load Units", "U", "Load Unit " + valroLixBasic.summarizeEnum(loadUnits), GH_ParamAccess.item, 1);
            valroLixBasic.setIntParameterWithEnum(pManager[7] as Param_Integer, loadUnits);
            // Fx, Fy, Mz and Centre of Mass are optional. Storey and Diaphram are required, and
            // EccentricityRatio and Load Units have defaults.
            pManager[4].Optional = pManager[5].Optional = pManager[3].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Loadset", "P", "Structural User Seismic Loadset", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AddRuntimeMessage(GH_RuntimeMessageLevel.Blank, "XXX THIS COMPONENT WILL ONLY WORK WITH ETABSv18 AND LATER");
            List<GH_Storey> storeys = new List<GH_Storey>();
            List<GH_Diaphragm> diaphrams = new List<GH_Diaphragm>();
            int cntStoreys = 0;
            // Storeys and diaphragms must both be readable before any load is built. If either
            // read fails, the solve ends with no output and no error from this code.
            if (DA.GetDataList(0, storeys))
            {
                List<double> Xs = new List<double>();
                List<double> Ys = new List<double>();
                List<double> Zs = new List<double>();
                List<Point3d> pts = new List<Point3d>();
                double eccentricity = 0.05;
                cntStoreys = storeys.Count;
                if (DA.GetDataList(1, diaphrams))
                {
                    // Each list is meant to hold one entry per storey, but a mismatch only warns.
                    // The lists reach the loadset at their own lengths: with 3 storeys and 2 Fx
                    // values, a warning is shown and an Fx list of 2 is passed.
                    if (cntStoreys != diaphrams.Count)
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "XXX Number of Stories and Diaphrams do not match! Check inputs");
                    if (DA.GetDataList(2, Xs))
                        if (cntStoreys != Xs.Count)
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "XXX Number of Stories and X forces do not match! Check inputs");
                    if (DA.GetDataList(3, Ys))
                        if (cntStoreys != Ys.Count)
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "XXX Number of Stories and y forces do not match! Check inputs");
                    if (DA.GetDataList(4, Zs))
                        if (cntStoreys != Zs.Count)
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "XXX Number of Stories and Mz forces do not match! Check inputs");
                    // At least one of Fx, Fy or Mz must hold a value. When all three are empty,
                    // the solve stops with an error and no output.
                    if (Xs.Count < 1 && Ys.Count < 1 && Zs.Count < 1)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Provide at least One Load Input!");
                        return;
                    }
                    // Points are optional. When none are given, the X and Y coordinate lists
                    // passed to the loadset are empty.
                    if (DA.GetDataList(5, pts))
                        if (cntStoreys != pts.Count)
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "XXX Number of Stories and Point Locations do not match! Check inputs");
                    // The eccentricity ratio is passed through as given, with no unit or length
                    // scaling.
                    DA.GetData(6, ref eccentricity);
                    int intUnits = 0;
                    Units.Force fu = Units.Force.kN;
                    // The integer is cast straight to Units.Force. kN is only the fallback when
                    // the input cannot be read.
                    if (DA.GetData(7, ref intUnits))
                    {
                        try {
                            fu = (Units.Force)intUnits;
                        }
                        catch (Exception) { }
                    }
                    // Forces are divided by the unit factor unless the unit is already N, in which
                    // case scl stays 1. With a factor f, an input of 10 becomes 10 / f, so f =
                    // 1000 would give 0.01.
                    double scl = 1;
                    if (fu != Units.Force.N)
                        scl = 1 / Units.getForceUnitFactor(fu);
                    // mScaleFromCAD is the length scale. Fx and Fy get only scl, and Mz gets scl
                    // times scale because a moment carries a length. Point X and Y get scale
                    // alone, and point Z is dropped. With scl 0.5 and scale 2, an Fx of 10 becomes
                    // 5 and an Mz of 10 stays 10.
                    double scale = GGRhino.GGRhino.mScaleFromCAD;
                    SAP.SAPAutoSeismicUserLoadset set = new SAP.SAPAutoSeismicUserLoadset(storeys.ConvertAll(x => x.Value.ID), diaphrams.ConvertAll(x => x.Value.ID), Xs.ConvertAll(x => x * scl), Ys.ConvertAll(x => x * scl),
                        Zs.ConvertAll(x => x * scl * scale), pts.ConvertAll(x => x.X * scale), pts.ConvertAll(x => x.Y * scale), eccentricity);
                    // Storeys and diaphragms are reduced to their IDs, so the loadset holds
                    // references by ID rather than the storey and diaphragm objects.
                    DA.SetData(0, new GH_UserSeismicLoadset(set));
                }
            }
        }
        public override Guid ComponentGuid => new Guid("{1D96CE3E-34D2-4C82-BAFF-938ECE91717F}");
        protected override Bitmap Icon => Properties.Resources.TributoryLoad;
    }
    /// <summary>
    /// Works like the seismic loadset component but has no eccentricity ratio, so Load Units sits
    /// at index 6 and is read from there.
    /// </summary>
    public class ggLoadPatternAutoWindUserLoadset : valroLixComp
    {
        public ggLoadPatternAutoWindUserLoadset() : base(valroLix.mPref + "LoadPatternAutoWindUserLoadset", "ggLPASUS", "Create User Load Input Loadsets to be inputed into Load Pattern AutoWind", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Storey", "S", "Building Storey", GH_ParamAccess.list);
            pManager.AddGenericParameter("Diaphram", "D", "Diaphram for the load to be applied", GH_ParamAccess.list);
            pManager.AddNumberParameter("Fx", "X", "Force in Global X Direction", GH_ParamAccess.list);
            pManager.AddNumberParameter("Fy", "Y", "Force in Global Y Direction", GH_ParamAccess.list);
            pManager.AddNumberParameter("Mz", "M", "Moment around Global Z Direction", GH_ParamAccess.list);
            // Only the X and Y of each point are used, as the conversion below shows.
            pManager.AddPointParameter("Load Position", "P", "Point location where load is to be applied. If no point provided, it will be applied at centre of Mass. This will correspond to the X / Y co-ordinate. The Z co-ordinate will be ignored.  ", GH_ParamAccess.list);
            string[] loadUnits = Enum.GetNames(typeof(Units.Force));
            pManager.AddIntegerParameter("Load Units", "U", "Load Unit " + valroLixBasic.summarizeEnum(loadUnits), GH_ParamAccess.item, 1);
            // Index 6 must stay in step with the position of Load Units in the registration order
            // above.
            valroLixBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, loadUnits);
            pManager[4].Optional = pManager[5].Optional = pManager[3].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Loadset", "P", "Structural User Wind Loadset", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AddRuntimeMessage(GH_RuntimeMessageLevel.Blank, "XXX THIS COMPONENT WILL ONLY WORK WITH ETABSv18 AND LATER");
            List<GH_Storey> storeys = new List<GH_Storey>();
            List<GH_Diaphragm> diaphrams = new List<GH_Diaphragm>();
            int cntStoreys = 0;
            if (DA.GetDataList(0, storeys))
            {
                List<double> Xs = new List<double>();
                List<double> Ys = new List<double>();
                List<double> Zs = new List<double>();
                List<Point3d> pts = new List<Point3d>();
                cntStoreys = storeys.Count;
                // As in the seismic version, a failed diaphragm read ends the solve silently with
                // no output.
                if (DA.GetDataList(1, diaphrams))
                {
                    if (cntStoreys != diaphrams.Count)
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "XXX Number of Stories and Diaphrams do not match! Check inputs");
                    // Mismatched list lengths only warn, and each list is passed on at its own
                    // length.
                    if (DA.GetDataList(2, Xs))
                        if (cntStoreys != Xs.Count)
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "XXX Number of Stories and X forces do not match! Check inputs");
                    if (DA.GetDataList(3, Ys))
                        if (cntStoreys != Ys.Count)
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "XXX Number of Stories and y forces do not match! Check inputs");
                    if (DA.GetDataList(4, Zs))
                        if (cntStoreys != Zs.Count)
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "XXX Number of Stories and z forces do not match! Check inputs");
                    // With Fx, Fy and Mz all empty, the solve reports an error and returns before
                    // any loadset is built.
                    if (Xs.Count < 1 && Ys.Count < 1 && Zs.Count < 1)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Provide at least One Load Input!");
                        return;
                    }
                    if (DA.GetDataList(5, pts))
                        if (cntStoreys != pts.Count)
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "XXX Number of Stories and Point Locations do not match! Check inputs");
                    int intUnits = 0;
                    Units.Force fu = Units.Force.kN;
                    // The unit integer is cast to Units.Force, and kN remains only if the read
                    // fails.
                    if (DA.GetData(6, ref intUnits))
                    {
                        try {
                            fu = (Units.Force)intUnits;
                        }
                        catch (Exception) { }
                    }
                    // As in the seismic version, scl stays 1 for N and is otherwise the reciprocal
                    // of the unit factor.
                    double scl = 1;
                    if (fu != Units.Force.N)
                        scl = 1 / Units.getForceUnitFactor(fu);
                    double scale = GGRhino.GGRhino.mScaleFromCAD;
                    // Applies the same scaling as the seismic loadset: forces by scl, Mz by scl
                    // and the length scale, and point X and Y by the length scale only.
                    SAP.SAPAutoWindUserLoadset set = new SAP.SAPAutoWindUserLoadset(storeys.ConvertAll(x => x.Value.ID), diaphrams.ConvertAll(x => x.Value.ID), Xs.ConvertAll(x => x * scl), Ys.ConvertAll(x => x * scl),
                        Zs.ConvertAll(x => x * scl * scale), pts.ConvertAll(x => x.X * scale), pts.ConvertAll(x => x.Y * scale));
                    DA.SetData(0, new GH_UserWindLoadset(set));
                }
            }
        }
        public override Guid ComponentGuid => new Guid("{3B2248AF-F5A6-4740-AD99-11CBD0B3AB98}");
        protected override Bitmap Icon => Properties.Resources.TributoryLoad;
    }
}
