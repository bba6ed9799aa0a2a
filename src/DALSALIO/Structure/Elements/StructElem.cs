/*
 * Models one element of a structural analysis model (a frame, area, volume or mass) as node IDs
 * that are looked up in ProjectContext.ModelRegistry.Nodes whenever geometry is needed. Centre
 * lines, local axis planes and solids are built on demand from those node points plus per-node
 * offsets, then moved to document units with GGRhino.mXformToCAD. ToBaseString and initFromFields
 * write and read one comma-separated record in the same field order. rhCLDraw draws the centre
 * line and keeps its document ID in Guid. rhDraw3d links solids to that ID and merges consecutive
 * frames by ID into runs; the IFC methods write building elements and structural members.
 */
namespace ZenviNia.Structure.Elements
{
    using ETABSv1;
    // using GGD;
    using ZenviNia.Structure.Props;
    using ZenviNia.Geometry;
    using ZenviNia.GGRhino;
    using ZenviNia.IFC;
    using ZenviNia.Structure;
    using ZenviNia.Structure.Props;
    using ZenviNia.Structure.SAP;
    // using IgCore;
    using Rhino;
    using Rhino.Collections;
    using Rhino.DocObjects;
    using Rhino.Geometry;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    /// <summary>
    /// A structural element whose geometry is not stored for itself, apart from mCL. The node IDs,
    /// offsets, releases and orientation rules below feed every curve, plane, mesh and solid it
    /// returns. The element keeps two document links: Guid for its centre-line object and mUuid3d,
    /// from StructObj, for its solid. Every element of one drawn run ends up with the same mUuid3d.
    /// </summary>
    [Serializable]
    public class StructElem : StructObj, IStructElement
    {
        /// <summary>
        /// Stored centre line in element units. When it is not null, getCentLine and getLine use it
        /// instead of the nodes, and createAreaBrep uses it as an area's outline. The Curve setter
        /// converts a document-unit curve before storing it here.
        /// </summary>
        public Curve mCL;
        protected static string mDefaultRelese;
        /// <summary>
        /// Node IDs into ProjectContext.ModelRegistry.Nodes, in element order: start and end for a
        /// frame, corners in loop order for an area, and bottom then top corners for a volume, as
        /// createVolumeBrep reads them. In the fourth corner, a repeat of a neighbouring corner's
        /// ID (and, for createPlanarFace, a zero) marks a triangle.
        /// </summary>
        internal int[] mNodes;
        /// <summary>
        /// Key of the element's property: a section in ModelRegistry.Sections for frames, or an
        /// entry in Props2D for areas, depending on mElemType.
        /// </summary>
        internal int mPropID;
        /// <summary>
        /// ID of a node whose point fixes a frame's local axes. getOrientation reads it only when
        /// it is greater than zero, so zero means no orientation node.
        /// </summary>
        internal int mOrientNode;
        /// <summary>
        /// Number of corners actually used when greater than zero; zero means the whole mNodes
        /// array counts. Face, getCentroid, createAreaBrep and rhDraw3d read it. The plane methods
        /// treat a value of 1 to 3 as a triangle even when mNodes has four slots.
        /// </summary>
        internal int mNodeCount;
        internal int mCode;
        /// <summary>
        /// Extra turn of the local axes in degrees; every use converts it with π/180. RotationAngle
        /// and OrientAngle both read and write this one field.
        /// </summary>
        private double mRotation;
        internal double mShellThickness;
        /// <summary>
        /// Offset vector per node, at the same index as mNodes, added to the node point before
        /// geometry is built. An entry equal to Vector3d.Unset is skipped, while a zero vector
        /// simply adds nothing.
        /// </summary>
        internal Vector3d[] mOffsets;
        /// <summary>
        /// End releases: index 0 for a frame's start and 1 for its end. setAtts always makes two
        /// entries, and createIfcElement turns each one into a boundary condition.
        /// </summary>
        internal StructElementRelease[] mReleases;
        /// <summary>
        /// Stored and written to the record, but the sweeps and extrusions here use getInsertPoint,
        /// which returns CENTROID in this class whatever this field holds.
        /// </summary>
        internal InsertPoint mInsertPoint;
        /// <summary>
        /// Cardinal point of the section on the member line, as the analysis program keeps it.
        /// </summary>
        internal SAPSect.Cardinal CardinalPoint = SAPSect.Cardinal.MID;
        /// <summary>
        /// Direction handed to ElementGeometry.calcPlane. setOrientationPoint sets it only for the
        /// span of one getOrientation call and resets it to Unset afterwards.
        /// </summary>
        internal Vector3d mOrientVector;
        /// <summary>
        /// Explicit end points in element units. When mStartPt is valid, getCentLine and getLine
        /// use these points instead of looking up nodes, and an Unset mEndPt then gives no line.
        /// </summary>
        internal Point3d mStartPt;
        internal Point3d mEndPt;
        protected double mOffset;
        protected POS mPos;
        /// <summary>
        /// Extra transform applied to section geometry before or after it is placed on the element;
        /// a translation by zero is the identity. Frames whose values differ are never merged into
        /// one run by the continuation tests.
        /// </summary>
        protected Transform mSectTransform;
        protected Vector3d mNorm;
        /// <summary>
        /// These fields, together with mVerticalDirection, are the rules calcPlane uses to choose
        /// local axes for vertical and non-vertical frames. Every constructor sets the same
        /// defaults, and the copy constructor copies them.
        /// </summary>
        protected AXIS mOrientionAxisWhenVertical;
        protected Vector3d mDefaultDirectionWhenNonVertical;
        protected Vector3d mVerticalDirection;
        protected Vector3d mDefaultDirectionWhenVertical;
        protected AXIS mOrientationAxisWhenNonVertical;
        /// <summary>
        /// Kind of element. CURVE is the enum's first value, so an element whose type is never set
        /// counts as a frame, as happens after Parse.
        /// </summary>
        internal ELEMTYPE mElemType;
        /// <summary>
        /// Structural member made by createIfcElement for the older IFC path. It is separate from
        /// mIfcStructuralMember, which ToIfcStructuralMember fills.
        /// </summary>
        internal IfcStructuralMember mIfcStructMember;
        /// <summary>
        /// Boundary conditions shared by every element. getEndCondition creates them on first use
        /// with the writer data of that first call, and the static constructor starts them as null.
        /// </summary>
        internal static IfcBoundaryNodeCondition sEndRelease;
        internal static IfcBoundaryNodeCondition sHingedRelease;
        /// <summary>
        /// A building element already made for this frame. When it is set, createIfcElement returns
        /// it and only adds a structural member to it.
        /// </summary>
        internal IfcBuildingElement mIfcElement;
        /// <summary>
        /// The element's member in the IFC structural analysis model being written.
        /// </summary>
        internal ZenviNia.Ifc.IfcStructuralMember mIfcStructuralMember;

        /// <summary>
        /// Builds an element from the interface: elem must be a StructObj or the cast throws. The
        /// base copies the StructObj part, and only the two end nodes and the property are taken
        /// over. mElemType therefore stays CURVE, and offsets, releases and rotation stay unset.
        /// </summary>
        public StructElem(IStructElement elem) : base((StructObj)elem)
        {
            // Identity section transform and Unset orientation values, repeated in every
            // constructor, so the orientation code sees no override until one is assigned.
            this.mSectTransform = Transform.Translation(0.0, 0.0, 0.0);
            this.mNorm = Vector3d.Unset;
            this.mOrientionAxisWhenVertical = AXIS.Y;
            this.mDefaultDirectionWhenNonVertical = Vector3d.ZAxis;
            this.mVerticalDirection = Vector3d.ZAxis;
            this.mDefaultDirectionWhenVertical = Vector3d.XAxis;
            this.mOrientationAxisWhenNonVertical = AXIS.Z;
            this.mOrientVector = Vector3d.Unset;
            this.mStartPt = Point3d.Unset;
            this.mEndPt = Point3d.Unset;
            this.mNodes = new int[2];
            this.mNodes[0] = elem.NodeA;
            this.mNodes[1] = elem.NodeB;
            this.mPropID = elem.PropID;
        }

        public Mesh Face
        {
            get
            {
                // Only areas have a face. The corner count is mNodeCount when set, else the array
                // length.
                if (this.mElemType != ELEMTYPE.AREA)
                {
                    return null;
                }
                if (this.mNodes == null)
                {
                    return null;
                }
                int length = this.mNodes.GetUpperBound(0) + 1;
                int num3 = length;
                if (this.mNodeCount > 0)
                {
                    num3 = this.mNodeCount;
                }
                // A fourth corner equal to the first or third turns the quad into a triangle:
                // nodes {5, 6, 7, 7} give the face 5, 6, 7.
                if ((num3 == 4) && ((this.mNodes[3] == this.mNodes[0]) || (this.mNodes[3] == this.mNodes[2])))
                {
                    num3 = 3;
                }
                Mesh mesh = new Mesh();
                for (int i = 0; i < num3; i++)
                {
                    // A missing node cancels the whole face, because AddFace below indexes
                    // vertices 0 to 3 on the assumption that every corner was added.
                    StructNode node = ProjectContext.ModelRegistry.Nodes[this.mNodes[i]];
                    if (node == null)
                    {
                        return null;
                    }
                    mesh.Vertices.Add(node.mModelPt);
                }
                if (num3 == 3)
                {
                    mesh.Faces.AddFace(0, 1, 2);
                }
                else
                {
                    mesh.Faces.AddFace(0, 1, 2, 3);
                }
                // Vertices are node points in element units, so the finished mesh is moved into
                // document units.
                mesh.Transform(GGRhino.mXformToCAD);
                return mesh;
            }
        }

        public Curve Curve
        {
            get
            {
                // getCentLine always returns a new curve, so transforming it here leaves mCL
                // unchanged.
                Curve centLine = this.getCentLine();
                if (centLine == null)
                {
                    return null;
                }
                centLine.Transform(GGRhino.mXformToCAD);
                return centLine;
            }
            set
            {
                if (value == null)
                {
                    this.mCL = null;
                    return;
                }
                Curve curve = value;
                // The setter stores a duplicate, so later edits to the caller's curve do not move
                // this element. The duplicate receives mXformFromCAD, the inverse of the transform
                // that the getter applies to its copy.
                this.mCL = curve.DuplicateCurve();
                this.mCL.Transform(GGRhino.mXformFromCAD);
            }
        }

        public Mesh MeshRep
        {
            get
            {
                // getMeshRep builds a new mesh on each call, so the conversion does not touch
                // stored data; a null result is passed through.
                Mesh meshRep = this.getMeshRep();
                if (meshRep != null)
                {
                    meshRep.Transform(GGRhino.mXformToCAD);
                }
                return meshRep;
            }
        }

        public int NodeA
        {
            get
            {
                // NodeA and NodeB read slots 0 and 1 of whatever node array the element has, so on
                // an area they are its first two corners.
                return this.mNodes[0];
            }
            set
            {
                this.mNodes[0] = value;
            }
        }

        public int NodeB
        {
            get
            {
                return this.mNodes[1];
            }
            set
            {
                this.mNodes[1] = value;
            }
        }

        public virtual int OrientNode
        {
            get
            {
                return this.mOrientNode;
            }
            set
            {
                this.mOrientNode = value;
            }
        }

        /// <summary>
        /// Virtual, while OrientAngle below reads the same field directly, so an override of this
        /// property does not change what OrientAngle returns.
        /// </summary>
        public virtual double RotationAngle
        {
            get
            {
                return this.mRotation;
            }
            set
            {
                this.mRotation = value;
            }
        }

        public int PropID
        {
            get
            {
                return this.mPropID;
            }
            set
            {
                this.mPropID = value;
            }
        }

        public int GroupID
        {
            get
            {
                return base.mGroupID;
            }
            set
            {
                base.mGroupID = value;
            }
        }

        /// <summary>
        /// Local Z axis in element units. For an element without a valid orientation, this is the Z
        /// axis of Plane.Unset.
        /// </summary>
        public Vector3d OrientZ
        {
            get
            {
                return this.getOrientation().ZAxis;
            }
        }

        internal double OrientAngle
        {
            get
            {
                return this.mRotation;
            }
            set
            {
                this.mRotation = value;
            }
        }

        /// <summary>
        /// The base version writes nothing and reports false. BakeToModel calls it with the bake's
        /// length scale.
        /// </summary>
        internal virtual bool updateCOM(cSapModel model, double scaleFac)
        {
            return false;
        }

        /// <summary>
        /// Copy constructor. The node array, centre line, releases and offsets are duplicated, so
        /// editing the copy does not move the source. Vectors are rebuilt from their components,
        /// and mSectTransform, a struct, is copied by value. The start and end points from a
        /// replace the Unset values set just above.
        /// </summary>
        internal StructElem(StructElem a) : base(a)
        {
            this.mSectTransform = Transform.Translation(0.0, 0.0, 0.0);
            this.mNorm = Vector3d.Unset;
            this.mOrientionAxisWhenVertical = AXIS.Y;
            this.mDefaultDirectionWhenNonVertical = Vector3d.ZAxis;
            this.mVerticalDirection = Vector3d.ZAxis;
            this.mDefaultDirectionWhenVertical = Vector3d.XAxis;
            this.mOrientationAxisWhenNonVertical = AXIS.Z;
            this.mOrientVector = Vector3d.Unset;
            this.mStartPt = Point3d.Unset;
            this.mEndPt = Point3d.Unset;
            this.mElemType = a.mElemType;
            this.mPropID = a.mPropID;
            base.mGroupID = a.mGroupID;
            this.mNodes = new List<int>(a.mNodes).ToArray();
            this.mOrientNode = a.mOrientNode;
            this.mRotation = a.mRotation;
            this.mInsertPoint = a.mInsertPoint;
            this.mStartPt = a.mStartPt;
            this.mEndPt = a.mEndPt;
            // A null centre line stays null, so the copy also falls back to its nodes.
            if (a.mCL != null)
            {
                this.mCL = a.mCL.DuplicateCurve();
            }
            this.mCode = a.mCode;
            // Each release is duplicated through StructElementRelease.Duplicate, and the new array
            // has the same length as the source's.
            if (a.mReleases != null)
            {
                int num = a.mReleases.GetUpperBound(0);
                this.mReleases = new StructElementRelease[num + 1];
                for (int i = 0; i <= num; i++)
                {
                    this.mReleases[i] = a.mReleases[i].Duplicate();
                }
            }
            this.mOrientionAxisWhenVertical = a.mOrientionAxisWhenVertical;
            this.mOrientationAxisWhenNonVertical = a.mOrientationAxisWhenNonVertical;
            this.mVerticalDirection = new Vector3d(a.mVerticalDirection.X, a.mVerticalDirection.Y, a.mVerticalDirection.Z);
            this.mDefaultDirectionWhenVertical = new Vector3d(a.mDefaultDirectionWhenVertical.X, a.mDefaultDirectionWhenVertical.Y, a.mDefaultDirectionWhenVertical.Z);
            this.mDefaultDirectionWhenNonVertical = new Vector3d(a.mDefaultDirectionWhenNonVertical.X, a.mDefaultDirectionWhenNonVertical.Y, a.mDefaultDirectionWhenNonVertical.Z);
            // An invalid orientation vector is stored as Unset, the value the rest of the class
            // uses when no vector applies.
            if (!a.mOrientVector.IsValid)
            {
                this.mOrientVector = Vector3d.Unset;
            }
            else
            {
                this.mOrientVector = new Vector3d(a.mOrientVector.X, a.mOrientVector.Y, a.mOrientVector.Z);
            }
            this.mShellThickness = a.mShellThickness;
            this.mOffset = a.mOffset;
            this.mNodeCount = a.mNodeCount;
            this.mSectTransform = a.mSectTransform;
            if (a.mOffsets != null)
            {
                int num2 = a.mOffsets.GetUpperBound(0);
                this.mOffsets = new Vector3d[num2 + 1];
                for (int j = 0; j <= num2; j++)
                {
                    this.mOffsets[j] = a.mOffsets[j];
                }
            }
            this.mShellThickness = a.mShellThickness;
            this.mNorm = a.mNorm;
            this.mPos = a.mPos;
        }

        /// <summary>
        /// Empty element for Parse: ID −1 and two distinct placeholder node IDs. initFromFields
        /// replaces the placeholders when the record lists at least one node.
        /// </summary>
        public StructElem() : base(-1, "")
        {
            this.mSectTransform = Transform.Translation(0.0, 0.0, 0.0);
            this.mNorm = Vector3d.Unset;
            this.mOrientionAxisWhenVertical = AXIS.Y;
            this.mDefaultDirectionWhenNonVertical = Vector3d.ZAxis;
            this.mVerticalDirection = Vector3d.ZAxis;
            this.mDefaultDirectionWhenVertical = Vector3d.XAxis;
            this.mOrientationAxisWhenNonVertical = AXIS.Z;
            this.mOrientVector = Vector3d.Unset;
            this.mStartPt = Point3d.Unset;
            this.mEndPt = Point3d.Unset;
            this.mNodes = new int[] { -1, -2 };
        }

        /// <summary>
        /// Frame with two end nodes. The delegated constructor already picks CURVE for two nodes,
        /// and the type is set to CURVE once more here.
        /// </summary>
        internal StructElem(int iID, int propID, int nodeA, int nodeB) : this(iID, propID, new int[] { nodeA, nodeB })
        {
            this.mElemType = ELEMTYPE.CURVE;
        }

        /// <summary>
        /// The array is kept, not copied, so the caller must not reuse it for another element. Two
        /// nodes make a frame and any other count makes an area; VOLUME and MASS are never chosen
        /// here.
        /// </summary>
        internal StructElem(int iID, int propID, int[] nodes) : base(iID, "")
        {
            this.mSectTransform = Transform.Translation(0.0, 0.0, 0.0);
            this.mNorm = Vector3d.Unset;
            this.mOrientionAxisWhenVertical = AXIS.Y;
            this.mDefaultDirectionWhenNonVertical = Vector3d.ZAxis;
            this.mVerticalDirection = Vector3d.ZAxis;
            this.mDefaultDirectionWhenVertical = Vector3d.XAxis;
            this.mOrientationAxisWhenNonVertical = AXIS.Z;
            this.mOrientVector = Vector3d.Unset;
            this.mStartPt = Point3d.Unset;
            this.mEndPt = Point3d.Unset;
            this.mPropID = propID;
            this.mNodes = nodes;
            this.mElemType = (nodes.Length == 2) ? ELEMTYPE.CURVE : ELEMTYPE.AREA;
        }

        /// <summary>
        /// Placeholder frame with property 1 and the placeholder node IDs −1 and −2.
        /// </summary>
        internal static StructElem createDummy(int iID)
        {
            return new StructElem(iID, 1, -1, -2);
        }

