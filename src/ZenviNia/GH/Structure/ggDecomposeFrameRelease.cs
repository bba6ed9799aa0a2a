/*
 * Turns structural frame elements and frame releases back into their parts for Grasshopper output.
 * All four components share one pattern: read a single input item and, when it is present, write
 * its properties to the outputs in the order they were registered. Three hidden variants decompose
 * a frame into its section or property id, axis curve, end nodes looked up through
 * valroLixUtil.RetrieveNode, an orientation plane, and name and Guid text; one of them also adds
 * label and storey. The visible release component splits a release into six booleans. Every frame
 * variant rebuilds the orientation plane in the same way, from the element's orientation Z axis
 * and the start tangent of its curve.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Drawing;
namespace ZenviNia.GH.Structure {
	/// <summary>
	/// Handles only beams that are SAPFrame instances; any other beam leaves every output empty.
	/// This is the only variant that also reports label and storey.
	/// </summary>
	public class ggDecomposeFrame3_OBSOLETE : valroLixCompStructureElement, valroLixDecomposeComponent {
		public ggDecomposeFrame3_OBSOLETE()
		  : base(valroLix.mPref+"Decompose Frame","ggF","Decompose Frame Element") { }
		public override GH_Exposure Exposure => GH_Exposure.hidden;
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) {
			pManager.AddGeometryParameter("Frame Element","F","Structural Frame Element", GH_ParamAccess.item);
		}
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) {
			pManager.AddTextParameter("Prop","P","Model id of "+valroLix.mLabelBeam+" Property", GH_ParamAccess.item);
			pManager.AddCurveParameter("Axis","A","Axis Curve", GH_ParamAccess.item);
			pManager.AddGenericParameter("Node A","A","First Node", GH_ParamAccess.item);
			pManager.AddGenericParameter("Node B","B","Second Node", GH_ParamAccess.item);
			pManager.AddPlaneParameter("Orientation","O","Orientation Vector", GH_ParamAccess.item);
			pManager.AddTextParameter("Name","N","Name", GH_ParamAccess.item);
			pManager.AddTextParameter("ID","I","Unique Identifier", GH_ParamAccess.item);
			pManager.AddTextParameter("Label","L","Frame Label", GH_ParamAccess.item);
			pManager.AddTextParameter("Storey","S","Frame Storey", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA) {
			GH_Beam gk = null;
			if (DA.GetData(0,ref gk)) {
				if (gk.Value is ZenviNia.Structure.SAP.SAPFrame ggf) {
					DA.SetData(0,ggf.AnalysisSection);
					Curve c = ggf.Curve;
					DA.SetData(1,new GH_Curve(ggf.Curve));
					// Each end node is looked up from the element's NodeA or NodeB value, then
					// wrapped for output.
					DA.SetData(2,new GH_Node(valroLixUtil.RetrieveNode(ggf.NodeA)));
					DA.SetData(3,new GH_Node(valroLixUtil.RetrieveNode(ggf.NodeB)));
					// The plane is rebuilt at the curve start: X is the unit start tangent, and Y
					// is the cross product of the unit orientation Z with that tangent. For a Z of
					// (0,0,1) and a tangent of (1,0,0), Y is (0,1,0).
					Vector3d v = ggf.OrientationPlane().ZAxis, cv = c.TangentAtStart;
					v.Unitize();
					cv.Unitize();
					// If the orientation Z is parallel to the tangent, the cross product is zero
					// and no valid plane can be formed from it.
					Vector3d vp = Vector3d.CrossProduct(v, cv);
					DA.SetData(4, new Plane(c.PointAtStart, cv, vp));
					DA.SetData(5,ggf.Name);
					// The ID output is the element's Guid as text, not its model id.
					DA.SetData(6,ggf.Guid.ToString());
					DA.SetData(7,ggf.Label);
					DA.SetData(8,ggf.Storey);
				}
			}
		}
		/// <summary>
		/// Grasshopper identifies saved components by this Guid, so changing it stops saved
		/// documents from finding this component.
		/// </summary>
		public override Guid ComponentGuid => new Guid("2433e4ca-4432-42ee-9d44-5e54f98eebbe");
		protected override Bitmap Icon => valroLix.mAddBeam;
	}
	/// <summary>
	/// Gives the same outputs as the SAPFrame variant without label and storey, but accepts any
	/// IStructBeam through the interface.
	/// </summary>
	public class ggDecomposeFrameSS2_OBSOLETE : valroLixCompStructureElement, valroLixDecomposeComponent {
		public ggDecomposeFrameSS2_OBSOLETE()
		  : base(valroLix.mPref + "Decompose Frame", "ggF", "Decompose Frame Element") { }
		public override GH_Exposure Exposure => GH_Exposure.hidden;
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) {
			pManager.AddGeometryParameter("Frame Element", "F", "Structural Frame Element", GH_ParamAccess.item);
		}
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) {
			pManager.AddTextParameter("Prop", "P", "Model id of " + valroLix.mLabelBeam + " Property", GH_ParamAccess.item);
			pManager.AddCurveParameter("Axis", "A", "Axis Curve", GH_ParamAccess.item);
			pManager.AddGenericParameter("Node A", "A", "First Node", GH_ParamAccess.item);
			pManager.AddGenericParameter("Node B", "B", "Second Node", GH_ParamAccess.item);
			pManager.AddPlaneParameter("Orientation", "O", "Orientation Vector", GH_ParamAccess.item);
			pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
			pManager.AddTextParameter("ID", "I", "Unique Identifier", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA) {
			GH_Beam gk = null;
			if (DA.GetData(0, ref gk)) {
				// There is no type check here, so every beam value is decomposed.
				ZenviNia.Structure.Elements.IStructBeam ggf = gk.Value;
				DA.SetData(0, ggf.AnalysisSection);
				Curve c = ggf.Curve;
				DA.SetData(1, new GH_Curve(ggf.Curve));
				DA.SetData(2, new GH_Node(valroLixUtil.RetrieveNode(ggf.NodeA)));
				DA.SetData(3, new GH_Node(valroLixUtil.RetrieveNode(ggf.NodeB)));
				// Uses the same plane construction as the SAPFrame variant, including the zero
				// cross product when Z and the tangent are parallel.
				Vector3d v = ggf.OrientationPlane().ZAxis, cv = c.TangentAtStart;
				v.Unitize();
				cv.Unitize();
				Vector3d vp = Vector3d.CrossProduct(v, cv);
				DA.SetData(4, new Plane(c.PointAtStart, cv, vp));
				DA.SetData(5, ggf.Name);
				DA.SetData(6, ggf.Guid.ToString());
			}
		}
		public override Guid ComponentGuid => new Guid("14b72aaf-f723-409f-bda2-1a232a4eaa22");
		protected override Bitmap Icon => valroLix.mAddBeam;
	}
	/// <summary>
	/// Splits a frame release into its six components x, y, z, xx, yy and zz, one boolean output
	/// each.
	/// </summary>
	public class ggDecomposeFrameRelease : valroLixCompStructureElement, valroLixDecomposeComponent {
		public ggDecomposeFrameRelease()
		  : base(valroLix.mPref+"Decompose Frame Release","ggFR","Decompose Frame Release") { }
		/// <summary>
		/// Unlike the hidden frame variants, this one is shown in the quarternary section of the
		/// panel.
		/// </summary>
		public override GH_Exposure Exposure => GH_Exposure.quarternary;
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) {
			pManager.AddGenericParameter("Frame Release","R","Frame Release", GH_ParamAccess.item);
		}
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) {
			pManager.AddBooleanParameter("x","x","x release", GH_ParamAccess.item);
			pManager.AddBooleanParameter("y","y","y release", GH_ParamAccess.item);
			pManager.AddBooleanParameter("z","z","z release", GH_ParamAccess.item);
			pManager.AddBooleanParameter("xx","xx","xx release", GH_ParamAccess.item);
			pManager.AddBooleanParameter("yy","yy","yy release", GH_ParamAccess.item);
			pManager.AddBooleanParameter("zz","zz","zz release", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA) {
			GH_ElemRelease gk = null;
			if (DA.GetData(0, ref gk)) {
				// The output order matches registration: index 0 is x and index 5 is zz.
				ZenviNia.Structure.Elements.StructElementRelease er = gk.Value;
				DA.SetData(0,er.x);
				DA.SetData(1,er.y);
				DA.SetData(2,er.z);
				DA.SetData(3,er.xx);
				DA.SetData(4,er.yy);
				DA.SetData(5,er.zz);
			}
		}
		public override Guid ComponentGuid => new Guid("caf8f9b0-b0aa-4d6a-94ad-95be0fb28587");
		protected override Bitmap Icon => valroLix.mAddBeam;
	}
	/// <summary>
	/// Differs from the other frame variants by outputting the property as the integer PropID
	/// wrapped in GH_Integer rather than the analysis section.
	/// </summary>
	public class ggDecomposeFrameSS_OBSOLETE : valroLixCompStructureElement, valroLixDecomposeComponent {
		public ggDecomposeFrameSS_OBSOLETE()
		  : base(valroLix.mPref + "Decompose Frame", "ggF", "Decompose Frame Element") { }
		public override GH_Exposure Exposure => GH_Exposure.hidden;
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) {
			// The input name and description take their label from ggCreateFrame.mLabel, so they
			// change along with that field.
			pManager.AddGeometryParameter(ggCreateFrame.mLabel + " Element", "F", "Structural Model"+ ggCreateFrame.mLabel + "Element", GH_ParamAccess.item);
		}
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) {
			pManager.AddIntegerParameter("Prop", "P", "Model id of " + valroLix.mLabelBeam + " Property", GH_ParamAccess.item);
			pManager.AddCurveParameter("Axis", "A", "Axis Curve", GH_ParamAccess.item);
			pManager.AddGenericParameter("Node A", "A", "First Node", GH_ParamAccess.item);
			pManager.AddGenericParameter("Node B", "B", "Second Node", GH_ParamAccess.item);
			pManager.AddPlaneParameter("Orientation", "O", "Orientation Vector", GH_ParamAccess.item);
			pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
			pManager.AddTextParameter("ID", "I", "Unique Identifier", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA) {
			GH_Beam gk = null;
			if (DA.GetData(0, ref gk)) {
				ZenviNia.Structure.Elements.IStructBeam ggf = gk.Value;
				DA.SetData(0, new GH_Integer(ggf.PropID));
				Curve c = ggf.Curve;
				DA.SetData(1, new GH_Curve(ggf.Curve));
				DA.SetData(2, new GH_Node(valroLixUtil.RetrieveNode(ggf.NodeA)));
				DA.SetData(3, new GH_Node(valroLixUtil.RetrieveNode(ggf.NodeB)));
				// Uses the same plane construction as the other frame variants, with the same
				// parallel-vector case.
				Vector3d v = ggf.OrientationPlane().ZAxis, cv = c.TangentAtStart;
				v.Unitize();
				cv.Unitize();
				Vector3d vp = Vector3d.CrossProduct(v, cv);
				DA.SetData(4, new Plane(c.PointAtStart, cv, vp));
				DA.SetData(5, ggf.Name);
				DA.SetData(6, ggf.Guid.ToString());
			}
		}
		public override Guid ComponentGuid => new Guid("{338613B3-A57B-40BC-A014-1AFA629EBA54}");
		protected override System.Drawing.Bitmap Icon => valroLix.mAddBeam;
	}
}
