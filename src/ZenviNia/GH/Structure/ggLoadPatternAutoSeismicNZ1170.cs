/*
 * Builds an NZ1170 automatic seismic load pattern from nineteen inputs. These are a name, indices
 * for the code version, site class and period flag, the numeric seismic factors, six direction and
 * eccentricity switches, and optional top and bottom storeys. The pattern is first constructed
 * from the three enum values, and the remaining inputs are then read directly into its public
 * fields, so any input that yields no value leaves that field as the constructor set it. As with
 * the plain load-pattern component, each pattern is registered with valroLixUtil and its ID is
 * kept in mExistData, and ClearData releases those IDs.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggLoadPatternAutoSeismicNZ1170 : valroLixComp
    {
        public ggLoadPatternAutoSeismicNZ1170()
          : base(valroLix.mPref + "LoadPatternAutoSeismicNZ1170", "ggLPASNZ", "Create Load Pattern AutoSeismic NZ1170.5", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(SAPLoadPatternAutoSeismicNZ1170.Version));
            pManager.AddIntegerParameter("Version", "V", "Code Version. Only One Version Currently Available", GH_ParamAccess.item, 0);
            // The enum binding uses each input's position, so indices 1, 2 and 3 must stay in step
            // with the order in which these inputs are registered.
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            names = Enum.GetNames(typeof(SAPLoadPatternAutoSeismicNZ1170.SiteClass));
            pManager.AddIntegerParameter("Site Class", "C", "SiteClass " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[2] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            names = Enum.GetNames(typeof(SAPLoadPatternAutoSeismicNZ1170.PeriodFlag));
            pManager.AddIntegerParameter("Period Flag", "P", "Type" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 1);
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            pManager.AddNumberParameter("Eccentricity", "E", "The eccentricity ratio that applies to all diaphragms.", GH_ParamAccess.item, 0.1);
            // This input has no default, so it gives a value only when wired; SolveInstance
            // requires it only when the period flag is User_Defined.
            pManager.AddNumberParameter("UserT", "T", "The user specified time period. This item applies when the PeriodFlag is UserDefined", GH_ParamAccess.item);
            pManager.AddNumberParameter("Hazard Factor", "Z", "The hazard factor, Z.", GH_ParamAccess.item, 0.09);
            pManager.AddNumberParameter("Return Period", "R", "The return period factor, R.", GH_ParamAccess.item, 1);
            // This input also has no default; when it is unwired, mDistance keeps the value set by
            // the pattern's constructor.
            pManager.AddNumberParameter("Distance", "D", "Distance to the fault in km, used to calculate the near fault factor. Enter 1E6 for distances greater than 20 km", GH_ParamAccess.item);
            pManager.AddNumberParameter("Sp", "Sp", "The structural performance factor, Sp.", GH_ParamAccess.item, 0.7);
            pManager.AddNumberParameter("Ductility Factor", "U", "The structural ductility factor, u.", GH_ParamAccess.item, 2);
            pManager.AddBooleanParameter("XDir", "X", "Include Global X", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("XDirPosEcc", "XP", "Global X with positive Eccentricity", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("XDirNegEcc", "XN", "Global X with negative Eccentricity", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("YDir", "Y", "Include Global Y", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("XDirPosEcc", "YP", "Include Global Y with positive Eccentricity", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("XDirNegEcc", "YN", "Include Global X or Global Y if false", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Top Story", "T", "Top Building Story in which to apply Load Pattern. Defaults to the Top most building story", GH_ParamAccess.item);
            pManager.AddGenericParameter("Btm Story", "B", "Btm Building Story in which to apply Load Pattern. Defaults to the building story closest to Elevation Zero", GH_ParamAccess.item);
            // The storey inputs are optional; when either is omitted, the matching story ID on the
            // pattern is not assigned in this component.
            pManager[17].Optional = pManager[18].Optional = true;
            // Inputs 4 to 11 (eccentricity through XDir) are optional; the switches at 12 to 16
            // are not optional, but their defaults of true still supply a value.
            pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = pManager[11].Optional = true;
            pManager.HideParameter(10);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Structural Load Pattern", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sName = "";
            if (DA.GetData(0, ref sName))
            {
                int nId = 0;
                // nVer is reused for the version, site class and period flag inputs; each cast
                // sits inside its own GetData check, so a value left from an earlier input is
                // never cast into the wrong enum.
                int nVer = 0;
                SAPLoadPatternAutoSeismicNZ1170.Version version = SAPLoadPatternAutoSeismicNZ1170.Version.NZ1170_2004;
                if (DA.GetData(1, ref nVer))
                {
                    try
                    {
                        version = (SAPLoadPatternAutoSeismicNZ1170.Version)nVer;
                    }
                    catch (Exception)
                    {
                    }
                }
                SAPLoadPatternAutoSeismicNZ1170.SiteClass siteClass = SAPLoadPatternAutoSeismicNZ1170.SiteClass.B;
                if (DA.GetData(2, ref nVer))
                {
                    try
                    {
                        siteClass = (SAPLoadPatternAutoSeismicNZ1170.SiteClass)nVer;
                    }
                    catch (Exception)
                    {
                    }
                }
                // Approximate is kept when input 3 gives no value; the registered default is 1, so
                // an untouched input gives whichever PeriodFlag member has the value 1.
                SAPLoadPatternAutoSeismicNZ1170.PeriodFlag periodFlag = SAPLoadPatternAutoSeismicNZ1170.PeriodFlag.Approximate;
                if (DA.GetData(3, ref nVer))
                {
                    try
                    {
                        periodFlag = (SAPLoadPatternAutoSeismicNZ1170.PeriodFlag)nVer;
                    }
                    catch (Exception)
                    {
                    }
                }
                SAPLoadPatternAutoSeismicNZ1170 lp = new SAPLoadPatternAutoSeismicNZ1170(nId, sName, version, siteClass, periodFlag);
                double dScale = GGRhino.GGRhino.mScaleFromCAD;
                // Passing the fields by ref writes each input straight into the pattern; a read
                // that finds no value leaves that field as constructed.
                DA.GetData(4, ref lp.mEccentricity);
                // T is required only for a user-defined period; when it is missing, an error
                // message is added but the pattern is still built and output.
                if (periodFlag == SAPLoadPatternAutoSeismicNZ1170.PeriodFlag.User_Defined)
                {
                    if (!DA.GetData(5, ref lp.mUserT))
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "User Period (T) required when period flag is user defined");
                }
                DA.GetData(6, ref lp.mZ);
                DA.GetData(7, ref lp.mR);
                DA.GetData(8, ref lp.mDistance);
                DA.GetData(9, ref lp.mSp);
                DA.GetData(10, ref lp.mDuctilityFactor);
                DA.GetData(11, ref lp.mXDir);
                DA.GetData(12, ref lp.mXDirPosEcc);
                DA.GetData(13, ref lp.mXDirNegEcc);
                DA.GetData(14, ref lp.mYDir);
                DA.GetData(15, ref lp.mYDirPosEcc);
                DA.GetData(16, ref lp.mYDirNegEcc);
                // The placeholders are replaced only when a storey is connected, and only the
                // storey's ID is copied onto the pattern.
                GH_Storey bs = new GH_Storey();
                GH_Storey ts = new GH_Storey();
                if (DA.GetData(17, ref ts))
                    lp.mTopStoryId = ts.Value.ID;
                if (DA.GetData(18, ref bs))
                    lp.mBottomStoryId = bs.Value.ID;

                // The pattern is output, then allocated, then its ID is recorded; ClearData relies
                // on mExistData holding the ID read from lp after allocateLoadCase.
                GH_LoadCase ghlc = new GH_LoadCase(lp);
                DA.SetData(0, ghlc);
                valroLixUtil.allocateLoadCase(lp);
                mExistData.Add(lp.ID);
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{D2B8165E-801D-43B7-9AE2-A5F80B4BF081}"); }
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;

        public override void ClearData()
        {
            // Releases each recorded ID, then clears the list so the same IDs are not released
            // twice.
            foreach (int i in mExistData)
                valroLixUtil.releaseLoadCase(i);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
