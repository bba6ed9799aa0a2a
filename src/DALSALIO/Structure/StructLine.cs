/*
 * Holds one structural line member and turns it into Rhino geometry. A line gets its points from
 * up to three node IDs, falling back to its stored points when no node is given. getCurve looks
 * those nodes up in the model registry and builds a straight line, a three-point arc or a full
 * circle, depending on mLineType. CentLine and addCentLine both take that curve and move it into
 * CAD coordinates with the shared mXformToCAD transform. addCentLine also removes the line's
 * earlier document object, adds the new curve to the active Rhino document and keeps the returned
 * Guid.
 */
using System;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.GGRhino;
namespace ZenviNia.Structure
{
	/// <summary>
	/// Structural line class for FEA analysis, inherits StructObj
	/// </summary>
	public class StructLine : StructObj, IStructLine
	{
		/// <summary>
		/// Picks the shape in getCurve: LINE joins the first two points, ARC_THIRD_PT draws an arc
		/// through three points, and any other value draws a full circle when mRadius &gt; 0.
		/// </summary>
		internal LINETYPE mLineType;
		/// <summary>
		/// Slot 0 is the start node, slot 1 the end node and slot 2 an optional third node. An ID
		/// of 0 or less means the matching stored point is used. When the array is not null it must
		/// have at least two entries.
		/// </summary>
		internal int[] mNodeIDs;
		internal double mRadius;
		internal int mProperty;
		internal Elements.LineAttributes mAttributes = new Elements.LineAttributes();
		internal Vector3d mVector1 = new Vector3d();
		internal Vector3d mVector2 = new Vector3d();
		/// <summary>
		/// The normal and the centre set the circle's plane for the radius case; both start as
		/// Unset.
		/// </summary>
		internal Vector3d mVector3 = Vector3d.Unset;
		internal Vector3d mNormal = Vector3d.Unset;
		internal Point3d mCenter = Point3d.Unset;
		internal double mParameter;
		internal Vector3d[] mEndVectors = new Vector3d[2];
		internal string[] mEndNames = new String[2];
		/// <summary>
		/// These are fallback points used when a node ID is missing. Any that is still Unset
		/// becomes the origin in getCurve.
		/// </summary>
		internal Point3d mStartPoint = Point3d.Unset, mEndPoint = Point3d.Unset, mThirdPoint = Point3d.Unset;
		/// <summary>
		/// Centre line of the object in CAD coordinates
		/// </summary>
		public Curve CentLine {
			get {
				// getCurve builds a new curve on each call, so transforming it here leaves the
				// stored data unchanged. The result is null when no curve can be built.
				Curve curve = getCurve();
				if (curve == null)
					return null;
				curve.Transform(GGRhino.GGRhino.mXformToCAD);
				return curve;
			}
		}
		/// <summary>
		/// This enum define the type of line
		/// </summary>
		public enum LINETYPE { LINE, ARC_RADIUS, ARC_THIRD_PT }
		/// <summary>
		/// 根据ID生成对象
		/// </summary>
		public StructLine(int id)
				: base(id)
		{
		}
		/// <summary>
		/// 拷贝机构函数
		/// </summary>
		public StructLine(IStructLine line)
			: base((StructObj)line) { }
		public StructLine() { }
		/// <summary>
		/// 构造函数
		/// </summary>
		internal StructLine(int id, string name)
				: base(id, name)
		{
		}
		internal static StructLine Parse(string strDef)
		{
			return null;
		}
		/// <summary>
		/// 拷贝构造函数
		/// </summary>
		internal StructLine(StructLine val)
		{
			mLineType = val.mLineType;
			// A new array is made, so later changes to one line's node IDs do not affect the
			// other. List.AddRange throws when val.mNodeIDs is null.
			List<int> ids = new List<int>();
			ids.AddRange(val.mNodeIDs);
			mNodeIDs = ids.ToArray();
			mRadius = val.mRadius;
			mProperty = val.mProperty;
			mVector1 = val.mVector1;
			mVector2 = val.mVector2;
			mVector3 = val.mVector3;
			mParameter = val.mParameter;
			mNormal = val.mNormal;
			mCenter = val.mCenter;
			// Vector3d is a struct, so each end vector is copied by value into a new array.
			mEndVectors = new Vector3d[2];
			mEndVectors[0] = val.mEndVectors[0];
			mEndVectors[1] = val.mEndVectors[1];
			mStartPoint = val.mStartPoint;
			mEndPoint = val.mEndPoint;
			mThirdPoint = val.mThirdPoint;
		}
		/// <summary>
		/// This function add the centerline object to the Rhino document.
		/// </summary>
		/// <returns>Return true if completed successfully</returns>
		internal bool addCentLine()
		{
			string examinableName = ToString();
			// The object added by an earlier call is removed before the new curve is added.
			deleteObj();
			Curve crv = getCurve();
			if (crv == null)
				return false;
			crv.Transform(GGRhino.GGRhino.mXformToCAD);
			Rhino.DocObjects.ObjectAttributes attrib = Rhino.RhinoDoc.ActiveDoc.CreateDefaultAttributes();
			// For example, with ID 12 the name is mLayerName followed by "line12".
			attrib.Name = StructureModel.mLayerName + "line" + ID;
			attrib.SetUserString(StructureModel.mUserStringKey, examinableName);
			attrib.LayerIndex = ProjectContext.layers.mLayerLines.LayerIndex;
			Guid = Rhino.RhinoDoc.ActiveDoc.Objects.AddCurve(crv, attrib);
			return true;
		}
		/// <summary>
		/// This function returns the curve defined by the connected nodes and the line type
		/// </summary>
		internal virtual Curve getCurve()
		{
			// Each point starts from its stored value; invalid ones fall back to the origin before
			// node positions override them.
			Point3d pt = mStartPoint, pt1 = mEndPoint, pt2 = mThirdPoint;
			if (!pt.IsValid)
				pt = new Point3d();
			if (!pt1.IsValid)
				pt1 = new Point3d();
			if (!pt2.IsValid)
				pt2 = new Point3d();
			if (mNodeIDs != null)
			{
				// A positive ID replaces the point with that node's model point, looked up in the
				// registry by ID.
				if (mNodeIDs[0] > 0)
				{
					StructNode node = ProjectContext.ModelRegistry.Nodes[mNodeIDs[0]];
					pt = node.mModelPt;
				}
				if (mNodeIDs[1] > 0)
				{
					StructNode node = ProjectContext.ModelRegistry.Nodes[mNodeIDs[1]];
					pt1 = node.mModelPt;
				}
				// GetUpperBound(0) > 1 means the array holds at least three entries, so slot 2 can
				// be read.
				if (mNodeIDs.GetUpperBound(0) > 1 && mNodeIDs[2] > 0)
				{
					StructNode node = ProjectContext.ModelRegistry.Nodes[mNodeIDs[2]];
					pt2 = node.mModelPt;
				}
			}
			if (mLineType == LINETYPE.LINE)
				return new LineCurve(pt, pt1);
			// Rhino's three-point Arc runs from the first point through the second to the third.
			// Here that is start node, then end node, then third node.
			if (mLineType == LINETYPE.ARC_THIRD_PT)
				return new ArcCurve(new Arc(pt, pt1, pt2));
			// Builds a full circle of mRadius around mCenter, in the plane whose normal is
			// mNormal.
			if (mRadius > 0)
				return new ArcCurve(new Circle(new Plane(mCenter, mNormal), mRadius));
			// Reached only by the radius type with mRadius of 0 or less.
			ggBasic.printMessage("Could not generate coordinates for line: " + ID + ", no two node id's or center point");
			return null;
		}
		/// <summary>
		/// 杆件是否存在某个节点
		/// </summary>
		internal bool hasNode(int nodeId)
		{
			// Only the first two slots are checked, so a match on the third-point node returns
			// false.
			if (mNodeIDs == null)
				return false;
			if (mNodeIDs[0] == nodeId)
				return true;
			if (mNodeIDs[1] == nodeId)
				return true;
			return false;
		}
	}
}
