/*
 * Builds a structural frame element as a hidden Grasshopper component. It takes a section property
 * id, either an axis curve or two ends, and optional orientation, angle, cardinal point and
 * attributes. SolveInstance turns each end into a node id or a point, derives an orientation point
 * or id around the element's midpoint, and passes all of it to valroLixUtil.allocateBeam. The id
 * of each valid element it outputs is kept in mExistData. ClearData releases every stored id
 * through valroLixUtil.releaseElement and then empties the list, so the previous solution's
 * elements are freed before the next one.
 */
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Display;
using Rhino.Geometry;
using System;
using System.Drawing;
using System.Windows.Forms;
using Rhino.Commands;
using Rhino.Render;

namespace ZenviNia.GH.Structure {
	public class ggCreateBeamSS_OBSOLETE : valroLixCompStructureElement {
		public ggCreateBeamSS_OBSOLETE() : base(valroLix.mPref + "CreateFrame", "ggFE", "Create Structural Frame Element") { }
		public override GH_Exposure Exposure => GH_Exposure.hidden;
		/// <summary>
		/// Releases the ids before calling the base, so the list still holds them when each one is
		/// released.
		/// </summary>
		public override void ClearData() {
			for (int i = 0; i < mExistData.Count; i++)
				valroLixUtil.releaseElement(mExistData[i]);
			mExistData.Clear();
			base.ClearData();
		}
		internal static string mLabel = "Frame";
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) {
			pManager.AddIntegerParameter("Frame Prop", "P", "Frame Property or Frame auto-selection set to assign to Frame Element. Also possible to provide stuctural Model ID's of Frame Section Property", GH_ParamAccess.item);
			pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Curve CL", GH_ParamAccess.item);
			pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
			pManager.AddGenericParameter("Orientation", "O", "Orientation Vector or Surface Normal", GH_ParamAccess.item);
			// The second node and the orientation may be left empty, because a curve on input 1
			// makes the second node unneeded.
			pManager[2].Optional = pManager[3].Optional = true;

			pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item, 0);
			string[] aCardEnum = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPSect.Cardinal));
			pManager.AddIntegerParameter("Cardinal", "C", "Cardinal Point " + valroLixBasic.summarizeEnum(aCardEnum), GH_ParamAccess.item, (int)ZenviNia.Structure.SAP.SAPSect.Cardinal.Undefined);
			// Index 5 is the cardinal input only because of the order in which inputs are
			// registered above. Reordering the inputs means updating this index and every index
			// used in SolveInstance.
			valroLixBasic.setIntParameterWithEnum(pManager[5] as Grasshopper.Kernel.Parameters.Param_Integer, aCardEnum);

			pManager.AddGenericParameter(mLabel + " Atts", "A", "Attributes of " + mLabel, GH_ParamAccess.item);
			// Angle and attributes are optional; cardinal already has a default, so it is never
			// missing.
			pManager[4].Optional = pManager[6].Optional = true;
		}
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) {
			pManager.AddGeometryParameter("Frame Element", "E", "Structural Frame Element", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA) {
			double orientation = 0;
			IGH_Goo gkNode = null, gkNode2 = null, gkOrientation = null;
			Point3d node = Point3d.Unset, node2 = Point3d.Unset, orientationPoint = Point3d.Unset;
			// Each id keeps its initial value unless an id is read from the input, and each point
			// stays Unset unless a point is read; allocateBeam receives both.
			int nodeID = -1, node2ID = -2, orientationID = -3;
			Curve c = null;
			int iProp = 0;
			if (!DA.GetData(0, ref iProp))
				return;
			if (!DA.GetData(1, ref gkNode))
				return;
			// A curve takes precedence: anything convertible to a curve becomes the axis, and
			// input 2 is then never read.
			if (!GH_Convert.ToCurve(gkNode, ref c, GH_Conversion.Both)) {
				switch (gkNode) {
					case GH_Integer gh: nodeID = gh.Value; break;
					case GH_Node gh: nodeID = gh.Value.ID; break;
					default:
						// Input that is neither an integer, a node nor a point ends the solution
						// with no output.
						if (!GH_Convert.ToPoint3d(gkNode, ref node, GH_Conversion.Both))
							return;
						break;
				}
				node = new Point3d(node.X, node.Y, node.Z);
			}
			if (c == null) {
				// Without a curve a second end is required, and its absence also ends the
				// solution.
				if (DA.GetData(2, ref gkNode2)) {
					switch (gkNode2) {
						case GH_Integer gh: node2ID = gh.Value; break;
						case GH_Node gh: node2ID = gh.Value.ID; break;
						default:
							if (!GH_Convert.ToPoint3d(gkNode2, ref node2, GH_Conversion.Both))
								return;
							break;
					}
					node2 = new Point3d(node2.X, node2.Y, node2.Z);
				} else
					return;
			}
			// Orientation surfaces and vectors are measured from the element's midpoint, an end
			// given by id standing for its node's point.
			Point3d e1 = valroLixUtil.endPoint(nodeID, node), e2 = valroLixUtil.endPoint(node2ID, node2);
			// With a curve, this uses the point at the middle of its parameter domain, which need
			// not be the arc-length midpoint. Ends at (0,0,0) and (4,0,2) give (2,0,1); if either
			// end is invalid, the world origin is used instead.
			Point3d cc = c == null ? (e1.IsValid && e2.IsValid ? new Point3d((e1.X + e2.X) / 2, (e1.Y + e2.Y) / 2, (e1.Z + e2.Z) / 2) : Point3d.Origin) : c.PointAt(c.Domain.Mid);
			if (DA.GetData(3, ref gkOrientation)) {
				Brep br = null;
				Surface srf = null;
				// A Brep is tried first, then a surface converted to a Brep, so both kinds of
				// input share the closest-point path.
				if (!GH_Convert.ToBrep(gkOrientation, ref br, GH_Conversion.Both))
					if (GH_Convert.ToSurface(gkOrientation, ref srf, GH_Conversion.Both))
						br = srf.ToBrep();
				if (br != null) {
					ComponentIndex ci;
					double pr = 0, pt = 0;
					Vector3d nr;
					// The normal at the point closest to the midpoint, scaled by mScaleToCAD, sets
					// the orientation point. On failure the point stays Unset and only a warning
					// is raised.
					if (br.ClosestPoint(cc, out Point3d closestPoint, out ci, out pr, out pt, 0, out nr))
						orientationPoint = cc + nr * GGRhino.GGRhino.mScaleToCAD;
					else
						AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unable to detect orientation point!");
				} else if (gkOrientation is GH_Node gh)
					orientationID = gh.Value.ID;
				else {
					Vector3d vec = Vector3d.XAxis;
					if (GH_Convert.ToVector3d(gkOrientation, ref vec, GH_Conversion.Both)) {
						// An invalid vector is skipped without a message, which leaves the
						// orientation point Unset.
						if (vec.IsValid) {
							vec.Unitize();
							orientationPoint = cc + vec * GGRhino.GGRhino.mScaleToCAD;
						}
					} else if (GH_Convert.ToPoint3d_Primary(gkOrientation, ref orientationPoint) || GH_Convert.ToPoint3d_Secondary(gkOrientation, ref orientationPoint) || GH_Convert.ToInt32(gkOrientation, out orientationID, GH_Conversion.Both))
						orientationPoint = new Point3d(orientationPoint.X, orientationPoint.Y, orientationPoint.Z);
					else
						return;
				}
			}
			// The angle stays 0 when it is not supplied.
			DA.GetData(4, ref orientation);
			GH_BeamAtts atts = new GH_BeamAtts();
			SAPSect.Cardinal card = SAPSect.Cardinal.Undefined;
			int iCard = (int)SAPSect.Cardinal.Undefined;
			// The cardinal point stays Undefined unless an integer is read.
			if (DA.GetData(5, ref iCard)) {
				try {
					card = (SAPSect.Cardinal)iCard;
				} catch (Exception) { }
			}
			// With no attributes input, the freshly built GH_BeamAtts is used.
			DA.GetData(6, ref atts);
			StructElem.StructCurveElemAtts ca = new StructElem.StructCurveElemAtts(atts.Value) {
				mGlobalID = getGuid(),
				mCardinal = card
			};
			bool flipped = false;
			// allocateBeam sets flipped when it reverses the element's ends, which the warning
			// below reports.
			ZenviNia.Structure.Elements.IStructBeam ss = valroLixUtil.allocateBeam(ca, iProp, nodeID, node2ID, node, node2, c, orientationID, orientationPoint, orientation, ref flipped);
			if (flipped)
				AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Frame " + ss.ID + " flipped as end point z is lower than start, check releases etc");

			GH_Beam gk = new GH_Beam(ss);
			// Only a valid element is output and has its id recorded for ClearData.
			if (gk.IsValid) {
				DA.SetData(0, gk);
				mExistData.Add(gk.Value.ID);
			}
		}

		public override Guid ComponentGuid => new Guid("{AF144C8F-3441-44E4-8F98-23968D1129D3}");
		protected override System.Drawing.Bitmap Icon => valroLix.mAddBeam;
	}
}
