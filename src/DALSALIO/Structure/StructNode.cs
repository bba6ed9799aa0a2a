/*
 * Models a point of the structural model. It is stored in model units in mPt and mirrored by a
 * point object in the active Rhino document, found through Guid. Setting the point converts CAD
 * coordinates to model ones and moves the Rhino object along with it, while rhDraw deletes and
 * re-adds that object. Restraint and support data are duplicated on every copy or attribute
 * update, never shared. The id lists record which elements, cross sections, constraint planes and
 * actions refer to the node, and the two lookup methods search the registry through them. Nodes
 * are written to text and parsed back, and they convert to older- or newer-IFC point connections
 * carrying a boundary condition for restrained directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

using System.Drawing;
using Rhino.DocObjects.Tables;
using ETABSv1;
using ZenviNia.IFC;

using ZenviNia.GGRhino;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Contains information about a Node within a structural model 
    /// </summary>
    public class StructNode : StructObj, IStructNode
    {
        /// <summary>
        /// Per-direction restrained flags X, Y, Z, XX, YY and ZZ. The IFC conversions use all six,
        /// while constrExists checks only the first three.
        /// </summary>
        internal StructNodeRestraint mRestraint;
        internal StructNodeSupport mSupportStiffness;
        internal int mConstraintAxis;
        internal int mLoadCase;

        /// <summary>
        /// rhDraw sets this to true once it has added the Rhino point.
        /// </summary>
        internal bool mRhDrawn = false;
        /// <summary>
        /// Kept in model units and the model's coordinate system. Point converts to CAD scale.
        /// </summary>
        protected Point3d mPt;
        internal IfcStructuralPointConnection mIfcConnection;
        /// <summary>
        /// The node's connection in the IFC structural analysis model being written.
        /// </summary>
        internal ZenviNia.Ifc.IfcStructuralPointConnection mIfcPointConnection;
        /// <summary>
        /// Id of the storey (level) the node is assigned to.
        /// </summary>
        internal int mLevel;
        /// <summary>
        /// Ids of objects that refer to this node. The add methods keep each list free of
        /// duplicates.
        /// </summary>
        internal List<int> mRefActions = new List<int>();
        internal List<int> mRefConstrPlanes = new List<int>();
        internal List<int> mRefElems = new List<int>();
        internal List<int> mRefCrossSects = new List<int>();
        internal List<int> mRefOthers = new List<int>();

        internal StructNode(IStructNode a)
            : base(a)
        {
            // The setter scales the CAD point to model units and moves any Rhino point already
            // linked.
            this.Point = a.Point;
        }
        public Point3d Point
        {
            // For example, with mScaleToCAD = 1000, a model point (1, 2, 3) reads as (1000, 2000,
            // 3000).
            get { return mModelPt * GGRhino.GGRhino.mScaleToCAD; }
            set { mModelPt = value * GGRhino.GGRhino.mScaleFromCAD; }
        }
        internal Point3d mModelPt
        {
            get { return mPt; }
            // After storing the point, the linked Rhino point is moved onto it. The object's
            // location is brought back to model space, the model-space difference is scaled to
            // CAD, and the object is translated by that amount.
            set
            {
                mPt = value;
                //update rhino Point
                RhinoObject rhobj = RhinoDoc.ActiveDoc.Objects.Find(Guid);
                // If Guid finds no point object, for example before rhDraw, only mPt changes.
                if(rhobj is PointObject)
                {
                    PointObject ptobj = (PointObject)rhobj;
                    Point3d pt = ptobj.PointGeometry.Location;
                    pt.Transform(GGRhino.GGRhino.mXformFromCAD);
                    Transform xform = Transform.Translation((mPt - pt) * GGRhino.GGRhino.mScaleToCAD);

                  RhinoDoc.ActiveDoc.Objects.Transform(Guid, xform, true);
                }
            }
        }

        public StructNodeRestraint Restraint
        {
            set { mRestraint = value; }
            get { return mRestraint; }
        }
        /// <summary>
        /// The copy duplicates restraint and support rather than sharing them, so that editing the
        /// copy leaves the source node alone. A null restraint or support stays null in the copy.
        /// </summary>
        internal StructNode(StructNode a)
            : base(a)
        {
            // Going through the setter also moves a Rhino point if one is linked to this node's
            // Guid.
            this.mModelPt = a.mModelPt;
            if (a.mRestraint != null) mRestraint = a.mRestraint.Duplicate();
            if (a.mSupportStiffness != null) mSupportStiffness = a.mSupportStiffness.Duplicate();
        }
        public StructNode()
        {
        }
        internal StructNode(int id, String sname, System.Drawing.Color col, Point3d pt)
            : base(id, sname, col)
        {
            mModelPt = new Point3d(pt.X, pt.Y, pt.Z);
        }
        internal StructNode(int id, Point3d pt)
            : this(id, "", System.Drawing.Color.Empty, pt)
        {
        }
        internal StructNode(int id, String sname, Point3d pt)
            : this(id, sname, System.Drawing.Color.Empty, pt)
        {
        }
        internal StructNode(int id)
            : this(id, "", System.Drawing.Color.Empty, new Point3d())
        {
        }
        /// <summary>
        /// Sets ID directly rather than through a base constructor. Name and colour keep their
        /// defaults.
        /// </summary>
        internal StructNode(int id, Point3d pt, int constraint, StructNodeRestraint restr, StructNodeSupport stiff)
        {
            ID = id;
            mModelPt = pt;
            if (restr != null) mRestraint = restr.Duplicate();
            if (stiff != null) mSupportStiffness = stiff.Duplicate();
            this.mConstraintAxis = constraint;
        }
        internal void updateAtts(IStructNodeAtts atts)
        {
            // Null attributes change nothing, and an empty name keeps the current one. A null
            // restraint or support also keeps the existing value. Colour and constraint axis are
            // always overwritten.
            if (atts == null) return;
            if (atts.Name != "")
            {
                // Quotes and "<?>" are stripped, so "\"N<?>1\"" becomes N1.
                this.Name = atts.Name.Replace("\"", "");
                this.Name = Name.Replace("<?>", "");
            }
            if (atts.Restraint != null)
                this.mRestraint = atts.Restraint.Duplicate();
            if (atts.SupportStiffness != null)
                this.mSupportStiffness = atts.SupportStiffness.Duplicate();

            this.mColor = atts.Color;
            this.mConstraintAxis = atts.ConstraintAxis;
            return;
        }

        internal static StructNode Parse(StructureModel m, String str)
        {
            return Parse(m, getFields(str));
        }

        internal static StructNode Parse(StructureModel m, string[] arrText)
        {
            return Parse(m, arrText, 1, 1);
        }

        internal static StructNode Parse(StructureModel m, string[] arrText, double dimFactor, double forceFactor)
        {
            // Expects the fields "Node", id, x, y, z, with the first matched without regard to
            // case. Any other first field gives null, and a non-numeric field throws.
            if (arrText == null || String.Compare(arrText[0], "Node", true) != 0)
                return null;

            int n = int.Parse(arrText[1]);

            StructNode nd = new StructNode(n);
            // Each coordinate is scaled by dimFactor. For example, fields
            // {"Node","7","1.5","0","3"} with dimFactor 1000 give node 7 at (1500, 0, 3000).
            nd.mModelPt = new Point3d(double.Parse(arrText[2], ggBasic.ni) * dimFactor, double.Parse(arrText[3], ggBasic.ni) * dimFactor, double.Parse(arrText[4], ggBasic.ni) * dimFactor);

            return nd;
        }
        public override string ToString()
        {
            // Writes the fields in the same order Parse reads them, using the same number format,
            // so a node read back with factor 1 keeps its id and point.
            return "Node" + ", " + ID + ", " + mPt.X.ToString(ggBasic.ni) + ", " + mPt.Y.ToString(ggBasic.ni) + ", " + mPt.Z.ToString(ggBasic.ni);
        }

        protected string restraintToString()
        {
            StructNodeRestraint UI = mRestraint;
            // Uses "r" for restrained and "f" for free, in X, Y, Z, XX, YY, ZZ order. X, Y and Z
            // restrained give "r, r, r, f, f, f", and no restraint gives "".
            if (UI != null)
                return (mRestraint.X ? "r" : "f") + ", " + (mRestraint.Y ? "r" : "f") +
                    ", " + (mRestraint.Z ? "r" : "f") + ", " + (mRestraint.XX ? "r" : "f") + ", " + (mRestraint.YY ? "r" : "f") +
                    ", " + (mRestraint.ZZ ? "r" : "f");
            else
                return "";
        }

        protected string supportToString()
        {
            StructNodeSupport UI = mSupportStiffness;
            if (UI != null)
                return mSupportStiffness.X.ToString(ggBasic.ni) +
                    ", " + mSupportStiffness.Y.ToString(ggBasic.ni) + ", " + mSupportStiffness.Z.ToString(ggBasic.ni) + ", " + mSupportStiffness.XX.ToString(ggBasic.ni) +
                    ", " + mSupportStiffness.YY.ToString(ggBasic.ni) + ", " + mSupportStiffness.ZZ.ToString(ggBasic.ni);
            else
                return "";
        }

        public override string genName()
        {
            // With no name, the layer name and ID are used, for example "<layer>_12".
            if (!string.IsNullOrEmpty(Name))
                return Name;
            return StructureModel.mLayerName + "_" + ID;
        }

        public override string genNamePref()
        {
            return StructureModel.mLayerName + "_";
        }

        internal virtual bool rhDraw()
        {
            bool ghgen;
            ghgen = GlobalSettings.Current.bSharedDatabase;

            // With a shared database, only nodes marked CHANGED are redrawn, and the method
            // returns false for the rest.
            if (ghgen && Status != STATUS.CHANGED)
                return false;

            // Removing the old object first keeps a single Rhino point per node.
            RhinoObject rhobj = RhinoDoc.ActiveDoc.Objects.Find(Guid);
            if (rhobj != null)
                RhinoDoc.ActiveDoc.Objects.Delete(rhobj.Id, true);

            Point3d pt = mPt;

            // mPt is in model space, so it is transformed before being added to the CAD document.
            pt.Transform(GGRhino.GGRhino.mXformToCAD); // convert to CAD units and coordinate system

            ObjectAttributes atts = RhinoDoc.ActiveDoc.CreateDefaultAttributes();
            atts.LayerIndex = ProjectContext.layers.mLayerNodes.LayerIndex;

            if (this.mColor != System.Drawing.Color.Empty)
            {
                atts.ColorSource = ObjectColorSource.ColorFromObject;
                atts.ObjectColor = this.mColor;
            }

            setObjectAtts(atts);

            // Marks the object with the key under mGHgenKey.
            atts.SetUserString(mGHgenKey, "r");

            // The new object's id becomes the node's link, which is what later mModelPt updates
            // use to find it.
            Guid = RhinoDoc.ActiveDoc.Objects.AddPoint(pt, atts);
            mRhDrawn = true;

            return true;
        }

        public override bool deleteObj(bool removeHigher)
        {
            // The linked node in the points view is removed before the base deletion runs. Both
            // overloads do this.
            if (ProjectContext != null)
                ProjectContext.mModelPointsModelView.deleteLinkedNode(ID, false);
            return base.deleteObj(removeHigher);
        }

        public override bool deleteObj()
        {
            if (ProjectContext != null)
                ProjectContext.mModelPointsModelView.deleteLinkedNode(ID, false);
            return base.deleteObj();
        }

        private String restrString(StructNodeRestraint r)
        {
            // The compact form has no separators, for example "rrrfff".
            return (r.X ? "r" : "f") + (r.Y ? "r" : "f") + (r.Z ? "r" : "f") + (r.XX ? "r" : "f") + (r.YY ? "r" : "f") + (r.ZZ ? "r" : "f");
        }
        internal bool constrExists()
        {
            // Only translational restraints count. A node with only rotations restrained returns
            // false.
            if (mRestraint != null && (mRestraint.X || mRestraint.Y || mRestraint.Z))
                return true;
            return false;
        }

        /// <summary>
        /// Returns false when the id is already present, leaving the list unchanged.
        /// </summary>
        internal bool addRefElem(int ID)
        {
            if (mRefElems.Contains(ID))
                return false;
            else
                mRefElems.Add(ID);
            return true;
        }

        internal bool remRefElem(int ID)
        {
            return mRefElems.Remove(ID);
        }

        internal bool addRefCrossSect(int ID)
        {
            if (mRefCrossSects.Contains(ID))
                return false;
            else
                mRefCrossSects.Add(ID);
            return true;
        }

        internal bool remRefCrossSect(int ID)
        {
            return mRefCrossSects.Remove(ID);
        }


        internal bool addRefConstrPlane(int ID)
        {
            if (mRefConstrPlanes.Contains(ID))
                return false;
            else
                mRefConstrPlanes.Add(ID);
            return true;
        }

        internal bool remRefConstrPlane(int ID)
        {
            return mRefConstrPlanes.Remove(ID);
        }

        internal bool addRefAction(int ID)
        {
            if (mRefActions.Contains(ID))
                return false;
            else
                mRefActions.Add(ID);
            return true;
        }

        internal bool remRefAction(int ID)
        {
            return mRefActions.Remove(ID);
        }

        internal IfcStructuralPointConnection toIfcConnection(STPModelData m, IfcStructuralAnalysisModel a, List<int> mGroups)
        {
            IfcBoundaryNodeCondition nc = null;

            // A boundary condition is made only when at least one of the six directions is
            // restrained. Otherwise the connection gets none.
            if ((mRestraint != null && (mRestraint.X || mRestraint.Y || mRestraint.Z ||
                mRestraint.XX || mRestraint.YY || mRestraint.ZZ)))
                nc = new IfcBoundaryNodeCondition(m, Name, new IfcTranslationalStiffnessSelect(mRestraint.X),
                    new IfcTranslationalStiffnessSelect(mRestraint.Y), new IfcTranslationalStiffnessSelect(mRestraint.Z), new IfcRotationalStiffnessSelect(mRestraint.XX),
                    new IfcRotationalStiffnessSelect(mRestraint.YY), new IfcRotationalStiffnessSelect(mRestraint.ZZ), mGroups);

            Point3d pt = mPt;
            mIfcConnection = new IfcStructuralPointConnection(a, pt, nc, null, ID, mGroups)
            {
                Guid = Guid,
                Name = Name,
                Description = ID.ToString()
            };
            return mIfcConnection;
        }

        /// <summary>
        /// The node's connection in the IFC structural analysis model (kept in mIfcPointConnection;
        /// its step id is added to ids), with a support condition fixing its restrained directions
        /// when it has any; none for a dummy node when IgnoreDummyElements is set.
        /// </summary>
        internal ZenviNia.Ifc.IfcStructuralPointConnection getIfcStructuralConnection(ZenviNia.Ifc.IfcStructuralAnalysisModel a, StructureAnalysisModel.ConvertToIfcOptions options, List<int> ids)
        {
            // With IgnoreDummyElements set, a dummy node gets no connection and its stored one is
            // cleared.
            if (mDummy && options.IgnoreDummyElements)
                return mIfcPointConnection = null;
            StructNodeRestraint r = mRestraint;
            // Same rule as toIfcConnection: a condition exists only if some direction is
            // restrained.
            ZenviNia.Ifc.IfcBoundaryNodeCondition nc = r != null && (r.X || r.Y || r.Z || r.XX || r.YY || r.ZZ) ? new ZenviNia.Ifc.IfcBoundaryNodeCondition(a.Database, Name, r.X, r.Y, r.Z, r.XX, r.YY, r.ZZ) : null;
            mIfcPointConnection = new ZenviNia.Ifc.IfcStructuralPointConnection(a, mPt, nc, ID) { Name = Name, Description = ID.ToString() };
            // An empty Guid leaves the connection with its own id.
            if (Guid != Guid.Empty)
                mIfcPointConnection.Guid = Guid;
            ids.Add(mIfcPointConnection.StepId);
            return mIfcPointConnection;
        }

        internal StructSlaveSpatialFrameAssoc smotnToMembr(int mID)
        {
            foreach (int iMembr in mRefActions)
            {
                // Ids in mRefActions index the slave association table. The first association
                // holding mID is returned, or null if none does.
                StructSlaveSpatialFrameAssoc sss = ProjectContext.ModelRegistry.astsfaStructSlaveMembr[iMembr];
                if (sss != null && sss.hasNode(mID))
                    return sss;
            }
            return null;
        }

        internal StructMasterSpatialNodeAssoc smemToNode(int nID)
        {
            foreach (int iNode in mRefConstrPlanes)
            {
                // Ids in mRefConstrPlanes index the master association table, searched the same
                // way.
                StructMasterSpatialNodeAssoc sms = ProjectContext.ModelRegistry.asmsnaStructMastrNode[iNode];
                if (sms != null && sms.hasNode(nID))
                    return sms;
            }
            return null;
        }

        /// <summary>
        /// The attribute set that updateAtts copies onto a node. Its restraint and support are
        /// duplicated there, not shared.
        /// </summary>
        public class StructNodeAtts : IStructNodeAtts
        {
            StructNodeRestraint mRestraint;

            StructNodeSupport mSupportStiffness;

            internal int mConstraintAxis;

            internal int mLoadCase;

            /// <summary>
            /// Defaults to 1, and the constructor replaces it with its loadCaseFlag argument.
            /// </summary>
            internal int mLoadCaseFlag = 1;
            internal Plane mPlane = Plane.Unset;
            Color col;
            string name = "";
            internal StructNodeAtts(Color col, StructNodeRestraint Restraint, StructNodeSupport SupportStiffness,string name, int consstrAx, int loadCaseFlag)
            {
                this.col = col;
                mRestraint = Restraint;
                mSupportStiffness = SupportStiffness;
                this.name = name;
                this.mConstraintAxis = consstrAx;
                this.mLoadCaseFlag = loadCaseFlag;
            }

            public Color Color
            {
                get { return col; }
                set { col = value; }
            }
            public int ConstraintAxis
            {
                get { return mConstraintAxis; }
                set { mConstraintAxis = value; }
            }
            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            public StructNodeRestraint Restraint
            {
                get { return mRestraint; }
                set { mRestraint = value; }
            }
            public StructNodeSupport SupportStiffness
            {
                get { return mSupportStiffness; }
                set { mSupportStiffness = value; }
            }

        }
    }
}
