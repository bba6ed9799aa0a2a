/*
 * Grasshopper components for structural points. Three of them build node attribute bundles, two
 * split a node or a restraint into separate outputs, and two hidden ones allocate nodes from
 * points. The attribute builders read each input by index and copy what arrives into a fresh
 * StructNodeAttributes. They track in `found` whether a name, restraint, support, local-support
 * flag or plane was read, and emit a GH_NodeAtts only when `found` is set or the ID or merge
 * values differ from their defaults. The node-allocating components record each allocated ID in
 * mExistData, and ClearData hands every recorded ID back to valroLixUtil.releaseNode before
 * clearing, so every allocation in SolveInstance is paired with a later release.
 */
using System;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using GH_IO.Serialization;
using System.Drawing;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters.Hints;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Rhino.Collections;
using ZenviNia.Structure;
using Grasshopper.Kernel.Undo.Actions;
using ZenviNia.GH;

namespace ZenviNia.GH.Structure
{
	/// <summary>
	/// Attribute builder shown at tertiary exposure with eight inputs, in the order Name, Local
	/// Axis, Restraint, Support, LocalSupport, Mass, Low Node ID, Merge Number; the indices used in
	/// SolveInstance depend on this order.
	/// </summary>
	public class ggPointAtts : valroLixCompStructureAttributePoint
	{
		public ggPointAtts() : base(valroLix.mPref + ggCreateOrFindPoint.mType + "Atts", "ggPA", "Create Structural " + ggCreateOrFindPoint.mType + " Attributes") { }
		public override GH_Exposure Exposure => GH_Exposure.tertiary;
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddTextParameter("Name", "N", "Name of Node", GH_ParamAccess.item, "");
			pManager.AddPlaneParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, Plane.Unset);
			// The restraint parameter is given a default GH_NodeRestraint as persistent data, so
			// the input carries a value even when nothing is wired to it.
			ggParamNodeRestraint ggParamNodeRestraint = new ggParamNodeRestraint();
			ggParamNodeRestraint.SetPersistentData(new GH_NodeRestraint());
			pManager.AddParameter(ggParamNodeRestraint, "Restraint", "R", "Restraint", GH_ParamAccess.item);
			pManager.AddGenericParameter("Support", "S", "Spring Support", GH_ParamAccess.item);
			pManager.AddBooleanParameter("LocalSupport", "L", "Local axis for spring support", GH_ParamAccess.item);
			pManager.AddGenericParameter("Mass", "M", "Point Mass", GH_ParamAccess.item);
			pManager.AddIntegerParameter("Low Node ID", "NID", "Lowest Acceptable identifaction for Node", GH_ParamAccess.item, 1);
			pManager.AddIntegerParameter("Merge Number", "M", "Merge Number", GH_ParamAccess.item, 0);
			// The bound of 8 equals the number of inputs registered above and must change with it,
			// or an input stays required or the indexer runs past the end.
			for (int i = 0; i < 8; i++)
				pManager[i].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter(ggCreateOrFindPoint.mType + " Atts", "A", "Attributes of " + ggCreateOrFindPoint.mType, GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// Starts as an empty string so the variable is never null; Name is only copied into
			// the attributes when GetData reports success.
			GH_String ghName = new GH_String("");
			StructNodeAttributes nAtts = new StructNodeAttributes();
			bool found = false;
			if(DA.GetData(0, ref ghName))
			{
				found = true;
				nAtts.Name = ghName.Value;
			}
			GH_NodeRestraint ghRestraint = null;
			if(DA.GetData(2, ref ghRestraint))
			{
				found = true;
				nAtts.Restraint = ghRestraint.Value;
			}
			// Read as plain IGH_Goo because two support types are accepted; any other goo is
			// ignored and does not set `found`.
			IGH_Goo support = null;
			if (DA.GetData(3, ref support))
			{
				if (support is GH_NodeSupport ghNodeSupport)
				{
					found = true;
					nAtts.SupportStiffness = ghNodeSupport.Value;
				}
				else if (support is GH_NodeSpringSupport ghNodeSpringSupport)
				{
					// A spring support is split in two: its six stiffness values (three
					// translational, three rotational) are copied into a new StructNodeSupport,
					// and its ID is kept separately in mPointSpringProp.
					found = true;
					nAtts.SupportStiffness = new StructNodeSupport(ghNodeSpringSupport.Value.mStiffX, ghNodeSpringSupport.Value.mStiffY, ghNodeSpringSupport.Value.mStiffZ, ghNodeSpringSupport.Value.mStiffXX, ghNodeSpringSupport.Value.mStiffYY, ghNodeSpringSupport.Value.mStiffZZ);
					nAtts.mPointSpringProp = ghNodeSpringSupport.Value.ID;
				}
			}
			bool bLocal = false;
			// The flag is stored only when the input supplies one; otherwise mLocalAxisSupport
			// keeps whatever StructNodeAttributes starts with.
			if (DA.GetData(4, ref bLocal))
			{
				nAtts.mLocalAxisSupport = bLocal;
				found = true;
			}
			Plane plane = Plane.Unset;
			// Reading the plane after the support causes no conflict, because each input writes a
			// different field of nAtts.
			if (DA.GetData(1, ref plane))
			{
				nAtts.mPlane = plane;
				found = true;
			}
			GH_PointMass pointMass = null;
			// A point mass is stored but does not set `found`, so a mass alone, with default ID
			// and merge values, produces no output.
			if (DA.GetData(5, ref pointMass))
				nAtts.PointMass = pointMass.Value;
			// The fallback values 1 and 0 match the registered defaults, so the ID and merge
			// fields get these values when GetData leaves the wrappers untouched.
			GH_Integer ghInt = new GH_Integer(1);
			GH_Integer ghInt2 = new GH_Integer(0);
			DA.GetData(6, ref ghInt);
			nAtts.mLowID = ghInt.Value;
			DA.GetData(7, ref ghInt2);
			nAtts.mMerge = ghInt2.Value;
			// Example: nothing read that sets `found`, Low Node ID 5 and Merge 0 gives mLowID 5,
			// which is not 1, so the attributes are emitted; with 1 and 0 and `found` false, the
			// output stays empty.
			if (found || nAtts.mLowID != 1 || nAtts.mMerge != 0)
				DA.SetData(0, new GH_NodeAtts(nAtts));
		}
		/// <summary>
		/// Adds nothing to what the base class writes.
		/// </summary>
		public override bool Write(GH_IWriter writer)
		{
			return base.Write(writer);
		}
		/// <summary>
		/// Grasshopper uses this GUID to match saved components to this class, so it must not
		/// change.
		/// </summary>
		public override Guid ComponentGuid
		{
			get { return new Guid("7963d4d4-44ad-4158-8014-e75abb95834b"); }
		}

