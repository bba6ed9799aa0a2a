using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLists;

namespace ZenviNia
{
    /// <summary>
    /// The model-building calls of the newer components: lookups, springs, constraints,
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

        /// <summary>
        /// Reads a model file and returns its parts: an analysis program file (the plug-in's model
        /// file extension) is opened in the program (application: its folder or path), any other
        /// is read as a text model file. Into the active model when append, else into a new one.
        /// </summary>
        public static void extractModel(string filePath, string application, bool append, List<StructNode> nodes, List<IStructBeam> frames, List<SAPArea> areas, List<StructMaterial> materials, List<StructPropSec> sections, List<Struct2DProp> shells, List<StructList> lists, List<SAPGridAxis> axes, List<BuildingStory> stories, List<SAPConstraint> constraints, List<SAPLoadPattern> patterns, List<SAPLoadCase> cases, List<Structure.StructLoads.StructLoadCaseCombination> combos, List<string> messages)
        {
            var mod = append ? mModel : new StructureAnalysisModel();
            if (!string.IsNullOrEmpty(application))
                mod.DefaultModelPath = application;
            if (filePath.EndsWith(ggPluginBasic.mExt, StringComparison.OrdinalIgnoreCase))
                mod.ImportModel(StructObj.STATUS.EXTERNAL, filePath, new ImportOptions(), messages);
            else
                mod.ImportModelFile(filePath);
            mod.CollectModelStrings(nodes, frames, areas, materials, sections, shells, lists, axes, stories, constraints, patterns, cases, combos);
        }

        /// <summary>
        /// Reads the model open in the analysis program into the active model and returns its
        /// parts.
        /// </summary>
        public static void extractModelCOM(List<StructNode> nodes, List<IStructBeam> frames, List<SAPArea> areas, List<StructMaterial> materials, List<StructPropSec> sections, List<Struct2DProp> shells, List<StructList> lists, List<SAPGridAxis> axes, List<BuildingStory> stories, List<SAPConstraint> constraints, List<SAPLoadPattern> patterns, List<SAPLoadCase> cases, List<Structure.StructLoads.StructLoadCaseCombination> combos, List<string> messages)
        {
            if (StructureAnalysisModel.EtabsApi == null)
                messages.Add(StringTable.Lookup(7442));
            else
                mModel.ImportModel(StructObj.STATUS.EXTERNAL, new ImportOptions(), messages);
            mModel.CollectModelStrings(nodes, frames, areas, materials, sections, shells, lists, axes, stories, constraints, patterns, cases, combos);
        }

        /// <summary>
        /// Converts the analysis program file source to IFC in the model view mv, written to
        /// filePath (beside source when empty); returns the file written.
        /// </summary>
        public static string ExportToIFC(Ifc.ModelView mv, string source, string filePath, StructureAnalysisModel.ConvertToIfcOptions opts)
        {
            var mod = new StructureAnalysisModel();
            var messages = new List<string>();
            mod.ImportModel(StructObj.STATUS.EXTERNAL, source, new ImportOptions() { ImportForConversion = true }, messages);
            messages.ForEach(ggBasic.printMessage);
            string path = string.IsNullOrEmpty(filePath) ? System.IO.Path.ChangeExtension(source, "ifc") : filePath;
            opts.outputFolder = System.IO.Path.GetDirectoryName(path);
            opts.outputName = System.IO.Path.GetFileNameWithoutExtension(path);
            mod.ConvertToIfc(mv, opts).WriteFile(path);
            return path;
        }

        /// <summary>
        /// A mass source; with replace, one of the same name already stored gives way to it.
        /// </summary>
        public static void allocateMassSource(SAPMassSource m, bool replace)
        {
            var ms = mModel.ModelRegistry.MassSources;
            var old = ms.getByName(m.Name);
            if (replace && old != null)
                ms.Remove(old.ID, false);
            m.ID = ms.maxIndex(1);
            store(ms, m);
        }

        public static void releaseMassSource(int id)
        {
            mModel.ModelRegistry.MassSources.Remove(id, false);
        }

