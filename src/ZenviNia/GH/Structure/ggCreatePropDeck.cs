/*
 * Builds a deck area property: a SAPShell of fixed Membrane type marked as Deck, carrying a deck
 * type, a deck profile from ggCreateDeckProfile and a shear stud property from
 * ggCreateShearStudProp. SolveInstance needs name, thickness and slab material, then checks the
 * profile and stud inputs against the deck type and stops with a warning if a needed one is
 * missing. Each property that passes is registered with allocate2dProp and its id kept in
 * mExistData, which ClearData releases before Grasshopper solves again.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using System.Windows.Forms;
using Rhino.Geometry;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Props;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class ggCreatePropDeck : valroLixCompStructureAttributes
	{
		public ggCreatePropDeck()
		  : base(valroLix.mPref + "CreatePropDeck", "ggDP", "Create Deck Prop")
		{
		}
		public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddTextParameter("Name", "N", "Name of 2D Property", GH_ParamAccess.item);
			pManager.AddNumberParameter("Thickness", "tc", "Thickness of 2D Property. Ignored for Unfilled Deck Type", GH_ParamAccess.item);
			pManager.AddGenericParameter("Slab Material", "M", "Slab Material", GH_ParamAccess.item);
			string[] iNames = Enum.GetNames(typeof(SAPShell.DECKPROPTYPE));
			pManager.AddIntegerParameter("Deck Type", "T", "Deck Type " + valroLixBasic.summarizeEnum(iNames), GH_ParamAccess.item, (int)SAPShell.DECKPROPTYPE.Filled);
			valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, iNames);
			pManager.AddGenericParameter("Deck Profile", "P", "Deck Profile. Ignored for Solid Deck Type", GH_ParamAccess.item);
			pManager.AddGenericParameter("Shear Stud Prop", "SS", "Shear Stud Prop. Ignored for Unfilled Deck Type", GH_ParamAccess.item);
			pManager.AddGenericParameter("Color", "C", "Color", GH_ParamAccess.item);
			pManager.AddGenericParameter("Modifiers", "M", "Modifiers", GH_ParamAccess.item);
			// Profile, stud, color and modifiers are optional so that deck types not needing some
			// of them can still solve; the checks in SolveInstance decide which are really
			// required.
			pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Deck Prop", "P", " Deck Property", GH_ParamAccess.item);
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
						SAPShell.DECKPROPTYPE decktype = SAPShell.DECKPROPTYPE.Filled;
						int j = 0;
						DA.GetData(3, ref j);
						try { decktype = (SAPShell.DECKPROPTYPE)j; }
						catch (Exception) { }
						// Color stays Empty and modifiers stay null when their inputs give no
						// data.
						Color col = System.Drawing.Color.Empty;
						DA.GetData(6, ref col);
						SAPShell.PROP_SHELL_MOD modifiers = null;
						GH_ShellPropMod shellModifiers = null;
						if (DA.GetData(7, ref shellModifiers))
							modifiers = shellModifiers.Value;
						// Thickness is still required even for Unfilled decks, because input 1 is
						// not optional; it is scaled by mScaleFromCAD and passed for both
						// thickness arguments.
						double factor = t * GGRhino.GGRhino.mScaleFromCAD;
						SAPShell p = new SAPShell(iName.Value, ShellType.Membrane, false, mat.Value, 0, factor, factor, col, modifiers);
						p.mAreaType = SAPShell.AreaType.Deck;
						p.mDeckType = decktype;
						GH_2DProfileDefinition deck = null;
						// A missing profile stops only Filled and Unfilled decks, while Solid_Slab
						// goes on without one; returning here skips allocation, so nothing is
						// added to mExistData.
						if (DA.GetData(4, ref deck))
							p.mDeckProfile = deck.Value;
						else if (decktype == SAPShell.DECKPROPTYPE.Filled || decktype == SAPShell.DECKPROPTYPE.Unfilled)
						{
							AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Provide a Decking Profile for a Filled or Unfilled Deck Prop");
							return;
						}
						GH_ShearStudProp studProp = null;
						// A missing stud property stops only Filled and Solid_Slab decks; Unfilled
						// proceeds without one.
						if (DA.GetData(5, ref studProp))
							p.mShearStudProp = studProp.Value;
						else if (decktype == SAPShell.DECKPROPTYPE.Filled || decktype == SAPShell.DECKPROPTYPE.Solid_Slab)
						{
							AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Provide a Shear Stud Prop for a Solid or Filled Prop");
							return;
						}
						// Allocation happens only after both checks pass, and the returned id is
						// kept so ClearData can release it.
						mExistData.Add(valroLixUtil.allocate2dProp(p, 1));
						GH_Struct2dProp ghProp = new GH_Struct2dProp(p);
						DA.SetData(0, ghProp);
					}
				}
			}
		}
		public override void ClearData()
		{
			// Release must come before Clear, since mExistData is the only record here of the
			// allocated ids.
			for (int i = 0; i < mExistData.Count; i++)
				valroLixUtil.release2dProp(mExistData[i]);
			mExistData.Clear();
			base.ClearData();
		} 

		public override Guid ComponentGuid { get { return new Guid("{255140BD-9830-42B7-932E-F3769A2B43D4}"); } }
		protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.acSlab; } }
	}
}
