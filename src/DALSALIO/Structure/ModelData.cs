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
        internal readonly StructureArray<SAP.SAPArea> Areas;
        internal readonly StructureArray<StructArea> Planes;
        internal readonly StructureArray<SAP.PierLabel> PierLabels;
        internal readonly StructureArray<SAP.SpandrelLabel> SpandrelLabels;
        internal readonly StructureArray<BuildingStory> Levels;
        internal readonly StructureArray<StructGridLine> GridLines;
        internal readonly StructureArray<StructGridPlane> GridPlanes;
        internal readonly StructureArray<SAP.SAPLoadPattern> LoadPatterns;
        internal readonly StructureArray<StructLoads.StructLoad> Loads;
        internal readonly StructureArray<SAP.SAPLoadCase> LoadCases;
        internal readonly StructLoads.StructLoadCaseCombinations LoadCombinations;
        internal readonly StructureArray<StructLoads.StructTask> Tasks;
        internal readonly StructLists.StructList.ListLibrary Lists;
        internal readonly StructureArray<SAP.SAPConstraint> Constraints;
        internal readonly StructureArray<StructLoads.ResponseSpectra> ResponseSpectra;
        internal readonly StructureArray<SAP.SAPUniformLoadSet> UniformLoadSets;
        internal readonly StructureArray<SAP.SAPMassSource> MassSources;
        internal readonly StructureArray<Props.StructPropSpacer> Spacers;
        internal readonly StructureArray<Props.StructSoapStress1D> SoapStresses1D;
        internal readonly StructureArray<Props.StructSoapStress2D> SoapStresses2D;
        internal readonly StructureArray<SAP.SAPStage> Stages;
        /// <summary>
        /// Free points, polylines and rigid links between two nodes (Index and Group) drawn with
        /// the model.
        /// </summary>
        internal readonly StructureArray<FrameSection> mcdicCLRPINode;
        internal readonly StructureArray<StructPolyLine> mcdicPolyLine;
        internal readonly List<FrameRelease> mdcRigidBodies = new List<FrameRelease>();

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
            Areas = new StructureArray<SAP.SAPArea>(model);
            Planes = new StructureArray<StructArea>(model);
            PierLabels = new StructureArray<SAP.PierLabel>(model);
            SpandrelLabels = new StructureArray<SAP.SpandrelLabel>(model);
            Levels = new StructureArray<BuildingStory>(model);
            GridLines = new StructureArray<StructGridLine>(model);
            GridPlanes = new StructureArray<StructGridPlane>(model);
            LoadPatterns = new StructureArray<SAP.SAPLoadPattern>(model);
            Loads = new StructureArray<StructLoads.StructLoad>(model);
            LoadCases = new StructureArray<SAP.SAPLoadCase>(model);
            LoadCombinations = new StructLoads.StructLoadCaseCombinations(model);
            Tasks = new StructureArray<StructLoads.StructTask>(model);
            Lists = new StructLists.StructList.ListLibrary(model);
            Constraints = new StructureArray<SAP.SAPConstraint>(model);
            ResponseSpectra = new StructureArray<StructLoads.ResponseSpectra>(model);
            UniformLoadSets = new StructureArray<SAP.SAPUniformLoadSet>(model);
            MassSources = new StructureArray<SAP.SAPMassSource>(model);
            Spacers = new StructureArray<Props.StructPropSpacer>(model);
            SoapStresses1D = new StructureArray<Props.StructSoapStress1D>(model);
            SoapStresses2D = new StructureArray<Props.StructSoapStress2D>(model);
            Stages = new StructureArray<SAP.SAPStage>(model);
            mcdicCLRPINode = new StructureArray<FrameSection>(model);
            mcdicPolyLine = new StructureArray<StructPolyLine>(model);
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
            foreach (SAP.SAPArea o in copy.Areas) Areas.Add(o);
            foreach (StructArea o in copy.Planes) Planes.Add(o);
            foreach (SAP.PierLabel o in copy.PierLabels) PierLabels.Add(o);
            foreach (SAP.SpandrelLabel o in copy.SpandrelLabels) SpandrelLabels.Add(o);
            foreach (BuildingStory o in copy.Levels) Levels.Add(o);
            foreach (StructGridLine o in copy.GridLines) GridLines.Add(o);
            foreach (StructGridPlane o in copy.GridPlanes) GridPlanes.Add(o);
            foreach (SAP.SAPLoadPattern o in copy.LoadPatterns) LoadPatterns.Add(o);
            foreach (StructLoads.StructLoad o in copy.Loads) Loads.Add(o);
            foreach (SAP.SAPLoadCase o in copy.LoadCases) LoadCases.Add(o);
            foreach (StructLoads.StructLoadCaseCombination o in copy.LoadCombinations) LoadCombinations.Add(o);
            foreach (StructLoads.StructTask o in copy.Tasks) Tasks.Add(o);
            foreach (StructLists.StructList o in copy.Lists) Lists.Add(o);
            foreach (SAP.SAPConstraint o in copy.Constraints) Constraints.Add(o);
            foreach (StructLoads.ResponseSpectra o in copy.ResponseSpectra) ResponseSpectra.Add(o);
            foreach (SAP.SAPUniformLoadSet o in copy.UniformLoadSets) UniformLoadSets.Add(o);
            foreach (SAP.SAPMassSource o in copy.MassSources) MassSources.Add(o);
            foreach (Props.StructPropSpacer o in copy.Spacers) Spacers.Add(o);
            foreach (Props.StructSoapStress1D o in copy.SoapStresses1D) SoapStresses1D.Add(o);
            foreach (Props.StructSoapStress2D o in copy.SoapStresses2D) SoapStresses2D.Add(o);
            foreach (SAP.SAPStage o in copy.Stages) Stages.Add(o);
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

        /// <summary>
        /// The node at pt within the store's tolerance, else a new one there at the first free id.
        /// </summary>
        internal FrameSection findStructNode(Point3d pt)
        {
            int id = 1;
            bool found;
            return findStructNode(pt, ref id, mdTol, out found);
        }

        internal void addNode(FrameSection node)
        {
            Nodes.Add(node);
        }

        /// <summary>
        /// Stores node (re-read from its drawing) in place of the node of its id, keeping what
        /// that node recorded as built on it.
        /// </summary>
        internal void UpdateNode(FrameSection node)
        {
            FrameSection old = Nodes[node.ID];
            if (old != null && old != node)
            {
                node.mRefElems.AddRange(old.mRefElems); node.mRefActions.AddRange(old.mRefActions); node.mRefConstrPlanes.AddRange(old.mRefConstrPlanes);
                node.mRefCrossSects.AddRange(old.mRefCrossSects); node.mRefOthers.AddRange(old.mRefOthers);
            }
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

        /// <summary>
        /// Stores the area and records it on each node it joins.
        /// </summary>
        internal void addArea(SAP.SAPArea area)
        {
            Areas.Add(area);
            foreach (int id in area.mNodes)
                Nodes[id]?.addRefElem(area.ID);
        }

        internal void RemoveArea(SAP.SAPArea area, bool removeHigher)
        {
            foreach (int id in area.mNodes)
                Nodes[id]?.remRefElem(area.ID);
            Areas.Remove(area.ID, removeHigher);
        }

        internal bool RemoveNode(int id, bool removeHigher)
        {
            return Nodes.Remove(id, removeHigher);
        }

        /// <summary>
        /// Empties every kind of the store, so that a model can be read afresh. With deleteObjs
        /// each object's drawings (and what is built on them) are deleted too; without, they stay
        /// in the document (UpdateDisplayState(doc, false): "without deleting objects").
        /// </summary>
        internal void UpdateDecomposed(bool deleteObjs)
        {
            foreach (System.Reflection.FieldInfo f in typeof(ModelData).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
            {
                if (!deleteObjs && f.GetValue(this) is IEnumerable<StructObj> objs)
                    foreach (StructObj o in objs) o.Guid = System.Guid.Empty;
                f.FieldType.GetMethod("Clear", new[] { typeof(bool) })?.Invoke(f.GetValue(this), new object[] { deleteObjs });
            }
            mdcRigidBodies.Clear();
        }

        /// <summary>
        /// Removes the node, frame or area drawn as the Rhino object uuid.
        /// </summary>
        internal void removeByGuid(System.Guid uuid)
        {
            foreach (FrameSection n in Nodes) if (n.Guid == uuid) { RemoveNode(n.ID, false); return; }
            foreach (StructElem e in Elements2) if (e.Guid == uuid) { RemoveFrame(e, false); return; }
            foreach (SAP.SAPArea a in Areas) if (a.Guid == uuid) { RemoveArea(a, false); return; }
        }
    }
}
