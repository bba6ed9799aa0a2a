/*
 * Turns an axis line and a height into a vertical rectangular structural area. The line's
 * endpoints and their raised copies are scaled by the CAD unit factor and passed, with a 2D
 * property and attributes, to valroLixUtil.allocateArea. The resulting area and its nodes are sent
 * to the outputs. Each created area's ID is kept in mExistData so ClearData can release it through
 * valroLixUtil.releaseFE before the next solution. Two components share this flow; the hidden one
 * has no attributes input and always passes a freshly constructed StructFiniteElemAtts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.GH;
using ZenviNia.GGRhino;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Current wall-by-extrusion component, shown in the quinary toolbar group; unlike the obscure
    /// variant below, it accepts an attributes input.
    /// </summary>
    public class fensaNoCreateWallByExtrusion : valroLixCompStructureElement
    {
        public fensaNoCreateWallByExtrusion()
          : base(valroLix.mPref + "CreateWallByExtrusion", "ggCW", "Create Wall by extruding a axis line a certain height")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddLineParameter("Axis", "A", "Axis Line", GH_ParamAccess.item);
            pManager.AddNumberParameter("Height", "H", "Wall Height", GH_ParamAccess.item);
            pManager.AddGenericParameter("Atts", "A", "Wall attributes", GH_ParamAccess.item);
            // Only the attributes input is optional, so leaving it unconnected still lets
            // SolveInstance run.
            pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Area", "A", "Structural Area", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructWallProp ggwp = null;
            Struct2DProp prop = null;
            // A failed read of the property input ends the solve with an error before any geometry
            // is built; on a successful read, prop receives the wrapped value cast to
            // Struct2DProp.
            if (DA.GetData(0, ref ggwp))
            {
                if (ggwp != null)
                    prop = ggwp.Value as Struct2DProp;
            }
            else
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Not recognized as Wall Type");
                return;
            }
            GH_Line wLine = null;
            if (DA.GetData(1, ref wLine))
            {
                double dH = 0;
                // The same factor scales both the endpoints and the height, so coordinates and
                // height end up in the same scaled units.
                double dUnit = GGRhino.GGRhino.mScaleFromCAD;
                if (DA.GetData(2, ref dH))
                {
                    // Corners go bottom start, bottom end, top end, top start, giving a loop that
                    // does not cross itself; e.g. a line (0,0,0)-(5,0,0), height 3 and factor 1
                    // give (0,0,0), (5,0,0), (5,0,3), (0,0,3). The top corners are offset from the
                    // already scaled bottom corners, so only dH is multiplied by dUnit there.
                    Polyline poly = new Polyline();
                    poly.Add(wLine.Value.From * dUnit);
                    poly.Add(wLine.Value.To * dUnit);
                    poly.Add(poly[1] + dH * dUnit * Vector3d.ZAxis);
                    poly.Add(poly[0] + dH * dUnit * Vector3d.ZAxis);
                    // Pre-initialised because when the optional input is unconnected GetData
                    // leaves this object in place, and its Value is still passed to allocateArea.
                    GH_SAPAreaAtts gha = new GH_SAPAreaAtts();
                    DA.GetData(3, ref gha);
                    List<StructNode> nodes = new List<StructNode>();
                    // allocateArea fills nodes with the nodes of the new area; the empty string
                    // and the Z axis are fixed arguments here. A null return is reported as an
                    // invalid perimeter and stops before any output or bookkeeping.
                    SAPArea structArea = valroLixUtil.allocateArea(prop, poly, "", Vector3d.ZAxis, ref nodes, gha.Value);
                    if (structArea == null)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid perimeter!");
                        return;
                    }
                    DA.SetData(0, new GH_SAPArea(structArea));
                    // Each StructNode is wrapped as a GH_Node for the list output, in the order
                    // allocateArea returned them.
                    List<GH_Node> m_ggNode = new List<GH_Node>(nodes.Count);
                    for (int i = 0; i < nodes.Count; i++)
                        m_ggNode.Add(new GH_Node(nodes[i]));
                    DA.SetDataList(1, m_ggNode);
                    // Recorded only after a successful allocation, so ClearData releases just the
                    // areas this component created.
                    mExistData.Add(structArea.ID);
                }
            }
        }
        /// <summary>
        /// Releases every recorded area, then empties the list, then clears the base data, so each
        /// stored ID is released once per solution cycle.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Adds nothing to what the base class writes.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return (base.Write(writer));
        }
        /// <summary>
        /// Grasshopper identifies saved instances of this component by this GUID, so it must stay
        /// unchanged and distinct from the obsolete variant's.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{33435763-DEEC-4204-97CA-C525ED59A6C9}"); }
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Area;
    }
    /// <summary>
    /// Hidden variant with the same name and nickname; it has three required inputs and no
    /// attributes input.
    /// </summary>
    public class ggCreateWallByExtrusionSS_OBSOLETE : valroLixCompStructureElement
    {
        public ggCreateWallByExtrusionSS_OBSOLETE()
          : base(valroLix.mPref + "CreateWallByExtrusion", "ggCW", "Create Wall by extruding a axis line a certain height")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.obscure;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddLineParameter("Axis", "A", "Axis Line", GH_ParamAccess.item);
            pManager.AddNumberParameter("Height", "H", "Wall Height", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Area", "A", "Structural Area", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructWallProp ggwp = null;
            Struct2DProp prop = null;
            if (DA.GetData(0, ref ggwp))
            {
                if (ggwp != null)
                    prop = ggwp.Value as Struct2DProp;
            }
            else
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Not recognized as Wall Type");
                return;
            }
            GH_Line wLine = null;
            if (DA.GetData(1, ref wLine))
            {
                double dH = 0;
                double dUnit = GGRhino.GGRhino.mScaleFromCAD;
                if (DA.GetData(2, ref dH))
                {
                    Polyline poly = new Polyline();
                    poly.Add(wLine.Value.From * dUnit);
                    poly.Add(wLine.Value.To * dUnit);
                    poly.Add(poly[1] + dH * dUnit * Vector3d.ZAxis);
                    poly.Add(poly[0] + dH * dUnit * Vector3d.ZAxis);
                    List<StructNode> nodes = new List<StructNode>();
                    // Attributes come from a default-constructed StructFiniteElemAtts rather than
                    // from an input; the rest of the flow matches the current component.
                    SAPArea structArea = valroLixUtil.allocateArea(prop, poly, "", Vector3d.ZAxis, ref nodes, new StructElem.StructFiniteElemAtts());
                    if (structArea == null)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid perimeter!");
                        return;
                    }
                    DA.SetData(0, new GH_SAPArea(structArea));
                    List<GH_Node> m_ggNode = new List<GH_Node>(nodes.Count);
                    for (int i = 0; i < nodes.Count; i++)
                        m_ggNode.Add(new GH_Node(nodes[i]));
                    DA.SetDataList(1, m_ggNode);
                    mExistData.Add(structArea.ID);
                }
            }
        }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return (base.Write(writer));
        }
        public override Guid ComponentGuid
        {
            // Distinct GUID keeps older saved definitions that reference this hidden component
            // loadable.
            get { return new Guid("{7A8A694B-506E-4BE2-A324-E0DC6AC3A62C}"); }
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.Area;
    }
}
