/*
 * Grasshopper components that turn a polyline perimeter and an optional 2D property into a
 * structural area element, plus one component that splits an area back into its parts. The three
 * create classes follow the same path: read the property, reject curves that are not polylines or
 * have too few points, check the wall corner count, move the polyline into model coordinates, then
 * call allocateArea and output the area with its nodes. A successful solve adds the area ID to
 * mExistData. ClearData passes those IDs to releaseFE and empties the list before the base clears
 * the outputs. The three create classes share a display name and nickname and differ in GUID,
 * inputs and exposure. The decompose component accepts an area wrapper or a generic element
 * wrapper and scales the perimeter back to CAD units.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Attributes;
using Grasshopper;

using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Display;
using Rhino;
using Rhino.Collections;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.GGRhino;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Current create component, shown in the quinary section of its tab; it makes at most one area
    /// per solve.
    /// </summary>
    public class fensaNoCreateArea : valroLixCompStructureElement
    {
        /// <summary>
        /// The name is built from the shared prefix, and the hidden versions use the same name and
        /// nickname, so only the GUID tells them apart when a file is loaded.
        /// </summary>
        public fensaNoCreateArea() : base(valroLix.mPref + "CreateAreaPerimeter", "ggCAP", "Create Area by Perimeter Curve") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddCurveParameter("Perimeter", "R", "Perimeter", GH_ParamAccess.item);
            pManager.AddVectorParameter("Direction", "D", "Orientation Direction", GH_ParamAccess.item);
            pManager.AddGenericParameter("Attributes", "A", "Area Attributes. For ETABS Wall or Slab Attributes Accepted", GH_ParamAccess.item);
            pManager.AddGenericParameter("Releases", "R", "Edge Releases", GH_ParamAccess.list);
            // The perimeter is the only required input; when it is absent, GetData(1) returns
            // false and the solve sets no outputs.
            pManager[0].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Area", "A", "Structural Area", GH_ParamAccess.item);
            // Points are output as GH_Node wrappers in the order allocateArea put them in the
            // nodes list.
            pManager.AddGeometryParameter("Points", "P", "Structural Model Points", GH_ParamAccess.list);
        }
        /// <summary>
        /// Order matters here: validation runs before any allocation, so a rejected curve creates
        /// no element and records no ID.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // prop stays null when input 0 is empty or holds a value that is not a Struct2DProp;
            // that null goes to allocateArea unchanged, and the wall check is skipped because the
            // type pattern fails on null.
            GH_Struct2dProp gh_Prop = null;
            Struct2DProp prop = null;
            if (DA.GetData(0, ref gh_Prop))
            {
                if (gh_Prop != null)
                    prop = gh_Prop.Value as Struct2DProp;
            }
            GH_Curve gh_Curve = null;
            if (DA.GetData(1, ref gh_Curve))
            {
                // This empty polyline is only a placeholder; TryGetPolyline replaces it through
                // its out parameter.
                Polyline poly = new Polyline();
                // Only curves that are already exact polylines are accepted; arcs or splines are
                // rejected, not approximated.
                if (!gh_Curve.Value.TryGetPolyline(out poly))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Perimeter must be polyline!");
                    return;
                }
                // Fewer than 3 points cannot bound an area; this check runs before the wall rule,
                // so a wall with 2 points gets this message instead.
                if (poly.Count < 3)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Polyline perimeter must have 3 or more vertex");
                    return;
                }
                // Walls need exactly four distinct corners: a closed polyline repeats its first
                // point, so it counts 5 points, while an open one counts 4.
                if (prop is SAPShell shell && shell.mAreaType == SAPShell.AreaType.Wall && (poly.IsClosed ? !(poly.Count == 5) : !(poly.Count == 4)))
                {
                    // Example: a closed triangle has 4 points and is closed, so it needs 5 and
                    // lands here; an open polyline with 5 points lands here as well.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Polyline perimeter must have 4 vertex for walls");
                    return;
                }
                // Unset is passed through when no direction is connected, which leaves orientation
                // to the allocation routine.
                Vector3d vd = Vector3d.Unset;
                GH_Vector ghVector = null;
                // GetData returns false when nothing is connected, so vd keeps Unset.
                if (DA.GetData(2, ref ghVector))
                    vd = ghVector.Value;
                // The perimeter is moved from CAD coordinates into model coordinates before
                // allocation; the decompose component scales back for output.
                poly.Transform(GGRhino.GGRhino.mXformFromCAD);
                // Passed by ref to allocateArea, which fills it; it stays empty if allocation
                // fails.
                List<StructNode> nodes = new List<StructNode>();
                // A default attribute wrapper is created first so that allocation always receives
                // a value when input 3 is empty.
                GH_SAPAreaAtts gh_Atts = new GH_SAPAreaAtts();
                // The return value is ignored; a connected wrapper replaces the default one.
                DA.GetData(3, ref gh_Atts);
                // Allocation also fills nodes with the structural points it creates or reuses; a
                // null result means the perimeter could not form an area.
                SAPArea sapArea = valroLixUtil.allocateArea(prop, poly, "", vd, ref nodes, gh_Atts.Value);
                // When allocation fails, no outputs are set and mExistData is left unchanged.
                if (sapArea == null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid perimeter!");
                    return;
                }
                // GetDataList fills this list; it returns false when the optional input is empty,
                // and then no releases are added.
                List<GH_AreaEdgeRelease> gh_releases = new List<GH_AreaEdgeRelease>();
                // Releases are appended after allocation, so they apply only to an area that was
                // created successfully.
                if (DA.GetDataList(4, gh_releases))
                    sapArea.EdgeReleases.AddRange(gh_releases.Select(x => x.Value));
                // The area is wrapped only after releases have been added, so downstream
                // components see them.
                DA.SetData(0, new GH_SAPArea(sapArea));
                // Capacity is set to the node count, since there is one wrapper per node.
                List<GH_Node> gh_nodes = new List<GH_Node>(nodes.Count);
                for (int i = 0; i < nodes.Count; i++)
                    gh_nodes.Add(new GH_Node(nodes[i]));
                DA.SetDataList(1, gh_nodes);
                // The area ID is recorded so ClearData can release it on the next solve; an early
                // return records nothing.
                mExistData.Add(sapArea.ID);
            }
        }
        /// <summary>
        /// Releases every element this component created before the base clears outputs; skipping
        /// this would leave stale elements behind on each re-solve.
        /// </summary>
        public override void ClearData()
        {
            foreach (int id in mExistData)
                valroLixUtil.releaseFE(id);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Only calls the base, so this component writes no state of its own.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// Saved definitions find this component by this GUID; changing it stops existing files
        /// from loading it.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{c419386f-3657-4913-898e-8e1ccd207bde}"); } }
        /// <summary>
        /// All four components in this file use the same Area icon.
        /// </summary>
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.Area; } }
    }
    /// <summary>
    /// Hidden version kept so saved definitions that use its GUID still load; unlike the current
    /// component it has no edge release input.
    /// </summary>
    public class fensaNoCreateArea2_OBSOLETE : valroLixCompStructureElement
    {
        /// <summary>
        /// Same name and nickname as the current component; hidden exposure keeps it off the
        /// toolbar while files that reference its GUID still load.
        /// </summary>
        public fensaNoCreateArea2_OBSOLETE() : base(valroLix.mPref + "CreateAreaPerimeter", "ggCAP", "Create Area by Perimeter Curve") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddCurveParameter("Perimeter", "R", "Perimeter", GH_ParamAccess.item);
            pManager.AddVectorParameter("Direction", "D", "Orientation Direction", GH_ParamAccess.item);
            pManager.AddGenericParameter("Attributes", "A", "Area Attributes. For ETABS Wall or Slab Attributes Accepted", GH_ParamAccess.item);
            // Four inputs and no release input; property, direction and attributes are optional.
            pManager[0].Optional = pManager[2].Optional = pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Area", "A", "Structural Area", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Points", "P", "Structural Model Points", GH_ParamAccess.list);
        }
        /// <summary>
        /// Same steps as the current component, up to and including recording the ID, but with no
        /// step that appends edge releases.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Struct2dProp gh_Prop = null;
            Struct2DProp prop = null;
            if (DA.GetData(0,ref gh_Prop))
            {
                if (gh_Prop != null)
                    prop = gh_Prop.Value as Struct2DProp;
            }
            GH_Curve gh_Curve = null;
            if (DA.GetData(1, ref gh_Curve))
            {
                Polyline poly = new Polyline();
                if (!gh_Curve.Value.TryGetPolyline(out poly))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Perimeter must be polyline!");
                    return;
                }
                if (poly.Count < 3)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Polyline perimeter must have 3 or more vertex");
                    return;
                }
                // The same wall rule: 4 distinct corners, counted as 5 points when the polyline is
                // closed and 4 when it is open.
                if (prop is SAPShell shell && shell.mAreaType == SAPShell.AreaType.Wall && (poly.IsClosed ? !(poly.Count == 5) : !(poly.Count == 4)))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Polyline perimeter must have 4 vertex for walls");
                    return;
                }
                Vector3d vd = Vector3d.Unset;
                GH_Vector ghVector = null;
                if (DA.GetData(2, ref ghVector))
                    vd = ghVector.Value;
                // The same CAD-to-model transform as the current component, so areas built here
                // and there use the same coordinates.
                poly.Transform(GGRhino.GGRhino.mXformFromCAD);
                List<StructNode> nodes = new List<StructNode>();
                GH_SAPAreaAtts gh_Atts = new GH_SAPAreaAtts();
                // If input 3 is empty, the default wrapper made just above is kept, as in the
                // current component.
                DA.GetData(3, ref gh_Atts);
                SAPArea sapArea = valroLixUtil.allocateArea(prop, poly, "", vd, ref nodes, gh_Atts.Value);
                if (sapArea == null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid perimeter!");
                    return;
                }
                DA.SetData(0, new GH_SAPArea(sapArea));
                List<GH_Node> gh_nodes = new List<GH_Node>(nodes.Count);
                for (int i = 0; i < nodes.Count; i++)
                    gh_nodes.Add(new GH_Node(nodes[i]));
                DA.SetDataList(1, gh_nodes);
                // Recording the ID lets this version's ClearData release the area as well.
                mExistData.Add(sapArea.ID);
            }
        }
        public override void ClearData()
        {
            foreach (int id in mExistData)
                valroLixUtil.releaseFE(id);
            mExistData.Clear();
            base.ClearData();
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// This older GUID must stay fixed so saved files can still resolve this component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{B627215E-8434-417A-8434-C485A7254B3E}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.Area; } }
    }
    /// <summary>
    /// Hidden older version with no attributes input; it always allocates with default element
    /// attributes.
    /// </summary>
    public class fensaNoCreateAreaSS_OBSOLETE : valroLixCompStructureElement
    {
        /// <summary>
        /// The oldest hidden variant, with the same display name and nickname as the other two
        /// create components.
        /// </summary>
        public fensaNoCreateAreaSS_OBSOLETE() : base(valroLix.mPref + "CreateAreaPerimeter", "ggCAP", "Create Area by Perimeter Curve") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddCurveParameter("Perimeter", "R", "Perimeter", GH_ParamAccess.item);
            pManager.AddVectorParameter("Direction", "D", "Orientation Direction", GH_ParamAccess.item);
            // Only the property and the direction are optional; there is no attributes input.
            pManager[0].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Output names and the nickname N differ from the newer versions, but the output order
            // is the same.
            pManager.AddGenericParameter("Structure Area", "A", "Structural Area", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Struct2dProp gh_Prop = null;
            Struct2DProp prop = null;
            if (DA.GetData(0,ref gh_Prop))
            {
                if (gh_Prop != null)
                    prop = gh_Prop.Value as Struct2DProp;
            }
            GH_Curve gh_Curve = null;
            if (DA.GetData(1, ref gh_Curve))
            {
                Polyline poly = new Polyline();
                if (!gh_Curve.Value.TryGetPolyline(out poly))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Perimeter must be polyline!");
                    return;
                }
                if (poly.Count < 3)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Polyline perimeter must have 3 or more vertex");
                    return;
                }
                if (prop is SAPShell shell && shell.mAreaType == SAPShell.AreaType.Wall && (poly.IsClosed ? !(poly.Count == 5) : !(poly.Count == 4)))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Polyline perimeter must have 4 vertex for walls");
                    return;
                }
                Vector3d vd = Vector3d.Unset;
                GH_Vector ghVector = null;
                if (DA.GetData(2, ref ghVector))
                    vd = ghVector.Value;
                poly.Transform(GGRhino.GGRhino.mXformFromCAD);
                List<StructNode> nodes = new List<StructNode>();
                // A new StructFiniteElemAtts is built on each call and passed straight in, so
                // allocation always gets default attributes here.
                SAPArea sapArea = valroLixUtil.allocateArea(prop, poly, "", vd, ref nodes, new StructElem.StructFiniteElemAtts());
                if (sapArea == null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid perimeter!");
                    return;
                }
                DA.SetData(0, new GH_SAPArea(sapArea));
                List<GH_Node> gh_nodes = new List<GH_Node>(nodes.Count);
                for (int i = 0; i < nodes.Count; i++)
                    gh_nodes.Add(new GH_Node(nodes[i]));
                DA.SetDataList(1, gh_nodes);
                // Only a successful allocation gets this far, so a failed solve leaves nothing to
                // release.
                mExistData.Add(sapArea.ID);
            }
        }
        public override void ClearData()
        {
            // An index loop over the recorded IDs; it releases the same set as the foreach in the
            // other versions.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// GUID kept for files saved with this oldest version.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{811FD59C-51CC-4BF7-B6FF-912ACB6DE7D4}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.Area; } }
    }
    /// <summary>
    /// Splits an area into property name, perimeter, orientation, name, ID and pier and spandrel
    /// labels, for export.
    /// </summary>
    public class fensaNoDecomposeArea : valroLixCompStructureElement
    {
        /// <summary>
        /// Only reads data from the input; it allocates nothing, so it records no IDs and does not
        /// override ClearData.
        /// </summary>
        public fensaNoDecomposeArea() : base(valroLix.mPref + "DecomposeAreaElement", "ggDA", "Decompose an Area Element such as Floor or Wall") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Generic parameter, so the type is checked inside SolveInstance and not by
            // Grasshopper.
            pManager.AddGenericParameter("Area Element", "A", "Area Element to Decompose", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Outputs 0 and 5 share the nickname P; connections are made by index, so changing the
            // order breaks existing wires.
            pManager.AddTextParameter("Prop", "P", "Struct 2D Property Name", GH_ParamAccess.item);
            pManager.AddCurveParameter("Perimeter", "R", "Perimeter", GH_ParamAccess.item);
            pManager.AddVectorParameter("Orientation", "D", "Orientation Direction", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddTextParameter("Id", "I", "Unique Identifier", GH_ParamAccess.item);
            pManager.AddTextParameter("Pier Label", "P", "Pier Label assigned to Area Element", GH_ParamAccess.item);
            pManager.AddTextParameter("Spandrel Label", "S", "Spandrel Label assigned to Area Element", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Input is read as generic goo so that both area wrappers and generic finite element
            // wrappers are accepted.
            IGH_Goo gh_area = null;
            // When the input is empty, GetData returns false and all seven outputs are left unset.
            if (DA.GetData(0, ref gh_area))
            {
                // Both casts give null for other types, so at most one branch below applies.
                GH_SAPArea gh_a = gh_area as GH_SAPArea;
                GH_FiniteElem gh_e = gh_area as GH_FiniteElem;
                SAPArea area = null;
                // A generic element wrapper yields an area only if its value is a SAPArea;
                // otherwise area stays null and the solve ends with no message.
                if (gh_a != null)
                    area = gh_a.Value;
                else if (gh_e != null)
                    area = gh_e.Value as SAPArea;
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide Area Element Input");
                // Reached after the error for unknown input types, and also without any message
                // when a wrapper holds a null or non-area value.
                if (area == null)
                    return;
                // The perimeter may be null; in that case output 1 is set to null instead of a
                // curve.
                Curve c = area.Perimeter();
                // Scaled in place by the to-CAD factor, the reverse of the from-CAD transform used
                // when areas are created.
                if (c != null)
                    c.Scale(GGRhino.GGRhino.mScaleToCAD);
                // Outputs the section name taken from AnalysisSection and not the property object,
                // so the result cannot be wired back into a create component's property input.
                DA.SetData(0, area.AnalysisSection);
                DA.SetData(1, c);
                // Output 2 is registered as a vector but is given the orientation plane, so
                // Grasshopper has to convert it on assignment.
                DA.SetData(2, area.OrientationPlane());
                DA.SetData(3, area.Name);
                // ID is the value the create components record in mExistData.
                DA.SetData(4, area.ID);
                // Pier and spandrel labels are read through getter methods and sent to their text
                // outputs as returned.
                DA.SetData(5, area.getPierLabel());
                DA.SetData(6, area.getSpandrelLabel());
            }
        }
        /// <summary>
        /// Only calls the base; this component stores nothing extra.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// GUID for the decompose component; keep it stable for saved files.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{716b5ccd-baee-404e-9e50-8614013672ed}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.Area; } }
    }
}
