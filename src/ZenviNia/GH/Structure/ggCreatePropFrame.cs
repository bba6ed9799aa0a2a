/*
 * Builds a frame section property from a profile input that may be either a profile shape or text
 * naming a catalogue section. The profile first goes through GH_StructProfileShape.convert, and a
 * recognised shape is allocated directly. Anything else is retried as a string, first with the
 * chosen material and then, for GH_String input, with a SapMaterial carrying only the material
 * name. Every successful allocation records its ID in mExistData so ClearData can release it. Any
 * exception becomes an error message with its stack trace instead of propagating.
 */
using Grasshopper.Kernel;
using System;
using Rhino.Geometry;
using ZenviNia.Structure;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggCreatePropFrame : valroLixCompStructureAttributeFrame, valroLixFirstSolve
    {
        public ggCreatePropFrame()
          : base(valroLix.mPref + "CreateFrameProp", "ggFP", "Create Frame Property") { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Prop", "P", "Frame Element Property", GH_ParamAccess.item);
        }
        /// <summary>
        /// Passes a caller-given name, abbreviation and description straight to the base, in place
        /// of the fixed ones used by the parameterless constructor.
        /// </summary>
        public ggCreatePropFrame(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription) { }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();

            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Profile", "P", "String or profile for property", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Property Material", GH_ParamAccess.item);
            pManager.AddGenericParameter("Frame Prop Params", "P", "Frame Section Property Parameters", GH_ParamAccess.item);
            pManager.AddTextParameter("FileName", "F", "Optional FileName to search for catalogue profile ie euro.xml or legacy Sections8.pro", GH_ParamAccess.item, "");
            // Profile and Material stay required, while Name falls back to an empty string and
            // FileName to its registered default of "".
            pManager[1].Optional = pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                IGH_Goo ghProfile = null;
                if (DA.GetData(0, ref ghProfile))
                {
                    string sXName = "";
                    string sFileName = "";
                    DA.GetData(1, ref sXName);

                    IGH_Goo ghM = null;
                    string matName = "";
                    GH_StructMaterial ghSM = null;
                    StructMaterial mat = null;
                    // Without a material, mat stays null and matName stays empty, and the later
                    // allocation calls receive those values.
                    if (DA.GetData(2, ref ghM))
                    {
                        // Material data of any other type stops the solve with an error rather
                        // than carrying on without a material.
                        ghSM = ghM as GH_StructMaterial;
                        if (ghSM != null)
                        {
                            mat = ghSM.Value;
                            if (mat != null)
                                matName = mat.Name;
                        }
                        else
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid Material!");
                            return;
                        }
                    }

                    // This default Parameters object is used when input 3 is unconnected, because
                    // GetData replaces it only on success.
                    GH_StructPropSecParams ghParams = new GH_StructPropSecParams(new StructPropSec.Parameters());
                    DA.GetData(3, ref ghParams);

                    DA.GetData(4, ref sFileName);

                    StructPropSec xProp = null;
                    StructBaseProperties prof = GH_StructProfileShape.convert(ghProfile);
                    if (prof != null)
                    {
                        // If this allocation returns null, the component outputs nothing and adds
                        // no message.
                        xProp = valroLixUtil.allocateSection((StructBaseProperties)prof, sXName, mat, sFileName, ghParams.Value);
                        if (xProp != null)
                        {
                            GH_StructPropSec ghXP = new GH_StructPropSec(xProp);
                            mExistData.Add(xProp.ID);
                            DA.SetData(0, ghXP);
                        }
                    }
                    else
                    {
                        // Non-shape input is tried by its ToString text together with the real
                        // material, so any goo whose text names a known section can resolve here.
                        xProp = valroLixUtil.allocateSection((string)ghProfile.ToString(), sXName, mat, sFileName, ghParams.Value);
                        if (xProp != null)
                        {
                            GH_StructPropSec ghXP = new GH_StructPropSec(xProp);
                            mExistData.Add(xProp.ID);
                            DA.SetData(0, ghXP);
                            // Returning here keeps the later retry and the error message from
                            // running.
                            return;
                        }
                        GH_String ghS = ghProfile as GH_String;
                        if (ghS != null)
                        {
                            // The retry passes a new SapMaterial built from matName, with zeros
                            // for all its other arguments, in place of mat.
                            xProp = valroLixUtil.allocateSection(ghS.Value, sXName, new SapMaterial(0, matName, 0, 0, 0, 0, 0, 0), sFileName, ghParams.Value);
                            if (xProp != null)
                            {
                                GH_StructPropSec ghXP = new GH_StructPropSec(xProp);
                                mExistData.Add(xProp.ID);
                                DA.SetData(0, ghXP);
                                return;
                            }
                        }

                        // Reached when every string attempt returns null, or when the first
                        // attempt fails and the input is not a GH_String.
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Profile!");
                    }
                }
            }
            catch (Exception err) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, err.Message + " " + err.StackTrace); }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{082EE340-7722-410A-8FCD-60968BAF56A5}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.props; }
        }
    }
}
