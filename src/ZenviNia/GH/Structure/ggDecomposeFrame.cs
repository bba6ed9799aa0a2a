/*
 * Splits a structural frame element back into its parts. These are the property, axis curve, both
 * nodes, an orientation plane, names, IDs, both end releases and the storey. The output indices 0
 * to 10 follow the registration order below.
 */
using System;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.GGRhino;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
	public class ggDecomposeFrame : valroLixCompStructureElement, valroLixDecomposeComponent
	{
    public ggDecomposeFrame()
      : base(valroLix.mPref + "Decompose Frame", "ggF", "Decompose Frame Element")
    {      
    }
    public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGeometryParameter("Frame Element", "F", "Structural Frame Element", GH_ParamAccess.item);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddTextParameter("Prop", "P", "Model id of " + valroLix.mLabelBeam + " Property", GH_ParamAccess.item);
      pManager.AddCurveParameter("Axis", "A", "Axis Curve", GH_ParamAccess.item);
      pManager.AddGenericParameter("Node A", "A", "First Node", GH_ParamAccess.item);
      pManager.AddGenericParameter("Node B", "B", "Second Node", GH_ParamAccess.item);
      pManager.AddPlaneParameter("Orientation", "O", "Orientation Vector", GH_ParamAccess.item);
      pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
      pManager.AddTextParameter("ID", "I", "Unique Identifier", GH_ParamAccess.item);
      pManager.AddTextParameter("Label", "L", "Frame Label", GH_ParamAccess.item);
      pManager.AddGenericParameter("ReleaseA", "R", "Release A", GH_ParamAccess.item);
      pManager.AddGenericParameter("ReleaseB", "R", "Release B", GH_ParamAccess.item);
      pManager.AddTextParameter("Storey", "S", "Frame Storey", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      GH_Beam goSect = null;
      if (DA.GetData<GH_Beam>(0, ref goSect))
      {
        // Every output is read from the element seen as a SAPFrame.
        SAPFrame sb = goSect.Value as SAPFrame;

        DA.SetData(0, sb.AnalysisSection);
        Curve c = sb.Curve;
        DA.SetData(1, new GH_Curve(sb.Curve));
        // Nodes are looked up from the IDs stored on the frame.
        DA.SetData(2, new GH_Node(valroLixUtil.RetrieveNode(sb.NodeA)));
        DA.SetData(3, new GH_Node(valroLixUtil.RetrieveNode(sb.NodeB)));

        Vector3d v = sb.OrientationPlane().ZAxis;
        Vector3d v2 = c.TangentAtStart;
        v.Unitize();
        v2.Unitize();
        // The plane's X axis is the start tangent and its Y axis is the orientation Z crossed with
        // that tangent. For tangent (1,0,0) and Z (0,0,1), v3 is (0,1,0), so the plane's normal
        // returns (0,0,1).
        Vector3d v3 = Vector3d.CrossProduct(v, v2);
        DA.SetData(4, new Plane(c.PointAtStart, v2, v3));
        DA.SetData(5, sb.Name);
        DA.SetData(6, sb.Guid.ToString());
        DA.SetData(7, sb.Label);
        // If the frame has no release array, each end gets a release with all six flags false.
        DA.SetData(8, new GH_ElemRelease(sb.mReleases?[0] ?? new StructElementRelease(false, false, false, false, false, false)));
        DA.SetData(9, new GH_ElemRelease(sb.mReleases?[1] ?? new StructElementRelease(false, false, false, false, false, false)));
        DA.SetData(10, sb.Storey);
      }
    }

    public override Guid ComponentGuid { get { return new Guid("82ed327e-380a-479b-9189-bd69c490830f"); } }

    protected override Bitmap Icon { get { return valroLix.mAddBeam; } }
  }
}
