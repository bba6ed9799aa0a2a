/*
 * Builds one structural frame element from a section property number and either a centre-line
 * curve or two ends, each end given as a node ID, a node or a point. SolveInstance first finds the
 * member's midpoint, then turns the optional orientation input into a point offset from that
 * midpoint or a node ID, and passes everything to valroLixUtil.allocateBeam. Each element that is
 * output has its ID recorded in mExistData, and ClearData releases those IDs, so elements last
 * only until the next recompute.
 */
using System;
using System.Drawing;

using Rhino;
using Rhino.Geometry;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using ZenviNia.GGRhino;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
	public class ggCreateFrame : valroLixCompStructureElement
	{
		internal static string mLabel = "Frame";
        public ggCreateFrame()
      : base(valroLix.mPref + "CreateFrame", "ggFE", "Create Structural Frame Element")
    {
    }
    public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

    /// <summary>
    /// SolveInstance reads inputs by position, so indices 0 to 8 must keep this order, and
    /// pManager[5] must be the cardinal input when its enum names are attached.
    /// </summary>
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddIntegerParameter("Frame Prop", "P", "Frame Property or Frame auto-selection set to assign to Frame Element. Also possible to provide structural Model ID's of Frame Section Property", GH_ParamAccess.item);
      pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Curve CL", GH_ParamAccess.item);
      pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
      pManager.AddGenericParameter("Orientation", "O", "Orientation Vector or Surface Normal", GH_ParamAccess.item);
        pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item, 0.0);
      string[] names = Enum.GetNames(typeof(SAPSect.Cardinal));
      pManager.AddIntegerParameter("Cardinal", "C", "Cardinal Point " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)SAPSect.Cardinal.MID);
      valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, names);
      pManager.AddTextParameter("Name", "N", "Optional " + valroLix.mLabelBeam + " Name", GH_ParamAccess.item);
      pManager.AddGenericParameter(mLabel + " Atts", "A", "Attributes of Frame", GH_ParamAccess.item);
      pManager.AddTextParameter("Guid", "G", "Guid", GH_ParamAccess.item);

      // Property, first end and cardinal stay required. The cardinal and angle fall back to their
      // defaults. Node 2 can be left out because a curve alone fixes both ends.
      pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = true;
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGeometryParameter("Frame Element", "E", "Structural Frame Element", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      try
      {
        double dAngle = 0;
        // These are distinct negative defaults. Each one is kept whenever its input arrives as a
        // point, vector, surface or curve rather than as a node.
        int iOrientationNode = -3;
        IGH_Goo goA = null, goB = null, goOri = null;
        Point3d pA = Point3d.Unset, pB = Point3d.Unset, pOrientation = Point3d.Unset;
        int iNodIDA = -1, iNodIDB = -2;
        Curve crvCL = null;
        int lProp = 0;
        // Without a property number nothing is built and the output stays empty.
        if (!DA.GetData<int>(0, ref lProp))
          return;

        GH_BeamAtts ghAtts = new GH_BeamAtts();
        // If the attribute input is unwired, ghAtts keeps the default made just above, so iAtt
        // still has a value to start from.
        DA.GetData<GH_BeamAtts>(7, ref ghAtts);
        StructElem.StructCurveElemAtts iAtt = new StructElem.StructCurveElemAtts(ghAtts.Value);
        
        Point3d pt = new Point3d();
        if (DA.GetData<IGH_Goo>(1, ref goA))
        {
          // A curve is tried first. Only when that conversion fails is the input read as an
          // integer node ID, then a node, then a point. Anything else ends the solution with no
          // output.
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
          // The midpoint is the reference for surface and vector orientation. An end given by
          // node ID stands for its node's point.
          Point3d Midpoint = new Point3d();
          if (crvCL != null)
          {
            // Domain.Mid is the parameter midpoint, which matches the length midpoint for a line
            // but not necessarily for other curves.
            Point3d ptCrv = crvCL.PointAt(crvCL.Domain.Mid);
            Midpoint = new Point3d(ptCrv.X, ptCrv.Y, ptCrv.Z);
          }
          else
          {
            // With a curve, the second end is never read. Without a curve, the second end is
            // required, and a missing or unreadable value ends the solution.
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
              // If either end can't be resolved, the midpoint stays at the origin. For example,
              // ends (0,0,0) and (4,2,6) give (2,1,3).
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
            // A surface that doesn't convert straight to a Brep is wrapped as one, so both kinds
            // go through the same closest-point search.
            if (!GH_Convert.ToBrep(goOri, ref breps, GH_Conversion.Both) &&GH_Convert.ToSurface(goOri, ref srfs, GH_Conversion.Both))
              breps = srfs.ToBrep();

            if (breps != null)
            {
              ComponentIndex ci;
              Point3d ptPt;
              double a = 0, u = 0;
              Vector3d nVec;
              // In RhinoCommon, a maximum distance of 0 sets no distance limit. The normal at the
              // closest point, scaled by mScaleToCAD, is added to the midpoint. On failure
              // pOrientation stays Unset and only a warning is raised.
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
                    // Unitizing makes the vector's length irrelevant: (0,0,5) gives midpoint +
                    // (0,0,1)·mScaleToCAD. An invalid vector leaves pOrientation Unset.
                    v.Unitize();
                    pOrientation = Midpoint + v * GGRhino.GGRhino.mScaleToCAD;
                  }
                }
                else
                {
                  // The remaining fallbacks are, in order, a point read the primary way, then the
                  // secondary way, then an integer taken as an orientation node ID. If none works,
                  // the solution ends.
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
          // getGuid supplies the default global ID. A GUID input that Guid.TryParse accepts
          // replaces it, while an empty or malformed string keeps the default.
          iAtt.mGlobalID = getGuid();
          string sGUID = "";
          DA.GetData<string>(8, ref sGUID);
          try
          {
            Guid g;
            if (Guid.TryParse(sGUID, out g))
              iAtt.mGlobalID = g;
          }
          catch (Exception)
          {
          }
          try
          {
            bool b = false;
            IStructBeam sBeam = valroLixUtil.allocateBeam(iAtt, lProp, iNodIDA, iNodIDB, pA, pB, crvCL, iOrientationNode, pOrientation, dAngle, ref b);
            // allocateBeam sets b to report that it flipped the member. The message ties the flip
            // to the end lying lower than the start.
            if (b)
              AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Frame " + sBeam.ID + " flipped as end point z is lower than start, check releases etc");

            GH_Beam nuNode = new GH_Beam(sBeam);
            // Only a valid wrapper is output and has its ID recorded, which is what ClearData
            // later releases.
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
      catch (Exception ex)
      {
        Console.WriteLine("XX " + ex.Message + " " + ex.StackTrace);
        throw ex;
      }
    }
    public override void ClearData()
    {
      // Previously output elements are released before the list and the base data are cleared, so
      // they don't pile up across recomputes.
      for (int i = 0; i < mExistData.Count; i++)
        valroLixUtil.releaseElement(mExistData[i]);
      mExistData.Clear();
      base.ClearData();
    }

    /// <summary>
    /// Grasshopper identifies the component in saved definitions by this fixed GUID, so it must
    /// stay unchanged.
    /// </summary>
    public override Guid ComponentGuid { get { return new Guid("3765c057-8823-46fb-a2ed-6bf69e57d4c6"); } }

    protected override Bitmap Icon { get { return valroLix.mAddBeam; } }
  }
}