        /// <summary>
        /// Writes the record read back by Parse and initFromFields. It holds a leading 0, then ID,
        /// Guid (empty for Guid.Empty), Name, mSID and the dummy flag as 0 or 1. Next come the node
        /// list, property, group, code, orientation node, rotation, the offset and release lists,
        /// insert point and section transform. It ends with the two axis choices and three
        /// direction vectors. Each list is its count followed by its items; mElemType, mNodeCount
        /// and mShellThickness are not stored.
        /// </summary>
        internal override string ToBaseString()
        {
            int num2 = 0;
            string str = "";
            if (this.mNodes != null)
            {
                num2 = this.mNodes.GetUpperBound(0) + 1;
                for (int i = 0; i < num2; i++)
                {
                    // Nodes {3, 4} build ",3,4" here, which becomes "2,3,4" once the count is put
                    // in front below.
                    str = str + "," + this.mNodes[i];
                }
            }
            str = num2.ToString() + str;
            num2 = 0;
            string str2 = "";
            if (this.mOffsets != null)
            {
                num2 = this.mOffsets.GetUpperBound(0) + 1;
                for (int j = 0; j < num2; j++)
                {
                    Vector3d vectord = this.mOffsets[j];
                    str2 = str2 + "," + BasicOpenNurbs.VecToString(vectord);
                }
            }
            str2 = num2.ToString() + str2;
            num2 = 0;
            string str3 = "";
            if (this.mReleases != null)
            {
                num2 = this.mReleases.GetUpperBound(0) + 1;
                for (int k = 0; k < num2; k++)
                {
                    str3 = str3 + "," + this.mReleases[k].ToString();
                }
            }
            str3 = num2.ToString() + str3;
            // Parse splits the record at every comma, so Name and the vector and transform texts
            // must contain no commas for the fields to line up again. The rotation is written with
            // ggBasic.niDOT, the same format provider initFromFields reads it with.
            return string.Concat(new object[] { 
                "0,", ID, ",", (Guid == Guid.Empty) ? "" : Guid.ToString(), ",", Name, ",", this.mSID, ",", Convert.ToInt16(this.mDummy), ",", str, ",", this.mPropID, 
                ",", base.mGroupID, ",", this.mCode, ",", this.mOrientNode, ",", this.mRotation.ToString(ggBasic.niDOT), ",", str2, ",", str3, 
                ",", this.mInsertPoint.ToString(), ",", BasicOpenNurbs.XFormToString(this.mSectTransform), ",", (int) this.mOrientionAxisWhenVertical, ",", (int) this.mOrientationAxisWhenNonVertical, 
                ",", BasicOpenNurbs.VecToString(this.mVerticalDirection), ",", BasicOpenNurbs.VecToString(this.mDefaultDirectionWhenVertical), ",", BasicOpenNurbs.VecToString(this.mDefaultDirectionWhenNonVertical)
             });
        }

        /// <summary>
        /// ToString gives the full stored record, not a display name.
        /// </summary>
        public override string ToString()
        {
            return this.ToBaseString();
        }

        /// <summary>
        /// Only a record starting with "0," is read; anything else gives null. The element starts
        /// from the default constructor, so its type is CURVE and fields outside the record keep
        /// their defaults.
        /// </summary>
        internal static StructElem Parse(string str, StructureModel sm)
        {
            if (str.StartsWith("0,"))
            {
                string[] strArray = str.Split(",".ToCharArray());
                StructElem elem = new StructElem();
                elem.initFromFields(strArray);
                return elem;
            }
            return null;
        }

        /// <summary>
        /// Reads fields in the order ToBaseString writes them, with num7 as the cursor after the
        /// fixed head of six fields. For "0,7,,B1,s,0,2,3,4,…", the node count 2 at field 6 gives
        /// nodes 3 and 4 from fields 7 and 8, and the property ID is then read from field 9.
        /// </summary>
        protected override void initFromFields(string[] fields)
        {
            int num7 = 6;
            ID = int.Parse(fields[1]);
            if (!string.IsNullOrEmpty(fields[2]))
            {
                // A Guid text that cannot be parsed is ignored, and the element keeps the Guid it
                // already had.
                try
                {
                    Guid = new Guid(fields[2]);
                }
                catch (Exception)
                {
                }
            }
            Name = fields[3];
            base.mSID = fields[4];
            base.mDummy = Convert.ToBoolean(int.Parse(fields[5]));
            // Each list loop advances the cursor in its increment clause and the item index in its
            // body, so a list of n items moves num7 on by n. A count of zero reads nothing and
            // leaves the existing array in place.
            int length = int.Parse(fields[num7++]);
            if (length > 0)
            {
                this.mNodes = new int[length];
                for (int i = 0; i < length; num7++)
                {
                    this.mNodes[i] = int.Parse(fields[num7]);
                    i++;
                }
            }
            this.mPropID = int.Parse(fields[num7++]);
            base.mGroupID = int.Parse(fields[num7++]);
            this.mCode = int.Parse(fields[num7++]);
            this.mOrientNode = int.Parse(fields[num7++]);
            // The rotation is read with the same format provider it was written with, not the
            // current culture.
            this.mRotation = double.Parse(fields[num7++], ggBasic.niDOT);
            length = int.Parse(fields[num7++]);
            if (length > 0)
            {
                this.mOffsets = new Vector3d[length];
                for (int j = 0; j < length; num7++)
                {
                    this.mOffsets[j] = BasicOpenNurbs.VecFromString(fields[num7]);
                    j++;
                }
            }
            length = int.Parse(fields[num7++]);
            if (length > 0)
            {
                this.mReleases = new StructElementRelease[length];
                for (int k = 0; k < length; num7++)
                {
                    // Each release is a text of at least six characters, as StructElementRelease
                    // writes it.
                    this.mReleases[k] = StructElementRelease.Parse(fields[num7]);
                    k++;
                }
            }
            // The insert point is stored by its enum name and read back with Enum.Parse. The two
            // axis choices are stored as integers and cast back.
            this.mInsertPoint = (InsertPoint) Enum.Parse(typeof(InsertPoint), fields[num7++]);
            this.mSectTransform = BasicOpenNurbs.XFormFromString(fields[num7++]);
            this.mOrientionAxisWhenVertical = (AXIS) int.Parse(fields[num7++]);
            this.mOrientationAxisWhenNonVertical = (AXIS) int.Parse(fields[num7++]);
            this.mVerticalDirection = BasicOpenNurbs.VecFromString(fields[num7++]);
            this.mDefaultDirectionWhenVertical = BasicOpenNurbs.VecFromString(fields[num7++]);
            this.mDefaultDirectionWhenNonVertical = BasicOpenNurbs.VecFromString(fields[num7++]);
        }

        /// <summary>
        /// True when nodeID appears anywhere in mNodes, for frames and areas alike.
        /// </summary>
        internal bool hasNode(int nodeID)
        {
            for (int i = 0; i < this.mNodes.Length; i++)
            {
                int num2 = this.mNodes[i];
                if (num2 == nodeID)
                {
                    return true;
                }
            }
            return false;
        }

        internal virtual string[] getDataForListSearch()
        {
            return null;
        }

