/*
 * Builds wall area properties. Name, thickness and material are required, and shell type, color
 * and modifiers are optional. The result is a SAPShell marked with AreaType.Wall, with the
 * thickness scaled by mScaleFromCAD and given as both thickness arguments. Each property is
 * registered with allocate2dProp and its id stored in mExistData. It is output wrapped as
 * GH_StructWallProp, and ClearData releases every stored id before clearing the list.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using System.Windows.Forms;
using ZenviNia.Structure.SAP;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class ggCreateWallProp : valroLixCompStructureAttributes
    {
        public ggCreateWallProp()
          : base(valroLix.mPref + "Create Wall Prop", "ggWP", "Create Wall Prop")
        {
        }
        public override Grasshopper.Kernel.GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        public override void ClearData()
        {
            // Each id added by SolveInstance is released once; clearing only after the loop keeps
            // the list from being changed while foreach enumerates it.
            foreach(int i in mExistData)
                valroLixUtil.release2dProp(i);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of 2D Property", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thickness", "t", "Thickness of 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Material", GH_ParamAccess.item);
            string[] iNames = Enum.GetNames(typeof(ShellType));
            pManager.AddIntegerParameter("Shell Type", "T", "Shell Type " + valroLixBasic.summarizeEnum(iNames), GH_ParamAccess.item, (int)ShellType.ShellThick);
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, iNames);
            pManager.AddGenericParameter("Color", "C", "Color", GH_ParamAccess.item);
            pManager.AddGenericParameter("Modifiers", "M", "Modifiers", GH_ParamAccess.item);
            // Only Color and Modifiers may be left unconnected; missing name, thickness or
            // material leaves the output empty.
            pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("WallProperty", "P", "WallProperty", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_String iName = null;
            if (DA.GetData(0, ref iName))
            {
                double t = 0;
                if (DA.GetData(1, ref t))
                {
                    GH_StructMaterial mat = null;
                    if (DA.GetData(2, ref mat))
                    {
                        ShellType shellType = ShellType.ShellThick;
                        int j = 0;
                        // Without data on input 3, the shell type stays ShellThick.
                        if (DA.GetData(3, ref j))
                        {
                            try
                            {
                                shellType = (ShellType)j;
                            }
                            catch (Exception) { }
                        }
                        Color col = System.Drawing.Color.Empty;
                        DA.GetData(4, ref col);
                        SAPShell.PROP_SHELL_MOD modifiers = null;
                        GH_ShellPropMod shellModifiers = null;
                        if (DA.GetData(5, ref shellModifiers))
                            modifiers = shellModifiers.Value;
                        // Same scaling as the slab component: thickness times mScaleFromCAD, used
                        // for both thickness arguments.
                        double factor = t * GGRhino.GGRhino.mScaleFromCAD;
                        SAPShell p = new SAPShell(iName.Value, shellType, false, mat.Value, 0, factor, factor, col, modifiers);
                        p.mAreaType = SAPShell.AreaType.Wall;
                        mExistData.Add(valroLixUtil.allocate2dProp(p, 1));
                        // The wall wrapper is used here where the slab and deck components output
                        // GH_Struct2dProp.
                        GH_StructWallProp ghProp = new GH_StructWallProp(p);
                        DA.SetData(0, ghProp);
                    }
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{6C492EFE-D6DA-4BA1-B900-6A267B050613}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.acWall; } }
    }
}
