/*
 * Builds one structural frame element from a property number and either a curve or two ends, each
 * given as a node ID, node or point. The orientation can be a surface normal, a vector, a node or
 * a point, and all of these are measured from the member's midpoint. The component is hidden from
 * the toolbar yet can still be loaded. There is no GUID input, so each element's global ID comes
 * from getGuid. IDs of output elements go into mExistData, and ClearData releases them.
 */
using System;
using System.Drawing;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Rhino;
using Rhino.Geometry;

using ZenviNia.GGRhino;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
	public class ggCreateFrameSS_OBSOLETE : valroLixCompStructureElement
	{
		internal static string mLabel = "Frame";
        public ggCreateFrameSS_OBSOLETE()
      : base(valroLix.mPref + "CreateFrame", "ggFE", "Create Structural Frame Element")
    {
    }
    public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

    /// <summary>
    /// Input positions 0 to 7 are fixed by this order and read by index in SolveInstance. Index 5
    /// must be the cardinal when setIntParameterWithEnum runs.
    /// </summary>
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddIntegerParameter("Frame Prop", "P", "Frame Property or Frame auto-selection set to assign to Frame Element. Also possible to provide stuctural Model ID's of Frame Section Property", GH_ParamAccess.item);
      pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Curve CL", GH_ParamAccess.item);
      pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
      pManager.AddGenericParameter("Orientation", "O", "Orientation Vector or Surface Normal", GH_ParamAccess.item);
        pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item, 0.0);
      string[] names = Enum.GetNames(typeof(SAPSect.Cardinal));
      pManager.AddIntegerParameter("Cardinal", "C", "Cardinal Point " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)SAPSect.Cardinal.MID);
      valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, names);
      pManager.AddTextParameter("Name", "N", "Optional " + valroLix.mLabelBeam + " Name", GH_ParamAccess.item);
      pManager.AddGenericParameter(mLabel + " Atts", "A", "Attributes of Frame", GH_ParamAccess.item);

      // Second end, orientation, angle, name and attributes may be left unwired. The angle
      // defaults to 0 and the cardinal to MID.
      pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[6].Optional = pManager[7].Optional = true;
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGeometryParameter("Frame Element", "E", "Structural Frame Element", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      double dAngle = 0;
      // Node IDs start at -1, -2 and -3 and keep these values whenever the matching input is a
      // point, curve, vector or surface.
      int iOrientationNode = -3;
      IGH_Goo goA = null, goB = null, goOri = null;
      Point3d pA = Point3d.Unset, pB = Point3d.Unset, pOrientation = Point3d.Unset;
      int iNodIDA = -1, iNodIDB = -2;
      Curve crvCL = null;
      int lProp = 0;
      // Nothing is created until a property number arrives.
      if (!DA.GetData<int>(0, ref lProp))
        return;

      GH_BeamAtts ghAtts = new GH_BeamAtts();
      DA.GetData<GH_BeamAtts>(7, ref ghAtts);
      StructElem.StructCurveElemAtts iAtt = new StructElem.StructCurveElemAtts(ghAtts.Value);
        
      Point3d pt = new Point3d();
      if (DA.GetData<IGH_Goo>(1, ref goA))
      {
        // A curve takes priority. Otherwise the first input is read as an integer node ID, a node,
        // or a point. Other data stops the solution silently.
        if (!GH_Convert.ToCurve(goA, ref crvCL, GH_Conversion.Both))
        {
          if (goA is GH_Integer)
            iNodIDA = ((GH_Integer)goA).Value;
          else if (goA is GH_Node)
            iNodIDA = ((GH_Node)goA).Value.ID;
          else if (GH_Convert.ToPoint3d(goA, ref pt, GH_Conversion.Both))
            pA = pt;
          else
            return;
        }
        // The reference for surface and vector orientation: the curve's middle, or the middle of
        // the two ends, an end given by node ID standing for its node's point.
        Point3d Midpoint = new Point3d();
        if (crvCL != null)
        {
          // The curve's parameter midpoint is the reference. On a line this is halfway along it.
          Point3d ptCrv = crvCL.PointAt(crvCL.Domain.Mid);
          Midpoint = new Point3d(ptCrv.X, ptCrv.Y, ptCrv.Z);
        }
        else
        {
          // The second end is used only when no curve was given, and then it is mandatory.
          if (DA.GetData<IGH_Goo>(2, ref goB))
          {
            if (goB is GH_Integer)
              iNodIDB = ((GH_Integer)goB).Value;
            else if (goB is GH_Node)
              iNodIDB = ((GH_Node)goB).Value.ID;
            else if (GH_Convert.ToPoint3d(goB, ref pt, GH_Conversion.Both))
              pB = pt;
            else
              return;
            Point3d eA = valroLixUtil.endPoint(iNodIDA, pA), eB = valroLixUtil.endPoint(iNodIDB, pB);
            // An unresolved end leaves the reference at the origin. For example, (1,1,0) and
            // (3,5,2) average to (2,3,1).
            if (eA.IsValid && eB.IsValid)
              Midpoint = new Point3d((eA.X + eB.X) / 2, (eA.Y + eB.Y) / 2, (eA.Z + eB.Z) / 2);
          }
          else
            return;
        }

        if (DA.GetData<IGH_Goo>(3, ref goOri))
        {
          Brep breps = null;
          Surface srfs = null;
          // A surface is wrapped as a Brep only when direct Brep conversion fails, so one search
          // serves both.
          if (!GH_Convert.ToBrep(goOri, ref breps, GH_Conversion.Both) && GH_Convert.ToSurface(goOri, ref srfs, GH_Conversion.Both))
            breps = srfs.ToBrep();

          if (breps != null)
          {
            ComponentIndex ci;
            Point3d ptPt;
            double a = 0, u = 0;
            Vector3d nVec;
            // A maximum distance of 0 lifts the search limit. The surface normal at the closest
            // point, times mScaleToCAD, offsets the midpoint. On failure pOrientation stays Unset
            // and a warning is raised.
            if (breps.ClosestPoint(Midpoint, out ptPt, out ci, out a, out u, 0, out nVec))
              pOrientation = Midpoint + nVec* GGRhino.GGRhino.mScaleToCAD;
            else
              AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unable to detect orientation point!");
          }
          else
          {
            GH_Node ghNode = goOri as GH_Node;
            if (ghNode != null)
              iOrientationNode = ghNode.Value.ID;
            else
            {
              Vector3d v = Vector3d.XAxis;
              if (GH_Convert.ToVector3d(goOri, ref v, GH_Conversion.Both))
              {
                if (v.IsValid)
                {
                  // After unitizing, only the direction counts: (3,0,0) gives midpoint +
                  // (1,0,0)·mScaleToCAD.
                  v.Unitize();
                  pOrientation = Midpoint + v * GGRhino.GGRhino.mScaleToCAD;
                }
              }
              else
              {
                // Final fallbacks are a point, tried the primary and then the secondary way, or an
                // integer orientation node ID. If all fail, the solution ends.
                if (!GH_Convert.ToPoint3d_Primary(goOri, ref pt) && !GH_Convert.ToPoint3d_Secondary(goOri, ref pt) && !GH_Convert.ToInt32(goOri, out iOrientationNode, GH_Conversion.Both))
                  return;
                pOrientation = pt;                
              }
            }
          }
        }

        DA.GetData<double>(4, ref dAngle);
          
        SAPSect.Cardinal eCardinal = SAPSect.Cardinal.MID;
        int iMeth = (int)SAPSect.Cardinal.MID;
        // An unwired cardinal keeps MID; otherwise the integer is cast to the enum.
        if (DA.GetData<int>(5, ref iMeth))
          try
          {
            eCardinal = (SAPSect.Cardinal)iMeth;
          }
          catch (Exception)
          {
          }
        iAtt.mCardinal = eCardinal;
        string sName = "";
        if(DA.GetData<string>(6,ref sName))
          iAtt.Name = sName;
        // The global ID always comes from getGuid here.
        iAtt.mGlobalID = getGuid();
        try
        {
          bool b = false;
          IStructBeam sBeam = valroLixUtil.allocateBeam(iAtt, lProp, iNodIDA, iNodIDB, pA, pB, crvCL, iOrientationNode, pOrientation, dAngle, ref b);
          // b reports that allocateBeam flipped the member because its end lies below its start.
          if (b)
            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Frame " + sBeam.ID + " flipped as end point z is lower than start, check releases etc");

          GH_Beam nuNode = new GH_Beam(sBeam);
          // The ID of each valid, output element is recorded for later release.
          if (nuNode.IsValid)
          {
            DA.SetData(0, nuNode);
            mExistData.Add(nuNode.Value.ID);
          }
        }
        catch (Exception ex)
        {
          AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ex.Message);
        }
          
      }
    }
    public override void ClearData()
    {
      // Elements from earlier solutions are released before the base clears its data.
      for (int i = 0; i < mExistData.Count; i++)
        valroLixUtil.releaseElement(mExistData[i]);
      mExistData.Clear();
      base.ClearData();
    }

    /// <summary>
    /// This fixed GUID is how Grasshopper recognises the component in saved files.
    /// </summary>
    public override Guid ComponentGuid { get { return new Guid("{634B425A-8DE2-4FB4-87BE-AF78895AEE03}");} }

    protected override Bitmap Icon { get { return valroLix.mAddBeam; } }
  }
}
