using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLists;

namespace ZenviNia
{
    /// <summary>
    /// The model-building calls of the newer components: lookups, springs, constraints, labels,
    /// grids and reference planes. Each allocate stores a Grasshopper object in the active
    /// model; the matching release takes it out again.
    /// </summary>
    public partial class valroLixUtil
    {
        /// <summary>
        /// The node of that id in the active model, or null.
        /// </summary>
        public static IStructNode RetrieveNode(int id)
        {
            return mModel.ModelRegistry.Nodes[id];
        }

        /// <summary>
        /// Allocates a node at a point in document units, within the document tolerance of an
        /// existing one; the attributes' local axis and merge number apply when given.
        /// </summary>
        public static IStructNode allocateNode(Point3d pt, IStructNodeAtts atts, Plane localAxis, int loID)
        {
            var a = atts as StructNodeAttributes;
            return allocateNode(pt, atts, localAxis.IsValid || a == null ? localAxis : a.mPlane, loID, a?.mMerge ?? 0, Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance, true);
        }

        /// <summary>
        /// The area element of that id in the active model, or null.
        /// </summary>
        public static IStructFiniteElement FE(int id)
        {
            return mModel.ModelRegistry.Areas[id];
        }

        /// <summary>
        /// Empties the active model's data store.
        /// </summary>
        public static void resetDatabase()
        {
            mModel.ModelRegistry = new ModelData(mModel, mModel.ModelRegistry.mdTol);
        }

        static T store<T>(StructureArray<T> arr, T o) where T : StructObj
        {
            o.Status = StructObj.STATUS.VIRTUALGH;
            arr.Add(o);
            return o;
        }

        /// <summary>
        /// A point spring property of six stiffnesses (model units) and its support links, at the
        /// first free id from loID.
        /// </summary>
        public static SAPPointSpringProp allocatePointSpringProp(int loID, string name, double x, double y, double z, double xx, double yy, double zz, List<SAPNodeSupportLink> links)
        {
            var springs = mModel.ModelRegistry.PointSprings;
            return store(springs, new SAPPointSpringProp(springs.maxIndex(loID), name, x, y, z, xx, yy, zz, links));
        }

        public static void releasePointSpringProperty(int id)
        {
            mModel.ModelRegistry.PointSprings.Remove(id, false);
        }

        /// <summary>
        /// A diaphragm over the nodes of one group and the areas of another; without a name it is
        /// named after its id.
        /// </summary>
        public static SAPConstraint allocateConstraint(string name, StructList nodes, StructList areas, bool semiRigid)
        {
            var c = new SAPConstraintDiaphragm(name, nodes, areas, semiRigid) { ID = mModel.ModelRegistry.Constraints.maxIndex(1) };
            if (string.IsNullOrEmpty(name))
                c.Name = c.genName();
            return store(mModel.ModelRegistry.Constraints, c);
        }

        public static void releaseConstraint(List<int> ids)
        {
            foreach (int id in ids)
                mModel.ModelRegistry.Constraints.Remove(id, false);
        }

        public static PierLabel allocatePierLabel(string name)
        {
            return store(mModel.ModelRegistry.PierLabels, new PierLabel { Name = name });
        }

        public static void releasePierLabel(int id)
        {
            mModel.ModelRegistry.PierLabels.Remove(id, false);
        }

        /// <summary>
        /// A spandrel label; multiStory lets its spandrels span more than one storey.
        /// </summary>
        public static SpandrelLabel allocateSpandrelLabel(string name, bool multiStory)
        {
            return store(mModel.ModelRegistry.SpandrelLabels, new SpandrelLabel { Name = name, mMultiStory = multiStory });
        }

        public static void releaseSpandrelLabel(int id)
        {
            mModel.ModelRegistry.SpandrelLabels.Remove(id, false);
        }

        /// <summary>
        /// A grid system on the plane (model units), at the first free id from loID, spanning the
        /// storeys given (none when null).
        /// </summary>
        public static SAPGridAxis allocateGridAxis(int loID, string name, Plane plane, STRUCTAXISTYPE type, BuildingStory lower, BuildingStory upper)
        {
            var axes = mModel.ModelRegistry.GridAxes;
            return (SAPGridAxis)store(axes, new SAPGridAxis(axes.maxIndex(loID), name, type, plane, lower, upper));
        }

        /// <summary>
        /// A grid line of the grid system axisID: its label, kind, ordinate and curve in model
        /// units.
        /// </summary>
        internal static SAPGridLine allocateGridLine(int loID, string label, int axisID, SAPGridLine.GRIDLINETYPE type, double ordinate, Curve curve)
        {
            var lines = mModel.ModelRegistry.GridLines;
            return (SAPGridLine)store(lines, new SAPGridLine(lines.maxIndex(loID), label, axisID, type, ordinate, curve));
        }

        public static void releaseGridLine(int id)
        {
            mModel.ModelRegistry.GridLines.Remove(id, false);
        }

        /// <summary>
        /// The grid lines of the grid system axisID, in id order.
        /// </summary>
        public static List<SAPGridLine> retrieveGridLines(int axisID)
        {
            return mModel.ModelRegistry.GridLines.OfType<SAPGridLine>().Where(g => g.mAxisID == axisID).ToList();
        }

        /// <summary>
        /// A reference plane of that name at an elevation in document units.
        /// </summary>
        public static StructGridPlane allocateReferencePlane(string name, double elevation, bool visible)
        {
            var planes = mModel.ModelRegistry.GridPlanes;
            return store(planes, new StructGridPlane(planes.maxIndex(1), name, elevation * GGRhino.GGRhino.mScaleFromCAD, false) { mVisible = visible });
        }

        public static void releaseReferencePlane(int id)
        {
            mModel.ModelRegistry.GridPlanes.Remove(id, false);
        }
    }
}
