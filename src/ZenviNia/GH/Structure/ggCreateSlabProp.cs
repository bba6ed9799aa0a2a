/*
 * Builds slab area properties as SAPShell objects marked with AreaType.Slab, in one visible
 * component and two hidden ones kept under their own ComponentGuid. Each SolveInstance requires
 * name, thickness and material, and reads an optional shell type, color and, where present,
 * modifiers. It scales the thickness by mScaleFromCAD and uses it for both thickness arguments.
 * Only the visible component also copies a OneWay flag into the shell. Every component registers
 * each built property with allocate2dProp, keeps the id in mExistData and releases all stored ids
 * in ClearData, so allocations and releases stay paired across solutions.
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
using Grasshopper;
using Grasshopper.Kernel.Data;
using GH_Kernel = Grasshopper.Kernel;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Visible slab property component; it adds the OneWay input on top of what the hidden variants
    /// read.
    /// </summary>
    public class ggCreateSlabProp : valroLixCompStructureAttributes 
    {
        public ggCreateSlabProp()
          : base(valroLix.mPref+ "Create Slab Prop", "ggSP", "Create Slab Prop")
        {
        }
        public override Grasshopper.Kernel.GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        /// <summary>
        /// Each id stored by SolveInstance is released before the list is cleared and the base is
        /// called, so every allocation from the previous solution gets a matching release.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.release2dProp(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of 2D Property", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thickness", "t", "Thickness of 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Material", GH_ParamAccess.item);
            string[] iNames = Enum.GetNames(typeof(ShellType));
            // Shell type defaults to ShellThick, and the enum names are passed to
            // setIntParameterWithEnum for input 3.
            pManager.AddIntegerParameter("Shell Type", "T", "Shell Type " + valroLixBasic.summarizeEnum(iNames), GH_ParamAccess.item, (int)ShellType.ShellThick);
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, iNames);
            pManager.AddGenericParameter("Color", "C", "Color", GH_ParamAccess.item);
            pManager.AddGenericParameter("Modifiers", "M", "Modifiers", GH_ParamAccess.item);
            // Color and Modifiers are optional; OneWay is registered after this line but has a
            // default of false, so it still yields a value when unconnected.
            pManager[4].Optional = pManager[5].Optional = true;
            pManager.AddBooleanParameter("OneWay", "O", "OneWayLoading, applies to membranes", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SlabProperty", "P", "SlabProperty", GH_ParamAccess.item);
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
                        // If input 3 yields no data, the shell type stays ShellThick.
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
                        // Thickness is scaled by mScaleFromCAD, e.g. t = 200 with a scale of 0.001
                        // gives 0.2. The same value is then passed for both thickness arguments.
                        double factor = t * GGRhino.GGRhino.mScaleFromCAD;
                        SAPShell p = new SAPShell(iName.Value, shellType, false, mat.Value, 0, factor, factor, col, modifiers);
                        p.mAreaType = SAPShell.AreaType.Slab;
                        bool oneway = false;
                        // The flag is set only when the input yields data; otherwise the shell
                        // keeps what its constructor set.
                        if (DA.GetData(6, ref oneway))
                            p.mMembraneOneWayLoading = oneway;
                        // SolveInstance runs once per item, so a list of inputs adds one id per
                        // item to mExistData, and all of them are released together in ClearData.
                        mExistData.Add(valroLixUtil.allocate2dProp(p, 1));
                        GH_Struct2dProp ghProp = new GH_Struct2dProp(p);
                        DA.SetData(0, ghProp);
                    }
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("034bf54a-6620-45c4-9608-b8698fe14e08"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.acSlab; } }
    }

    /// <summary>
    /// Hidden variant that reads modifiers but has no OneWay input; its own ComponentGuid lets
    /// saved definitions that contain it still load.
    /// </summary>
    public class ggCreateSlabPropSS2_OBSOLETE : valroLixCompStructureAttributes
	{
		public ggCreateSlabPropSS2_OBSOLETE()
		  : base(valroLix.mPref + "Create Slab Prop", "ggSP", "Create Slab Prop")
		{
		}
		/// <summary>
		/// Hidden exposure keeps this component off the toolbar, while existing instances keep
		/// solving.
		/// </summary>
		public override Grasshopper.Kernel.GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
		public override void ClearData()
		{
			for (int i = 0; i < mExistData.Count; i++)
				valroLixUtil.release2dProp(mExistData[i]);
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
			pManager[4].Optional = pManager[5].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("SlabProperty", "P", "SlabProperty", GH_ParamAccess.item);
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
						double factor = t * GGRhino.GGRhino.mScaleFromCAD;
						SAPShell p = new SAPShell(iName.Value, shellType, false, mat.Value, 0, factor, factor, col, modifiers);
						p.mAreaType = SAPShell.AreaType.Slab;
						mExistData.Add(valroLixUtil.allocate2dProp(p, 1));
						GH_Struct2dProp ghProp = new GH_Struct2dProp(p);
						DA.SetData(0, ghProp);
					}
				}
			}
		}
		public override Guid ComponentGuid { get { return new Guid("{A30A7128-05E5-4BD2-8CF3-AC241A769D1D}"); } }
		protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.acSlab; } }
	}

	/// <summary>
	/// Hidden variant without Modifiers or OneWay inputs; it builds the shell through the
	/// constructor overload that takes no modifiers.
	/// </summary>
	public class ggCreateSlabPropSS_OBSOLETE : valroLixCompStructureAttributes
	{
		public ggCreateSlabPropSS_OBSOLETE()
		  : base(valroLix.mPref + "Create Slab Prop", "ggSP", "Create Slab Prop")
		{
		}
		public override Grasshopper.Kernel.GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
		public override void ClearData()
		{
			for (int i = 0; i < mExistData.Count; i++)
				valroLixUtil.release2dProp(mExistData[i]);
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
			// Only Color is optional here, since this variant has no Modifiers input.
			pManager[4].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("SlabProperty", "P", "SlabProperty", GH_ParamAccess.item);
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
						double factor = t * GGRhino.GGRhino.mScaleFromCAD;
						// This call uses the SAPShell overload without a modifiers argument, and
						// otherwise passes the same values as the other slab components.
						SAPShell p = new SAPShell(iName.Value, shellType, false, mat.Value, 0, factor, factor, col);
                        p.mAreaType = SAPShell.AreaType.Slab;
                        mExistData.Add(valroLixUtil.allocate2dProp(p,1));
                        GH_Struct2dProp ghProp = new GH_Struct2dProp(p);
						DA.SetData(0, ghProp);
					}
				}
			}
		}
		public override Guid ComponentGuid { get { return new Guid("{A67D6A11-C1A0-40AC-AD3C-8528ED806B67}"); } }
		protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.acSlab; } }
	}
}
