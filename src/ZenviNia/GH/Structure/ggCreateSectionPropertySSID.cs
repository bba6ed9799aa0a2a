/*
 * Builds a frame section property from a profile, an optional material, optional section
 * parameters and an optional catalogue file name, and outputs it wrapped in GH_StructPropSec.
 * SolveInstance tries up to three allocations through valroLixUtil.allocateSection. The first uses
 * a profile shape converted by GH_StructProfileShape.convert, the second the profile's text, and
 * the third, for text input only, a SapMaterial built from the material name. Each allocated
 * property ID is added to mExistData, and ClearData releases every recorded ID through
 * valroLixUtil.releaseSectionProperty before the base clear, so allocations last only until the
 * next clear.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Rhino.Geometry;
using Grasshopper.Kernel;
using GH_IO.Serialization;
using ZenviNia.Structure;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggCreateSectionPropertySSID : valroLixCompStructureAttributes
    {
        /// <summary>
        /// Grasshopper creates the component through this parameterless constructor; valroLix.mPref
        /// is prefixed to the displayed name.
        /// </summary>
        public ggCreateSectionPropertySSID() : base(valroLix.mPref + "CreateFrameProp", "ggFP", "Create Frame Property") { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("FrameProperty", "P", "Frame Property", GH_ParamAccess.item);
        }
        /// <summary>
        /// Passes the given name, nickname and description straight to the base constructor.
        /// </summary>
        public ggCreateSectionPropertySSID(string sName, string sAbbreviation, String sDescription) : base(sName, sAbbreviation, sDescription) { }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while definitions that already
        /// contain it can still use it.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        
        /// <summary>
        /// Releasing each recorded ID before emptying the list keeps section properties from one
        /// solution from outliving it; the list is cleared only after the loop, so no ID is
        /// released twice.
        /// </summary>
        public override void ClearData()
        {
            for (int iI = 0; iI < mExistData.Count; iI++)
                valroLixUtil.releaseSectionProperty(mExistData[iI]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // SolveInstance reads these inputs by index 0 to 4, so their order must stay in step
            // with it; only inputs 3 and 4 are marked optional, and input 4 defaults to an empty
            // file name.
            pManager.AddGenericParameter("Profile", "P", "String or profile for property", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Property Material", GH_ParamAccess.item);
            pManager.AddGenericParameter("Section Property Parameters", "P", "Section Property Parameters", GH_ParamAccess.item);
            pManager.AddTextParameter("FileName", "F", "Optional FileName to search for catalogue profile ie Sections8.pro", GH_ParamAccess.item, "");
            pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                IGH_Goo gProfile = null;
                // With no profile, the method outputs nothing and adds no message.
                if (DA.GetData(0, ref gProfile))
                {
                    // The profile's text is the default property name; GetData overwrites it only
                    // when input 1 yields a value.
                    string sName = gProfile.ToString();
                    string sFileName = "";
                    DA.GetData(1, ref sName);
                    IGH_Goo gMat = null;
                    string sMatName = "";
                    GH_StructMaterial ghMat = null;
                    StructMaterial mMat = null;
                    // A connected material that is not a GH_StructMaterial stops the solve with a
                    // warning; when no material is read, mMat stays null and sMatName keeps its
                    // initial value.
                    if (DA.GetData(2, ref gMat))
                    {
                        ghMat = gMat as GH_StructMaterial;
                        if (ghMat != null)
                        {
                            mMat = ghMat.Value;
                            if (mMat != null)
                                sMatName = mMat.Name;
                        }
                        else { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Invalid Material!"); return; }
                    }

                    // Starts from a default Parameters so allocateSection always receives a
                    // parameter set; when input 3 yields a value, it replaces this wrapper.
                    GH_StructPropSecParams ghSecPropPa = new GH_StructPropSecParams(new ZenviNia.Structure.Props.StructPropSec.Parameters());
                    DA.GetData(3, ref ghSecPropPa);
                    DA.GetData<string>(4, ref sFileName);

                    ZenviNia.Structure.Props.StructPropSec mPS = null;
                    // A null result means the converter did not produce a shape from the profile,
                    // so the text-based attempts in the else branch run instead.
                    ZenviNia.Structure.Props.StructBaseProperties mBaseProp = GH_StructProfileShape.convert(gProfile);
                    if (mBaseProp != null)
                    {
                        mPS = valroLixUtil.allocateSection(mBaseProp, sName, mMat, sFileName, ghSecPropPa.Value);
                        // If the shape converts but allocation returns null, the output stays
                        // empty and no warning is added.
                        if (mPS != null)
                        {
                            GH_StructPropSec ghPS = new GH_StructPropSec(mPS);
                            // Recording the ID ties this allocation to ClearData; without it the
                            // property would stay allocated after the component clears.
                            mExistData.Add(mPS.ID);
                            DA.SetData(0, ghPS);
                        }
                    }
                    else
                    {
                        // Second attempt: the profile's ToString text with the same name,
                        // material, file name and parameters.
                        mPS = valroLixUtil.allocateSection(gProfile.ToString(), sName, mMat, sFileName, ghSecPropPa.Value);
                        if (mPS != null)
                        {
                            GH_StructPropSec ghPS = new GH_StructPropSec(mPS);
                            mExistData.Add(mPS.ID);
                            DA.SetData(0, ghPS);
                        }
                        else
                        {
                            // Third attempt, for GH_String profiles only: it retries with the
                            // string's Value and a new SapMaterial that carries sMatName and zeros
                            // for its other arguments, in place of mMat.
                            GH_String ghPS = gProfile as GH_String;
                            if (ghPS != null)
                            {
                                mPS = valroLixUtil.allocateSection(ghPS.Value, sName, new ZenviNia.Structure.SAP.SapMaterial(0, sMatName, 0, 0, 0, 0, 0, 0), sFileName, ghSecPropPa.Value);
                                if (mPS != null)
                                {
                                    GH_StructPropSec ghNew = new GH_StructPropSec(mPS);
                                    mExistData.Add(mPS.ID);
                                    DA.SetData(0, ghNew);
                                }
                            }
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unrecognized Profile!");
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Any exception becomes a warning with its message and stack trace, so a failure
                // leaves the output empty instead of stopping the solution.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, err.Message + " " + err.StackTrace);
            }
        }
        /// <summary>
        /// Grasshopper identifies the component type in saved definitions by this GUID, so changing
        /// it would stop existing definitions from finding it.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{3f180538-38ce-4111-8c08-2654c5a7893c}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
    }
}