		protected override System.Drawing.Bitmap Icon => valroLix.mNodeAtt;
	}
	/// <summary>
	/// Hidden seven-input attribute builder without the LocalSupport input; the plane sits at index
	/// 3 after Support and is read through a GH_Plane wrapper.
	/// </summary>
	public class ggPointAtts_OBSOLETE : valroLixCompStructureAttributePoint
	{
		public ggPointAtts_OBSOLETE() : base(valroLix.mPref + ggCreateOrFindPoint.mType + "Atts", "ggPA", "Create Structural " + ggCreateOrFindPoint.mType + " Attributes") { }
		public override GH_Exposure Exposure => GH_Exposure.hidden;
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddTextParameter("Name", "N", "Name of Node", GH_ParamAccess.item, "");
			ggParamNodeRestraint ggParamNodeRestraint = new ggParamNodeRestraint();
			ggParamNodeRestraint.SetPersistentData(new GH_NodeRestraint());
			pManager.AddParameter(ggParamNodeRestraint, "Restraint", "R", "Restraint", GH_ParamAccess.item);
			pManager.AddGenericParameter("Support", "S", "Spring Support", GH_ParamAccess.item);
			pManager.AddPlaneParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, Plane.Unset);
			pManager.AddGenericParameter("Mass", "M", "Point Mass", GH_ParamAccess.item);
			pManager.AddIntegerParameter("Low Node ID", "NID", "Lowest Acceptable identifaction for Node", GH_ParamAccess.item, 1);
			pManager.AddIntegerParameter("Merge Number", "M", "Merge Number", GH_ParamAccess.item, 0);
			// The bound of 7 equals the number of inputs registered here.
			for (int i = 0; i < 7; i++)
				pManager[i].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter(ggCreateOrFindPoint.mType + " Atts", "A", "Attributes of " + ggCreateOrFindPoint.mType, GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_String ghName = new GH_String("");
			StructNodeAttributes nAtts = new StructNodeAttributes();
			bool found = false;
			if (DA.GetData(0, ref ghName))
			{
				found = true;
				nAtts.Name = ghName.Value;
			}
			GH_NodeRestraint ghRestraint = null;
			// Index 1 is the restraint in this layout, unlike index 2 in ggPointAtts, because the
			// plane input comes later.
			if (DA.GetData(1, ref ghRestraint))
			{
				found = true;
				nAtts.Restraint = ghRestraint.Value;
			}
			IGH_Goo support = null;
			if (DA.GetData(2, ref support))
			{
				if (support is GH_NodeSupport ghNodeSupport)
				{
					found = true;
					nAtts.SupportStiffness = ghNodeSupport.Value;
				}
				else if (support is GH_NodeSpringSupport ghNodeSpringSupport)
				{
					found = true;
					nAtts.SupportStiffness = new StructNodeSupport(ghNodeSpringSupport.Value.mStiffX, ghNodeSpringSupport.Value.mStiffY, ghNodeSpringSupport.Value.mStiffZ, ghNodeSpringSupport.Value.mStiffXX, ghNodeSpringSupport.Value.mStiffYY, ghNodeSpringSupport.Value.mStiffZZ);
					nAtts.mPointSpringProp = ghNodeSpringSupport.Value.ID;
				}
			}
			GH_Plane ghPlane = null;
			// The plane is unwrapped from GH_Plane; mPlane is set only when GetData succeeds.
			if (DA.GetData(3, ref ghPlane))
			{
				nAtts.mPlane = ghPlane.Value;
				found = true;
			}
			GH_PointMass pointMass = null;
			if (DA.GetData(4, ref pointMass))
				nAtts.PointMass = pointMass.Value;
			GH_Integer ghInt = new GH_Integer(1);
			GH_Integer ghInt2 = new GH_Integer(0);
			// Low Node ID and Merge Number are at indices 5 and 6 here because there is no
			// LocalSupport input.
			DA.GetData(5, ref ghInt);
			nAtts.mLowID = ghInt.Value;
			DA.GetData(6, ref ghInt2);
			nAtts.mMerge = ghInt2.Value;
			if (found || nAtts.mLowID != 1 || nAtts.mMerge != 0)
				DA.SetData(0, new GH_NodeAtts(nAtts));
		}
		public override bool Write(GH_IWriter writer)
		{
			return base.Write(writer);
		}
		public override Guid ComponentGuid
		{
			get { return new Guid("{715F0820-F7F8-40B2-B20A-17DC8123E978}"); }
		}

		protected override System.Drawing.Bitmap Icon => valroLix.mNodeAtt;
	}
	/// <summary>
	/// Hidden six-input attribute builder derived from valroLixCompStructureAttributes, with
	/// neither a mass nor a local-support input; its SolveInstance otherwise follows the same steps
	/// as the seven-input class.
	/// </summary>
	public class ggNodeAtts3_OBSOLETE : valroLixCompStructureAttributes
	{
		public ggNodeAtts3_OBSOLETE() : base(valroLix.mPref + ggCreateOrFindPoint.mType + "Atts", "ggPA", "Create Structural " + ggCreateOrFindPoint.mType + " Attributes") { }
		public override GH_Exposure Exposure => GH_Exposure.hidden;
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddTextParameter("Name", "N", "Name of Node", GH_ParamAccess.item, "");
			ggParamNodeRestraint ggParamNodeRestraint = new ggParamNodeRestraint();
			ggParamNodeRestraint.SetPersistentData(new GH_NodeRestraint());
			pManager.AddParameter(ggParamNodeRestraint, "Restraint", "R", "Restraint", GH_ParamAccess.item);
			pManager.AddGenericParameter("Support", "S", "Spring Support", GH_ParamAccess.item);
			pManager.AddPlaneParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, Plane.Unset);
			pManager.AddIntegerParameter("Low Node ID", "NID", "Lowest Acceptable identifaction for Node", GH_ParamAccess.item, 1);
			pManager.AddIntegerParameter("Merge Number", "M", "Merge Number", GH_ParamAccess.item, 0);
			// The bound of 6 equals the number of inputs registered here.
			for (int i = 0; i < 6; i++)
				pManager[i].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter(ggCreateOrFindPoint.mType + " Atts", "A", "Attributes of " + ggCreateOrFindPoint.mType, GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_String ghName = new GH_String("");
			StructNodeAttributes nAtts = new StructNodeAttributes();
			bool found = false;
			if (DA.GetData(0, ref ghName))
			{
				found = true;
				nAtts.Name = ghName.Value;
			}
			GH_NodeRestraint ghRestraint = null;
			if (DA.GetData(1, ref ghRestraint))
			{
				found = true;
				nAtts.Restraint = ghRestraint.Value;
			}
			IGH_Goo support = null;
			if (DA.GetData(2, ref support))
			{
				if (support is GH_NodeSupport ghNodeSupport)
				{
					found = true;
					nAtts.SupportStiffness = ghNodeSupport.Value;
				}
				else if (support is GH_NodeSpringSupport ghNodeSpringSupport)
				{
					found = true;
					nAtts.SupportStiffness = new StructNodeSupport(ghNodeSpringSupport.Value.mStiffX, ghNodeSpringSupport.Value.mStiffY, ghNodeSpringSupport.Value.mStiffZ, ghNodeSpringSupport.Value.mStiffXX, ghNodeSpringSupport.Value.mStiffYY, ghNodeSpringSupport.Value.mStiffZZ);
					nAtts.mPointSpringProp = ghNodeSpringSupport.Value.ID;
				}
			}
			GH_Plane ghPlane = null;
			if (DA.GetData(3, ref ghPlane))
			{
				nAtts.mPlane = ghPlane.Value;
				found = true;
			}
			GH_Integer ghInt = new GH_Integer(1);
			GH_Integer ghInt2 = new GH_Integer(0);
			// With no mass input, Low Node ID and Merge Number move up to indices 4 and 5.
			DA.GetData(4, ref ghInt);
			nAtts.mLowID = ghInt.Value;
			DA.GetData(5, ref ghInt2);
			nAtts.mMerge = ghInt2.Value;
			if (found || nAtts.mLowID != 1 || nAtts.mMerge != 0)
				DA.SetData(0, new GH_NodeAtts(nAtts));
		}
		public override bool Write(GH_IWriter writer)
		{
			return base.Write(writer);
		}
		public override Guid ComponentGuid
		{
			get { return new Guid("{7A9EB7A0-0AE6-4C88-A95F-786749B90E46}"); }
		}

		protected override System.Drawing.Bitmap Icon => valroLix.mNodeAtt;
	}
	/// <summary>
	/// Splits a structural node into its location and its restraint.
	/// </summary>
	public class ggDeconstructPoint : valroLixCompStructureElement
	{
		public ggDeconstructPoint() : base(valroLix.mPref + "DeconstructPoint", "ggDP", "Deconstruct Structural Point") { }
		public override GH_Exposure Exposure => GH_Exposure.primary | GH_Exposure.obscure;
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Point", "P", "Structural Point", GH_ParamAccess.item);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Point", "P", "Location of structural point", GH_ParamAccess.item);
			pManager.AddGenericParameter("Restraint", "R", "Restraint applied to structural point", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_Node ghNode = null;
			try
			{
				if (DA.GetData(0, ref ghNode))
				{
					// The location comes from the wrapper's mPoint field, and the restraint comes
					// from the wrapped node's value.
					DA.SetData(0, ghNode.mPoint);
					StructNodeRestraint restraint = ghNode.Value.Restraint;
					// When the node has no restraint, output 1 is left without data for this
					// iteration.
					if (restraint != null)
						DA.SetData(1, new GH_NodeRestraint(restraint));
				}
			}
			catch (Exception ex) { throw ex; }
		}
		public override Guid ComponentGuid
		{
			get { return new Guid("29985d94-7b1c-4393-a3fe-65889bf30683"); }
		}
		protected override System.Drawing.Bitmap Icon => valroLix.mAddNode;
	}
	/// <summary>
	/// Splits a restraint into six booleans: three translational and three rotational.
	/// </summary>
	public class ggDeconstructRestraint : valroLixCompStructureElement
	{
		public ggDeconstructRestraint() : base(valroLix.mPref + "DeconstructRestraint", "ggDR", "Deconstruct Restraint") { }
		public override GH_Exposure Exposure => GH_Exposure.primary | GH_Exposure.obscure;
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Restraint", "R", "Structural Restraint", GH_ParamAccess.item);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddBooleanParameter("X", "X", "X Restraint", GH_ParamAccess.item);
			pManager.AddBooleanParameter("Y", "Y", "Y Restraint", GH_ParamAccess.item);
			pManager.AddBooleanParameter("Z", "Z", "Z Restraint", GH_ParamAccess.item);
			pManager.AddBooleanParameter("XX", "XX", "X Restraint", GH_ParamAccess.item);
			pManager.AddBooleanParameter("YY", "YY", "YY Restraint", GH_ParamAccess.item);
			pManager.AddBooleanParameter("ZZ", "ZZ", "ZZ Restraint", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_NodeRestraint gh = null;
			try
			{
				if (DA.GetData(0, ref gh))
				{
					StructNodeRestraint restraint = gh.Value;
					// The output order X, Y, Z, XX, YY, ZZ follows the registration order of the
					// output parameters.
					DA.SetData(0, restraint.X);
					DA.SetData(1, restraint.Y);
					DA.SetData(2, restraint.Z);
					DA.SetData(3, restraint.XX);
					DA.SetData(4, restraint.YY);
					DA.SetData(5, restraint.ZZ);
				}
			}
			catch (Exception ex) { throw ex; }
		}
		public override Guid ComponentGuid
		{
			get { return new Guid("60722281-e9c6-4275-b399-d0fd6bf78051"); }
		}
		protected override System.Drawing.Bitmap Icon => valroLix.mAddNode;
	}
	/// <summary>
	/// Hidden component that allocates a node from a point, with an optional restraint and lowest
	/// acceptable ID; as a valroLixFirstSolve it keeps the allocated IDs in mExistData.
	/// </summary>
	public class ggCreateOrFindNodeAttsSS_OBSOLETE : valroLixCompStructureElement, valroLixFirstSolve
	{
		public ggCreateOrFindNodeAttsSS_OBSOLETE() : base(valroLix.mPref + "CreateOrFindNode", "ggNode", "Locate Existing or Create Structural Node") { }
		public override GH_Exposure Exposure => GH_Exposure.hidden;
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddPointParameter("Point", "P", "Coordinate of Node", GH_ParamAccess.item);
			ggParamNodeRestraint ggParamNodeRestraint = new ggParamNodeRestraint();
			ggParamNodeRestraint.SetPersistentData(new GH_NodeRestraint());
			pManager.AddParameter(ggParamNodeRestraint, "Node Restraint", "NR", "Node Restraint", GH_ParamAccess.item);
			pManager.AddIntegerParameter("LowNodeID", "NID", "Lowest Acceptable Node ID", GH_ParamAccess.item);
			// Only the restraint and low-ID inputs are optional; a missing point keeps
			// SolveInstance from running for that iteration.
			pManager[2].Optional = true;
			pManager[1].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Node", "N", "Structural Model Node", GH_ParamAccess.item);
		}
		/// <summary>
		/// Each ID recorded during solving is released before the list is emptied and before the
		/// base clears its own data.
		/// </summary>
		public override void ClearData()
		{
			for (int i = 0; i < this.mExistData.Count; i++)
				valroLixUtil.releaseNode(mExistData[i]);
			mExistData.Clear();
			base.ClearData();
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_Point ghPoint = null;
			if (DA.GetData(0, ref ghPoint))
			{
				// An invalid point allocates nothing and leaves the output empty.
				if (ghPoint.IsValid)
				{
					GH_NodeAtts nAtts = new GH_NodeAtts();
					// Starts as a default restraint, so nAtts gets that default when the input
					// supplies nothing.
					GH_NodeRestraint ghRestraint = new GH_NodeRestraint();
					DA.GetData<GH_NodeRestraint>(1, ref ghRestraint);
					nAtts.Value.Restraint = ghRestraint.Value;
					// Starts at 1, which becomes the low ID when the optional input is empty.
					GH_Integer ghInt = new GH_Integer(1);
					DA.GetData<GH_Integer>(2, ref ghInt);
					nAtts.Value.mLowID = ghInt.Value;
					if (nAtts != null)
						ghInt.Value = nAtts.Value.mLowID;
					// The node is allocated with the collected attributes, an unset plane and the
					// low ID; its resulting ID is recorded so that ClearData can release it.
					GH_Node ghNode = new GH_Node(valroLixUtil.allocateNode(ghPoint.Value, nAtts.Value, Plane.Unset, ghInt.Value));
					mExistData.Add(ghNode.Value.ID);
					DA.SetData(0, ghNode);
				}
			}
		}
		public override bool Write(GH_IWriter writer)
		{
			return base.Write(writer);
		}
		public override Guid ComponentGuid
		{
			get { return new Guid("{E9069BF1-CB37-4877-9DE3-2F06FAAC7A07}"); }
		}

		protected override System.Drawing.Bitmap Icon => valroLix.mAddNode;
	}
	/// <summary>
	/// Hidden minimal allocator: it takes only a point and returns the node through a geometry
	/// output.
	/// </summary>
	public class ggCreateOrFindNodeSS2_OBSOLETE : valroLixCompStructureElement, valroLixFirstSolve
	{
		public ggCreateOrFindNodeSS2_OBSOLETE() : base(valroLix.mPref + "CreateOrFindNode", "ggNode", "Locate Existing or Create Structural Node") { }
		public override GH_Exposure Exposure => GH_Exposure.hidden;
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddPointParameter("Point", "P", "Coordinate of Node", GH_ParamAccess.item);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGeometryParameter("Node", "N", "Structural Model Node", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_Point ghPoint = null;
			if (DA.GetData(0, ref ghPoint))
			{
				if (ghPoint.IsValid)
				{
					// Allocates with null attributes, an unset plane and a fixed low ID of 1, then
					// records the node's ID for release.
					GH_Node ghNode = new GH_Node(valroLixUtil.allocateNode(ghPoint.Value, null, Plane.Unset, 1));
					mExistData.Add(ghNode.Value.ID);
					DA.SetData(0, ghNode);
				}
			}
		}
		/// <summary>
		/// Releases every node allocated by SolveInstance before clearing the list and the base
		/// data.
		/// </summary>
		public override void ClearData()
		{
			for (int i = 0; i < this.mExistData.Count; i++)
				valroLixUtil.releaseNode(mExistData[i]);
			mExistData.Clear();
			base.ClearData();
		}
		public override bool Write(GH_IWriter writer)
		{
			return base.Write(writer);
		}
		public override Guid ComponentGuid
		{
			get { return new Guid("{F451D618-E279-4781-A02E-9067DC44DDB2}"); }
		}

		protected override System.Drawing.Bitmap Icon => valroLix.mAddNode;
	}
}
