/*
 * Grasshopper components that build and take apart structural grid data and a general frame
 * section. The grid-system component turns a name, a plane, optional storeys, labelled X and Y
 * ordinates and labelled general curves into a grid axis and grid lines allocated through
 * valroLixUtil, scaling document lengths by mScaleFromCAD. The decompose component reads such an
 * axis back and sorts its retrieved grid lines by type. The reference-plane component allocates a
 * plane at an elevation on a named axis. The section component scales fourteen section values by
 * the power of length each one carries. Each allocating component records the IDs it gets back and
 * releases them in ClearData, so the objects from one solution are dropped before the next
 * solution makes new ones.
 */
using Rhino.Geometry;
using System;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.Structure.SAP;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
  /// <summary>
  /// Builds one grid axis and its X, Y and general grid lines per solution, keeping the axis ID in
  /// mExistData and the grid line IDs in mGrids so ClearData can release both.
  /// </summary>
  public class ggCreateGridSystem : valroLixCompStructureElement
  {
    /// <summary>
    /// IDs of the grid lines allocated in the last solution, kept apart from the axis ID because
    /// they are released through releaseGridLine rather than releaseAxis.
    /// </summary>
    private List<int> mGrids = new();
    public ggCreateGridSystem() : base(valroLix.mPref + "CreateGridAxisSystem", "ggGAS", "Generate an Etabs Grid Axis System") { }
    public override GH_Exposure Exposure { get { return GH_Exposure.primary | GH_Exposure.obscure; } }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
      pManager.AddPlaneParameter("Axis Plane", "P", "Plane for ", GH_ParamAccess.item, Plane.WorldXY);
      pManager.AddGenericParameter("Lower Storey", "U", "Lower Storey for grid system to be applied. Optional Input", GH_ParamAccess.item);
      pManager.AddGenericParameter("Upper Storey", "L", "Upper Storey for grid system to be applied. Optional Input", GH_ParamAccess.item);
      pManager.AddTextParameter("Lables X", "LX", "X Co-ordinate Lables", GH_ParamAccess.list);
      pManager.AddNumberParameter("Grids X Ords", "X", "List of Ordinates for X-Direction grids.", GH_ParamAccess.list);
      pManager.AddTextParameter("Lables Y", "LY", "Y Co-ordinate Lables", GH_ParamAccess.list);
      pManager.AddNumberParameter("Grids Y Ords", "Y", "List of Ordinates for Y-Direction grids.", GH_ParamAccess.list);
      pManager.AddTextParameter("Lables G", "LG", "General Grid Lables", GH_ParamAccess.list);
      pManager.AddCurveParameter("General Grids", "G", "List of Lines to Convert to  of General Grids.", GH_ParamAccess.list);
      // Only the name and the plane are required, and the plane falls back to WorldXY. The
      // storeys, both label lists, both ordinate lists, the general labels and the curves may all
      // be left empty.
      pManager[2].Optional = pManager[3].Optional = pManager[4].Optional=pManager[5].Optional=pManager[6].Optional=pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = true;
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Grid Axis", "A", "Grid Axis", GH_ParamAccess.item);
      pManager.AddGenericParameter("Grids X", "X", "Vertical Grid Planes for Rectangular X Grids", GH_ParamAccess.list);
      pManager.AddGenericParameter("Grids Y", "Y", "Vertical Grid Planes for Rectangular Y Grids", GH_ParamAccess.list);
      pManager.AddGenericParameter("Grids G", "G", "Vertical Grid Planes for General Grids", GH_ParamAccess.list);
    }
    /// <summary>
    /// Releases the axis and every grid line from the previous solution before the base class
    /// clears its outputs. Without this, each recompute would leave earlier axes and lines
    /// allocated alongside the new ones.
    /// </summary>
    public override void ClearData()
    {
      for (int i = 0; i < mExistData.Count; i++)
        valroLixUtil.releaseAxis(mExistData[i]);
      mExistData.Clear();
      for (int i=0; i < mGrids.Count; i++)
        valroLixUtil.releaseGridLine(mGrids[i]);
      mGrids.Clear();
      base.ClearData();
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      AddRuntimeMessage(GH_RuntimeMessageLevel.Blank, "XXX THIS COMPONENT WILL ONLY WORK WITH ETABSv18 AND LATER");
      Plane location = Plane.WorldXY;
      string name = null;
      BuildingStory lowerStory = null;
      GH_Storey mLowerStoryGH = new GH_Storey();      
      BuildingStory upperStory = null;
      GH_Storey mUpperStoryGH = new GH_Storey();
      double scale = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
      // When the name or the plane is missing, nothing is allocated and no output is set.
      if (DA.GetData(0, ref name) && DA.GetData(1, ref location))
      {
        // Storeys are applied only when both are supplied. If only one is connected, both stay
        // null and the axis is allocated without storey bounds.
        if (DA.GetData(3, ref mUpperStoryGH) && DA.GetData(2, ref mLowerStoryGH))
        {
          upperStory = mUpperStoryGH.Value;
          lowerStory = mLowerStoryGH.Value;
        }
        List<string> lables_x = new List<string>();
        List<string> lables_y = new List<string>();
        List<string> lables_g = new List<string>();
        List<double> ord_x = new List<double>();
        List<double> ord_y = new List<double>();
        List<Curve> general_crvs = new List<Curve>();
        List<GH_StructGridLine> gridsX = new List<GH_StructGridLine>();
        List<GH_StructGridLine> gridsY = new List<GH_StructGridLine>();
        List<GH_StructGridLine> gridsG = new List<GH_StructGridLine>();
        List<SAPGridLine> exist = new List<SAPGridLine>();
        // Only the origin is scaled into model units. The axis directions are kept as they are,
        // because scaling would change lengths, not directions.
        Plane origin = new Plane(location.Origin * ZenviNia.GGRhino.GGRhino.mScaleFromCAD, location.XAxis, location.YAxis);          ;
        // The axis is allocated before any grid line, because every grid line below is created
        // against ga.ID.
        SAPGridAxis ga = valroLixUtil.allocateGridAxis(1, name, origin, STRUCTAXISTYPE.LINE, lowerStory, upperStory);
        this.mExistData.Add(ga.ID);
        GH_StructAxis mA = new GH_StructAxis(ga);
        DA.SetData(0, mA);
        DA.GetDataList(5, ord_x);
        DA.GetDataList(7, ord_y);
        // Sorted copies are used for the extents so that ord_x and ord_y keep the input order,
        // which must stay paired index by index with the label lists.
        List<double> temp_x = new List<double>(ord_x);
        List<double> temp_y = new List<double>(ord_y);
        double xO = 0;
        double XL = 1;
        double yO = 0;
        double YL = 1;
        // X grid lines run along the plane's Y axis, so their start and end come from the smallest
        // and largest Y ordinate. For example, Y ordinates {4, 0, 8} with scale 1 sort to {0, 4,
        // 8}, giving xO = 0 and XL = 8. With no Y ordinates, the lines span 0 to 1.
        if (temp_y.Count > 0)
        {
          temp_y.Sort();
          xO = temp_y[0] * scale;
          XL = temp_y.Last() * scale;
        }
        // Y grid lines take their extent in the same way from the smallest and largest X ordinate.
        if (temp_x.Count > 0)
        {
          temp_x.Sort();
          yO = temp_x[0] * scale;
          YL = temp_x.Last() * scale;
        }
        // X lines are built only when X labels arrive. Ordinates without labels produce no lines,
        // and when the counts differ only the shorter count is used, after a warning.
        if (DA.GetDataList(4, lables_x))
        {
          if (lables_x.Count != ord_x.Count)
            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Lables X and Ordinates do not match");
          for (int ord = 0; ord < Math.Min(lables_x.Count, ord_x.Count); ord++)
          {
            // Start point offset from the origin: the scaled ordinate along XAxis plus xO along
            // YAxis. For example, ordinate 6 with xO = 0 and XL = 8 at scale 1 gives a line from
            // origin + 6X to origin + 6X + 8Y.
            Vector3d vecL = new Vector3d((origin.XAxis * ord_x[ord] * scale + origin.YAxis * xO));
            Vector3d vecU = new Vector3d((origin.XAxis * ord_x[ord] * scale + origin.YAxis * (XL)));
            LineCurve crv = new LineCurve(new Point3d(origin.Origin + vecL), new Point3d(origin.Origin + vecU));
            // The scaled ordinate and the drawn line are both passed, and the returned ID is kept
            // in mGrids for release.
            SAPGridLine sg = valroLixUtil.allocateGridLine(0, lables_x[ord], ga.ID, SAPGridLine.GRIDLINETYPE.X, ord_x[ord] * scale, crv);
            mGrids.Add(sg.ID);
            gridsX.Add(new GH_StructGridLine(sg));
          }
        }
        if (DA.GetDataList(6, lables_y))
        {
          if (lables_y.Count != ord_y.Count)
            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Lables Y and Ordinates do not match");
          for (int ord = 0; ord < Math.Min(lables_y.Count, ord_y.Count); ord++)
          {
            // Mirror of the X case: the ordinate is measured along YAxis, and the line spans yO to
            // YL along XAxis.
            Vector3d vecL = new Vector3d((origin.YAxis * ord_y[ord] * scale + origin.XAxis * yO));
            Vector3d vecU = new Vector3d((origin.YAxis * ord_y[ord] * scale + origin.XAxis * YL));
            LineCurve crv = new LineCurve(new Point3d(origin.Origin + vecL), new Point3d(origin.Origin + vecU));
            SAPGridLine sg = valroLixUtil.allocateGridLine(0, lables_y[ord], ga.ID, SAPGridLine.GRIDLINETYPE.Y, ord_y[ord] * scale, crv);
            mGrids.Add(sg.ID);
            gridsY.Add(new GH_StructGridLine(sg));
          }
        }
        // General grids are read only when their labels are present. Lines are paired with curves
        // by index, up to the shorter of the two lists.
        if(DA.GetDataList(8, lables_g))
        {          
          DA.GetDataList(9, general_crvs);
          if (lables_g.Count != general_crvs.Count)
            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Lables G and Curve count do not match");
          for (int ord = 0; ord < Math.Min(lables_g.Count, general_crvs.Count); ord++)
          {
            // A null curve gets a warning and is skipped, so its label produces no grid line.
            if (general_crvs[ord] != null)
            {
              // The curve is duplicated so that the CAD-to-model transform does not change the
              // curve held by the input parameter. General lines carry ordinate 0 because their
              // position comes from the curve itself.
              Curve crv = general_crvs[ord].DuplicateCurve();
              crv.Transform(ZenviNia.GGRhino.GGRhino.mXformFromCAD);
              SAPGridLine sg = valroLixUtil.allocateGridLine(0, lables_g[ord], ga.ID, SAPGridLine.GRIDLINETYPE.G, 0, crv);
              mGrids.Add(sg.ID);
              Vector3d delta = Vector3d.Subtract(new Vector3d(general_crvs[ord].PointAtEnd), new Vector3d(general_crvs[ord].PointAtStart));
              Plane mPlane = new Plane(general_crvs[ord].PointAtStart, delta, Plane.WorldXY.ZAxis);
              gridsG.Add(new GH_StructGridLine(sg));
            }
            else
              AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Input Curve for General Grid Lines");
          }
        }
        // These outputs are set even when empty, so an unused direction yields an empty list
        // rather than no data.
        DA.SetDataList(1, gridsX);
        DA.SetDataList(2, gridsY);
        DA.SetDataList(3, gridsG);
      }
    }

    public override bool Write(GH_IO.Serialization.GH_IWriter writer)
    {
      return base.Write(writer);
    }

    public override Guid ComponentGuid { get { return new Guid("{53ED7617-A903-4110-BAA3-4269EF8F06BC}"); } }
    protected override System.Drawing.Bitmap Icon { get { return global::ZenviNia.Properties.Resources.Axis; } }
  }

  /// <summary>
  /// Allocates one reference plane at an elevation on a named grid axis and keeps its ID in
  /// mExistData for release on ClearData.
  /// </summary>
  public class ggCreateReferencePlane : valroLixCompStructureElement
  {
    public ggCreateReferencePlane() : base(valroLix.mPref + "CreateReferencePlane", "ggRF", "Create Reference Plane") { }
    public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
    /// <summary>
    /// Drops the plane made in the previous solution before the outputs are cleared, so that
    /// recomputing does not pile up planes.
    /// </summary>
    public override void ClearData()
    {
      for (int i = 0; i < mExistData.Count; i++)
        valroLixUtil.releaseReferencePlane(mExistData[i]);
      mExistData.Clear();
      base.ClearData();
    }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddNumberParameter("Elevation", "E", "Plane Reference", GH_ParamAccess.item);
      pManager.AddBooleanParameter("Visible", "V", "Visible", GH_ParamAccess.item, true);
      pManager.AddGenericParameter("Grid", "G", "Optional Grid System, defaults to G1", GH_ParamAccess.item);
      pManager[2].Optional = true;
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("ReferencePlane", "R", "Reference Plane", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      GH_StructAxis axis=null;
      double elevation = 0;      
      bool mVisible = true;
      // Both elevation and visibility must resolve. Visibility defaults to true, so in practice
      // the elevation decides whether anything is made.
      if (DA.GetData(0, ref elevation) && DA.GetData(1, ref mVisible))
      {
        // Without a connected grid, the plane goes on the axis named G1. Otherwise the name of the
        // supplied axis is used.
        string axisName="G1";
        if(DA.GetData(2, ref axis))
          axisName = axis.Value.Name;
        StructGridPlane reference = valroLixUtil.allocateReferencePlane(axisName, elevation, mVisible);
        // A null return means nothing was allocated, so no ID is kept and the output stays empty.
        if (reference != null)
        {
          mExistData.Add(reference.ID);
          DA.SetData(0, new GH_StructGridPlane(reference));
        }
      }
    }

    public override Guid ComponentGuid { get { return new Guid("a17f11d5-04d1-409e-9d8d-3bce89d6199c"); } }
    protected override System.Drawing.Bitmap Icon { get { return global::ZenviNia.Properties.Resources.props; } }
  }
  /// <summary>
  /// Reads a grid axis back into its name, plane, storeys and grid lines. It allocates nothing, so
  /// there is nothing to release.
  /// </summary>
  public class ggDecomposeGridSystem : valroLixCompStructureElement
  {
    public ggDecomposeGridSystem() : base(valroLix.mPref + "DeconstructGridAxisSystem", "ggDGS", "Deconstruct Structural Grid System into Grids") { }
    public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Grid Axis System", "G", "Structural Grid System to Decompose", GH_ParamAccess.item);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "P", "Model id of " + ggCreateFrame.mLabel + " Property", GH_ParamAccess.item);
      pManager.AddPlaneParameter("Axis Plane", "A", "Axis Curve", GH_ParamAccess.item);
      pManager.AddGeometryParameter("Upper Story", "A", "First Node", GH_ParamAccess.item);
      pManager.AddGeometryParameter("Lower Story", "B", "Second Node", GH_ParamAccess.item);
      pManager.AddTextParameter("Lables X", "LX", "Orientation Vector", GH_ParamAccess.list);
      pManager.AddGeometryParameter("Grids X", "X", "Name", GH_ParamAccess.list);
      pManager.AddTextParameter("Lables Y", "LY", "Unique Identifier", GH_ParamAccess.list);
      pManager.AddGeometryParameter("Grids Y", "Y", "Rectangular Grid Y Grids", GH_ParamAccess.list);
      pManager.AddTextParameter("Lables Gen", "LG", "General Grid Labels", GH_ParamAccess.list);
      pManager.AddGeometryParameter("Grids Gen", "G", "General Grids", GH_ParamAccess.list);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      GH_StructAxis mInput = null;
      if (DA.GetData(0, ref mInput))
      {
        // The incoming axis value is treated as a SAPGridAxis, whose grid lines are looked up by
        // its ID.
        SAPGridAxis axis = mInput.Value as SAPGridAxis;
        DA.SetData(0, axis.Name);
        DA.SetData(1, axis.Axis);
        // Output 2 carries the upper storey and output 3 the lower, matching the order in which
        // the outputs are registered.
        DA.SetData(2, new GH_Storey(axis.mUpperStory));
        DA.SetData(3, new GH_Storey(axis.mLowerStory));
        List<string> labelsX = new List<string>();
        List<string> labelsY = new List<string>();
        List<string> labelsGen = new List<string>();
        List<GH_StructGridLine> gridsX = new List<GH_StructGridLine>();
        List<GH_StructGridLine> gridsY = new List<GH_StructGridLine>();
        List<GH_StructGridLine> grids = new List<GH_StructGridLine>();
        // Each retrieved line goes into exactly one pair of label and grid lists, chosen by its
        // type. Labels and grids are added together, so each label list lines up by index with its
        // grid list.
        foreach (SAPGridLine gl in valroLixUtil.retrieveGridLines(axis.ID))
        {
          if (gl.mGridLineType == ZenviNia.Structure.SAP.SAPGridLine.GRIDLINETYPE.G)
          {
            labelsGen.Add(gl.Name);
            grids.Add(new GH_StructGridLine(gl));
          }
          else if (gl.mGridLineType == ZenviNia.Structure.SAP.SAPGridLine.GRIDLINETYPE.X)
          {
            labelsX.Add(gl.Name);
            gridsX.Add(new GH_StructGridLine(gl));
          }
          else
          {
            labelsY.Add(gl.Name);
            gridsY.Add(new GH_StructGridLine(gl));
          }
        }
        DA.SetDataList(4, labelsX);
        DA.SetDataList(5, gridsX);
        DA.SetDataList(6, labelsY);
        DA.SetDataList(7, gridsY);
        DA.SetDataList(8, labelsGen);
        DA.SetDataList(9, grids);
        
      }
    }
    public override Guid ComponentGuid { get { return new Guid("{7C3F95B4-05A2-45B0-9C37-55B5F108C325}"); } }
    protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddBeam; } }
  }
  /// <summary>
  /// Builds a general frame section from raw section values given in document units, converting
  /// each value into model units before allocating it. The section ID is kept for release on
  /// ClearData.
  /// </summary>
  public class ggCreateSectionGeneral : valroLixCompStructureAttributeFrame
  {
    public ggCreateSectionGeneral() : base(valroLix.mPref + "CreateFramePropGeneral", "ggFPG", "Create General Frame Property, all values must be derived from rhino document units (ie mm, inches, metres etc)") { }
    public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
    /// <summary>
    /// Releases the section properties from the previous solution before the base class clears the
    /// outputs.
    /// </summary>
    public override void ClearData()
    {
      for (int i = 0; i < mExistData.Count; i++)
        valroLixUtil.releaseSectionProperty(mExistData[i]);
      mExistData.Clear();
      base.ClearData();
    }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
      pManager.AddGenericParameter("Material", "M", "Property Material", GH_ParamAccess.item);
      pManager.AddNumberParameter("Depth", "D", "Cross Section Depth", GH_ParamAccess.item);
      pManager.AddNumberParameter("Width", "W", "Cross Section Width", GH_ParamAccess.item);
      pManager.AddNumberParameter("Area", "A", "Cross Section Area", GH_ParamAccess.item);
      pManager.AddNumberParameter("Shear Area for forces 2 local axis", "S", "Shear Area for forces in the section 2 local axis direction", GH_ParamAccess.item);
      pManager.AddNumberParameter("Shear Area for forces 3 local axis", "S", "Shear Area for forces in the section 3 local axis direction", GH_ParamAccess.item);
      pManager.AddNumberParameter("Torsional Constant", "T", "Cross Section Torsional Constant", GH_ParamAccess.item);
      pManager.AddNumberParameter("Moment Inertia 2 local axis", "I", "The moment of inertia for bending about the local 2 axis", GH_ParamAccess.item);
      pManager.AddNumberParameter("Moment Inertia 3 local axis", "I", "The moment of inertia for bending about the local 3 axis", GH_ParamAccess.item);
      pManager.AddNumberParameter("Section Modulus 2 local axis", "S", "Section Modulus for bending about the local 2 axis", GH_ParamAccess.item);
      pManager.AddNumberParameter("Section Modulus 3 local axis", "S", "Section Modulus for bending about the local 3 axis", GH_ParamAccess.item);
      pManager.AddNumberParameter("Plastic Modulus 2 local axis", "Z", "Plastic Modulus for bending about the local 2 axis", GH_ParamAccess.item);
      pManager.AddNumberParameter("Plastic Modulus 3 local axis", "Z", "Plastic Modulus for bending about the local 3 axis", GH_ParamAccess.item);
      pManager.AddNumberParameter("Radius Gyration 2 local axis", "R", "Radius Gyration about the local 2 axis", GH_ParamAccess.item);
      pManager.AddNumberParameter("Radius Gyration 3 local axis", "R", "Radius Gyration about the local 3 axis", GH_ParamAccess.item);
      pManager.AddGenericParameter("Frame Property Params", "P", "Frame Element Section Property Parameters", GH_ParamAccess.item);
      // Only the parameter bundle is marked optional. Without it, the defaults created in
      // SolveInstance are used.
      pManager[16].Optional = true;
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Frame Property", "P", "General Frame Element Section Property", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      GH_String name = new GH_String("");
      if (DA.GetData(0, ref name))
      {
        // Starts from a default Parameters object. If input 16 is empty, GetData leaves this
        // default in place.
        GH_StructPropSecParams parameters = new GH_StructPropSecParams(new StructPropSec.Parameters());
        DA.GetData(16, ref parameters);
        GH_StructMaterial mat = null;
        // No section is made unless a material is supplied.
        if (DA.GetData(1, ref mat))
        {
          // Each value starts at zero, so any numeric input that fails to resolve is passed on as
          // 0.
          GH_Number mD = new GH_Number(0);
          GH_Number mW = new GH_Number(0);
          GH_Number mArea = new GH_Number(0);
          GH_Number mAv2 = new GH_Number(0);
          GH_Number mAv3 = new GH_Number(0);
          GH_Number mJ = new GH_Number(0);
          GH_Number mIM11 = new GH_Number(0);
          GH_Number mIM22 = new GH_Number(0);
          GH_Number mSM1 = new GH_Number(0);
          GH_Number mSM2 = new GH_Number(0);
          GH_Number mZ11 = new GH_Number(0);
          GH_Number mZ22 = new GH_Number(0);
          GH_Number mRadGy1 = new GH_Number(0);
          GH_Number mRadGy2 = new GH_Number(0);          
          DA.GetData(2, ref mD);
          DA.GetData(3, ref mW);
          DA.GetData(4, ref mArea);
          DA.GetData(5, ref mAv2);
          DA.GetData(6, ref mAv3);
          DA.GetData(7, ref mJ);
          DA.GetData(8, ref mIM11);
          DA.GetData(9, ref mIM22);
          DA.GetData(10, ref mSM1);
          DA.GetData(11, ref mSM2);
          DA.GetData(12, ref mZ11);
          DA.GetData(13, ref mZ22);
          DA.GetData(14, ref mRadGy1);
          DA.GetData(15, ref mRadGy2);

          // Each value is scaled by the power of length it carries: depth, width and radii by
          // scale; areas and shear areas by scale squared; section and plastic moduli by scale
          // cubed; torsional constant and inertias by scale to the fourth. For example, with scale
          // 0.001, an area of 5000 becomes 0.005 and an inertia of 1e8 becomes 1e-4.
          double scale = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
          double scale2 = scale * scale;
          double scale3 = scale * scale * scale;
          double scale4 = scale * scale * scale * scale;

          StructPropSec mProp = valroLixUtil.allocateGeneralSection(name.Value, mat.Value, mD.Value * scale, mW.Value * scale, mArea.Value * scale2, mAv2.Value * scale2, mAv3.Value * scale2, mJ.Value * scale4, mIM11.Value * scale4, mIM22.Value * scale4, mSM1.Value * scale3, mSM2.Value * scale3, mZ11.Value * scale3, mZ22.Value * scale3, mRadGy1.Value * scale, mRadGy2.Value * scale, parameters.Value);
          
          // A null section means allocation failed, so neither an ID nor an output is produced.
          if (mProp != null)
          {
            this.mExistData.Add(mProp.ID);
            DA.SetData(0, new GH_StructPropSec(mProp));
          }
        }
      }
    }
    public override Guid ComponentGuid { get { return new Guid("{D67EDB08-2EB7-48CA-A12A-F1ABD2431A8E}"); } }
    protected override System.Drawing.Bitmap Icon { get { return global::ZenviNia.Properties.Resources.props; } }
  }
}
