/*
 * Exposes the plugin's shared model, SSIPlugin.mActor and its ModelRegistry, to COM callers.
 * Callers can draw, reset, open and export the model, read element and node Guids as strings, and
 * add nodes and frame elements. Point and vector arguments arrive as arrays, become Point3d or
 * Vector3d, and pass through GGRhino.mXformFromCAD before reaching the registry. Each beam method
 * reserves an element id with Elements2.maxIndex(1), establishes its section by name, calls
 * initSection(false) and resolves its end nodes by id, name or coordinate. It then adds an
 * SAPFrame and sets whichever of orientation, offsets and releases it takes.
 */
using System;
using System.Runtime.InteropServices;

using Rhino.Commands;
using Rhino.Geometry;
using Rhino.DocObjects;

using ZenviNia.GGRhino; using ZenviNia.Structure; using ZenviNia.Structure.Elements; using ZenviNia.Structure.SAP;

namespace ZenviNia
{
    /// <summary>
    /// ComVisible exposes the public methods to COM, which is why point and vector parameters are
    /// typed object: they arrive as arrays and are unpacked through System.Array.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class SSIScript
    {
        /// <summary>
        /// Redraws the whole model into the active Rhino document, and returns true only when
        /// DrawAll reports Result.Success.
        /// </summary>
        public bool drawModel()
        {
            return SSIPlugin.mActor.DrawAll(Rhino.RhinoDoc.ActiveDoc) == Result.Success;
        }

        /// <summary>
        /// Calls UpdateDisplayState on the active document with true, and treats a return value of
        /// 0 as success.
        /// </summary>
        public bool resetModel()
        {
            return SSIPlugin.mActor.UpdateDisplayState(Rhino.RhinoDoc.ActiveDoc, true) == 0;
        }

        /// <summary>
        /// Imports the file at filepath into the active document and draws it, returning the bool
        /// that ImportAndDraw gives back.
        /// </summary>
        public bool openModel(string filepath)
        {
            return SSIPlugin.mActor.ImportAndDraw(Rhino.RhinoDoc.ActiveDoc, true, false, filepath);
        }

        /// <summary>
        /// Returns the text that GGRhinoUtil.modelText builds from the shared actor.
        /// </summary>
        public string exportModel()
        {
            return GGRhinoUtil.modelText(SSIPlugin.mActor);
        }

        /// <summary>
        /// Finds the element by integer id through the Elements2 indexer and returns its Guid as a
        /// string, or an empty string when the indexer yields null.
        /// </summary>
        public string elemCentLineUUIDid(int id)
        {
            StructElem sAPElem = SSIPlugin.mActor.ModelRegistry.Elements2[id];
            if (sAPElem != null)
            {
                return sAPElem.Guid.ToString();
            }
            return "";
        }

        /// <summary>
        /// Same as elemCentLineUUIDid, except the element is found by name through getByName.
        /// </summary>
        public string elemCentLineUUID(string name)
        {
            StructElem sAPElem = SSIPlugin.mActor.ModelRegistry.Elements2.getByName(name);
            if (sAPElem != null)
            {
                return sAPElem.Guid.ToString();
            }
            return "";
        }

        /// <summary>
        /// Returns a node Guid as a string for the element found by name. When mOrientNode is zero,
        /// negative or not found, pos indexes mNodes instead. For a two-node element
        /// GetUpperBound(0) is 1, so pos 0 or 1 resolves and pos 2 returns an empty string.
        /// </summary>
        public string getElemNodeUUID(string name, int pos)
        {
            StructElem sAPElem = SSIPlugin.mActor.ModelRegistry.Elements2.getByName(name);
            if (sAPElem != null)
            {
                FrameSection nodebyuid;
                // A positive mOrientNode that resolves to a node takes precedence, and pos is
                // then ignored.
                if (sAPElem.mOrientNode > 0)
                {
                    nodebyuid = SSIPlugin.mActor.ModelRegistry.Nodes[sAPElem.mOrientNode];
                    if (nodebyuid != null)
                    {
                        return nodebyuid.Guid.ToString();
                    }
                }
                // Rejecting a negative pos here keeps the array access below in range.
                if (pos < 0)
                {
                    return "";
                }
                if (sAPElem.mNodes == null)
                {
                    return "";
                }
                if (sAPElem.mNodes.GetUpperBound(0) < pos)
                {
                    return "";
                }
                // mNodes holds node ids that are looked up in Nodes; an id with no node falls
                // through to the empty string at the end.
                nodebyuid = SSIPlugin.mActor.ModelRegistry.Nodes[sAPElem.mNodes[pos]];
                if (nodebyuid != null)
                {
                    return nodebyuid.Guid.ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Moves node id to the given point, or creates a node with that id when Nodes has none.
        /// The method returns false only when varPoint is not an array; it needs at least three
        /// elements.
        /// </summary>
        public bool updateNode(int id, object varPoint)
        {
            System.Array array = varPoint as System.Array;
            if (array != null)
            {
                double x = (double)array.GetValue(0);
                double y = (double)array.GetValue(1);
                double z = (double)array.GetValue(2);
                Point3d point3d = new Point3d(x, y, z);
                // Positions are stored after this transform, so callers pass coordinates in the
                // frame that mXformFromCAD maps from.
                point3d.Transform(GGRhino.GGRhino.mXformFromCAD);
                FrameSection nodebyuid = SSIPlugin.mActor.ModelRegistry.Nodes[id];
                if (nodebyuid == null)
                {
                    nodebyuid = new FrameSection(id, point3d);
                    SSIPlugin.mActor.ModelRegistry.Nodes.Add(nodebyuid);
                }
                else
                {
                    // Only mModelPt is reassigned, so the existing node keeps its id and name.
                    nodebyuid.mModelPt = point3d;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds a node under a new id from Nodes.maxIndex(1) and returns that id, or -1 when
        /// varPoint is not an array; elements follow the same boxed-double rule as updateNode.
        /// </summary>
        public int addNode(object varPoint)
        {
            System.Array array = varPoint as System.Array;
            if (array != null)
            {
                double x = (double)array.GetValue(0);
                double y = (double)array.GetValue(1);
                double z = (double)array.GetValue(2);
                Point3d point3d = new Point3d(x, y, z);
                point3d.Transform(GGRhino.GGRhino.mXformFromCAD);
                int num = SSIPlugin.mActor.ModelRegistry.Nodes.maxIndex(1);
                FrameSection value = new FrameSection(num, point3d);
                SSIPlugin.mActor.ModelRegistry.Nodes.Add(value);
                return num;
            }
            return -1;
        }

        public int addNodeName(string name, object varPoint)
        {
            Point3d point = convertArrPoint(varPoint);
            point.Transform(GGRhino.GGRhino.mXformFromCAD);
            int num = SSIPlugin.mActor.ModelRegistry.Nodes.maxIndex(1);
            FrameSection value = new FrameSection(num, point);
            value.Name = name;
            SSIPlugin.mActor.ModelRegistry.Nodes.Add(value);
            return num;
        }

        /// <summary>
        /// Adds a frame from startNode to endNode using the section named property, and returns the
        /// reserved element id. The id is taken before the section lookup, so it is returned even
        /// when establishByName yields null and no frame is added. The node ids are passed through
        /// without a lookup.
        /// </summary>
        public int addBeam(string name, string property, int startNode, int endNode, int orientNode)
        {
            int num = SSIPlugin.mActor.ModelRegistry.Elements2.maxIndex(1);
            ZenviNia.Structure.SAP.SAPSect sAPSect = SSIPlugin.mActor.ModelRegistry.Sections.establishByName(property);
            if (sAPSect != null)
            {
                // initSection(false) runs before ID is read, and every beam method keeps this
                // order.
                sAPSect.initSection(false);
                int id = sAPSect.ID;
                SAPFrame sAPElem = new SAPFrame(num, id, startNode, endNode);
                sAPElem.Name = name;
                // OrientNode is taken as a raw node id here; addBeamNodeNames resolves it from a
                // name instead.
                sAPElem.OrientNode = orientNode;
                SSIPlugin.mActor.ModelRegistry.addElement(sAPElem);
            }
            return num;
        }

        /// <summary>
        /// Resolves the start, end and orientation nodes by name, then adds the frame the same way
        /// addBeam does.
        /// </summary>
        public int addBeamNodeNames(string name, string property, string startNodeName, string endNodeName, string orientNodeName)
        {
            int num = SSIPlugin.mActor.ModelRegistry.Elements2.maxIndex(1);
            ZenviNia.Structure.SAP.SAPSect sAPSect = SSIPlugin.mActor.ModelRegistry.Sections.establishByName(property);
            if (sAPSect != null)
            {
                sAPSect.initSection(false);
                int id = sAPSect.ID;
                // z is passed by ref to every findStructNode call in this method, so a change
                // made by one call carries into the next.
                int z = 1;
                bool isPreloaded = false;
                // A name with no matching node falls back to a node at the origin from
                // findStructNode, and a warning is printed. The beam is still created.
                FrameSection nodebyguid = SSIPlugin.mActor.ModelRegistry.Nodes.getByName(startNodeName);
                if (nodebyguid == null)
                {
                    nodebyguid = SSIPlugin.mActor.ModelRegistry.findStructNode(new Point3d(0.0, 0.0, 0.0), ref z, SSIPlugin.mActor.ModelRegistry.mdTol, out isPreloaded);
                    ggBasic.printMessage("Warning - element references to non existing node - " + startNodeName + " - resolved by casting node at origin.");
                }
                // nodebyguid is reused for each name, so each id must be read before the next
                // lookup overwrites it.
                int startNode = nodebyguid.ID;
                nodebyguid = SSIPlugin.mActor.ModelRegistry.Nodes.getByName(endNodeName);
                if (nodebyguid == null)
                {
                    nodebyguid = SSIPlugin.mActor.ModelRegistry.findStructNode(new Point3d(0.0, 0.0, 0.0), ref z, SSIPlugin.mActor.ModelRegistry.mdTol, out isPreloaded);
                    ggBasic.printMessage("Warning - element references to non existing node - " + endNodeName + " - resolved by casting node at origin.");
                }
                int endNode = nodebyguid.ID;
                nodebyguid = SSIPlugin.mActor.ModelRegistry.Nodes.getByName(orientNodeName);
                if (nodebyguid == null)
                {
                    nodebyguid = SSIPlugin.mActor.ModelRegistry.findStructNode(new Point3d(0.0, 0.0, 0.0), ref z, SSIPlugin.mActor.ModelRegistry.mdTol, out isPreloaded);
                    ggBasic.printMessage("Warning - element references to non existing node - " + orientNodeName + " - resolved by casting node at origin.");
                }
                // The orientation node goes through the same name-or-origin fallback as the two
                // end nodes.
                SAPFrame sAPElem = new SAPFrame(num, id, startNode, endNode)
                {
                    OrientNode = nodebyguid.ID
                };
                sAPElem.Name = name;
                SSIPlugin.mActor.ModelRegistry.addElement(sAPElem);
            }
            return num;
        }

        /// <summary>
        /// Adds a frame between two named nodes, taking the orientation as a vector rather than a
        /// node, plus one offset vector for each end. All three vectors are converted and
        /// transformed the way points are.
        /// </summary>
        public int addBeamEccOrientNode(string strName, string strProp, object varVecOff1, object varVecOff2, object varVecOrient, string startNodeName, string endNodeName)
        {
            int num = SSIPlugin.mActor.ModelRegistry.Elements2.maxIndex(1);
            ZenviNia.Structure.SAP.SAPSect sAPSect = SSIPlugin.mActor.ModelRegistry.Sections.establishByName(strProp);
            if (sAPSect != null)
            {
                sAPSect.initSection(false);
                int id = sAPSect.ID;
                int z = 1;
                bool isPreloaded = false;
                FrameSection nodebyguid = SSIPlugin.mActor.ModelRegistry.Nodes.getByName(startNodeName);
                if (nodebyguid == null)
                {
                    nodebyguid = SSIPlugin.mActor.ModelRegistry.findStructNode(new Point3d(0.0, 0.0, 0.0), ref z, SSIPlugin.mActor.ModelRegistry.mdTol, out isPreloaded);
                    ggBasic.printMessage("Warning - element references to non existing node - " + startNodeName + " - resolved by casting node at origin.");
                }
                int startNode = nodebyguid.ID;
                nodebyguid = SSIPlugin.mActor.ModelRegistry.Nodes.getByName(endNodeName);
                if (nodebyguid == null)
                {
                    nodebyguid = SSIPlugin.mActor.ModelRegistry.findStructNode(new Point3d(0.0, 0.0, 0.0), ref z, SSIPlugin.mActor.ModelRegistry.mdTol, out isPreloaded);
                    ggBasic.printMessage("Warning - element references to non existing node - " + endNodeName + " - resolved by casting node at origin.");
                }
                int endNode = nodebyguid.ID;
                SAPFrame sAPElem = new SAPFrame(num, id, startNode, endNode);
                sAPElem.Name = strName;
                Vector3d vector3d = convertArrVector(varVecOrient);
                vector3d.Transform(GGRhino.GGRhino.mXformFromCAD);
                // Here the orientation is set before addElement, while addBeamEccOrientNodeRelease
                // sets it after; either way updateOrient reads the element's own getOrientation
                // plane.
                updateOrient(sAPElem, vector3d);
                SSIPlugin.mActor.ModelRegistry.addElement(sAPElem);
                sAPElem.mOffsets = new Vector3d[2];
                vector3d = convertArrVector(varVecOff1);
                vector3d.Transform(GGRhino.GGRhino.mXformFromCAD);
                Vector3d vector3d2 = convertArrVector(varVecOff2);
                vector3d2.Transform(GGRhino.GGRhino.mXformFromCAD);
                // varVecOff1 ends up in mOffsets[0] and varVecOff2 in mOffsets[1].
                updateoffset(sAPElem, vector3d, vector3d2);
            }
            return num;
        }

        /// <summary>
        /// Same as addBeamEccOrientNode, but also sets the two end releases parsed from release1
        /// and release2.
        /// </summary>
        public int addBeamEccOrientNodeRelease(string strName, string strProp, object varVecOff1, object varVecOff2, object varVecOrient, string startNodeName, string endNodeName, string release1, string release2)
        {
            int num = SSIPlugin.mActor.ModelRegistry.Elements2.maxIndex(1);
            ZenviNia.Structure.SAP.SAPSect sAPSect = SSIPlugin.mActor.ModelRegistry.Sections.establishByName(strProp);
            if (sAPSect != null)
            {
                sAPSect.initSection(false);
                int id = sAPSect.ID;
                int z = 1;
                bool isPreloaded = false;
                FrameSection nodebyguid = SSIPlugin.mActor.ModelRegistry.Nodes.getByName(startNodeName);
                if (nodebyguid == null)
                {
                    nodebyguid = SSIPlugin.mActor.ModelRegistry.findStructNode(new Point3d(0.0, 0.0, 0.0), ref z, SSIPlugin.mActor.ModelRegistry.mdTol, out isPreloaded);
                    ggBasic.printMessage("Warning - element references to non existing node - " + startNodeName + " - resolved by casting node at origin.");
                }
                int startNode = nodebyguid.ID;
                nodebyguid = SSIPlugin.mActor.ModelRegistry.Nodes.getByName(endNodeName);
                if (nodebyguid == null)
                {
                    nodebyguid = SSIPlugin.mActor.ModelRegistry.findStructNode(new Point3d(0.0, 0.0, 0.0), ref z, SSIPlugin.mActor.ModelRegistry.mdTol, out isPreloaded);
                    ggBasic.printMessage("Warning - element references to non existing node - " + endNodeName + " - resolved by casting node at origin.");
                }
                int endNode = nodebyguid.ID;
                SAPFrame sAPElem = new SAPFrame(num, id, startNode, endNode);
                sAPElem.Name = strName;
                SSIPlugin.mActor.ModelRegistry.addElement(sAPElem);
                Vector3d vector3d = convertArrVector(varVecOrient);
                // The transform is read once into a local and reused for all three vectors.
                Transform mXformFromCAD = GGRhino.GGRhino.mXformFromCAD;
                vector3d.Transform(mXformFromCAD);
                updateOrient(sAPElem, vector3d);
                vector3d = convertArrVector(varVecOff1);
                vector3d.Transform(mXformFromCAD);
                Vector3d vector3d2 = convertArrVector(varVecOff2);
                vector3d2.Transform(mXformFromCAD);
                updateoffset(sAPElem, vector3d, vector3d2);
                // Each string is parsed on its own by StructElementRelease.Parse, and
                // updateRelease then copies the parsed values onto the element.
                updateRelease(sAPElem, StructElementRelease.Parse(release1), StructElementRelease.Parse(release2));
            }
            return num;
        }

        /// <summary>
        /// The ends are given as coordinates. Their node ids come from findStructNode rather
        /// than from the caller.
        /// </summary>
        public int addBeamCoords(string name, string property, object varPointStart, object varPointEnd, object varDirVec)
        {
            // Both ends share z through findStructNode.
            int num = SSIPlugin.mActor.ModelRegistry.Elements2.maxIndex(1);
            ZenviNia.Structure.SAP.SAPSect sAPSect = SSIPlugin.mActor.ModelRegistry.Sections.establishByName(property);
            if (sAPSect != null)
            {
                sAPSect.initSection(false);
                int id = sAPSect.ID;
                int z = 1;
                bool isPreloaded = false;
                Point3d point = convertArrPoint(varPointStart);
                Transform mXformFromCAD = GGRhino.GGRhino.mXformFromCAD;
                point.Transform(mXformFromCAD);
                int id2 = SSIPlugin.mActor.ModelRegistry.findStructNode(point, ref z, SSIPlugin.mActor.ModelRegistry.mdTol, out isPreloaded).ID;
                point = convertArrPoint(varPointEnd);
                point.Transform(mXformFromCAD);
                // The start point is resolved first, so the end lookup receives z as the start
                // lookup left it.
                int id3 = SSIPlugin.mActor.ModelRegistry.findStructNode(point, ref z, SSIPlugin.mActor.ModelRegistry.mdTol, out isPreloaded).ID;
                Vector3d direction = convertArrVector(varDirVec);
                direction.Transform(mXformFromCAD);
                // No OrientNode is set; the direction vector alone sets the rotation, through
                // updateOrient.
                SAPFrame sAPElem = new SAPFrame(num, id, id2, id3);
                updateOrient(sAPElem, direction);
                sAPElem.Name = name;
                SSIPlugin.mActor.ModelRegistry.addElement(sAPElem);
            }
            return num;
        }

        private Point3d convertArrPoint(object varPoint)
        {
            System.Array array = varPoint as System.Array;
            if (array == null)
            {
                return Point3d.Unset;
            }
            return new Point3d(Convert.ToDouble(array.GetValue(0)), Convert.ToDouble(array.GetValue(1)), Convert.ToDouble(array.GetValue(2)));
        }

        /// <summary>
        /// Vector counterpart of convertArrPoint, returning Vector3d.Unset for a non-array.
        /// </summary>
        private Vector3d convertArrVector(object varVector)
        {
            System.Array array = varVector as System.Array;
            if (array == null)
            {
                return Vector3d.Unset;
            }
            return new Vector3d(Convert.ToDouble(array.GetValue(0)), Convert.ToDouble(array.GetValue(1)), Convert.ToDouble(array.GetValue(2)));
        }

        /// <summary>
        /// Replaces mOffsets with a new two-element array holding off1 at index 0 and off2 at index
        /// 1; Vector3d is a struct, so both are stored by value. Always returns true.
        /// </summary>
        private bool updateoffset(ZenviNia.Structure.SAP.SAPElem elem, Vector3d off1, Vector3d off2)
        {
            elem.mOffsets = new Vector3d[2]
            {
                new Vector3d(off1.X, off1.Y, off1.Z),
                off2
            };
            return true;
        }

        /// <summary>
        /// Takes the angle that calcAngleBetweenVectors computes for dir against the X and Y axes
        /// of the element's current orientation plane. It multiplies that angle by
        /// RADIANS_TO_DEGREES and stores it in RotationAngle. Always returns true.
        /// </summary>
        private bool updateOrient(ZenviNia.Structure.SAP.SAPElem elem, Vector3d dir)
        {
            Plane orientation = elem.getOrientation();
            double num = Geometry.BasicOpenNurbs.calcAngleBetweenVectors(orientation.XAxis, orientation.YAxis, dir);
            elem.RotationAngle = num * ggBasic.RADIANS_TO_DEGREES;
            return true;
        }

        /// <summary>
        /// Builds new StructElementRelease values from each input's six fields, passed in the
        /// constructor order z, x, y, zz, xx, yy; index 0 takes release1 and index 1 takes
        /// release2. Always returns true.
        /// </summary>
        private bool updateRelease(ZenviNia.Structure.SAP.SAPElem elem, ZenviNia.Structure.Elements.StructElementRelease release1, ZenviNia.Structure.Elements.StructElementRelease release2)
        {
            elem.mReleases = new ZenviNia.Structure.Elements.StructElementRelease[2]
            {
                new ZenviNia.Structure.Elements.StructElementRelease(release1.z, release1.x, release1.y, release1.zz, release1.xx, release1.yy),
                new ZenviNia.Structure.Elements.StructElementRelease(release2.z, release2.x, release2.y, release2.zz, release2.xx, release2.yy)
            };
            return true;
        }
    }
}
