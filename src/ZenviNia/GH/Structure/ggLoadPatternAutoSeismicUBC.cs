/*
 * Creates an automatic UBC seismic load pattern. SolveInstance first reads the name and the
 * enum-backed choices to construct a SAPLoadPatternAutoSeismicUBC. It then overwrites the
 * pattern's coefficient, eccentricity, near-source, direction and story fields from the remaining
 * inputs, and outputs it as a GH_LoadCase. Three integer inputs are tied to enums so the user
 * picks from their names. Each pattern is registered with valroLixUtil.allocateLoadCase and its ID
 * kept in mExistData, which ClearData releases.
 */
using System;
using Grasshopper.Kernel;
using GH_IO.Serialization;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using Grasshopper.Kernel.Types; using Grasshopper.Kernel.Parameters;
namespace ZenviNia.GH.Structure
{
    public class ggLoadPatternAutoSeismicUBC : valroLixComp
    {
        public ggLoadPatternAutoSeismicUBC() : base(valroLix.mPref + "LoadPatternAutoSeismicUBC", "ggLPASUBC", "Create Load Pattern AutoSeismic UBC", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Name is the only input that is neither defaulted nor optional, so it alone decides
            // whether a pattern is produced.
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddBooleanParameter("CodeCoefficients", "C", "Code Seismic Coefficients, user defined if false", GH_ParamAccess.item, true);
            // The enum names feed both the description text and the value list of the integer
            // input just added. pManager[2], [6] and [11] must refer to those inputs, so adding or
            // removing an earlier input shifts these indices as well as the GetData indices in
            // SolveInstance.
            string[] names = Enum.GetNames(typeof(SAPLoadPatternAutoSeismicUBC.SoilProfileType));
            pManager.AddIntegerParameter("Soil Profile", "S", "Soil Profile " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, names);
            pManager.AddNumberParameter("Zone", "Z", "This is 0.075, 0.15, 0.2, 0.3 or 0.4, indicating the seismic zone factor.", GH_ParamAccess.item, 0.4);
            pManager.AddNumberParameter("Ca", "A", "User Defined Ca", GH_ParamAccess.item, 0.09);
            pManager.AddNumberParameter("Cv", "V", "User Defined Cv", GH_ParamAccess.item, 0.13);
            names = Enum.GetNames(typeof(SAPLoadPatternAutoSeismicUBC.PeriodFlag));
            pManager.AddIntegerParameter("Period Flag", "P", "Period Flag" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)SAPLoadPatternAutoSeismicUBC.PeriodFlag.Approximate);
            valroLixBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, names);
            pManager.AddNumberParameter("CT", "C", "The code-specified CT factor.", GH_ParamAccess.item, 0.035);
            pManager.AddNumberParameter("Eccentricity", "E", "The eccentricity ratio that applies to all diaphragms.", GH_ParamAccess.item, 0.1);
            pManager.AddNumberParameter("UserT", "T", "The user specified time period. This item applies when the PeriodFlag is UserDefined", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Source Per Code", "C", "Near Source Per Code", GH_ParamAccess.item, true);
            names = Enum.GetNames(typeof(SAPLoadPatternAutoSeismicUBC.SourceType));
            pManager.AddIntegerParameter("Source Type", "T", "Source Type" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)SAPLoadPatternAutoSeismicUBC.SourceType.A);
            valroLixBasic.setIntParameterWithEnum(pManager[11] as Param_Integer, names);
            pManager.AddNumberParameter("Distance", "D", "Distance to Source.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Na", "Na", "The near source factor coefficient, Na", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Nv", "Nv", "The near source factor coefficient, Nv", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Importance", "I", "The Importance factor, I.", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("OverStrength", "R", "The OverStrength factor, R.", GH_ParamAccess.item, 1.3);
            // These six booleans select which global X and Y directions and eccentricity signs the
            // pattern includes. They are read into mXDir through mYDirNegEcc as inputs 17 to 22.
            pManager.AddBooleanParameter("XDir", "X", "Include Global X", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("XDirPosEcc", "XP", "Global X with positive Eccentricity", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("XDirNegEcc", "XN", "Global X with negative Eccentricity", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("YDir", "Y", "Include Global Y", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("XDirPosEcc", "YP", "Include Global Y with positive Eccentricity", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("XDirNegEcc", "YN", "Include Global X or Global Y if false", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Top Story","T", "Top Building Story in which to apply Load Pattern. Defaults to the Top most building story", GH_ParamAccess.item);
            pManager.AddGenericParameter("Btm Story","B", "Btm Building Story in which to apply Load Pattern. Defaults to the building story closest to Elevation Zero", GH_ParamAccess.item);
            // The two story inputs, UserT and Distance are optional; every other input has a
            // default. UserT and Distance stay unchanged on the pattern when left empty.
            pManager[9].Optional = pManager[12].Optional = pManager[23].Optional = pManager[24].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Structural Load Pattern", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            // Without a name, nothing is created, allocated or output.
            if (DA.GetData(0, ref name))
            {
                // One index variable serves the three enum inputs in turn. Each cast runs only
                // when its own read succeeds, so a value left from an earlier input is never
                // applied to a later enum.
                int index = 0;
                int group = 0;
                // Version and soil profile both start from enum value 0. Version has no input, so
                // it always stays at that value.
                SAPLoadPatternAutoSeismicUBC.Version versionNum = (SAPLoadPatternAutoSeismicUBC.Version)group;
                SAPLoadPatternAutoSeismicUBC.SoilProfileType soilProfileType = (SAPLoadPatternAutoSeismicUBC.SoilProfileType)group;
                if (DA.GetData(2, ref index))
                {
                    try { soilProfileType = (SAPLoadPatternAutoSeismicUBC.SoilProfileType)index; } catch (Exception) { }
                }
                // The period flag starts at Approximate, which matches the default of input 6.
                SAPLoadPatternAutoSeismicUBC.PeriodFlag periodFlag = SAPLoadPatternAutoSeismicUBC.PeriodFlag.Approximate;
                if (DA.GetData(6, ref index))
                {
                    try { periodFlag = (SAPLoadPatternAutoSeismicUBC.PeriodFlag)index; } catch (Exception) { }
                }
                // The first constructor argument is passed as 0, and the three enums come from the
                // reads above; every other field is set afterwards.
                SAPLoadPatternAutoSeismicUBC ubc = new SAPLoadPatternAutoSeismicUBC(0, name, versionNum, soilProfileType, periodFlag);
                double scale = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
                // Each of these inputs maps to one pattern field by ref, following input order 1,
                // 3 to 5, and 7 onward. A failed read leaves the field as the constructor set it.
                DA.GetData(1, ref ubc.mSeismicCoeffFlagPerCode);
                DA.GetData(3, ref ubc.mSeismicZoneFactor);
                DA.GetData(4, ref ubc.mCa);
                DA.GetData(5, ref ubc.mCv);
                DA.GetData(7, ref ubc.mCT);
                DA.GetData(8, ref ubc.mEccentricity);
                DA.GetData(9, ref ubc.mUserT);
                DA.GetData(10, ref ubc.mNearSourceFlagPerCode);
                if (DA.GetData(11, ref index))
                {
                    try { ubc.mSourceType = (SAPLoadPatternAutoSeismicUBC.SourceType)index; } catch (Exception) { }
                }
                DA.GetData(12, ref ubc.mDistanceToSource);
                DA.GetData(13, ref ubc.mNa);
                DA.GetData(14, ref ubc.mNv);
                DA.GetData(15, ref ubc.mImportance);
                DA.GetData(16, ref ubc.mR);
                DA.GetData(17, ref ubc.mXDir);
                DA.GetData(18, ref ubc.mXDirPosEcc);
                DA.GetData(19, ref ubc.mXDirNegEcc);
                DA.GetData(20, ref ubc.mYDir);
                DA.GetData(21, ref ubc.mYDirPosEcc);
                DA.GetData(22, ref ubc.mYDirNegEcc);
                // A story ID is copied onto the pattern only when a story is wired. Otherwise
                // mTopStoryId and mBottomStoryId keep the values the constructor gave them.
                GH_Storey topGH = new GH_Storey();
                GH_Storey botGH = new GH_Storey();
                if(DA.GetData(23, ref topGH))
                    ubc.mTopStoryId = topGH.Value.ID;
                if (DA.GetData(24, ref botGH))
                    ubc.mBottomStoryId = botGH.Value.ID;
                GH_LoadCase ghLC = new GH_LoadCase(ubc);
                DA.SetData(0, ghLC);
                // The pattern is output before it is allocated, and its ID is recorded so
                // ClearData can release it on the next clear.
                valroLixUtil.allocateLoadCase(ubc);
                mExistData.Add(ubc.ID);
            }
        }
        public override Guid ComponentGuid => new Guid("c2429344-09af-4876-8a96-ccea15c6aeb1");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;
        public override void ClearData()
        {
            // Releases each load case this component allocated, then empties the list before the
            // base clear runs.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseLoadCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
