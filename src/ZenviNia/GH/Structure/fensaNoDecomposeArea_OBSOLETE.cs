/*
 * Splits an area element back into its parts. The input may be a GH_SAPArea or a GH_FiniteElem
 * holding a SAPArea. The extracted area's property ID, perimeter curve, orientation, name, ID,
 * pier label and spandrel label go to seven outputs in that order. The component is hidden from
 * the toolbar and keeps no state between solutions.
 */
using System;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.GH;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class fensaNoDecomposeArea_OBSOLETE : valroLixCompStructureElement
    {
        public fensaNoDecomposeArea_OBSOLETE()
          : base(valroLix.mPref + "DecomposeAreaElement", "ggDA", "Decompose an Area Element such as Floor or Wall")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.obscure;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Area Element", "A", "Area Element to Decompose", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddCurveParameter("Perimeter", "R", "Perimeter", GH_ParamAccess.item);
            pManager.AddVectorParameter("Orientation", "D", "Orientation Direction", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddTextParameter("Id", "I", "Unique Identifier", GH_ParamAccess.item);
            pManager.AddTextParameter("Pier Label", "P", "Pier Label assigned to Area Element", GH_ParamAccess.item);
            pManager.AddTextParameter("Spandrel Label", "S", "Spandrel Label assigned to Area Element", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo g = null;
            // When the input is empty, nothing is set and no message is raised.
            if (DA.GetData(0, ref g))
            {
                // Both casts are tried, and GH_SAPArea wins when it matches; a GH_FiniteElem whose
                // Value is not a SAPArea leaves a null, which is reported as an error.
                GH_SAPArea gf = g as GH_SAPArea;
                GH_FiniteElem pe = g as GH_FiniteElem;
                SAPArea a = null;
                if (gf != null)
                    a = gf.Value;
                else if (pe != null)
                    a = pe.Value as SAPArea;
                if (a == null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide Area Element Input");
                    return;
                }
                Curve crv = a.Perimeter();
                // Output indices follow the registration order in RegisterOutputParams; the first
                // output receives the PropID rather than a property object.
                DA.SetData(0, a.PropID);
                DA.SetData(1, crv);
                DA.SetData(2, a.OrientationPlane());
                DA.SetData(3, a.Name);
                DA.SetData(4, a.ID);
                DA.SetData(5, a.getPierLabel());
                DA.SetData(6, a.getSpandrelLabel());
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return (base.Write(writer));
        }
        public override Guid ComponentGuid
        {
            // Saved definitions find this component by this GUID, so it must not change.
            get { return new Guid("{691AFE45-3B57-46CC-A237-DEDCABD802E5}"); }
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Area;
    }
}
