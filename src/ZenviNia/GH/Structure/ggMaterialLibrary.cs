/*
 * Exposes the structural material library to Grasshopper. A component looks up a material by
 * region and name through valroLixUtil.allocateLibraryMaterial and outputs it wrapped as
 * GH_StructMaterial. Its two inputs are custom string parameters whose right-click menus list the
 * available regions and, for names, the keys of the component's current region, read from the
 * shared mRegion field. Choosing a menu entry stores its text as persistent data and re-runs the
 * solution. A hidden older component performs the same lookup with plain text inputs, in
 * name-then-region order, and returns a single item rather than a list.
 */
using System;
using Grasshopper.Kernel;
using System.Drawing;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using System.Collections.Generic;
using ZenviNia.GGRhino;
using System.Windows.Forms;
using Grasshopper.GUI.Canvas;

namespace ZenviNia.GH.Structure
{
  public class ggMaterialLibrary : ggCreateSAPMaterialBase
  {
    /// <summary>
    /// ParameterMaterialNames reads this field to build its menu. It holds the region from the
    /// latest solve, so the names menu lists keys for the region last computed rather than one only
    /// just chosen.
    /// </summary>
    internal string mRegion = "";
    public ggMaterialLibrary()
      : base(valroLix.mPref + "MaterialLibrary", "ggML", "Use Sap Library Material, usually in C:\\Program Files\\Computers and Structures\\SAP2000 XX\\Property Libraries or equivalent for ETABS, CsiBridge etc")
    { }
    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.secondary; }
    }
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      // Region is input 0 and Name is input 1, and SolveInstance reads them by these indices.
      ParameterMaterialRegion recordsInParameter = new ParameterMaterialRegion();
      pManager.AddParameter(recordsInParameter, "Region", "R", "Optional name of region, also set by component right click context menu", GH_ParamAccess.item);
      pManager[0].Optional = true;
      ParameterMaterialNames recordsInParameter2 = new ParameterMaterialNames(this);
      // S355 is preset as persistent data so that a newly placed component already resolves a
      // material.
      recordsInParameter2.PersistentData.Append(new GH_String("S355"));
      pManager.AddParameter(recordsInParameter2, "Name", "N", "Name of library material", GH_ParamAccess.item);
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.list);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      string name = "";
      // The return value is ignored. mRegion is assigned only from this input, and nothing in this
      // component resets it.
      DA.GetData(0, ref mRegion);
      if (DA.GetData(1, ref name))
      {
        try
        {
          // A null result means the region and name pair was not found, so an error is reported
          // and the output stays empty.
          StructMaterial sm = valroLixUtil.allocateLibraryMaterial(mRegion, name);
          if (sm == null)
          {
            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Material, please check inputs or contact Sam!");
            return;
          }
          // The output uses list access, so the single material is wrapped in a one-item list.
          List<GH_StructMaterial> materials = new List<GH_StructMaterial>() { new GH_StructMaterial(sm) };
          DA.SetDataList(0, materials);
        }
        catch (Exception e)
        {
          // The exception is written to the console together with its stack trace, then rethrown
          // to the caller.
          Console.WriteLine("XX " + e.Message + e.StackTrace);
          throw e;
        }
      }
    }
    public override Guid ComponentGuid
    {
      get { return new Guid("{4A4C2501-244F-4136-A294-2327F78F1021}"); }
    }
    protected override Bitmap Icon
    {
      get { return ZenviNia.Properties.Resources.rhMaterial; }
    }
  }
  public class ggMaterialLibrary_OBSOLETE : ggCreateSAPMaterialBase
  {
    public ggMaterialLibrary_OBSOLETE()
      : base(valroLix.mPref + "Material Std-Library", "ggML", "Use Sap Library Material, usually in C:\\Program Files (x86)\\Computers and Structures\\SAP2000 17\\Property Libraries")
    { }
    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.hidden; }
    }
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name of library material", GH_ParamAccess.item);
      // The region defaults to an empty string, which is passed to the lookup unchanged when no
      // region is supplied.
      pManager.AddTextParameter("Region", "R", "Optional name of region", GH_ParamAccess.item, "");
      pManager[1].Optional = true;
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      string name = "";
      string region = "";
      if (DA.GetData(0, ref name))
      {
        DA.GetData(1, ref region);
        StructMaterial sm = valroLixUtil.allocateLibraryMaterial(region, name);
        if (sm == null)
        {
          AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Material, please check inputs or contact Sam!");
          return;
        }
        DA.SetData(0, new GH_StructMaterial(sm));
      }
    }
    public override Guid ComponentGuid
    {
      get { return new Guid("{17CD3A45-C8C8-46AF-93E2-B75515BA73AD}"); }
    }
    protected override Bitmap Icon
    {
      get { return ZenviNia.Properties.Resources.rhMaterial; }
    }
  }
  /// <summary>
  /// Base class for string parameters that are picked from a menu. Subclasses supply the items
  /// through getMenu, and every item is wired to SubmenuItem_Click.
  /// </summary>
  public abstract class ParameterFromSet : GH_PersistentParam<GH_String>
  {
    public abstract List<ToolStripMenuItem> getMenu(EventHandler handler);

    public ParameterFromSet(GH_InstanceDescription desc)
      : base(desc)
    { }
    public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
    public override Guid ComponentGuid
    {
      get { return new Guid("{622B4700-9010-4929-8EBB-3272463EE0E7}"); }
    }

    /// <summary>
    /// The subclass items are bracketed by separators and placed ahead of the base menu entries.
    /// </summary>
    public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
    {
      EventHandler handler = new EventHandler(SubmenuItem_Click);
      menu.Items.Add(new ToolStripSeparator());
      foreach (ToolStripMenuItem tsmi in getMenu(handler))
        menu.Items.Add(tsmi);
      menu.Items.Add(new ToolStripSeparator());
      base.AppendAdditionalMenuItems(menu);
    }
    /// <summary>
    /// Replaces the persistent data with the clicked item's text, except that an item labelled
    /// "Clear" in any letter case stores an empty string. ClearData drops the current volatile
    /// data, and ExpireSolution(true) recomputes so downstream components see the new value.
    /// </summary>
    internal void SubmenuItem_Click(object sender, EventArgs e)
    {
      ToolStripDropDownItem dropDownItem = sender as ToolStripDropDownItem;
      PersistentData.Clear();
      string text = dropDownItem.Text;
      ClearData();
      if (string.Compare(text, "Clear", true) == 0)
        text = "";
      PersistentData.Append(new GH_String(text));
      ExpireSolution(true);
    }
    /// <summary>
    /// Returning cancel turns the set-one and set-multiple prompts into no-ops, so values come only
    /// from the menu or from wires.
    /// </summary>
    protected override GH_GetterResult Prompt_Plural(ref List<GH_String> values)
    {
      return GH_GetterResult.cancel;
    }
    protected override GH_GetterResult Prompt_Singular(ref GH_String value)
    {
      return GH_GetterResult.cancel;
    }
  }
  public class ParameterMaterialRegion : ParameterFromSet
  {
    public ParameterMaterialRegion()
      : base(new GH_InstanceDescription("MaterialRegion", "M", "MaterialRegion", valroLix.mGHCat, valroLix.mGHSubCat))
    { }
    public override List<ToolStripMenuItem> getMenu(EventHandler handler)
    {
      return valroLixUtil.GenerateMaterialRegions(handler);
    }
    public override Guid ComponentGuid
    {
      get { return new Guid("{121BF080-4D53-4352-9D65-8757F260966E}"); }
    }
  }
  public class ParameterMaterialNames : ParameterFromSet
  {
    ggMaterialLibrary mComponent = null;
    /// <summary>
    /// The component must not be null, because getMenu reads its mRegion every time the menu is
    /// opened.
    /// </summary>
    public ParameterMaterialNames(ggMaterialLibrary component)
      : base(new GH_InstanceDescription("MaterialRegion", "M", "MaterialRegion", valroLix.mGHCat, valroLix.mGHSubCat))
    { mComponent = component; }
    public override List<ToolStripMenuItem> getMenu(EventHandler handler)
    {
      return valroLixUtil.GenerateMaterialKeys(mComponent.mRegion, handler);
    }
    public override Guid ComponentGuid
    {
      get { return new Guid("{4F19C042-0A6A-4C04-9E83-99CBD2476AD8}"); }
    }
  }
}
