using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure
{
    /// <summary>
    /// The data store of a model: its objects by kind, each kind indexed by id, with the
    /// finders that keep nodes and elements linked. Coordinates are in model units (metres).
    /// </summary>
    internal class ModelData
    {
        /// <summary>
        /// Distance within which a point is taken to be an existing node.
        /// </summary>
        internal double mdTol;
        /// <summary>
        /// Extra lines written out with the model's data.
        /// </summary>
        internal List<string> OutputLines = new List<string>();
        internal readonly StructureArray<FrameSection> Nodes;
        internal readonly StructureArray<StructElem> Elements2;
        internal readonly StructureArray<StructLine> Lines;
        internal readonly StructureArray<StructAxis> GridAxes;
        internal readonly StructureArray<StructSlaveSpatialFrameAssoc> astsfaStructSlaveMembr;
        internal readonly StructureArray<StructMasterSpatialNodeAssoc> asmsnaStructMastrNode;
        internal readonly StructureArray<SAP.SAPSect> Sections;
        internal readonly StructureArray<SAP.SAPShell> Props2D;
        internal readonly StructureArray<StructMaterial> Materials;
        internal readonly StructureArray<SAP.SAPPointSpringProp> PointSprings;

        internal ModelData(StructureModel model, double tol)
        {
            mdTol = tol;
            Nodes = new StructureArray<FrameSection>(model);
            Elements2 = new StructureArray<StructElem>(model);
            Lines = new StructureArray<StructLine>(model);
            GridAxes = new StructureArray<StructAxis>(model);
            astsfaStructSlaveMembr = new StructureArray<StructSlaveSpatialFrameAssoc>(model);
            asmsnaStructMastrNode = new StructureArray<StructMasterSpatialNodeAssoc>(model);
            Sections = new StructureArray<SAP.SAPSect>(model);
            Props2D = new StructureArray<SAP.SAPShell>(model);
            Materials = new StructureArray<StructMaterial>(model);
            PointSprings = new StructureArray<SAP.SAPPointSpringProp>(model);
        }

        /// <summary>
        /// A store for model holding the objects of copy.
        /// </summary>
        internal ModelData(StructureModel model, ModelData copy) : this(model, copy.mdTol)
        {
            OutputLines.AddRange(copy.OutputLines);
            foreach (FrameSection o in copy.Nodes) Nodes.Add(o);
            foreach (StructElem o in copy.Elements2) Elements2.Add(o);
            foreach (StructLine o in copy.Lines) Lines.Add(o);
            foreach (StructAxis o in copy.GridAxes) GridAxes.Add(o);
            foreach (StructSlaveSpatialFrameAssoc o in copy.astsfaStructSlaveMembr) astsfaStructSlaveMembr.Add(o);
            foreach (StructMasterSpatialNodeAssoc o in copy.asmsnaStructMastrNode) asmsnaStructMastrNode.Add(o);
            foreach (SAP.SAPSect o in copy.Sections) Sections.Add(o);
            foreach (SAP.SAPShell o in copy.Props2D) Props2D.Add(o);
            foreach (StructMaterial o in copy.Materials) Materials.Add(o);
            foreach (SAP.SAPPointSpringProp o in copy.PointSprings) PointSprings.Add(o);
        }

        /// <summary>
        /// The node nearest to pt within the store's tolerance, or null.
        /// </summary>
        internal FrameSection FindNode(Point3d pt)
        {
            return FindNode(pt, mdTol);
        }

        internal FrameSection FindNode(Point3d pt, double tol)
        {
            FrameSection best = null;
            double dist = tol;
            foreach (FrameSection n in Nodes)
            {
                double d = n.mModelPt.DistanceTo(pt);
                if (d <= dist)
                {
                    best = n;
                    dist = d;
                }
            }
            return best;
        }

        /// <summary>
        /// The node at pt within tol, else a new node there, stored at the first free id from id
        /// on. id is left at the node's id; found tells whether the node already existed.
        /// </summary>
        internal FrameSection findStructNode(Point3d pt, ref int id, double tol, out bool found)
        {
            FrameSection node = FindNode(pt, tol);
            found = node != null;
            if (!found)
            {
                node = new FrameSection(Nodes.maxIndex(id), pt);
                addNode(node);
            }
            id = node.ID;
            return node;
        }

        internal void addNode(FrameSection node)
        {
            Nodes.Add(node);
        }

        /// <summary>
        /// Stores the element and records it on each node it joins.
        /// </summary>
        internal void addElement(StructElem elem)
        {
            Elements2.Add(elem);
            foreach (int id in elem.mNodes)
                Nodes[id]?.addRefElem(elem.ID);
        }

        /// <summary>
        /// Takes the element out, and off the nodes it joins.
        /// </summary>
        internal void RemoveFrame(StructElem elem, bool removeHigher)
        {
            foreach (int id in elem.mNodes)
                Nodes[id]?.remRefElem(elem.ID);
            Elements2.Remove(elem.ID, removeHigher);
        }

        internal bool RemoveNode(int id, bool removeHigher)
        {
            return Nodes.Remove(id, removeHigher);
        }
    }
}