        /// <summary>
        /// A construction stage, at its own id when free, else the first free one above.
        /// </summary>
        public static void allocateStage(SAPStage stage)
        {
            stage.ID = mModel.ModelRegistry.Stages.maxIndex(stage.ID);
            store(mModel.ModelRegistry.Stages, stage);
        }

        public static void releaseStage(int id)
        {
            mModel.ModelRegistry.Stages.Remove(id, false);
        }

        /// <summary>
        /// A shell uniform load set: load (model units) in the load pattern caseID.
        /// </summary>
        public static SAPUniformLoadSet allocateShellUniformLoadSet(string name, int caseID, double load)
        {
            var sets = mModel.ModelRegistry.UniformLoadSets;
            return store(sets, new SAPUniformLoadSet(sets.maxIndex(1), name, caseID, load));
        }

        public static void releaseShellUniformLoadSet(int id)
        {
            mModel.ModelRegistry.UniformLoadSets.Remove(id, false);
        }

        /// <summary>
        /// Assigns the load set to an area: a load of the model.
        /// </summary>
        public static Structure.StructLoads.StructLoad allocateLoadUniformSetAssign(IStructFiniteElement area, SAPUniformLoadSet set)
        {
            var loads = mModel.ModelRegistry.Loads;
            return store(loads, new SAPUniformLoadSetAssign(set.ID, area.ID) { ID = loads.maxIndex(1) });
        }

        /// <summary>
        /// Assigns the load set to each area of a group.
        /// </summary>
        public static List<Structure.StructLoads.StructLoad> allocateLoadUniformSetAssign(StructList elems, SAPUniformLoadSet set)
        {
            var ids = new StructList(0, "", StructListType.ELEMENT, elems.Def).getIDs(mModel.ModelRegistry.Lists);
            return ids.Select(id => mModel.ModelRegistry.Areas[id]).Where(a => a != null).Select(a => allocateLoadUniformSetAssign(a, set)).ToList();
        }

        /// <summary>
        /// A rectangular hollow section: depth d, breadth b, flange and wall thicknesses, corner
        /// radius (model units).
        /// </summary>
        public static StructPropSec allocateTubeSection(string name, double d, double b, double tf, double tw, double r, StructMaterial material, StructPropSec.Parameters prms)
        {
            return allocateSection(new StructRHSProperties(name, d, b, tw, tf, r, Math.Max(0, r - tw)), name, material, "", prms);
        }

        /// <summary>
        /// A rectangular hollow section of the steel material filled with the fill material.
        /// </summary>
        public static StructPropSec allocateFilledTubeSection(string name, double d, double b, double tf, double tw, double r, StructMaterial steel, StructMaterial fill, StructPropSec.Parameters prms)
        {
            var sections = mModel.ModelRegistry.Sections;
            return store(sections, new SapSectFilledTube(sections.maxIndex(prms.mLoID), name, d, b, tf, tw, r, steel, fill, prms));
        }

        /// <summary>
        /// A circular hollow section of diameter d and thickness t, filled with the fill material.
        /// </summary>
        public static StructPropSec allocateFilledPipeSection(string name, double d, double t, StructMaterial steel, StructMaterial fill, StructPropSec.Parameters prms)
        {
            var sections = mModel.ModelRegistry.Sections;
            return store(sections, new SapSectFilledPipe(sections.maxIndex(prms.mLoID), name, d, t, steel, fill, prms));
        }

        /// <summary>
        /// Menu items of the regions of the material library.
        /// </summary>
        public static List<ToolStripMenuItem> GenerateMaterialRegions(EventHandler handler)
        {
            return SAPMaterialLibrary.GenerateRegions(handler);
        }

        /// <summary>
        /// Menu items of the library materials of a region.
        /// </summary>
        public static List<ToolStripMenuItem> GenerateMaterialKeys(string region, EventHandler handler)
        {
            return SAPMaterialLibrary.GenerateMaterialKeys(region, handler);
        }
    }
}