        /// <summary>
        /// Neighbours of nodeID along the element. A frame or mass gives the other end; an area
        /// gives the two corners beside it in loop order, previous first. The result is null when
        /// the node is not on the element, and always null for a volume.
        /// </summary>
        internal List<int> getConnectedNodes(int nodeID)
        {
            switch (this.mElemType)
            {
                case ELEMTYPE.CURVE:
                case ELEMTYPE.MASS:
                    // For a frame with nodes {8, 9}, node 8 gives {9} and node 9 gives {8}.
                    if ((this.mNodes != null) && (this.mNodes[0] == nodeID))
                    {
                        return new List<int> { this.mNodes[1] };
                    }
                    if ((this.mNodes != null) && (this.mNodes[1] == nodeID))
                    {
                        int[] collection = new int[1];
                        collection[0] = this.mNodes[0];
                        return new List<int>(collection);
                    }
                    break;

                case ELEMTYPE.AREA:
                    if (this.mNodes != null)
                    {
                        // Three slots, or a third corner repeated in the fourth slot, are handled
                        // as the triangle 0, 1, 2.
                        if ((this.mNodes.GetUpperBound(0) == 2) || (this.mNodes[2] == this.mNodes[3]))
                        {
                            if (this.mNodes[0] == nodeID)
                            {
                                return new List<int> { this.mNodes[2], this.mNodes[1] };
                            }
                            if (this.mNodes[1] == nodeID)
                            {
                                return new List<int> { this.mNodes[0], this.mNodes[2] };
                            }
                            if (this.mNodes[2] == nodeID)
                            {
                                return new List<int> { this.mNodes[1], this.mNodes[0] };
                            }
                            break;
                        }
                        // For the quad {1, 2, 3, 4}, node 1 gives {4, 2} and node 3 gives {2, 4}.
                        if (this.mNodes[0] == nodeID)
                        {
                            return new List<int> { this.mNodes[3], this.mNodes[1] };
                        }
                        if (this.mNodes[1] == nodeID)
                        {
                            return new List<int> { this.mNodes[0], this.mNodes[2] };
                        }
                        if (this.mNodes[2] == nodeID)
                        {
                            return new List<int> { this.mNodes[1], this.mNodes[3] };
                        }
                        if (this.mNodes[3] == nodeID)
                        {
                            return new List<int> { this.mNodes[2], this.mNodes[0] };
                        }
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// Sets the offset at index Pos, growing the array to Pos + 1 while keeping earlier
        /// entries. New slots hold the zero vector, not Unset, so they add nothing to the geometry.
        /// The result is always false.
        /// </summary>
        public bool addOffsets(Vector3d Offset, int Pos)
        {
            if (this.mOffsets == null)
            {
                this.mOffsets = new Vector3d[Pos + 1];
            }
            if (this.mOffsets.GetUpperBound(0) < Pos)
            {
                Vector3d[] destinationArray = new Vector3d[Pos + 1];
                this.mOffsets.CopyTo(destinationArray, 0);
                this.mOffsets = destinationArray;
            }
            this.mOffsets[Pos] = Offset;
            return false;
        }

        /// <summary>
        /// Reverses the element's direction in place. A frame swaps its ends, a three-slot area
        /// swaps corners 1 and 2, and a larger area keeps corner 0 and reverses the rest; volumes
        /// are refused. Only node order changes: offsets and releases stay at their indices.
        /// </summary>
        public bool flipElem()
        {
            int length = this.mNodes.GetUpperBound(0);
            switch (length)
            {
                case 1:
                {
                    int num2 = this.mNodes[0];
                    this.mNodes[0] = this.mNodes[1];
                    this.mNodes[1] = num2;
                    return true;
                }
                case 2:
                {
                    int num4 = this.mNodes[1];
                    this.mNodes[1] = this.mNodes[2];
                    this.mNodes[2] = num4;
                    return true;
                }
            }
            if (this.mElemType == ELEMTYPE.VOLUME)
            {
                return false;
            }
            if (length > 2)
            {
                // For {1, 2, 3, 4}, length is 3 and one swap of slots 1 and 3 gives {1, 4, 3, 2},
                // the same loop walked the other way from corner 1.
                int num6 = length / 2;
                for (int i = 0; i < num6; i++)
                {
                    int num5 = this.mNodes[i + 1];
                    this.mNodes[i + 1] = this.mNodes[length - i];
                    this.mNodes[length - i] = num5;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes display and naming attributes from the input step. With no attributes, only the
        /// name is set: the ID, with an "x" in front when prefixed names are in use.
        /// </summary>
        internal virtual void setAtts(StructCurveElemAtts atts)
        {
            if (atts == null)
            {
                Name = String.Concat(new object[] {ProjectContext.mUsePrefixedNames ? "x" : "", ID});
                return;
            }

            mColor = atts.mCol;

            base.mGroupID = atts.mGroup;

            // A prefixed name is "x" + ID, followed by "." and the given name when there is one,
            // so ID 12 with name B1 gives "x12.B1".
            if (ProjectContext.mUsePrefixedNames)
            {
                Name = String.Concat(new object[] {"x", ID, (atts != null) && !string.IsNullOrEmpty(atts.mName) ? ("." + atts.mName) : ""});
            }
            else if (!string.IsNullOrEmpty(atts.mName))
            {
                // Without prefixes, the given name is kept unless another element already has it,
                // in which case the ID goes in front: ID 12 asking for B1, taken elsewhere, gets
                // "12.B1". If this element already holds the name, it is left as it is.
                StructElem j2 = ProjectContext.ModelRegistry.Elements2.getByName(atts.mName);
                if (j2 == null)
                {
                    Name = atts.mName;
                }
                else if ((object) j2 != this)
                {
                    Name = String.Concat(new object[] {ID, ".", atts.mName});
                }
            }
            else
            {
                Name = ID.ToString();
            }

            mDummy = atts.mDummy;
            CardinalPoint = atts.mCardinal;

            // Offsets are made only when either end moves by more than 0.0005. An invalid vector
            // leaves that end's slot at zero.
            if ((atts.mOA.Length > 0.0005) || (atts.mOB.Length > 0.0005))
            {
                this.mOffsets = new Vector3d[2];
                if (atts.mOA.IsValid)
                {
                    this.mOffsets[0] = atts.mOA;
                }
                if (atts.mOB.IsValid)
                {
                    this.mOffsets[1] = atts.mOB;
                }
            }
            // The release objects are stored as given, not duplicated, so they are shared with
            // atts.
            this.mReleases = new StructElementRelease[2];

            this.mReleases[0] = atts.mRA;

            this.mReleases[1] = atts.mRB;
        }

        /// <summary>
        /// Short type letter used in generated names, as in the default genName form; the method is
        /// virtual.
        /// </summary>
        internal virtual string getType()
        {
            return "G";
        }

        internal virtual string getKeyWord()
        {
            return "ga";
        }

        /// <summary>
        /// Change-of-basis transform between world XY and the element's local plane, used to place
        /// section geometry built in world coordinates onto the element. Only the plane origin is
        /// scaled, so the axes keep their length. When there is no valid plane, the identity is
        /// returned.
        /// </summary>
        internal Transform getOrientationTransform(double scale)
        {
            Plane orientation = this.getOrientation();
            if (orientation != Plane.Unset)
            {
                orientation.Origin *= scale;
                if (orientation != Rhino.Geometry.Plane.Unset)
                {
                    return Transform.ChangeBasis(orientation, Rhino.Geometry.Plane.WorldXY);
                }
            }
            return Transform.Identity;
        }

        /// <summary>
        /// Turns a point into a rotation. With rotation, orientation node and vector cleared, it
        /// takes the default plane, then the plane whose direction points from the centre-line
        /// start to pt. It stores the angle between them in degrees plus orientAngle. The vector is
        /// then cleared again, so only mRotation keeps the choice and mOrientNode stays zero.
        /// </summary>
        internal double setOrientationPoint(Point3d pt, double orientAngle)
        {
            this.mOrientNode = 0;
            this.mRotation = 0.0;
            this.mOrientVector = Vector3d.Unset;
            Plane orientation = this.getOrientation();
            this.mOrientVector = pt - this.getCentLine().PointAtStart;
            Plane plane2 = this.getOrientation();
            this.mOrientVector = Vector3d.Unset;
            // calcAngleBetweenVectors gives radians, and × 180 / π converts them, so π/2 becomes
            // 90 before orientAngle is added.
            double num = (BasicOpenNurbs.calcAngleBetweenVectors(plane2.XAxis, orientation.YAxis, plane2.YAxis) * 180.0) / 3.1415926535897931;
            this.OrientAngle = num + orientAngle;
            return this.OrientAngle;
        }

        /// <summary>
        /// Reference point in document units. For a frame it is not the midpoint but the point 30 %
        /// of the length along the chord from the start, so a line from (0,0,0) to (10,0,0) gives
        /// (3,0,0). Other elements average their corner points.
        /// </summary>
        internal Point3d getCentroid()
        {
            if (this.mElemType == ELEMTYPE.CURVE)
            {
                Curve centLine = this.getCentLine();
                if (centLine == null)
                {
                    // A frame without a centre line returns the origin.
                    return new Point3d();
                }
                centLine.Transform(GGRhino.mXformToCAD);
                Vector3d vectord = centLine.PointAtEnd - centLine.PointAtStart;
                vectord.Unitize();
                double length = centLine.GetLength();
                vectord = vectord * (length * 0.3);
                return (centLine.PointAtStart + vectord);
            }
            // The divisor counts every corner even when its node is missing, so a missing node
            // pulls the average toward the origin. Corners (0,0,0), (3,0,0) and (0,3,0) with scale
            // 1 give (1,1,0).
            int num2 = this.mNodeCount;
            if (num2 <= 0)
            {
                num2 = this.mNodes.GetUpperBound(0) + 1;
            }
            Point3d zero = new Point3d();
            for (int i = 0; i < num2; i++)
            {
                StructNode node = ProjectContext.ModelRegistry.Nodes[this.mNodes[i]];
                if (node != null)
                {
                    zero += node.mModelPt;
                }
            }
            double num4 = GGRhino.mScaleToCAD / ((double) num2);
            return new Point3d((num4 * zero.X), (num4 * zero.Y), (num4 * zero.Z));
        }

        /// <summary>
        /// Sets the rotation from a direction. mRotation takes orientAngle first, so an invalid
        /// direction still sets it before false is returned. An area adds the angle
        /// calcAngleBetweenVectors gives for its Z and X axes and the direction. A frame is passed
        /// to setOrientationPoint with the point one unit along the direction from its start.
        /// </summary>
        internal bool setOrientationVector(Vector3d direction, double orientAngle)
        {
            this.mRotation = orientAngle;
            if (!direction.IsValid)
            {
                return false;
            }
            Plane orientation = this.getOrientation();
            Vector3d dir = direction;
            dir.Unitize();
            if (this.mElemType == ELEMTYPE.AREA)
            {
                this.mRotation = ((BasicOpenNurbs.calcAngleBetweenVectors(orientation.ZAxis, orientation.XAxis, dir) * 180.0) / 3.1415926535897931) + orientAngle;
                return true;
            }
            if (this.mElemType == ELEMTYPE.CURVE)
            {
                Curve centLine = this.getCentLine();
                this.setOrientationPoint(centLine.PointAtStart + dir, orientAngle);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Local plane of an area from its corner points plus offsets. The normal is the cross
        /// product of the two diagonals: for the square (0,0,0), (1,0,0), (1,1,0), (0,1,0),
        /// diagonals (1,1,0) and (−1,1,0) give +Z. For a triangle pt3 is pt0, so the second
        /// diagonal is the edge from corner 1 back to corner 0.
        /// </summary>
        internal Plane getAreaPlane(bool option)
        {
            if (this.mElemType != ELEMTYPE.AREA)
            {
                return Plane.Unset;
            }
            // The area property is looked up before the node checks; its mGlobalAxis flag chooses
            // between edge-based and world-based axes.
            Struct2DProp prop = ProjectContext.ModelRegistry.Props2D[this.mPropID];
            StructNode node = ProjectContext.ModelRegistry.Nodes[this.mNodes[0]];
            if (node == null)
            {
                return Plane.Unset;
            }
            Point3d pt0 = node.mModelPt;
            node = ProjectContext.ModelRegistry.Nodes[this.mNodes[1]];
            if (node == null)
            {
                return Plane.Unset;
            }
            Point3d pt1 = node.mModelPt;
            node = ProjectContext.ModelRegistry.Nodes[this.mNodes[2]];
            if (node == null)
            {
                return Plane.Unset;
            }
            Point3d pt2 = node.mModelPt;
            Point3d pt3 = pt0;
            // A fourth corner counts only when the array has four slots and mNodeCount is zero or
            // above three.
            bool isQuad = (this.mNodes.GetUpperBound(0) > 2) && ((this.mNodeCount == 0) || (this.mNodeCount > 3));
            if (isQuad)
            {
                node = ProjectContext.ModelRegistry.Nodes[this.mNodes[3]];
                if (node != null)
                {
                    pt3 = node.mModelPt;
                }
            }
            // Offsets are added in slot order as far as the array reaches. Unset entries are
            // skipped, and the fourth offset applies only to a quad.
            if (this.mOffsets != null)
            {
                int upper = this.mOffsets.GetUpperBound(0);
                if (upper >= 0)
                {
                    Vector3d offset = this.mOffsets[0];
                    if (offset != Vector3d.Unset)
                    {
                        pt0 += offset;
                    }
                    if (upper > 0)
                    {
                        offset = this.mOffsets[1];
                        if (offset != Vector3d.Unset)
                        {
                            pt1 += offset;
                        }
                        if (upper > 1)
                        {
                            offset = this.mOffsets[2];
                            if (offset != Vector3d.Unset)
                            {
                                pt2 += offset;
                            }
                            if (isQuad && (upper > 2))
                            {
                                offset = this.mOffsets[3];
                                if (offset != Vector3d.Unset)
                                {
                                    pt3 += offset;
                                }
                            }
                        }
                    }
                }
            }
            Vector3d diag1 = pt2 - pt0;
            Vector3d diag2 = pt3 - pt1;
            diag1.Unitize();
            diag2.Unitize();
            Vector3d normal = Vector3d.CrossProduct(diag1, diag2);
            normal.Unitize();
            Point3d origin = this.getCentroid();
            // Edge-based axes: X runs along the edge from corner 0 to corner 1, and Y is
            // perpendicular to it within the face.
            if (!prop.mGlobalAxis)
            {
                Vector3d localX = pt1 - pt0;
                Vector3d localY = Vector3d.CrossProduct(normal, localX);
                return new Plane(origin, localX, localY);
            }
            // World-based axes: the cosine of the angle between the normal and world X is compared
            // with ProjectContext.dPI to pick which world axis the in-plane directions are built
            // from.
            double angle = BasicOpenNurbs.calcAngleBetweenVectors(normal, Vector3d.XAxis);
            if (Math.Abs(Math.Cos(angle)) > ProjectContext.dPI)
            {
                Vector3d horizontal = Vector3d.CrossProduct(normal, Vector3d.ZAxis);
                Vector3d upward = Vector3d.CrossProduct(horizontal, normal);
                return new Plane(origin, -horizontal, upward);
            }
            Vector3d side = Vector3d.CrossProduct(normal, Vector3d.XAxis);
            Vector3d across = Vector3d.CrossProduct(side, normal);
            return new Plane(origin, across, side);
        }

        /// <summary>
        /// Works like the world-based branch of getAreaPlane, but without the property check, and
        /// turns both in-plane directions by mRotation about world Z through the origin. The cosine
        /// test here has no absolute value, and the normal is not unitised before use.
        /// </summary>
        internal Plane getAreaPlaneRotated()
        {
            if (this.mElemType != ELEMTYPE.AREA)
            {
                return Plane.Unset;
            }
            StructNode node = ProjectContext.ModelRegistry.Nodes[this.mNodes[0]];
            if (node == null)
            {
                return Plane.Unset;
            }
            Point3d pt0 = node.mModelPt;
            node = ProjectContext.ModelRegistry.Nodes[this.mNodes[1]];
            if (node == null)
            {
                return Plane.Unset;
            }
            Point3d pt1 = node.mModelPt;
            node = ProjectContext.ModelRegistry.Nodes[this.mNodes[2]];
            if (node == null)
            {
                return Plane.Unset;
            }
            Point3d pt2 = node.mModelPt;
            Point3d pt3 = pt0;
            bool isQuad = (this.mNodes.GetUpperBound(0) > 2) && ((this.mNodeCount == 0) || (this.mNodeCount > 3));
            if (isQuad)
            {
                node = ProjectContext.ModelRegistry.Nodes[this.mNodes[3]];
                if (node != null)
                {
                    pt3 = node.mModelPt;
                }
            }
            if (this.mOffsets != null)
            {
                int upper = this.mOffsets.GetUpperBound(0);
                if (upper >= 0)
                {
                    Vector3d offset = this.mOffsets[0];
                    if (offset != Vector3d.Unset)
                    {
                        pt0 += offset;
                    }
                    if (upper > 0)
                    {
                        offset = this.mOffsets[1];
                        if (offset != Vector3d.Unset)
                        {
                            pt1 += offset;
                        }
                        if (upper > 1)
                        {
                            offset = this.mOffsets[2];
                            if (offset != Vector3d.Unset)
                            {
                                pt2 += offset;
                            }
                            if (isQuad && (upper > 2))
                            {
                                offset = this.mOffsets[3];
                                if (offset != Vector3d.Unset)
                                {
                                    pt3 += offset;
                                }
                            }
                        }
                    }
                }
            }
            Vector3d diag1 = pt2 - pt0;
            Vector3d diag2 = pt3 - pt1;
            diag1.Unitize();
            diag2.Unitize();
            Vector3d normal = Vector3d.CrossProduct(diag1, diag2);
            Point3d origin = this.getCentroid();
            double angle = BasicOpenNurbs.calcAngleBetweenVectors(Vector3d.XAxis, normal);
            if (Math.Cos(angle) > ProjectContext.dPI)
            {
                Vector3d horizontal = Vector3d.CrossProduct(normal, Vector3d.ZAxis);
                horizontal.Unitize();
                Vector3d upward = Vector3d.CrossProduct(horizontal, normal);
                if (this.mRotation != 0.0)
                {
                    Transform rotation = Transform.Rotation((this.mRotation * 3.1415926535897931) / 180.0, Vector3d.ZAxis, Point3d.Origin);
                    upward.Transform(rotation);
                    horizontal.Transform(rotation);
                }
                return new Plane(origin, upward, horizontal);
            }
            Vector3d side = Vector3d.CrossProduct(normal, Vector3d.XAxis);
            side.Unitize();
            Vector3d across = Vector3d.CrossProduct(side, normal);
            if (this.mRotation != 0.0)
            {
                Transform rotation2 = Transform.Rotation((this.mRotation * 3.1415926535897931) / 180.0, Vector3d.ZAxis, Point3d.Origin);
                across.Transform(rotation2);
                side.Transform(rotation2);
            }
            return new Plane(origin, across, side);
        }

        /// <summary>
        /// Plane at parameter t of any curve, with its X direction along the tangent there and the
        /// other axes from calcPlane's rules. drawLoftedRun uses it to set each profile along the
        /// lofting path.
        /// </summary>
        internal Plane getPlaneAt(double t, Point3d orientPt, Curve curve)
        {
            Vector3d tangent = curve.TangentAt(t);
            Point3d origin = curve.PointAt(t);
            return this.calcPlane(origin, origin + tangent, orientPt);
        }

        /// <summary>
        /// All orientation choices are made in ElementGeometry.calcPlane; this passes the element's
        /// rotation, orientation vector and vertical and non-vertical rules along with the three
        /// points.
        /// </summary>
        internal Plane calcPlane(Point3d origin, Point3d xPoint, Point3d orientPt)
        {
            return ElementGeometry.calcPlane(origin, xPoint, orientPt, this.mOrientVector, this.mRotation, this.mVerticalDirection, this.mDefaultDirectionWhenVertical, this.mOrientionAxisWhenVertical, this.mDefaultDirectionWhenNonVertical, this.mOrientationAxisWhenNonVertical);
        }

        /// <summary>
        /// Local axes of the element in element units. Areas build them from corner points as
        /// getAreaPlane does, with mRotation turning both in-plane axes about the normal. Frames
        /// build them from the centre-line start, the tangent there and the orientation node. A
        /// missing node or centre line, or a volume or mass, gives Plane.Unset.
        /// </summary>
        internal virtual Plane getOrientation()
        {
            if (this.mElemType == ELEMTYPE.AREA)
            {
                ZenviNia.Structure.Props.Struct2DProp prop = ProjectContext.ModelRegistry.Props2D[this.mPropID];
                StructNode node = ProjectContext.ModelRegistry.Nodes[this.mNodes[0]];
                if (node == null)
                {
                    return Plane.Unset;
                }
                Point3d mModelPt = node.mModelPt;
                node = ProjectContext.ModelRegistry.Nodes[this.mNodes[1]];
                if (node == null)
                {
                    return Plane.Unset;
                }
                Point3d item = node.mModelPt;
                node = ProjectContext.ModelRegistry.Nodes[this.mNodes[2]];
                if (node == null)
                {
                    return Plane.Unset;
                }
                Point3d point4 = node.mModelPt;
                Point3d point5 = mModelPt;
                int upperBound = this.mNodes.GetUpperBound(0);
                bool flag = (upperBound > 2) && ((this.mNodeCount == 0) || (this.mNodeCount > 3));
                if (flag)
                {
                    node = ProjectContext.ModelRegistry.Nodes[this.mNodes[3]];
                    if (node != null)
                    {
                        point5 = node.mModelPt;
                    }
                }
                if (this.mOffsets != null)
                {
                    int num2 = this.mOffsets.GetUpperBound(0);
                    if (num2 >= 0)
                    {
                        Vector3d stTempVec = this.mOffsets[0];
                        if (stTempVec != Vector3d.Unset)
                        {
                            mModelPt = mModelPt + stTempVec;
                        }
                        if (num2 > 0)
                        {
                            stTempVec = this.mOffsets[1];
                            if (stTempVec != Vector3d.Unset)
                            {
                                item = item + stTempVec;
                            }
                            if (num2 > 1)
                            {
                                stTempVec = this.mOffsets[2];
                                if (stTempVec != Vector3d.Unset)
                                {
                                    point4 = point4 + stTempVec;
                                }
                                if (flag && (num2 > 2))
                                {
                                    stTempVec = this.mOffsets[3];
                                    if (stTempVec != Vector3d.Unset)
                                    {
                                        point5 += stTempVec;
                                    }
                                }
                            }
                        }
                    }
                }
                Vector3d vectord2 = point4 - mModelPt;
                Vector3d vectord3 = point5 - item;
                vectord2.Unitize();
                vectord3.Unitize();
                Vector3d vectord4 = Vector3d.CrossProduct(vectord2, vectord3);
                vectord4.Unitize();
                Point3d origin = this.getCentroid();
                // A missing area property falls back to edge-based axes.
                if ((prop == null) || !prop.mGlobalAxis)
                {
                    Vector3d vectord5 = item - mModelPt;
                    vectord5.Unitize();
                    Vector3d z = Vector3d.CrossProduct(vectord4, vectord5);
                    // A rotation of 90 turns the X axis from along edge 0–1 to the in-plane
                    // direction at right angles to it, and Y turns with it.
                    if (this.mRotation != 0.0)
                    {
                        Transform rotation = Transform.Rotation((this.mRotation * 3.1415926535897931) / 180.0, vectord4, Point3d.Origin);
                        vectord5.Transform(rotation);
                        z.Transform(rotation);
                    }
                    return new Plane(origin, vectord5, z);
                }
                double num3 = BasicOpenNurbs.calcAngleBetweenVectors(Vector3d.XAxis, vectord4);
                if (Math.Cos(num3) > ProjectContext.dPI)
                {
                    Vector3d vectord7 = Vector3d.CrossProduct(vectord4, Vector3d.ZAxis);
                    vectord7.Unitize();
                    Vector3d atYAxis = Vector3d.CrossProduct(vectord7, vectord4);
                    if (this.mRotation != 0.0)
                    {
                        Transform rotation2 = Transform.Rotation((this.mRotation * 3.1415926535897931) / 180.0, vectord4, Point3d.Origin);
                        atYAxis.Transform(rotation2);
                        vectord7.Transform(rotation2);
                    }
                    return new Plane(origin, atYAxis, vectord7);
                }
                Vector3d atXAxis = Vector3d.CrossProduct(vectord4, Vector3d.XAxis);
                atXAxis.Unitize();
                Vector3d vectord6 = Vector3d.CrossProduct(atXAxis, vectord4);
                if (this.mRotation != 0.0)
                {
                    Transform rotation3 = Transform.Rotation((this.mRotation * 3.1415926535897931) / 180.0, vectord4, Point3d.Origin);
                    vectord6.Transform(rotation3);
                    atXAxis.Transform(rotation3);
                }
                return new Plane(origin, vectord6, atXAxis);
            }
            Curve curve2 = this.getCentLine();
            if (curve2 == null)
            {
                return Plane.Unset;
            }
            Point3d start = curve2.PointAtStart;
            // The second point lies one tangent step from the start, so local X follows the start
            // direction even on a curved centre line.
            Point3d stXAxis = start + curve2.TangentAt(curve2.Domain.Min);
            Point3d atZAxis = Point3d.Unset;
            // An orientation node that is set but missing from the registry gives no plane at all.
            // Without a node, calcPlane receives Point3d.Unset as the orientation point.
            if (this.mOrientNode > 0)
            {
                StructNode node2 = ProjectContext.ModelRegistry.Nodes[this.mOrientNode];
                if (node2 == null)
                {
                    return Plane.Unset;
                }
                atZAxis = node2.mModelPt;
            }
            // A mass has no plane; this is checked only after the orientation node lookup.
            if (this.mElemType != ELEMTYPE.CURVE)
            {
                return Plane.Unset;
            }
            return this.calcPlane(start, stXAxis, atZAxis);
        }

        /// <summary>
        /// Straight line between the ends in element units. It has the same sources and offsets as
        /// getCentLine, but is a Line value, with Line.Unset where getCentLine gives null. With mCL
        /// set, it is the chord of that curve.
        /// </summary>
        internal Line getLine()
        {
            if (this.mCL != null)
            {
                return new Line(this.mCL.PointAtStart, this.mCL.PointAtEnd);
            }
            if ((this.mElemType == ELEMTYPE.AREA) || (this.mElemType == ELEMTYPE.VOLUME))
            {
                return Line.Unset;
            }
            Point3d start;
            Point3d end;
            if (this.mStartPt.IsValid)
            {
                start = this.mStartPt;
                if (!this.mEndPt.IsValid)
                {
                    return Line.Unset;
                }
                end = this.mEndPt;
            }
            else
            {
                // Both ends on one node would make a zero-length line, so none is made.
                if (this.mNodes[0] == this.mNodes[1])
                {
                    return Line.Unset;
                }
                StructNode node3 = ProjectContext.ModelRegistry.Nodes[this.mNodes[0]];
                if (node3 == null)
                {
                    return Line.Unset;
                }
                start = node3.mModelPt;
                node3 = ProjectContext.ModelRegistry.Nodes[this.mNodes[1]];
                if (node3 == null)
                {
                    return Line.Unset;
                }
                end = node3.mModelPt;
            }
            Point3d from = start;
            Point3d to = end;
            // Slot 0 offsets the start and slot 1 the end; an array with one entry moves only the
            // start.
            if (this.mOffsets != null)
            {
                Vector3d stTempVec = this.mOffsets[0];
                if (stTempVec != Vector3d.Unset)
                {
                    from = start + stTempVec;
                }
                if ((this.mOffsets.GetUpperBound(0) > 0) && ((stTempVec = this.mOffsets[1]) != Vector3d.Unset))
                {
                    to = end + stTempVec;
                }
            }
            return new Line(from, to);
        }

        /// <summary>
        /// Insert point used for every sweep and extrusion of the element. The base class always
        /// answers CENTROID.
        /// </summary>
        internal virtual InsertPoint getInsertPoint()
        {
            return InsertPoint.CENTROID;
        }

        /// <summary>
        /// Section outline at the element's position, in document units. The orientation transform
        /// is checked first as a test that local axes exist. The orientation point handed to the
        /// section is one unit along local Z from the plane origin.
        /// </summary>
        internal Curve getSweptProfile()
        {
            Transform orientationTransform = this.getOrientationTransform(1.0);
            if (!orientationTransform.IsValid)
            {
                return null;
            }
            StructPropSec section = ProjectContext.ModelRegistry.Sections[this.mPropID];
            if (section == null)
            {
                return null;
            }
            Plane plane = this.getOrientation();
            Curve centLine = this.getCentLine();
            if (centLine == null)
            {
                return null;
            }
            Curve curve2 = section.getOrientedProfile(centLine, plane.Origin + plane.ZAxis, this.mRotation);
            if (curve2 != null)
            {
                curve2.Transform(GGRhino.mXformToCAD);
            }
            return curve2;
        }

        /// <summary>
        /// Solid of a frame: the section is swept along the centre line, in element units. For a
        /// quick result, caps and fillets are switched off on the section and put back afterwards,
        /// because the section object is shared by every element that uses it.
        /// </summary>
        internal virtual Brep getBrep(bool accurate)
        {
            StructPropSec section = ProjectContext.ModelRegistry.Sections[this.mPropID];
            if (section == null)
            {
                return null;
            }
            Curve centLine = this.getCentLine();
            Plane plane = this.getOrientation();
            bool cap = section.mCap;
            bool fillets = section.Fillets;
            if (!accurate)
            {
                section.mCap = false;
                section.Fillets = false;
            }
            GeometryBase geometry = section.sweepProfileSI(centLine, plane.Origin + plane.ZAxis, this.mRotation, Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * GGRhino.mScaleFromCAD, accurate, this.getInsertPoint());
            section.Cap = cap;
            section.Fillets = fillets;
            if (geometry == null)
            {
                return null;
            }
            // Here mSectTransform is applied to the finished swept solid.
            if (this.mSectTransform.IsValid)
            {
                geometry.Transform(this.mSectTransform);
            }
            Brep brep = geometry as Brep;
            // An inward-facing solid is flipped so that its normals point outward.
            if ((brep != null) && (brep.SolidOrientation == BrepSolidOrientation.Inward))
            {
                brep.Flip();
            }
            return geometry as Brep;
        }

        /// <summary>
        /// Display mesh of a frame in element units. A curved centre line is swept without caps or
        /// fillets and then meshed; a straight one uses the section's prepared mesh, stretched and
        /// placed. Any exception gives null.
        /// </summary>
        internal virtual Mesh getMeshRep()
        {
            try
            {
                Transform orientationTransform = this.getOrientationTransform(1.0);
                if (!orientationTransform.IsValid)
                {
                    return null;
                }
                Curve centLine = this.getCentLine();
                if (centLine == null)
                {
                    return null;
                }
                StructPropSec section = ProjectContext.ModelRegistry.Sections[this.mPropID];
                if (section == null)
                {
                    return null;
                }
                Plane plane = this.getOrientation();
                // The document tolerance is scaled into element units before the linearity test
                // and the sweep.
                double absoluteTolerance = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
                absoluteTolerance *= GGRhino.mScaleFromCAD;
                if (!centLine.IsLinear(absoluteTolerance))
                {
                    bool flag = section.mCap;
                    bool fillets = section.Fillets;
                    section.mCap = false;
                    section.Fillets = false;
                    GeometryBase geometry = section.sweepProfileSI(centLine, plane.Origin + plane.ZAxis, this.mRotation, absoluteTolerance, false, this.getInsertPoint());
                    section.Cap = flag;
                    section.Fillets = fillets;
                    if (geometry == null)
                    {
                        return null;
                    }
                    if (this.mSectTransform.IsValid)
                    {
                        geometry.Transform(this.mSectTransform);
                    }
                    if (geometry is Mesh)
                    {
                        return (Mesh) geometry;
                    }
                    Brep brep = geometry as Brep;
                    if (brep != null)
                    {
                        // Coarse meshing with relative tolerance 0.2. All meshes from the Brep are
                        // appended into the first one, so a single mesh is returned.
                        MeshingParameters coarse = MeshingParameters.Coarse;
                        coarse.RelativeTolerance = 0.2;
                        Mesh[] meshArray = Mesh.CreateFromBrep(brep, coarse);
                        if ((meshArray != null) && (meshArray.Length > 0))
                        {
                            Mesh mesh2 = meshArray[0];
                            for (int i = 1; i < meshArray.Length; i++)
                            {
                                mesh2.Append(meshArray[i]);
                            }
                            return mesh2;
                        }
                    }
                    return null;
                }
                // The section mesh is laid along world X. Scaling X by the centre-line length, for
                // example 4 for a 4-unit frame, multiplies every X coordinate by 4 before the
                // orientation transform moves the mesh into place.
                Mesh mesh = section.getMesh();
                if (mesh == null)
                {
                    return null;
                }
                if (this.mSectTransform.IsValid)
                {
                    mesh.Transform(this.mSectTransform);
                }
                double length = centLine.GetLength();
                Transform xform = Transform.Scale(Rhino.Geometry.Plane.WorldXY, length, 1.0, 1.0);
                mesh.Transform(xform);
                mesh.Transform(orientationTransform);
                return mesh;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Model points of every slot in mNodes, ignoring mNodeCount. A single missing node gives
        /// null rather than a shorter list.
        /// </summary>
        internal List<Point3d> getNodePoints()
        {
            List<Point3d> list = new List<Point3d>();
            int upperBound = this.mNodes.GetUpperBound(0);
            for (int i = 0; i <= upperBound; i++)
            {
                StructNode node = ProjectContext.ModelRegistry.Nodes[this.mNodes[i]];
                if (node == null)
                {
                    return null;
                }
                list.Add(node.mModelPt);
            }
            return list;
        }

        /// <summary>
        /// Point of the node in slot nodeOrder, or Unset past the last slot.
        /// </summary>
        internal Point3d getNodePoint(int nodeOrder)
        {
            if (nodeOrder > this.mNodes.GetUpperBound(0))
            {
                return Point3d.Unset;
            }
            return ProjectContext.ModelRegistry.Nodes[this.mNodes[nodeOrder]].mModelPt;
        }

        /// <summary>
        /// Joins straight frames that continue this one and share its property into this element,
        /// one at a time: the end node is tried first, then the start node. After each join the
        /// absorbed frame is removed from the registry and the search restarts by recursion. Each
        /// loop returns straight after a join, so a node list changed by the removal is never
        /// iterated further.
        /// </summary>
        internal void mergeCollinear()
        {
            if ((this.mElemType != ELEMTYPE.AREA) && (this.mElemType != ELEMTYPE.VOLUME))
            {
                LineCurve curve = this.getCentLine() as LineCurve;
                if (curve != null)
                {
                    StructNode node = ProjectContext.ModelRegistry.Nodes[this.mNodes[0]];
                    StructNode node2 = ProjectContext.ModelRegistry.Nodes[this.mNodes[1]];
                    Plane plane = this.getOrientation();
                    foreach (int num in node2.mRefElems)
                    {
                        if (num != ID)
                        {
                            StructElem other = ProjectContext.ModelRegistry.Elements2[num];
                            if ((other != null) && (other.mPropID == this.mPropID))
                            {
                                LineCurve curve2 = other.getCentLine() as LineCurve;
                                if (curve2 != null)
                                {
                                    bool flag = curve2.PointAtStart.DistanceTo(curve.PointAtEnd) > curve2.PointAtEnd.DistanceTo(curve.PointAtEnd);
                                    Line line = new Line(curve.PointAtStart, flag ? curve2.PointAtStart : curve2.PointAtEnd);
                                    double distance = line.ClosestPoint(curve.PointAtEnd, true).DistanceTo(curve.PointAtEnd);
                                    // 0.001 is an absolute distance in element units within which
                                    // the shared point must lie on the joined line.
                                    if (distance <= 0.001)
                                    {
                                        Plane plane2 = other.getOrientation();
                                        Vector3d zAxis = plane.ZAxis;
                                        // IsParallelTo with 0.00175 rad (0.1 degree) must return
                                        // 1, meaning the same direction, so frames with
                                        // differently turned local axes stay separate.
                                        if (zAxis.IsParallelTo(plane2.ZAxis, 0.0017453292519943296) == 1)
                                        {
                                            if (other.mOffsets != null)
                                            {
                                                if (flag)
                                                {
                                                    if (other.mOffsets[0].IsValid && !other.mOffsets[0].IsZero)
                                                    {
                                                        if (this.mOffsets == null)
                                                        {
                                                            this.mOffsets = new Vector3d[2];
                                                        }
                                                        this.mOffsets[1] = other.mOffsets[0];
                                                    }
                                                }
                                                else if (other.mOffsets[1].IsValid && !other.mOffsets[1].IsZero)
                                                {
                                                    if (this.mOffsets == null)
                                                    {
                                                        this.mOffsets = new Vector3d[2];
                                                    }
                                                    this.mOffsets[1] = other.mOffsets[1];
                                                }
                                            }
                                            // Only the far node and its offset are taken over; the
                                            // other frame's releases and rotation are not copied.
                                            this.mNodes[1] = other.mNodes[flag ? 0 : 1];
                                            ProjectContext.ModelRegistry.RemoveFrame(other, false);
                                            this.mergeCollinear();
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    foreach (int num in node.mRefElems)
                    {
                        if (num != ID)
                        {
                            StructElem other = ProjectContext.ModelRegistry.Elements2[num];
                            if ((other != null) && (other.mPropID == this.mPropID))
                            {
                                LineCurve curve3 = other.getCentLine() as LineCurve;
                                if (curve3 != null)
                                {
                                    // Mirror image at the start: flag is true when the other
                                    // frame's start touches this start, so its end is the far
                                    // point and its node 1 becomes the new start.
                                    bool flag = curve3.PointAtStart.DistanceTo(curve.PointAtStart) < curve3.PointAtEnd.DistanceTo(curve.PointAtStart);
                                    Line line2 = new Line(flag ? curve3.PointAtEnd : curve3.PointAtStart, curve.PointAtEnd);
                                    double num3 = line2.ClosestPoint(curve.PointAtStart, true).DistanceTo(curve.PointAtStart);
                                    if (num3 <= 0.001)
                                    {
                                        Plane plane3 = other.getOrientation();
                                        if (plane.ZAxis.IsParallelTo(plane3.ZAxis, 0.0017453292519943296) == 1)
                                        {
                                            if (other.mOffsets != null)
                                            {
                                                if (flag)
                                                {
                                                    if (other.mOffsets[1].IsValid && !other.mOffsets[1].IsZero)
                                                    {
                                                        if (this.mOffsets == null)
                                                        {
                                                            this.mOffsets = new Vector3d[2];
                                                        }
                                                        this.mOffsets[0] = other.mOffsets[1];
                                                    }
                                                }
                                                else if (other.mOffsets[0].IsValid && !other.mOffsets[0].IsZero)
                                                {
                                                    if (this.mOffsets == null)
                                                    {
                                                        this.mOffsets = new Vector3d[2];
                                                    }
                                                    this.mOffsets[0] = other.mOffsets[0];
                                                }
                                            }
                                            this.mNodes[0] = other.mNodes[flag ? 1 : 0];
                                            ProjectContext.ModelRegistry.RemoveFrame(other, false);
                                            this.mergeCollinear();
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Centre line in element units, always a new curve so callers may transform it. mCL is
        /// duplicated when set; otherwise a LineCurve joins the explicit points or the two nodes,
        /// each moved by its offset. Areas and volumes without mCL have none.
        /// </summary>
        internal virtual Curve getCentLine()
        {
            if (this.mCL != null)
            {
                return this.mCL.DuplicateCurve();
            }
            if ((this.mElemType == ELEMTYPE.AREA) || (this.mElemType == ELEMTYPE.VOLUME))
            {
                return null;
            }
            Point3d start;
            Point3d end;
            if (this.mStartPt.IsValid)
            {
                start = this.mStartPt;
                if (this.mEndPt == Point3d.Unset)
                {
                    return null;
                }
                end = this.mEndPt;
            }
            else
            {
                if (this.mNodes[0] == this.mNodes[1])
                {
                    return null;
                }
                StructNode node = ProjectContext.ModelRegistry.Nodes[this.mNodes[0]];
                if (node == null)
                {
                    return null;
                }
                start = node.mModelPt;
                node = ProjectContext.ModelRegistry.Nodes[this.mNodes[1]];
                if (node == null)
                {
                    return null;
                }
                end = node.mModelPt;
            }
            Point3d from = start;
            Point3d to = end;
            if (this.mOffsets != null)
            {
                Vector3d stTempVec = this.mOffsets[0];
                if (stTempVec != Vector3d.Unset)
                {
                    from = start + stTempVec;
                }
                if ((this.mOffsets.GetUpperBound(0) > 0) && ((stTempVec = this.mOffsets[1]) != Vector3d.Unset))
                {
                    to = end + stTempVec;
                }
            }
            return new LineCurve(new Line(from, to));
        }

        /// <summary>
        /// Planar surface through the nodes in order. Every node but the last is used; the last is
        /// added only when it is not 0 and differs from the one before. So {3, 4, 5, 5} and {3, 4,
        /// 5, 0} both give the triangle 3, 4, 5.
        /// </summary>
        private Brep createPlanarFace(int[] nodes)
        {
            int length = nodes.Length;
            List<Point3d> breakdown = new List<Point3d>(length);
            for (int i = 0; i < (length - 1); i++)
            {
                StructNode node = ProjectContext.ModelRegistry.Nodes[nodes[i]];
                if (node == null)
                {
                    return null;
                }
                breakdown.Add(node.mModelPt);
            }
            int index = nodes[length - 1];
            if ((index != 0) && (index != nodes[length - 2]))
            {
                StructNode node2 = ProjectContext.ModelRegistry.Nodes[index];
                if (node2 == null)
                {
                    return null;
                }
                breakdown.Add(node2.mModelPt);
            }
            // The outline is closed on its first corner, and only the first planar surface built
            // from it is returned.
            breakdown.Add(breakdown[0]);
            Curve[] curveArray = new Curve[] { new PolylineCurve(breakdown) };
            return Brep.CreatePlanarBreps(new CurveList(curveArray))[0];
        }

        /// <summary>
        /// Solid of a volume from planar faces joined at the model tolerance; only the first joined
        /// piece is returned. The four-face case joins at the raw document tolerance, and the
        /// six-face case at that tolerance scaled into element units.
        /// </summary>
        private Brep createVolumeBrep()
        {
            Brep item = null;
            // A zero in the fourth slot selects the tetrahedron on nodes 0, 1, 2 and 4, built from
            // four triangles.
            // Any other value selects the eight-node layout: bottom 0-3, top 4-7 and four sides,
            // six quads in all.
            switch (this.mNodes[3])
            {
                case 0:
                {
                    Brep[] brepArray = new Brep[4];
                    brepArray[0] = this.createPlanarFace(new int[] { this.mNodes[0], this.mNodes[1], this.mNodes[2] });
                    brepArray[1] = this.createPlanarFace(new int[] { this.mNodes[0], this.mNodes[1], this.mNodes[4] });
                    brepArray[2] = this.createPlanarFace(new int[] { this.mNodes[1], this.mNodes[2], this.mNodes[4] });
                    brepArray[3] = this.createPlanarFace(new int[] { this.mNodes[2], this.mNodes[0], this.mNodes[4] });
                    item = Brep.JoinBreps(brepArray, RhinoDoc.ActiveDoc.ModelAbsoluteTolerance)[0];
                    return item;
                }
                default:
                {
                    Brep[] breps = new Brep[6];
                    int[] numArray = new int[] { this.mNodes[0], this.mNodes[1], this.mNodes[2], this.mNodes[3] };
                    breps[0] = this.createPlanarFace(numArray);
                    numArray = new int[] { this.mNodes[4], this.mNodes[5], this.mNodes[6], this.mNodes[7] };
                    breps[1] = this.createPlanarFace(numArray);
                    numArray = new int[] { this.mNodes[0], this.mNodes[1], this.mNodes[5], this.mNodes[4] };
                    breps[2] = this.createPlanarFace(numArray);
                    numArray = new int[] { this.mNodes[1], this.mNodes[2], this.mNodes[6], this.mNodes[5] };
                    breps[3] = this.createPlanarFace(numArray);
                    numArray = new int[] { this.mNodes[2], this.mNodes[3], this.mNodes[7], this.mNodes[6] };
                    breps[4] = this.createPlanarFace(numArray);
                    numArray = new int[] { this.mNodes[3], this.mNodes[0], this.mNodes[4], this.mNodes[7] };
                    breps[5] = this.createPlanarFace(numArray);
                    item = Brep.JoinBreps(breps, RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * GGRhino.mScaleFromCAD)[0];
                    return item;
                }
            }
        }

        /// <summary>
        /// Planar surface of an area. An outline in mCL is used first; otherwise the first
        /// mNodeCount nodes, or all of them, are copied and passed to createPlanarFace, which
        /// applies its triangle rule.
        /// </summary>
        private Brep createAreaBrep()
        {
            if (this.mCL != null)
            {
                Curve[] curves = new Curve[] { this.mCL };
                return Brep.CreatePlanarBreps(new CurveList(curves))[0];
            }
            int length = 0;
            if (this.mNodeCount > 0)
            {
                length = this.mNodeCount;
            }
            else
            {
                length = this.mNodes.GetUpperBound(0) + 1;
            }
            int[] destinationArray = new int[length];
            Array.Copy(this.mNodes, destinationArray, length);
            Brep brep = this.createPlanarFace(destinationArray);
            if (brep == null)
            {
                return null;
            }
            return brep;
        }

        /// <summary>
        /// Document attributes for an element's drawn object. The link text "t:ID,ifcID" names the
        /// range of elements the object stands for. Element 5 drawn for a run ending at 8 gets
        /// "t:5,8" and its own name followed by "_:_" and element 8's name.
        /// </summary>
        internal ObjectAttributes createAttributes(int ifcID)
        {
            ObjectAttributes attributes = Rhino.RhinoDoc.ActiveDoc.CreateDefaultAttributes();
            attributes.Name = this.genName();
            attributes.SetUserString(GGConstants.SAP_GUID, "t:" + ID + "," + ifcID);
            if (ifcID != ID)
            {
                StructElem item = ProjectContext.ModelRegistry.Elements2[ifcID];
                if (item != null)
                {
                    attributes.Name = attributes.Name + "_:_" + item.genName();
                }
                else
                {
                    attributes.Name = attributes.Name + "_:_" + ifcID;
                }
            }
            // Frames take layer and colour from their section and record its definition text;
            // areas take only the layer of their 2D property. The element's own colour is applied
            // last, so it overrides the section's.
            if (this.mElemType == ELEMTYPE.CURVE)
            {
                StructPropSec prop = ProjectContext.ModelRegistry.Sections[this.mPropID];
                if (prop != null)
                {
                    attributes.LayerIndex = prop.get3DLayer();
                    if (prop.mColor != Color.Empty)
                    {
                        attributes.ObjectColor = prop.mColor;
                        attributes.ColorSource = ObjectColorSource.ColorFromObject;
                    }
                    attributes.SetUserString("SAPSEC_DEF", prop.Def);
                }
            }
            else
            {
                ZenviNia.Structure.Props.Struct2DProp prop2 = ProjectContext.ModelRegistry.Props2D.getByID(this.mPropID);
                if (prop2 != null)
                {
                    attributes.LayerIndex = prop2.get3DLayer();
                }
            }
            if (this.mColor != Color.Empty)
            {
                attributes.ObjectColor = this.mColor;
                attributes.ColorSource = ObjectColorSource.ColorFromObject;
            }
            return attributes;
        }

        /// <summary>
        /// True when the attributes carry a non-empty link text.
        /// </summary>
        internal static bool hasSapLink(ObjectAttributes atts)
        {
            string str = atts.GetUserString(GGConstants.SAP_GUID);
            return ((str != null) && (str != ""));
        }

        internal List<int> getLinkedIDs()
        {
            List<int> list = new List<int>();
            // The link is read from the solid found by mUuid3d, not from the centre line. A
            // missing solid gives null, and a solid without link text gives an empty list.
            RhinoObject item = Rhino.RhinoDoc.ActiveDoc.Objects.Find(this.mUuid3d);
            if (item == null)
            {
                return null;
            }
            ObjectAttributes attributes = item.Attributes;
            string str = attributes.GetUserString(GGConstants.SAP_GUID);
            if ((str == null) || (str == ""))
            {
                return list;
            }
            string[] strArray = str.Split(":,".ToCharArray());
            // At least three fields, split at ':' and ',', are required. The IDs from field 1 to
            // field 2, inclusive, are returned without this element's own ID. Example: the link
            // text "t:4,7" on element 5 gives 4, 6, 7.
            if (strArray.Length < 3)
            {
                return null;
            }
            int num = int.Parse(strArray[1]);
            int num2 = int.Parse(strArray[2]);
            for (int i = num; i <= num2; i++)
            {
                if (i != ID)
                {
                    list.Add(i);
                }
            }
            return list;
        }

        /// <summary>
        /// Draws the element's solid and returns the highest element ID the drawn object covers.
        /// Areas are extruded from their corner outline. Frames whose section asks for a solid are
        /// swept, extruded or lofted, and straight frames can take following IDs into one run.
        /// Dummies, volumes and elements skipped in a shared database return their own ID with
        /// nothing drawn.
        /// </summary>
        internal virtual int rhDraw3d()
        {
            // In a shared database, an element whose Status is not OK is left alone, including its
            // old solid.
            if (GlobalSettings.Current.bSharedDatabase && (Status != STATUS.OK))
            {
                return ID;
            }
            MitreGeom mtGeomStart = null;
            MitreGeom mtGeomEnd = null;
            int lastID = ID;
            bool flag = false;
            // The old solid is deleted before the checks below, so dummies and volumes end up with
            // no solid.
            this.deleteRhinoObj();
            if (this.mDummy)
            {
                return ID;
            }
            if (this.mElemType == ELEMTYPE.VOLUME)
            {
                return ID;
            }
            double tol = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * GGRhino.mScaleFromCAD;
            if (this.mElemType == ELEMTYPE.AREA)
            {
                // Thickness comes from the element when positive, else from its 2D property, which
                // then also sets the layer. No thickness means nothing is drawn.
                double thickness = this.mShellThickness;
                ObjectAttributes attributes2 = this.createAttributes(ID);
                attributes2.LayerIndex = ProjectContext.layers.m_3d.LayerIndex;
                if (thickness <= 0.0)
                {
                    ZenviNia.Structure.Props.Struct2DProp prop = ProjectContext.ModelRegistry.Props2D.getByID(this.mPropID);
                    if (prop == null)
                    {
                        return ID;
                    }
                    thickness = prop.mThickness;
                    attributes2.LayerIndex = prop.get3DLayer();
                }
                if (thickness <= 0.0)
                {
                    return ID;
                }
                List<Point3d> breakdown = new List<Point3d>();
                int num2 = 0;
                if (this.mNodeCount > 0)
                {
                    num2 = this.mNodeCount;
                }
                else
                {
                    num2 = this.mNodes.GetUpperBound(0) + 1;
                }
                for (int i = 0; i < num2; i++)
                {
                    // Corner points are read without a null check, so every corner node must be in
                    // the registry here.
                    Point3d mModelPt = ProjectContext.ModelRegistry.Nodes[this.mNodes[i]].mModelPt;
                    breakdown.Add(mModelPt);
                }
                Brep geometry = Brep.CreatePlanarBreps(new PolylineCurve(breakdown))[0];
                if (geometry == null)
                {
                    ggBasic.printMessage("Invalid surface on element " + ID + " -> skipping");
                    return ID;
                }
                if (thickness > 0.0)
                {
                    // The face is extruded along its normal at the middle of its parameter domain,
                    // by the thickness, before moving to document units.
                    geometry = GGRhino.extrudeFace(geometry, thickness * geometry.Faces[0].NormalAt(geometry.Faces[0].Domain(0).Mid, geometry.Faces[0].Domain(1).Mid), true, tol);
                }
                geometry.Transform(GGRhino.mXformToCAD);
                base.mUuid3d = Rhino.RhinoDoc.ActiveDoc.Objects.AddBrep(geometry, attributes2);
                // The centre-line object found by Guid receives the solid's ID as SAP_3DGUID, so
                // rhCLDraw must have drawn it already; its attributes are read without a null
                // check.
                RhinoObject obj2 = Rhino.RhinoDoc.ActiveDoc.Objects.Find(Guid);
                ObjectAttributes atts = obj2.Attributes;
                atts.SetUserString(GGConstants.SAP_3DGUID, base.mUuid3d.ToString());
                atts.LayerIndex = atts.LayerIndex;
                Rhino.RhinoDoc.ActiveDoc.Objects.ModifyAttributes(obj2, atts, true);
                return ID;
            }
            if (this.mElemType != ELEMTYPE.CURVE)
            {
                return ID;
            }
            ZenviNia.Structure.Props.StructPropSec prop2 = ProjectContext.ModelRegistry.Sections[this.mPropID];
            if (prop2 == null)
            {
                return ID;
            }
            // Frames draw a solid only when their section options ask for one.
            if (!prop2.mSectOptions.mSolid)
            {
                return ID;
            }
            Curve cl = this.getCentLine();
            // Curved frames are always swept on their own; setting flag then only sends them to
            // the linking loop at the end.
            if (!cl.IsLinear())
            {
                this.drawSwept(cl, tol);
                flag = true;
            }
            else if (prop2.getOuterProfileCurve() != null)
            {
                // Runs need an outline profile and no mNoRun. Last bounds how far a run can reach.
                int count = ProjectContext.ModelRegistry.Elements2.Last;
                if (!prop2.mSectOptions.mNoRun)
                {
                    // Tapered run: while the next ID continues this frame as a taper, its solid is
                    // deleted and lastID moves on. The start mitre comes from this element and the
                    // end mitre from the run's last element, following its section options. The
                    // whole run is then lofted as one solid.
                    if (prop2.mSectOptions.mTaper && !StructureModel.DesignModel.optDrawMeshElements && (Status == STATUS.OK) && isTaperContinuation(this))
                    {
                        // lastID is advanced before each lookup. The loop stops at Last or at the
                        // first element with no continuation, and that element still belongs to
                        // the run.
                        StructElem elem = ProjectContext.ModelRegistry.Elements2[++lastID];
                        while ((lastID < count) && isTaperContinuation(elem))
                        {
                            elem.deleteRhinoObj();
                            elem = ProjectContext.ModelRegistry.Elements2[++lastID];
                        }
                        elem.deleteRhinoObj();
                        if (prop2.mSectOptions.mMitreStart)
                        {
                            mtGeomStart = this.calcMitre(true);
                        }
                        ZenviNia.Structure.Props.StructPropSec prop4 = ProjectContext.ModelRegistry.Sections[ProjectContext.ModelRegistry.Elements2[lastID].mPropID];
                        if (prop4.mSectOptions.mMitreEnd)
                        {
                            mtGeomEnd = ProjectContext.ModelRegistry.Elements2[lastID].calcMitre(false);
                        }
                        this.drawLoftedRun(lastID, mtGeomStart, mtGeomEnd);
                        flag = true;
                    }
                    // Straight run: num7 is the running length from this start, and each next
                    // element must end where the first direction, carried that far, says it
                    // should.
                    if (!flag && (Status == STATUS.OK))
                    {
                        Curve curve2 = this.getCentLine();
                        if (curve2 == null)
                        {
                            return ID;
                        }
                        Vector3d vectord = curve2.PointAtEnd - curve2.PointAtStart;
                        vectord.Unitize();
                        Point3d pointAtStart = curve2.PointAtStart;
                        double num7 = curve2.GetLength();
                        // Three collinear pieces 10, 11 and 12, each 2 long, give num7 = 6 and
                        // lastID = 12, and one extrusion replaces all three.
                        if (StructElem.isStraightContinuation(this, pointAtStart, vectord, num7))
                        {
                            StructElem elem2 = ProjectContext.ModelRegistry.Elements2[++lastID];
                            curve2 = elem2.getCentLine();
                            num7 += curve2.GetLength();
                            while ((lastID < count) && StructElem.isStraightContinuation(elem2, pointAtStart, vectord, num7))
                            {
                                elem2.deleteRhinoObj();
                                elem2 = ProjectContext.ModelRegistry.Elements2[++lastID];
                                curve2 = elem2.getCentLine();
                                num7 += curve2.GetLength();
                            }
                            elem2.deleteRhinoObj();
                            if (prop2.mSectOptions.mMitreStart)
                            {
                                mtGeomStart = this.calcMitre(true);
                            }
                            ZenviNia.Structure.Props.StructPropSec prop5 = ProjectContext.ModelRegistry.Sections[ProjectContext.ModelRegistry.Elements2[lastID].mPropID];
                            if (prop5.mSectOptions.mMitreEnd)
                            {
                                mtGeomEnd = this.calcMitre(false);
                            }
                            this.drawExtrudedRun(lastID, mtGeomStart, mtGeomEnd);
                            flag = true;
                        }
                    }
                }
            }
            // Nothing was merged, so the frame is swept or extruded alone and lastID is still ID.
            if (!flag)
            {
                this.drawSwept(cl, tol);
                return lastID;
            }
            // Every element of the run gets the run's solid ID, and each one's centre-line object
            // records it through SAP_3DGUID.
            for (int id = ID; id <= lastID; id++)
            {
                StructElem elem6 = ProjectContext.ModelRegistry.Elements2[id];
                elem6.mUuid3d = base.mUuid3d;
                RhinoObject obj3 = Rhino.RhinoDoc.ActiveDoc.Objects.Find(elem6.Guid);
                if (obj3 != null)
                {
                    ObjectAttributes attributes3 = obj3.Attributes;
                    attributes3.SetUserString(GGConstants.SAP_3DGUID, base.mUuid3d.ToString());
                    attributes3.LayerIndex = attributes3.LayerIndex;
                    Rhino.RhinoDoc.ActiveDoc.Objects.ModifyAttributes(obj3, attributes3, true);
                }
            }
            return lastID;
        }

        /// <summary>
        /// Swept solid of a frame from the section's sweepBrep, with the orientation point one unit
        /// along local Z from the plane origin.
        /// </summary>
        protected Brep getSweptBrep(Curve cl, double tol)
        {
            SAPSect prop = ProjectContext.ModelRegistry.Sections[this.mPropID];
            if (prop == null)
            {
                return null;
            }
            Plane plane = this.getOrientation();
            return prop.sweepBrep(cl, plane.Origin + plane.ZAxis, this.mRotation, tol);
        }

        /// <summary>
        /// Draws one frame's solid and links it to the centre-line object. Curved lines are swept,
        /// giving a mesh or a Brep as the section returns. Straight lines become a mesh when mesh
        /// drawing is on, else an extrusion with mitres where the section options ask for them.
        /// Returns false when nothing could be added.
        /// </summary>
        private bool drawSwept(Curve cl, double tol)
        {
            double mScaleToCAD = GGRhino.mScaleToCAD;
            StructPropSec prop = ProjectContext.ModelRegistry.Sections[this.mPropID];
            if (prop != null)
            {
                StructSectOptions axf = prop.mSectOptions;
                ObjectAttributes atts = this.createAttributes(ID);
                atts.LayerIndex = prop.get3DLayer();
                if (!cl.IsLinear())
                {
                    Plane plane = this.getOrientation();
                    GeometryBase geometry = prop.sweepProfileSI(cl, plane.Origin + plane.ZAxis, this.mRotation, tol, StructureModel.DesignModel.optSimpleProfiles, this.getInsertPoint());
                    if (geometry == null)
                    {
                        return false;
                    }
                    geometry.Transform(GGRhino.mXformToCAD);
                    if (geometry is Mesh)
                    {
                        base.mUuid3d = Rhino.RhinoDoc.ActiveDoc.Objects.AddMesh((Mesh) geometry, atts);
                    }
                    else if (geometry is Brep)
                    {
                        base.mUuid3d = Rhino.RhinoDoc.ActiveDoc.Objects.AddBrep((Brep) geometry, atts);
                    }
                    if (Rhino.RhinoDoc.ActiveDoc.Objects.Find(base.mUuid3d) != null)
                    {
                        RhinoObject obj2 = Rhino.RhinoDoc.ActiveDoc.Objects.Find(Guid);
                        if (obj2 != null)
                        {
                            ObjectAttributes attributes = obj2.Attributes.Duplicate();
                            attributes.SetUserString(GGConstants.SAP_3DGUID, base.mUuid3d.ToString());
                            attributes.LayerIndex = attributes.LayerIndex;
                            Rhino.RhinoDoc.ActiveDoc.Objects.ModifyAttributes(obj2, attributes, true);
                        }
                    }
                    return true;
                }
                // Start and end extensions are scaled to document units and added to the
                // centre-line length; a total of exactly zero draws nothing.
                double length = cl.GetLength();
                length += mScaleToCAD * (axf.mExtendStart + axf.mExtendEnd);
                if (length == 0.0)
                {
                    return false;
                }
                if (StructureModel.DesignModel.optDrawMeshElements)
                {
                    Mesh chs = this.getMeshRep();
                    chs.Transform(GGRhino.mXformToCAD);
                    base.mUuid3d = Rhino.RhinoDoc.ActiveDoc.Objects.AddMesh(chs, atts);
                    if (Rhino.RhinoDoc.ActiveDoc.Objects.Find(base.mUuid3d) == null)
                    {
                        return false;
                    }
                    RhinoObject obj3 = Rhino.RhinoDoc.ActiveDoc.Objects.Find(Guid);
                    ObjectAttributes atts4 = obj3.Attributes.Duplicate();
                    atts4.SetUserString(GGConstants.SAP_3DGUID, base.mUuid3d.ToString());
                    atts4.LayerIndex = atts4.LayerIndex;
                    Rhino.RhinoDoc.ActiveDoc.Objects.ModifyAttributes(obj3, atts4, true);
                    return true;
                }
                MitreGeom geom = null;
                MitreGeom geom2 = null;
                if (prop.mSectOptions.mMitreStart)
                {
                    geom = this.calcMitre(true);
                }
                if (prop.mSectOptions.mMitreEnd)
                {
                    geom2 = this.calcMitre(false);
                }
                base.mUuid3d = this.addExtrusion(length, geom, geom2, atts, this.getInsertPoint());
                if (Rhino.RhinoDoc.ActiveDoc.Objects.Find(base.mUuid3d) == null)
                {
                    return false;
                }
                RhinoObject obj4 = Rhino.RhinoDoc.ActiveDoc.Objects.Find(Guid);
                if (obj4 != null)
                {
                    ObjectAttributes atts3 = obj4.Attributes.Duplicate();
                    atts3.SetUserString(GGConstants.SAP_3DGUID, base.mUuid3d.ToString());
                    atts3.LayerIndex = atts3.LayerIndex;
                    Rhino.RhinoDoc.ActiveDoc.Objects.ModifyAttributes(obj4, atts3, true);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lofts one solid over the run from this element to nextID. The path is a degree-3 NURBS
        /// through this start and every element's end, offsets included. Profiles sit at the
        /// extended start, at each element's chord midpoint projected onto the path, and at the
        /// extended end. Each profile uses its element's section, rotation and orientation node.
        /// </summary>
        internal bool drawLoftedRun(int nextID, MitreGeom mtGeomStart, MitreGeom mtGeomEnd)
        {
            double absoluteTolerance = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
            absoluteTolerance *= GGRhino.mScaleFromCAD;
            List<Point3d> points = new List<Point3d>();
            int num2 = this.mNodes[0];
            StructNode node = ProjectContext.ModelRegistry.Nodes[num2];
            if (node == null)
            {
                return false;
            }
            Point3d stTempVec = node.mModelPt;
            if (this.mOffsets != null)
            {
                stTempVec += this.mOffsets[0];
            }
            points.Add(stTempVec);
            int n;
            for (n = ID; n < nextID; n++)
            {
                StructElem elem2 = ProjectContext.ModelRegistry.Elements2[n];
                num2 = elem2.mNodes[1];
                stTempVec = ProjectContext.ModelRegistry.Nodes[num2].mModelPt;
                if (elem2.mOffsets != null)
                {
                    stTempVec += elem2.mOffsets[1];
                }
                points.Add(stTempVec);
            }
            StructElem elem = ProjectContext.ModelRegistry.Elements2[n];
            num2 = elem.mNodes[1];
            node = ProjectContext.ModelRegistry.Nodes[num2];
            if (node == null)
            {
                return false;
            }
            stTempVec = node.mModelPt;
            if (elem.mOffsets != null)
            {
                stTempVec += elem.mOffsets[1];
            }
            points.Add(stTempVec);
            // A run of k elements gives k + 1 path points.
            NurbsCurve curve = NurbsCurve.Create(false, 3, points);
            List<Curve> list = new List<Curve>();
            ZenviNia.Structure.Props.StructPropSec prop = ProjectContext.ModelRegistry.Sections[this.mPropID];
            double axz = prop.mSectOptions.mExtendStart;
            // A start mitre lengthens the start by the larger of section width and depth divided
            // by atan of the mitre angle: 0.5 / atan(π/4) ≈ 0.5 / 0.666 adds about 0.75.
            if (mtGeomStart != null)
            {
                axz += Math.Max(prop.mSectProps.getWidth(), prop.mSectProps.getDepth()) / Math.Atan(mtGeomStart.mAngle);
            }
            Curve item = curve.DuplicateCurve();
            item = item.Extend(CurveEnd.Start, axz, CurveExtensionStyle.Smooth);
            Curve curve3 = this.getCentLine();
            Curve curve4 = ProjectContext.ModelRegistry.Elements2[ID + 1].getCentLine();
            Point3d point = curve4.PointAt(curve4.Domain.Mid);
            // The ratio of the distance from the extended start to the next piece's midpoint over
            // the distance between the two midpoints sets how far the first profile is
            // extrapolated from the next section past this one.
            double num4 = curve3.PointAt(curve3.Domain.Mid).DistanceTo(point);
            Point3d pointAtStart = item.PointAtStart;
            Curve curve6 = ProjectContext.ModelRegistry.Elements2[ID + 1].getCentLine();
            point = curve6.PointAt(0.5);
            double num5 = pointAtStart.DistanceTo(point);
            ZenviNia.Structure.Props.StructBaseProperties props = prop.mSectProps;
            elem = ProjectContext.ModelRegistry.Elements2[ID + 1];
            Curve curve2 = null;
            // When the next element has the same section, its outline is used as it is. Otherwise
            // morph2DProfile blends the two sections' properties at that ratio, and the outer
            // outline of the result is taken.
            if (elem.mPropID == prop.ID)
            {
                curve2 = prop.getOuterProfileCurve();
            }
            else
            {
                StructPropSec sec = ProjectContext.ModelRegistry.Sections[elem.mPropID];
                ZenviNia.Structure.Props.StructBaseProperties pPB = sec.mSectProps;
                curve2 = props.morph2DProfile(pPB, num5 / num4, absoluteTolerance).getOuterProfileCurveSI(prop.IP, true);
            }
            if (elem.mSectTransform.IsValid)
            {
                curve2.Transform(elem.mSectTransform);
            }
            Point3d atZAxis = Point3d.Unset;
            node = ProjectContext.ModelRegistry.Nodes[this.mOrientNode];
            if (node != null)
            {
                atZAxis = node.mModelPt;
            }
            Plane plane = this.getPlaneAt(item.Domain.Min, atZAxis, item);
            Transform xform = Transform.ChangeBasis(plane, Rhino.Geometry.Plane.WorldXY);
            curve2.Transform(xform);
            list.Add(curve2);
            stTempVec = ProjectContext.ModelRegistry.Nodes[this.mNodes[0]].mModelPt;
            // getPlaneAt reads this.mRotation through calcPlane, so each element's rotation is
            // placed into this element for its own profile. The saved value is restored after the
            // end plane has been made.
            double rotation = this.mRotation;
            for (n = ID; n <= nextID; n++)
            {
                elem = ProjectContext.ModelRegistry.Elements2[n];
                this.mRotation = elem.mRotation;
                Point3d to = ProjectContext.ModelRegistry.Nodes[elem.mNodes[1]].mModelPt;
                if (elem.mOffsets != null)
                {
                    to = to + elem.mOffsets[1];
                }
                Point3d item2 = BasicOpenNurbs.calcMidPoint(stTempVec, to);
                prop = ProjectContext.ModelRegistry.Sections[elem.mPropID];
                curve2 = prop.getOuterProfileCurve();
                if (elem.mSectTransform.IsValid)
                {
                    curve2.Transform(elem.mSectTransform);
                }
                atZAxis = Point3d.Unset;
                node = ProjectContext.ModelRegistry.Nodes[elem.mOrientNode];
                if (node != null)
                {
                    atZAxis = node.mModelPt;
                }
                double t = 0.0;
                // Each element's chord midpoint is projected onto the path, and t is the path
                // parameter closest to it.
                item.ClosestPoint(item2, out t);
                plane = this.getPlaneAt(t, atZAxis, item);
                xform = Transform.ChangeBasis(plane, Rhino.Geometry.Plane.WorldXY);
                curve2.Transform(xform);
                list.Add(curve2);
                stTempVec = to;
            }
            StructElem lastElem = ProjectContext.ModelRegistry.Elements2[nextID];
            prop = ProjectContext.ModelRegistry.Sections[lastElem.mPropID];
            double num7 = prop.mSectOptions.mExtendEnd;
            // The end allowance uses the section width only, not the larger of width and depth as
            // at the start.
            if (mtGeomEnd != null)
            {
                num7 += prop.mSectProps.getWidth() / Math.Atan(mtGeomEnd.mAngle);
            }
            item = item.Extend(CurveEnd.End, num7, CurveExtensionStyle.Smooth);
            atZAxis = Point3d.Unset;
            node = ProjectContext.ModelRegistry.Nodes[lastElem.mOrientNode];
            if (node != null)
            {
                atZAxis = node.mModelPt;
            }
            this.mRotation = lastElem.mRotation;
            // The end plane is taken at the end of the extended path.
            plane = this.getPlaneAt(item.Domain.Max, atZAxis, item);
            this.mRotation = rotation;
            xform = Transform.ChangeBasis(plane, Rhino.Geometry.Plane.WorldXY);
            Point3d point3 = item.PointAtEnd;
            curve4 = lastElem.getCentLine();
            point = curve4.PointAt(0.5);
            // The end profile is morphed against the element before the last, just as the start
            // profile was morphed against the element after this one.
            StructElem elem3 = ProjectContext.ModelRegistry.Elements2[nextID - 1];
            curve4 = elem3.getCentLine();
            Point3d point4 = curve4.PointAt(0.5);
            num4 = point.DistanceTo(point4);
            num5 = point3.DistanceTo(point4);
            ZenviNia.Structure.Props.StructBaseProperties props2 = prop.mSectProps;
            StructPropSec sec2 = ProjectContext.ModelRegistry.Sections[elem3.mPropID];
            if (prop.ID == sec2.ID)
            {
                curve2 = prop.getOuterProfileCurve().DuplicateCurve();
            }
            else
            {
                ZenviNia.Structure.Props.StructBaseProperties properties4 = sec2.mSectProps;
                curve2 = props2.morph2DProfile(properties4, num5 / num4, absoluteTolerance).getOuterProfileCurveSI(prop.IP, true);
            }
            if (lastElem.mSectTransform.IsValid)
            {
                curve2.Transform(lastElem.mSectTransform);
            }
            curve2.Transform(xform);
            list.Add(curve2);
            Brep geometry = GGRhino.loftCurves(list, absoluteTolerance);
            if (geometry == null)
            {
                ggBasic.printMessage("G" + ID + " -> skipping");
                return false;
            }
            // Mitres cut the loft with planes spanning a box far larger than the solid; the start
            // cut keeps the first piece and the end cut keeps the second.
            if ((mtGeomStart != null) || (mtGeomEnd != null))
            {
                BoundingBox bbox = this.expandBox(geometry);
                if (mtGeomStart != null)
                {
                    PlaneSurface surface = PlaneSurface.CreateThroughBox(mtGeomStart.mPlane, bbox);
                    Brep[] pieces = geometry.Split(surface.ToBrep(), absoluteTolerance);
                    geometry = pieces[0];
                }
                if (mtGeomEnd != null)
                {
                    PlaneSurface surface2 = PlaneSurface.CreateThroughBox(mtGeomEnd.mPlane, bbox);
                    Brep[] resultArray = geometry.Split(surface2.ToBrep(), absoluteTolerance);
                    geometry = resultArray[1];
                }
            }
            geometry.Transform(GGRhino.mXformToCAD);
            // The attributes name the run by its last ID, so the link text spans the whole run.
            ObjectAttributes atts = this.createAttributes(nextID);
            base.mUuid3d = Rhino.RhinoDoc.ActiveDoc.Objects.AddBrep(geometry, atts);
            return true;
        }

        /// <summary>
        /// Solid for a straight run. Its length is the distance from this start to the last
        /// element's end, and the extrusion uses this element's plane and section. In mesh mode the
        /// section mesh is only placed by the orientation, with no stretching to that length.
        /// </summary>
        internal bool drawExtrudedRun(int nextID, MitreGeom mtGeomStart, MitreGeom mtGeomEnd)
        {
            Curve cl = this.getCentLine();
            Curve curve2 = ProjectContext.ModelRegistry.Elements2[nextID].getCentLine();
            Point3d pointAtEnd = curve2.PointAtEnd;
            double num = pointAtEnd.DistanceTo(cl.PointAtStart);
            ObjectAttributes atts = this.createAttributes(nextID);
            if (StructureModel.DesignModel.optDrawMeshElements)
            {
                Transform orientationTransform = this.getOrientationTransform(1.0);
                ZenviNia.Structure.Props.StructPropSec prop = ProjectContext.ModelRegistry.Sections[this.mPropID];
                Mesh chs = prop.getMesh();
                if (chs == null)
                {
                    return false;
                }
                if (this.mSectTransform.IsValid)
                {
                    chs.Transform(this.mSectTransform);
                }
                chs.Transform(orientationTransform);
                chs.Transform(GGRhino.mXformToCAD);
                base.mUuid3d = Rhino.RhinoDoc.ActiveDoc.Objects.AddMesh(chs, atts);
                return true;
            }
            base.mUuid3d = this.addExtrusion(num, mtGeomStart, mtGeomEnd, atts, this.getInsertPoint());
            return true;
        }

        /// <summary>
        /// Tapered solid between two outlines of the section: extrapSect2d with mExtrapolate at the
        /// start and with its inverse at the end. With mExtrapolate 2, the start uses
        /// extrapSect2d(2) and the end uses extrapSect2d(0.5). Both are lofted and the result is
        /// moved to document units.
        /// </summary>
        internal Brep createTaperedBrep()
        {
            double absoluteTolerance = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
            absoluteTolerance *= GGRhino.mScaleFromCAD;
            StructPropSec section = ProjectContext.ModelRegistry.Sections[this.mPropID];
            List<Curve> list = new List<Curve>(2);
            Transform t = this.getOrientationTransform(1.0);
            if (!t.IsValid)
            {
                return null;
            }
            section.mSectProps.extrapSect2d(section.mSectOptions.mExtrapolate);
            list.Add(section.mSectProps.extrapSect2d(section.mSectOptions.mExtrapolate).getOuterProfileCurveSI(section.IP, true));
            list.Add(section.mSectProps.extrapSect2d((1.0 / section.mSectOptions.mExtrapolate)).getOuterProfileCurveSI(section.IP, true));
            list[0].Transform(t);
            double length = this.getCentLine().GetLength();
            Transform transform4 = Transform.Translation(new Vector3d(length, 0.0, 0.0));
            // t * transform4 applies the translation first and the orientation second, so the end
            // outline lands one centre-line length further along local X.
            list[1].Transform(t * transform4);
            Brep b = GGRhino.loftCurves(list, absoluteTolerance);
            if (b == null)
            {
                return null;
            }
            b.Transform(GGRhino.mXformToCAD);
            return b;
        }

        /// <summary>
        /// Adds an extrusion to the document and returns its ID, or Guid.Empty when the section has
        /// no profiles or the extrusion is invalid. The path runs along local X from extendStart
        /// before the plane origin to length plus extendEnd after it, so length 5 with extensions
        /// 0.1 and 0.2 gives a path of 5.3. The first profile is the outer one, and the rest become
        /// holes.
        /// </summary>
        internal Guid addExtrusion(double length, MitreGeom mtGeomStart, MitreGeom mtGeomEnd, ObjectAttributes atts, InsertPoint insertPoint)
        {
            ZenviNia.Structure.Props.StructPropSec prop = ProjectContext.ModelRegistry.Sections[this.mPropID];
            double num = (prop.mSectOptions.mExtendStart * GGRhino.mScaleToCAD);
            double num2 = (prop.mSectOptions.mExtendEnd * GGRhino.mScaleToCAD);
            List<Curve> mainCurves = prop.getProfileCurves(insertPoint);
            if (mainCurves == null)
            {
                return System.Guid.Empty;
            }
            Plane plane = this.getOrientation();
            Point3d start = plane.Origin - (plane.XAxis * num);
            Point3d end = plane.Origin + (plane.XAxis * (length + num2));
            start.Transform(GGRhino.mXformToCAD);
            end.Transform(GGRhino.mXformToCAD);
            Extrusion extrusion = new Extrusion();
            extrusion.SetPathAndUp(start, end, plane.ZAxis);
            Curve item = mainCurves[0];
            // Every profile goes through the same change of basis from world XY to world YZ and
            // into document units before it is set; the extrusion's up direction is local Z.
            Transform transform = GGRhino.mXformToCAD * Transform.ChangeBasis(Rhino.Geometry.Plane.WorldXY, Rhino.Geometry.Plane.WorldYZ);
            item.Transform(transform);
            extrusion.SetOuterProfile(item, prop.mCap);
            for (int num3 = 1; num3 < mainCurves.Count; num3++)
            {
                item = mainCurves[num3];
                item.Transform(transform);
                extrusion.AddInnerProfile(item);
            }
            // Each mitre plane's Z axis becomes the cut normal at that end of the extrusion.
            if (mtGeomStart != null)
            {
                extrusion.MiterPlaneNormalAtStart = mtGeomStart.mPlane.ZAxis;
            }
            if (mtGeomEnd != null)
            {
                extrusion.MiterPlaneNormalAtEnd = mtGeomEnd.mPlane.ZAxis;
            }
            if (extrusion.IsValid)
            {
                return Rhino.RhinoDoc.ActiveDoc.Objects.AddExtrusion(extrusion, atts);
            }
            return System.Guid.Empty;
        }

        /// <summary>
        /// Solid of a straight frame from the section's Brep, stretched, placed and then cut by the
        /// mitre planes. Length 4 with start 0.2 and end 0.3, at scale 1, scales X by 4.5 and
        /// shifts by −0.2. A section solid spanning 0 to 1 along X therefore ends up spanning −0.2
        /// to 4.3.
        /// </summary>
        internal Brep createMitredBrep(double length, MitreGeom mtGeomStart, MitreGeom mtGeomEnd, bool endMorphIsAtStart)
        {
            double absoluteTolerance = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
            absoluteTolerance *= GGRhino.mScaleFromCAD;
            StructPropSec section = ProjectContext.ModelRegistry.Sections[this.mPropID];
            double axx = section.mSectOptions.mExtendStart * GGRhino.mScaleToCAD;
            double axy = section.mSectOptions.mExtendEnd * GGRhino.mScaleToCAD;
            // Each mitre adds the section width divided by atan of its angle, scaled to document
            // units.
            if (mtGeomStart != null)
            {
                axx += (section.mSectProps.getWidth() / Math.Atan(mtGeomStart.mAngle)) * GGRhino.mScaleToCAD;
            }
            if (mtGeomEnd != null)
            {
                axy += (section.mSectProps.getWidth() / Math.Atan(mtGeomEnd.mAngle)) * GGRhino.mScaleToCAD;
            }
            Transform transform = Transform.Scale(Rhino.Geometry.Plane.WorldXY, (length * GGRhino.mScaleToCAD) + axx + axy, 1.0, 1.0);
            Transform transform2 = Transform.Translation(-axx, 0.0, 0.0);
            Transform orientationTransform = this.getOrientationTransform(GGRhino.mScaleToCAD);
            if (!orientationTransform.IsValid)
            {
                return null;
            }
            Brep geometry = section.getBrep();
            if (geometry == null)
            {
                return null;
            }
            if (this.mSectTransform.IsValid)
            {
                geometry.Transform(this.mSectTransform);
            }
            // The transforms act from right to left: stretch, then shift, then place.
            geometry.Transform(orientationTransform * transform2 * transform);
            if ((mtGeomStart == null) && (mtGeomEnd == null))
            {
                return geometry;
            }
            BoundingBox bbox = this.expandBox(geometry);
            Curve centLine = this.getCentLine();
            // After a cut, the piece kept is the one whose area centroid is nearest the opposite
            // end of the centre line. The start cut keeps the piece nearest the end point, and the
            // end cut the piece nearest the start point.
            if (mtGeomStart != null)
            {
                PlaneSurface surface = PlaneSurface.CreateThroughBox(mtGeomStart.mPlane, bbox);
                Brep[] pieces = geometry.Split(surface.ToBrep(), absoluteTolerance);
                AreaMassProperties properties = AreaMassProperties.Compute(pieces[0]);
                Point3d centroid = properties.Centroid;
                double a = centroid.DistanceTo(centLine.PointAtEnd);
                int index = 0;
                for (int i = 1; i < pieces.Length; i++)
                {
                    properties = AreaMassProperties.Compute(pieces[i]);
                    centroid = properties.Centroid;
                    double num8 = centroid.DistanceTo(centLine.PointAtEnd);
                    if (num8 < a)
                    {
                        a = num8;
                        index = i;
                    }
                }
                geometry = pieces[index];
            }
            if (mtGeomEnd == null)
            {
                return geometry;
            }
            PlaneSurface surface2 = PlaneSurface.CreateThroughBox(mtGeomEnd.mPlane, bbox);
            Brep[] resultArray = geometry.Split(surface2.ToBrep(), absoluteTolerance);
            AreaMassProperties properties4 = AreaMassProperties.Compute(resultArray[0]);
            Point3d pointd2 = properties4.Centroid;
            double num9 = pointd2.DistanceTo(centLine.PointAtStart);
            int num10 = 0;
            for (int j = 1; j < resultArray.Length; j++)
            {
                properties4 = AreaMassProperties.Compute(resultArray[j]);
                pointd2 = properties4.Centroid;
                double num12 = pointd2.DistanceTo(centLine.PointAtStart);
                if (num12 < num9)
                {
                    num9 = num12;
                    num10 = j;
                }
            }
            geometry = resultArray[num10];
            // Planar holes are capped only on this path, after an end cut.
            geometry = geometry.CapPlanarHoles(Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance);
            return geometry;
        }

        /// <summary>
        /// True when the next ID continues this frame as a taper: an OK, non-dummy frame whose
        /// section has an outline, mTaper set and neither mNoRun nor mNoJoin. It must also start at
        /// this end node and share the section transform. Its property ID may differ by at most
        /// ProjectContext.mStartId. Both the end-to-start gap and this end's distance from the line
        /// through the outer ends must stay within dNodeTol.
        /// </summary>
        internal static bool isTaperContinuation(StructElem beamUnderTest)
        {
            // The last ID has no successor.
            if (beamUnderTest.ID >= beamUnderTest.ProjectContext.ModelRegistry.Elements2.Last)
            {
                return false;
            }
            StructElem elem2 = beamUnderTest.ProjectContext.ModelRegistry.Elements2[beamUnderTest.ID + 1];
            if (elem2 == null)
            {
                return false;
            }
            if (elem2.Status != STATUS.OK)
            {
                return false;
            }
            if (elem2.mDummy)
            {
                return false;
            }
            if (elem2.mElemType != ELEMTYPE.CURVE)
            {
                return false;
            }
            ZenviNia.Structure.Props.StructPropSec prop = beamUnderTest.ProjectContext.ModelRegistry.Sections[elem2.mPropID];
            if (prop == null)
            {
                return false;
            }
            if (prop.getOuterProfileCurve() == null)
            {
                return false;
            }
            if (prop.mSectOptions.mNoRun)
            {
                return false;
            }
            if (prop.mSectOptions.mNoJoin)
            {
                return false;
            }
            if (!prop.mSectOptions.mTaper)
            {
                return false;
            }
            // The joint is tested by node ID, not only by position.
            if (beamUnderTest.mNodes[1] != elem2.mNodes[0])
            {
                return false;
            }
            if (Math.Abs(beamUnderTest.mPropID - elem2.mPropID) > beamUnderTest.ProjectContext.mStartId)
            {
                return false;
            }
            if (beamUnderTest.mSectTransform != elem2.mSectTransform)
            {
                return false;
            }
            Curve centLine = beamUnderTest.getCentLine();
            Curve curve2 = elem2.getCentLine();
            Point3d pointAtEnd = centLine.PointAtEnd;
            double num2 = pointAtEnd.DistanceTo(curve2.PointAtStart);
            if (num2 > StructureModel.DesignModel.dNodeTol)
            {
                return false;
            }
            Line line = new Line(centLine.PointAtStart, curve2.PointAtEnd);
            double tolerance = line.ClosestPoint(centLine.PointAtEnd, true).DistanceTo(centLine.PointAtEnd);
            if (tolerance > StructureModel.DesignModel.dNodeTol)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Straight-run test. The next element must have the same property and start within
        /// pointTol of this end. Its end must lie within pointTol of the point xDist plus its own
        /// length along vNorm from origSt. Because each test measures from the first start, small
        /// bends add up along a run and end it.
        /// </summary>
        internal static bool isStraightContinuation(StructElem beamUnderTest, Point3d origSt, Vector3d vNorm, double xDist)
        {
            if (beamUnderTest.ID >= beamUnderTest.ProjectContext.ModelRegistry.Elements2.Last)
            {
                return false;
            }
            StructElem elem2 = beamUnderTest.ProjectContext.ModelRegistry.Elements2[beamUnderTest.ID + 1];
            if (elem2 == null)
            {
                return false;
            }
            if (elem2.Status != STATUS.OK)
            {
                return false;
            }
            if (elem2.mDummy)
            {
                return false;
            }
            if (elem2.mElemType != ELEMTYPE.CURVE)
            {
                return false;
            }
            ZenviNia.Structure.Props.StructPropSec prop = beamUnderTest.ProjectContext.ModelRegistry.Sections[elem2.mPropID];
            if (prop == null)
            {
                return false;
            }
            if (prop.getOuterProfileCurve() == null)
            {
                return false;
            }
            if (prop.mSectOptions.mNoRun)
            {
                return false;
            }
            if (beamUnderTest.mSectTransform != elem2.mSectTransform)
            {
                return false;
            }
            Curve centLine = beamUnderTest.getCentLine();
            Curve curve2 = elem2.getCentLine();
            if (curve2 == null)
            {
                return false;
            }
            Point3d pointAtEnd = centLine.PointAtEnd;
            double num2 = pointAtEnd.DistanceTo(curve2.PointAtStart);
            if (num2 > StructureModel.DesignModel.pointTol)
            {
                return false;
            }
            // Property IDs must match exactly here, unlike the taper test.
            if (beamUnderTest.mPropID != elem2.mPropID)
            {
                return false;
            }
            double length = curve2.GetLength();
            Point3d strongPt = origSt + (vNorm * (xDist + length));
            pointAtEnd = curve2.PointAtEnd;
            double num3 = pointAtEnd.DistanceTo(strongPt);
            if (num3 > StructureModel.DesignModel.pointTol)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Box grown by twice its size on every side, so a plane surface spanning it reaches well
        /// past the solid: a 1 by 2 by 3 box becomes 5 by 10 by 15.
        /// </summary>
        internal BoundingBox expandBox(Brep geometry)
        {
            BoundingBox boundingBox = geometry.GetBoundingBox(false);
            Point3d max = boundingBox.Max;
            double num = max.X - boundingBox.Min.X;
            Point3d point2 = boundingBox.Max;
            double num2 = point2.Y - boundingBox.Min.Y;
            Point3d point3 = boundingBox.Max;
            double num3 = point3.Z - boundingBox.Min.Z;
            Vector3d vector = new Vector3d(num * 2.0, num2 * 2.0, num3 * 2.0);
            return new BoundingBox(boundingBox.Min - vector, boundingBox.Max + vector);
        }

        /// <summary>
        /// Returns the stored name, else layer name, type letter and ID, as in mLayerName + ".G.12"
        /// for frame 12.
        /// </summary>
        public override string genName()
        {
            if (string.IsNullOrEmpty(Name))
            {
                return string.Concat(new object[] { StructureModel.mLayerName, ".", this.getType(), ".", ID });
            }
            return Name;
        }

        public override string genNamePref()
        {
            return (StructureModel.mLayerName + "." + this.getType());
        }

        /// <summary>
        /// Draws the element's centre-line object and stores its document ID in Guid, which
        /// rhDraw3d and the link attributes rely on. The old object is deleted first, and dummies
        /// are drawn only with optDrawDummy. Volumes draw a solid, areas their face mesh (only with
        /// optDraw2DCL), and frames their centre line.
        /// </summary>
        internal virtual bool rhCLDraw(int layerIndex)
        {
            if (GlobalSettings.Current.bSharedDatabase && (Status != STATUS.OK))
            {
                return false;
            }
            Rhino.RhinoDoc.ActiveDoc.Objects.Delete(Guid, true);
            if (this.mDummy && !StructureModel.DesignModel.optDrawDummy)
            {
                return false;
            }
            ObjectAttributes atts = Rhino.RhinoDoc.ActiveDoc.CreateDefaultAttributes();
            atts.LayerIndex = layerIndex;
            this.setObjectAtts(atts);
            ZenviNia.Structure.Props.StructPropSec prop = ProjectContext.ModelRegistry.Sections[this.mPropID];
            // The section colour is applied first and the element's own colour second, so the
            // element's colour wins when both are set.
            if ((prop != null) && (prop.mColor != Color.Empty))
            {
                atts.ObjectColor = prop.mColor;
                atts.ColorSource = ObjectColorSource.ColorFromObject;
            }
            if (this.mColor != Color.Empty)
            {
                atts.ObjectColor = this.mColor;
                atts.ColorSource = ObjectColorSource.ColorFromObject;
            }
            if (this.mElemType == ELEMTYPE.VOLUME)
            {
                Brep brep = this.createVolumeBrep();
                if (brep == null)
                {
                    // A volume without a solid still reports true, with Guid unchanged.
                    return true;
                }
                brep.Transform(GGRhino.mXformToCAD);
                Guid = Rhino.RhinoDoc.ActiveDoc.Objects.AddBrep(brep, atts);
                return true;
            }
            if (this.mElemType == ELEMTYPE.AREA)
            {
                if (!StructureModel.DesignModel.optDraw2DCL)
                {
                    return false;
                }
                Mesh mesh3 = this.Face;
                if (mesh3 == null)
                {
                    ggBasic.printMessage("Invalid shell element on element " + ID + " -> skipping");
                    return false;
                }
                Mesh geometry = mesh3.DuplicateMesh();
                Guid = Rhino.RhinoDoc.ActiveDoc.Objects.AddMesh(geometry, atts);
                return true;
            }
            Curve curve = this.getCentLine();
            if (curve == null)
            {
                ggBasic.printMessage(string.Concat(new object[] { "Invalid frame element on element ", ID, " , nodes (", this.mNodes[0], ",", this.mNodes[1], ") -> skipping" }));
                return false;
            }
            curve.Transform(GGRhino.mXformToCAD);
            // A line shorter than the document tolerance after conversion is reported and not
            // drawn.
            if (curve.PointAtStart.DistanceTo(curve.PointAtEnd) < Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance)
            {
                ggBasic.printMessage(string.Concat(new object[] { "Invalid frame element on element ", ID, " Points Joined -> skipping" }));
                return false;
            }
            Guid = Rhino.RhinoDoc.ActiveDoc.Objects.AddCurve(curve, atts);
            return true;
        }

        /// <summary>
        /// Places the section's Brep by the frame's orientation and adds it as the solid. It is
        /// named in genName's default form even when the element has a name. Frames without an
        /// outline profile draw nothing but still return true.
        /// </summary>
        internal virtual bool rhSectDraw()
        {
            if (this.mElemType == ELEMTYPE.CURVE)
            {
                StructPropSec section = ProjectContext.ModelRegistry.Sections[this.mPropID];
                if ((section != null) && (section.getOuterProfileCurve() != null))
                {
                    Transform orientationTransform = this.getOrientationTransform(1.0);
                    if (!orientationTransform.IsValid)
                    {
                        return false;
                    }
                    Brep g = section.getBrep();
                    if (g == null)
                    {
                        return false;
                    }
                    g.Transform(orientationTransform);
                    g.Transform(GGRhino.mXformToCAD);
                    ObjectAttributes attributes = Rhino.RhinoDoc.ActiveDoc.CreateDefaultAttributes();
                    attributes.Name = StructureModel.mLayerName + "." + this.getType() + "." + ID;
                    base.mUuid3d = Rhino.RhinoDoc.ActiveDoc.Objects.AddBrep(g, attributes);
                }
            }
            return true;
        }

        /// <summary>
        /// Mitre plane at the joint between this frame and its neighbour by ID. It is null when
        /// there is no neighbour, the ends do not meet, or the line folds back on itself. Both
        /// tangents point away from the joint; the plane's X axis is their bisector and its Y axis
        /// their normal.
        /// </summary>
        internal MitreGeom calcMitre(bool start)
        {
            double absoluteTolerance = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
            absoluteTolerance *= GGRhino.mScaleFromCAD;
            Curve cl = this.getCentLine();
            Vector3d incoming;
            Vector3d outgoing;
            Point3d origin;
            if (start)
            {
                StructElem previous = ProjectContext.ModelRegistry.Elements2[ID - 1];
                if (previous == null)
                {
                    return null;
                }
                Curve prevLine = previous.getCentLine();
                origin = prevLine.PointAtEnd;
                if (origin.DistanceTo(cl.PointAtStart) > absoluteTolerance)
                {
                    return null;
                }
                // The start mitre is built only with the element of ID ID-1, and only when that
                // element's end meets this start within the model tolerance converted to model
                // units.
                incoming = prevLine.TangentAtEnd * -1.0;
                outgoing = cl.TangentAtStart;
            }
            else
            {
                // The end mitre needs the element of ID ID+1. No mitre is returned for the last
                // element in the collection.
                if (ID >= ProjectContext.ModelRegistry.Elements2.Last)
                {
                    return null;
                }
                StructElem next = ProjectContext.ModelRegistry.Elements2[ID + 1];
                if (next == null)
                {
                    return null;
                }
                origin = cl.PointAtEnd;
                Curve nextLine = next.getCentLine();
                if (origin.DistanceTo(nextLine.PointAtStart) > absoluteTolerance)
                {
                    return null;
                }
                incoming = cl.TangentAtEnd * -1.0;
                outgoing = nextLine.TangentAtStart;
            }
            incoming.Unitize();
            outgoing.Unitize();
            Vector3d difference = incoming - outgoing;
            // The difference is tiny only when both unit tangents coincide, which is a full
            // fold-back; a straight joint has opposite tangents instead.
            if (difference.IsTiny(absoluteTolerance))
            {
                return null;
            }
            Vector3d normal = Vector3d.CrossProduct(incoming, outgoing);
            Vector3d bisector = incoming + outgoing;
            // The angle is (π − θ)/2 for the angle θ between the two tangents. A right-angle joint
            // gives π/4, and a straight joint gives 0 with a zero bisector.
            double angle = (3.1415926535897931 - Math.Acos(Vector3d.Multiply(incoming, outgoing))) / 2.0;
            Plane plane = new Plane(origin, bisector, normal);
            return new MitreGeom(plane, angle);
        }

        /// <summary>
        /// Deletes the solid found by mUuid3d, not the centre line.
        /// </summary>
        internal bool deleteRhinoObj()
        {
            return Rhino.RhinoDoc.ActiveDoc.Objects.Delete(base.mUuid3d, true);
        }

        /// <summary>
        /// With removeHigher, the drawn solid is also deleted before the base deleteObj runs.
        /// </summary>
        public override bool deleteObj(bool removeHigher)
        {
            if (removeHigher)
            {
                deleteRhinoObj();
            }
            return base.deleteObj();
        }

        /// <summary>
        /// Curve member type for the older IFC path; this class answers a rigidly joined member.
        /// </summary>
        internal virtual IfcStructuralCurveTypeEnum getIfcStructCurveType()
        {
            return IfcStructuralCurveTypeEnum.RIGID_JOINED_MEMBER;
        }

        /// <summary>
        /// Boundary condition for one frame end. Each flag is the negation of the release, so a
        /// released direction passes false, and no release at all gives null. Released yy and zz
        /// with no translation released uses a shared condition: "EndRelease" when xx is released
        /// too, else "HingedEndRelease". Any other combination gets a new unnamed condition.
        /// </summary>
        internal static IfcBoundaryNodeCondition getEndCondition(StructElementRelease br, STPModelData stp, List<int> matIDs)
        {
            if (((br.x || br.y) || br.z) || ((br.xx || br.yy) || br.zz))
            {
                if ((br.yy && br.zz) && ((!br.x && !br.y) && !br.z))
                {
                    if (br.xx)
                    {
                        if (sEndRelease == null)
                        {
                            sEndRelease = new IfcBoundaryNodeCondition(stp, "EndRelease", true, true, true, false, false, false, matIDs);
                        }
                        return sEndRelease;
                    }
                    if (sHingedRelease == null)
                    {
                        sHingedRelease = new IfcBoundaryNodeCondition(stp, "HingedEndRelease", true, true, true, true, false, false, matIDs);
                    }
                    return sHingedRelease;
                }
                // Releases x and zz only give the flags false, true, true, true, true, false.
                return new IfcBoundaryNodeCondition(stp, "", !br.x, !br.y, !br.z, !br.xx, !br.yy, !br.zz);
            }
            return null;
        }

        /// <summary>
        /// Building element for a frame on the older IFC path, with its structural member when an
        /// analysis model is given. A name containing colKeyword makes a column when the frame is
        /// vertical within 5 degrees (0.0873 rad), else a brace. Other frames are beams unless
        /// vertical within 1 degree, in which case they become columns. Element types are made once
        /// per section and reused.
        /// </summary>
        internal IfcBuildingElement createIfcElement(STPModelData ifcStp, IfcProduct ifcp, string colKeyword, bool allowTypeRecycle, IfcStructuralAnalysisModel ifcAnalysisModel, List<int> matIDs)
        {
            string name = Name;
            if (string.IsNullOrEmpty(name))
            {
                name = "G" + ID;
            }
            if (this.mElemType == ELEMTYPE.CURVE)
            {
                ZenviNia.Structure.Props.StructPropSec section = ProjectContext.ModelRegistry.Sections[this.mPropID];
                if (section == null)
                {
                    ggBasic.printMessage("No section for beam " + ID + "." + Name);
                    return null;
                }
                Line line = this.getLine();
                Plane plane = this.getOrientation();
                IfcCardinalPointReference ifcSectRef = SAPSect.IfcFromCardinal(((StructElem) this).CardinalPoint);
                Vector3d ifcAxisVector = plane.YAxis;
                Vector3d vectord2 = line.To - line.From;
                IfcStructuralCurveTypeEnum rigidJoinedMember = this.getIfcStructCurveType();
                IfcBoundaryNodeCondition ifcStartNodeCon = null;
                IfcBoundaryNodeCondition ifcEndNodeCon = null;
                if (this.mReleases != null)
                {
                    ifcStartNodeCon = getEndCondition(this.mReleases[0], ifcStp, matIDs);
                    ifcEndNodeCon = getEndCondition(this.mReleases[1], ifcStp, matIDs);
                }
                StructuralCurveMemberEndParams params2 = new StructuralCurveMemberEndParams(ifcStartNodeCon, null, 0.0, null);
                StructuralCurveMemberEndParams params3 = new StructuralCurveMemberEndParams(ifcEndNodeCon, null, 0.0, null);
                Vector3d startTranslationalOffset = new Vector3d();
                Vector3d endTranslationalOffset = new Vector3d();
                // Without offsets both ends get the zero vector; with offsets, slot 1 must exist.
                if (this.mOffsets != null)
                {
                    startTranslationalOffset = this.mOffsets[0];
                    endTranslationalOffset = this.mOffsets[1];
                }
                IfcMaterialProfileSet set = section.GetMaterialProfileSet(ifcStp, ProjectContext, matIDs);

                StructNode node = ProjectContext.ModelRegistry.Nodes[this.mNodes[0]];
                StructNode node2 = ProjectContext.ModelRegistry.Nodes[this.mNodes[1]];
                // An element made earlier is reused and only gets a new structural member.
                if (this.mIfcElement != null)
                {
                    if (ifcAnalysisModel != null)
                    {
                        mIfcStructMember = new IfcStructuralCurveMember(ifcAnalysisModel, this.mIfcElement, node.mIfcConnection, startTranslationalOffset, node2.mIfcConnection, endTranslationalOffset, rigidJoinedMember, ifcAxisVector, params2, params3, ID, matIDs);
                        mIfcStructMember.Name = Name;
                    }
                    return this.mIfcElement;
                }

                if (!string.IsNullOrEmpty(colKeyword) && name.Contains(colKeyword))
                {
                    // A keyword column pointing down is reversed so that it runs upward, and its
                    // axis vector becomes world X.
                    if (vectord2.IsParallelTo(Vector3d.ZAxis, 0.08726646259971647) == -1)
                    {
                        line = new Line(line.To, line.From);
                        ifcAxisVector = new Vector3d(1.0, 0.0, 0.0);
                    }
                    if (vectord2.IsParallelTo(Vector3d.ZAxis, 0.08726646259971647) != 0)
                    {
                        if (section.mColumnType == null)
                        {
                            section.mColumnType = new IfcColumnType(section.Name, set, IfcColumnTypeEnum.COLUMN, matIDs);
                        }
                        IfcColumnStandardCase case2 = new IfcColumnStandardCase(ifcp, section.mColumnType, line, ifcAxisVector, ifcSectRef, null, matIDs);
                        case2.Guid = Guid;
                        case2.Name = name;
                        if (ifcAnalysisModel != null)
                        {
                            mIfcStructMember = new IfcStructuralCurveMember(ifcAnalysisModel, case2, node.mIfcConnection, startTranslationalOffset, node2.mIfcConnection, endTranslationalOffset, rigidJoinedMember, ifcAxisVector, params2, params3, ID, matIDs);
                            mIfcStructMember.Name = Name;
                            mIfcStructMember.Description = "COLUMN_STRUCT_MEMBER";
                        }
                        return case2;
                    }
                    if (section.mBraceType == null)
                    {
                        section.mBraceType = new IfcMemberType(section.Name, set, IfcMemberTypeEnum.BRACE, matIDs);
                    }
                    IfcMemberStandardCase case3 = new IfcMemberStandardCase(ifcp, section.mBraceType, line, ifcAxisVector, ifcSectRef, null, matIDs);
                    case3.Guid = Guid;
                    case3.Name = name;
                    if (ifcAnalysisModel != null)
                    {
                        mIfcStructMember = new IfcStructuralCurveMember(ifcAnalysisModel, case3, node.mIfcConnection, startTranslationalOffset, node2.mIfcConnection, endTranslationalOffset, rigidJoinedMember, ifcAxisVector, params2, params3, ID, matIDs);
                        mIfcStructMember.Name = Name;
                        mIfcStructMember.Description = "BRACE_STRUCT_MEMBER";
                    }
                    return case3;
                }
                IfcBeamStandardCase beam;
                if (vectord2.IsParallelTo(Vector3d.ZAxis, 0.017453292519943295) == 0)
                {
                    if (section.mBeamType == null)
                    {
                        section.mBeamType = new IfcBeamType(section.Name, set, IfcBeamTypeEnum.BEAM, matIDs);
                    }
                    beam = new IfcBeamStandardCase(ifcp, section.mBeamType, line, ifcAxisVector, ifcSectRef, null, matIDs);
                    beam.Guid = Guid;
                    beam.Name = name;
                    if (ifcAnalysisModel != null)
                    {
                        mIfcStructMember = new IfcStructuralCurveMember(ifcAnalysisModel, beam, node.mIfcConnection, startTranslationalOffset, node2.mIfcConnection, endTranslationalOffset, rigidJoinedMember, ifcAxisVector, params2, params3, ID);
                        mIfcStructMember.Name = Name;
                    }
                    return beam;
                }
                if (section.mColumnType == null)
                {
                    section.mColumnType = new IfcColumnType(section.Name, set, IfcColumnTypeEnum.COLUMN, matIDs);
                }
                // A plain vertical frame is also turned to run upward, but keeps its local Y axis.
                if (line.From.Z > line.To.Z)
                {
                    line = new Line(line.To, line.From);
                }
                IfcColumnStandardCase case4 = new IfcColumnStandardCase(ifcp, section.mColumnType, line, ifcAxisVector, ifcSectRef, null, matIDs);
                case4.Guid = Guid;
                case4.Name = name;
                if (ifcAnalysisModel != null)
                {
                    mIfcStructMember = new IfcStructuralCurveMember(ifcAnalysisModel, case4, node.mIfcConnection, startTranslationalOffset, node2.mIfcConnection, endTranslationalOffset, rigidJoinedMember, ifcAxisVector, params2, params3, ID, matIDs);
                    mIfcStructMember.Name = Name;
                    mIfcStructMember.Description = "COLUMN_STRUCT_MEMBER";
                }
                return case4;
            }
            // Areas and other kinds get no building element here.
            return null;
        }

        internal virtual IfcRepresentationItem genIFCRepresentation(STPModelData m, List<IfcStyleAssignmentSelect> psa)
        {
            return null;
        }

        /// <summary>
        /// Writes the element into the analysis program through its writer updateCOM, lengths in
        /// the bake's scale; false when it was not written.
        /// </summary>
        internal virtual bool BakeToModel(cSapModel m, StructureAnalysisModel.BakeOptions o, StructureAnalysisModel.BakeFactory f)
        {
            return updateCOM(m, o.lengthScale);
        }

        /// <summary>
        /// The IFC reference of the cardinal point the section is set out from (same numbering).
        /// </summary>
        internal virtual ZenviNia.Ifc.IfcCardinalPointReference IfcCardinalPoint
        {
            get { return (ZenviNia.Ifc.IfcCardinalPointReference)SAPSect.IfcFromCardinal(CardinalPoint); }
        }

        /// <summary>
        /// The id of the element whose data the element's drawn solid stands for (the second id of
        /// its link text "t:id,ifcID", see createAttributes), else the element's own id.
        /// </summary>
        internal virtual int GetIdentifier(RhinoDoc doc)
        {
            RhinoObject o = doc.Objects.Find(mUuid3d);
            string[] f = o == null ? null : o.Attributes.GetUserString(GGConstants.SAP_GUID)?.Split(',');
            int id;
            // For the text "t:4,9", splitting at commas gives "t:4" and "9", so 9 is returned.
            // Without a solid or a second field, the element's own ID is returned.
            return f != null && f.Length > 1 && int.TryParse(f[1], out id) ? id : ID;
        }

        /// <summary>
        /// The IFC structural curve member type, as getIfcStructCurveType (same order); userType
        /// receives the text of a user-defined type and is left as it is otherwise.
        /// </summary>
        internal virtual ZenviNia.Ifc.IfcStructuralCurveMemberTypeEnum getIfcStructCurveType(ref string userType)
        {
            return (ZenviNia.Ifc.IfcStructuralCurveMemberTypeEnum)getIfcStructCurveType();
        }

        /// <summary>
        /// Whether the element's centre line is drawn in the active document (see rhCLDraw).
        /// </summary>
        internal bool bCLVisible()
        {
            return Rhino.RhinoDoc.ActiveDoc.Objects.Find(Guid) != null;
        }

        /// <summary>
        /// Whether the frame continues the frame before it (id - 1) as the next piece of one straight
        /// member: same section and dummy flag, starting at its end node, in line with it.
        /// </summary>
        internal bool isNested
        {
            get
            {
                StructElem p = ProjectContext?.ModelRegistry.Elements2[ID - 1];
                if (p == null || mElemType != ELEMTYPE.CURVE || p.mElemType != ELEMTYPE.CURVE || p.mPropID != mPropID || p.mDummy != mDummy || p.mNodes[1] != mNodes[0])
                    return false;
                Line a = p.getLine(), b = getLine();
                // 0.01745 rad is 1 degree.
                return a.IsValid && b.IsValid && a.Direction.IsParallelTo(b.Direction, 0.017453292519943295) == 1;
            }
        }

        /// <summary>
        /// The frame's member in the IFC structural analysis model, between its end nodes'
        /// connections (getIfcStructuralConnection), with its type and local axes; kept in
        /// mIfcStructuralMember. Null for other kinds of element, without a model, when a node has no
        /// connection, and for dummies when IgnoreDummyElements is set.
        /// </summary>
        internal virtual ZenviNia.Ifc.IfcStructuralMember ToIfcStructuralMember(ZenviNia.Ifc.IfcStructuralAnalysisModel model, StructureAnalysisModel.ConvertToIfcOptions options, ZenviNia.Ifc.IfcConversionCache cache)
        {
            // Cleared first, so a frame skipped here leaves no member from an earlier conversion
            // for convertElement to attach.
            mIfcStructuralMember = null;
            if (model == null || mElemType != ELEMTYPE.CURVE || (mDummy && options.IgnoreDummyElements))
                return null;
            StructNode a = ProjectContext.ModelRegistry.Nodes[mNodes[0]], b = ProjectContext.ModelRegistry.Nodes[mNodes[1]];
            // Both end nodes must already have point connections, so node connections have to be
            // made before this is called.
            if (a == null || b == null || a.mIfcPointConnection == null || b.mIfcPointConnection == null)
                return null;
            string userType = null;
            // As for the building element, the local Y axis gives the member's axis direction.
            ZenviNia.Ifc.IfcStructuralCurveMember m = new ZenviNia.Ifc.IfcStructuralCurveMember(model, a.mIfcPointConnection, b.mIfcPointConnection, getIfcStructCurveType(ref userType), getOrientation().YAxis, null, ID) { Name = genName(), ObjectType = userType };
            // The element's Guid, when set, is copied to the member.
            if (Guid != Guid.Empty)
                m.Guid = Guid;
            return mIfcStructuralMember = m;
        }

        /// <summary>
        /// Writes the element's physical counterpart into the building, on the storey of surfaces
        /// at or below its lowest point (else the lowest). An area adds its face to that storey's
        /// face set of its shell: horizontal faces to FaceSetsByIdSecond (made into slabs), others
        /// to FaceSetsByIdFirst. A frame becomes a column (vertical, with VerticalElementsAsColumns,
        /// drawn upwards) or a beam along its line, together with the frames nested in it: one
        /// element over the run with MergeAdjacentCurveElements, else one each, each holding the
        /// structural members of its frames. Dummies are left out with IgnoreDummyElements.
        /// </summary>
        internal virtual void convertElement(ZenviNia.Ifc.IfcBuilding building, StructureAnalysisModel.ConvertToIfcOptions options, ZenviNia.Ifc.IfcConversionCache cache, List<ZenviNia.Ifc.IfcStructuralSurfaceMember.SurfaceMemberWrapper> surfaces)
        {
            if (mDummy && options.IgnoreDummyElements)
                return;
            ZenviNia.Ifc.DatabaseIfc db = building.Database;
            // at(z) takes the last wrapper, in list order, whose storey is not above z plus the
            // tolerance, else the first wrapper. With storeys at 0, 3 and 6 listed in rising
            // order, z = 4 picks the one at 3.
            Func<double, ZenviNia.Ifc.IfcStructuralSurfaceMember.SurfaceMemberWrapper> at = z => surfaces.LastOrDefault(s => !(s.Storey.Elevation > z + db.Tolerance)) ?? surfaces[0];
            if (mElemType == ELEMTYPE.AREA)
            {
                List<Point3d> pts = getNodePoints();
                if (pts == null || pts.Count < 3)
                    return;
                BoundingBox bb = new BoundingBox(pts);
                var w = at(bb.Min.Z);
                // A face counts as horizontal when its height span is within the database
                // tolerance.
                var sets = bb.Max.Z - bb.Min.Z > db.Tolerance ? w.FaceSetsByIdFirst : w.FaceSetsByIdSecond;
                ZenviNia.Ifc.IfcFace face = new ZenviNia.Ifc.IfcFace(pts.Select(p => new ZenviNia.Ifc.IfcVertexPoint(new ZenviNia.Ifc.IfcCartesianPoint(db, p))));
                ZenviNia.Ifc.IfcConnectedFaceSet fs;
                // Faces of one property on one storey gather into a single connected face set
                // keyed by the property ID.
                if (sets.TryGetValue(mPropID, out fs))
                    fs.CfsFaces.Add(face);
                else
                    sets[mPropID] = new ZenviNia.Ifc.IfcConnectedFaceSet(new[] { face });
                return;
            }
            if (mElemType != ELEMTYPE.CURVE)
                return;
            List<StructElem> run = new List<StructElem> { this };
            // The run grows while the element with the next ID is nested in the previous one, and
            // stops at the first missing or non-nested ID.
            for (StructElem e; (e = ProjectContext.ModelRegistry.Elements2[run[run.Count - 1].ID + 1]) != null && e.isNested;)
                run.Add(e);
            // With merging, one element spans the whole run; without it, each frame gets its own
            // element holding only its own member.
            foreach (List<StructElem> part in options.MergeAdjacentCurveElements ? new List<List<StructElem>> { run } : run.ConvertAll(e => new List<StructElem> { e }))
            {
                Line l = new Line(part[0].getLine().From, part[part.Count - 1].getLine().To);
                if (!l.IsValid)
                    continue;
                // Columns must be vertical within 1 degree, either way up, and are drawn bottom to
                // top.
                bool column = options.VerticalElementsAsColumns && l.Direction.IsParallelTo(Vector3d.ZAxis, 0.017453292519943295) != 0;
                if (column && l.From.Z > l.To.Z)
                    l.Flip();
                // The storey is chosen by the lower end of the line, and the first frame's local Y
                // axis orients the element.
                ZenviNia.Ifc.IfcBuildingStorey host = at(Math.Min(l.From.Z, l.To.Z)).Storey;
                Vector3d y = part[0].getOrientation().YAxis;
                ZenviNia.Ifc.IfcBuildingElement el = column ? (ZenviNia.Ifc.IfcBuildingElement)new ZenviNia.Ifc.IfcColumn(host, l, y) : new ZenviNia.Ifc.IfcBeam(host, l, y);
                el.Name = part[0].genName();
                if (part[0].Guid != Guid.Empty)
                    el.Guid = part[0].Guid;
                // Only members already made by ToIfcStructuralMember are attached, so that method
                // has to run first.
                foreach (StructElem e in part)
                    if (e.mIfcStructuralMember != null)
                        el.AddMember(e.mIfcStructuralMember);
            }
        }

        /// <summary>
        /// Static defaults: the default release text is set here, and the shared IFC end conditions
        /// start empty so that getEndCondition makes them on first use.
        /// </summary>
        static StructElem()
        {
            string str = "TX";
            mDefaultRelese = str;
            sEndRelease = null;
            sHingedRelease = null;
        }

        /// <summary>
        /// Attributes carried with a frame while it is made: name, group, colour and dummy flag
        /// from the base class, plus end releases and offsets for setAtts and the analysis settings
        /// below.
        /// </summary>
        public class StructCurveElemAtts : StructObj.StructAtts
        {
            public int mLowNodeID;
            internal StructElementRelease mRA;
            internal StructElementRelease mRB;
            internal Vector3d mOA;
            internal Vector3d mOB;
            internal double mCoincTol;
            internal SAPSect.Cardinal mCardinal = SAPSect.Cardinal.MID;
            /// <summary>
            /// Analysis settings the frame takes over (see SAPFrame.setAtts); NaN limits are none.
            /// </summary>
            internal bool mTransformFrameStiff;
            internal SAPFrame.AutoMesh mAutoMesh;
            internal ZenviNia.Structure.Props.StructPropSec.Section_Analysis mPropertyModifier;
            internal SAPElem.DESIGNPROCEDURE mDesignProcedure;
            internal double CompressionLimit = double.NaN, TensionLimit = double.NaN;
            internal SAPLineSpring mLineSpring;
            internal List<SAPFrameLateralBracing> mBracing = new List<SAPFrameLateralBracing>();
            internal List<SAPHingeAssign> mHingeAssignments = new List<SAPHingeAssign>();
            internal SAPFrameEndLengthOffsets mEndOffsets;
            internal StationsFrame mFrameStations;
            /// <summary>
            /// A copy of a: its own releases and lists, the settings objects shared.
            /// </summary>
            public StructCurveElemAtts(StructCurveElemAtts a) : base(a.mLowID, a.mName, a.mGroup, a.mCol, a.mDummy)
            {
                mGlobalID = a.mGlobalID; mLowNodeID = a.mLowNodeID; mRA = a.mRA?.Duplicate(); mRB = a.mRB?.Duplicate(); mOA = a.mOA; mOB = a.mOB; mCoincTol = a.mCoincTol;
                mCardinal = a.mCardinal; mTransformFrameStiff = a.mTransformFrameStiff; mAutoMesh = a.mAutoMesh; mPropertyModifier = a.mPropertyModifier; mDesignProcedure = a.mDesignProcedure;
                CompressionLimit = a.CompressionLimit; TensionLimit = a.TensionLimit; mLineSpring = a.mLineSpring; mBracing.AddRange(a.mBracing); mHingeAssignments.AddRange(a.mHingeAssignments);
                mEndOffsets = a.mEndOffsets; mFrameStations = a.mFrameStations;
            }
            /// <summary>
            /// Default attributes: low node ID 1, new releases and zero offsets, so setAtts makes
            /// no offset array from them.
            /// </summary>
            public StructCurveElemAtts()
            {
                this.mLowNodeID = 1;
                this.mRA = new StructElementRelease();
                this.mRB = new StructElementRelease();
                this.mOA = new Vector3d(0.0, 0.0, 0.0);
                this.mOB = new Vector3d(0.0, 0.0, 0.0);
            }

            /// <summary>
            /// The group is 0. The given releases are stored by reference, replacing the ones made
            /// just before.
            /// </summary>
            public StructCurveElemAtts(int lowID, string name, Color col, bool dummy, int lowNodeID, StructElementRelease rA, StructElementRelease rB, Vector3d offA, Vector3d offB, double coincTol) : base(lowID, name, 0, col, dummy)
            {
                this.mRA = new StructElementRelease();
                this.mRB = new StructElementRelease();
                this.mOA = new Vector3d(0.0, 0.0, 0.0);
                this.mOB = new Vector3d(0.0, 0.0, 0.0);
                this.mLowNodeID = lowNodeID;
                this.mRA = rA;
                this.mRB = rB;
                this.mOA = offA;
                this.mOB = offB;
                this.mCoincTol = coincTol;
            }
        }

        /// <summary>
        /// Attributes for areas and other finite elements; the release and offset arrays are stored
        /// as given, not copied.
        /// </summary>
        public class StructFiniteElemAtts : StructObj.StructAtts
        {
            public int mLowNodeID;
            internal StructElementRelease[] mReleases;
            internal Vector3d[] mOffsets;
            internal double mCoincTol;
            internal double mAngle;
            /// <summary>
            /// Settings the area takes over: modifiers, spring, wall meshing, pier and spandrel label ids.
            /// </summary>
            internal SAPShell.PROP_SHELL_MOD mPropertyModifier;
            internal SAPAreaSpring mAreaSpring;
            internal SAPArea.AutoMeshWall mAutoMesh;
            internal int mPierLabel, mSpandrelLabel;
            public StructFiniteElemAtts()
            {
                this.mLowNodeID = 1;
            }

            public StructFiniteElemAtts(int lowID, string name, int group, Color col, bool dummy, int lowNodeID, StructElementRelease[] releases, Vector3d[] offsets, double coincTol, double angle) : base(lowID, name, group, col, dummy)
            {
                this.mLowNodeID = lowNodeID;
                this.mReleases = releases;
                this.mOffsets = offsets;
                this.mCoincTol = coincTol;
                this.mAngle = angle;
            }
        }
        protected enum POS
        {
            CENT,
            ABOV,
            BELO
        }

        /// <summary>
        /// CURVE is 0, the default value of the mElemType field.
        /// </summary>
        public enum ELEMTYPE
        {
            CURVE,
            AREA,
            VOLUME,
            MASS
        }

        /// <summary>
        /// Mitre at one joint: mPlane passes through the joint point with the tangent bisector as
        /// its X axis, and mAngle is the value calcMitre computes. Its Z axis becomes the cut
        /// normal in addExtrusion.
        /// </summary>
        internal class MitreGeom
        {
            internal Plane mPlane;
            internal double mAngle;

            internal MitreGeom(Plane sectionPlane, double miterSpecial)
            {
                this.mPlane = sectionPlane;
                this.mAngle = miterSpecial;
            }
        }

        internal class ElemResult
        {
            internal int mElemID;
            internal List<double> mPositions = new List<double>();
            internal List<double> mValues = new List<double>();
            internal ElemResult(int elemID)
            {
                this.mElemID = elemID;
            }
        }

        /// <summary>
        /// mLabels and mValues are left null by the constructor.
        /// </summary>
        internal class ElemResultSummary
        {
            internal string mName;
            internal List<string> mLabels;
            internal List<string> mValues;
            internal ElemResultSummary(string name)
            {
                this.mName = name;
            }
        }

        /// <summary>
        /// Parses an axis text without regard to case: X, Y, Z, -X, -Y or -Z; anything else leaves
        /// NA. ToString gives the same texts back, so "-y" becomes NEGY and prints as "-Y".
        /// </summary>
        internal class OrientationAxis
        {
            internal AXIS mAxis = AXIS.NA;
            internal OrientationAxis(string str)
            {
                if (string.Compare("X", str, true) == 0)
                {
                    this.mAxis = AXIS.X;
                }
                if (string.Compare("Y", str, true) == 0)
                {
                    this.mAxis = AXIS.Y;
                }
                if (string.Compare("Z", str, true) == 0)
                {
                    this.mAxis = AXIS.Z;
                }
                if (string.Compare("-X", str, true) == 0)
                {
                    this.mAxis = AXIS.NEGX;
                }
                if (string.Compare("-Y", str, true) == 0)
                {
                    this.mAxis = AXIS.NEGY;
                }
                if (string.Compare("-Z", str, true) == 0)
                {
                    this.mAxis = AXIS.NEGZ;
                }
            }

            public override string ToString()
            {
                switch (this.mAxis)
                {
                    case AXIS.X:
                        return "X";

                    case AXIS.Y:
                        return "Y";

                    case AXIS.Z:
                        return "Z";

                    case AXIS.NEGX:
                        return "-X";

                    case AXIS.NEGY:
                        return "-Y";

                    case AXIS.NEGZ:
                        return "-Z";
                }
                return "NA";
            }

            /// <summary>
            /// NA is the last value, not zero, so a default AXIS is X; mAxis starts as NA only
            /// through its initialiser.
            /// </summary>
            internal enum AXIS
            {
                X,
                Y,
                Z,
                NEGX,
                NEGY,
                NEGZ,
                NA
            }
        }
    }
}
