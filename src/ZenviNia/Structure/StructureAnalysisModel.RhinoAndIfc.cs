/*
 * Gathers the analysis model's registries into flat lists and text lines, converts the whole model
 * to an IFC database, and supports the Rhino side of import: preparing and finishing a document,
 * turning curves into frames, and parsing definition lines. Every pass over a ModelRegistry table
 * runs from index 1 up to and including its Last value and skips empty slots. ConvertToIfc depends
 * on a fixed order: storeys and materials first, then structural connections, then members and
 * areas, then slabs built from collected faces, then load groups before the loads that look them
 * up. PrepareRhinoDocument is paired with FinishRhinoImport, which redraws everything and reports
 * the outcome.
 */
using System;
using System.Collections.Generic;
using Rhino;
using Rhino.Geometry;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure
{
    public partial class StructureAnalysisModel : StructureModel
    {
        /// <summary>
        /// Fills each caller-supplied list with the live registry objects and returns their
        /// ToString lines grouped by registry, in this order: nodes, sections, shell properties,
        /// frames, areas, lists, grid axes, levels, constraints, load patterns, load cases and
        /// combinations. Each inner list is sized Last + 1 because the tables are 1-based and Last
        /// is inclusive, so slot 0 is never read.
        /// </summary>
        internal List<List<string>> CollectModelStrings(List<StructNode> nodes, List<IStructBeam> beams, List<SAPArea> areas, List<StructMaterial> materials, List<Props.StructPropSec> sections, List<Props.Struct2DProp> shellProps, List<StructLists.StructList> lists, List<SAPGridAxis> gridAxes, List<BuildingStory> stories, List<SAPConstraint> constraints, List<SAPLoadPattern> loadPatterns, List<SAPLoadCase> loadCases, List<StructLoads.StructLoadCaseCombination> combinations)
        {
            int last = ModelRegistry.Nodes.Last;
            List<List<string>> result = new List<List<string>>();
            List<string> strings = new List<string>(last + 1);
            for (int i = 1; i <= last; i++)
            {
                // Node slots are read as FrameSection and then cast to StructNode before being
                // added to the caller's node list.
                FrameSection node = ModelRegistry.Nodes[i];
                if (node == null)
                    continue;
                nodes.Add((StructNode)node);
                strings.Add(node.ToString());
            }
            result.Add(strings);

            last = ModelRegistry.Sections.Last;
            strings = new List<string>(last + 1);
            for (int i = 1; i <= last; i++)
            {
                SAPSect sect = ModelRegistry.Sections[i];
                if (sect == null)
                    continue;
                sections.Add(sect);
                strings.Add(sect.ToString());
            }
            result.Add(strings);

            // Materials still go into the caller's list here, and this pass builds its own string
            // list.
            strings = new List<string>();
            last = ModelRegistry.Materials.Last;
            for (int i = 1; i <= last; i++)
            {
                StructMaterial mat = ModelRegistry.Materials[i];
                if (mat == null)
                    continue;
                materials.Add(mat);
                strings.Add(mat.ToString());
            }

            last = ModelRegistry.Props2D.Last;
            strings = new List<string>(last + 1);
            for (int i = 1; i <= last; i++)
            {
                SAPShell shell = ModelRegistry.Props2D[i];
                if (shell == null)
                    continue;
                shellProps.Add(shell);
                strings.Add(shell.ToString());
            }
            result.Add(strings);

            last = ModelRegistry.Elements2.Last;
            strings = new List<string>(last + 1);
            for (int i = 1; i <= last; i++)
            {
                // The "as" cast keeps only SAPFrame elements: any other element type in Elements2
                // turns into null and is skipped like an empty slot.
                SAPFrame frame = ModelRegistry.Elements2[i] as SAPFrame;
                if (frame == null)
                    continue;
                beams.Add(frame);
                strings.Add(frame.ToString());
            }
            result.Add(strings);

            // Same range as the other passes: with Last = 4, numAreas is 5 and the loop visits 1
            // to 4.
            int numAreas = ModelRegistry.Areas.Last + 1;
            strings = new List<string>(numAreas);
            for (int i = 1; i < numAreas; i++)
            {
                SAPArea area = ModelRegistry.Areas[i];
                if (area == null)
                    continue;
                areas.Add(area);
                strings.Add(area.ToString());
            }
            result.Add(strings);

            last = ModelRegistry.Lists.Last;
            strings = new List<string>(last + 1);
            for (int i = 1; i <= last; i++)
            {
                StructLists.StructList list = ModelRegistry.Lists[i];
                if (list == null)
                    continue;
                lists.Add(list);
                strings.Add(list.ToString());
            }
            result.Add(strings);

            last = ModelRegistry.GridAxes.Last;
            strings = new List<string>(last + 1);
            for (int i = 1; i <= last; i++)
            {
                // Grid axes are filtered by type the same way, so only SAPGridAxis entries reach
                // the output.
                SAPGridAxis axis = ModelRegistry.GridAxes[i] as SAPGridAxis;
                if (axis == null)
                    continue;
                gridAxes.Add(axis);
                strings.Add(axis.ToString());
            }
            result.Add(strings);

            last = ModelRegistry.Levels.Last;
            strings = new List<string>(last + 1);
            for (int i = 1; i <= last; i++)
            {
                BuildingStory story = ModelRegistry.Levels[i];
                if (story == null)
                    continue;
                stories.Add(story);
                strings.Add(story.ToString());
            }
            result.Add(strings);

            last = ModelRegistry.Constraints.Last;
            strings = new List<string>(last + 1);
            for (int i = 1; i <= last; i++)
            {
                SAPConstraint constraint = ModelRegistry.Constraints[i];
                if (constraint == null)
                    continue;
                constraints.Add(constraint);
                strings.Add(constraint.ToString());
            }
            result.Add(strings);

            last = ModelRegistry.LoadPatterns.Last;
            strings = new List<string>(last + 1);
            for (int i = 1; i <= last; i++)
            {
                SAPLoadPattern pattern = ModelRegistry.LoadPatterns[i];
                if (pattern == null)
                    continue;
                loadPatterns.Add(pattern);
                strings.Add(pattern.ToString());
            }
            result.Add(strings);

            last = ModelRegistry.LoadCases.Last;
            strings = new List<string>(last + 1);
            for (int i = 1; i <= last; i++)
            {
                SAPLoadCase loadCase = ModelRegistry.LoadCases[i];
                if (loadCase == null)
                    continue;
                loadCases.Add(loadCase);
                strings.Add(loadCase.ToString());
            }
            result.Add(strings);

            last = ModelRegistry.LoadCombinations.Last;
            strings = new List<string>(last + 1);
            for (int i = 1; i <= last; i++)
            {
                StructLoads.StructLoadCaseCombination combination = ModelRegistry.LoadCombinations[i];
                if (combination == null)
                    continue;
                combinations.Add(combination);
                strings.Add(combination.ToString());
            }
            result.Add(strings);
            return result;
        }

        /// <summary>
        /// Passes false to ApplicationExit and then drops the static handle. Any exception is
        /// swallowed, and if ApplicationExit throws, the assignment to null is skipped and EtabsApi
        /// keeps its old value.
        /// </summary>
        internal static void CloseEtabsApplication()
        {
            try
            {
                if (EtabsApi != null)
                    EtabsApi.ApplicationExit(false);
                EtabsApi = null;
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Chooses how existing geometry is handled before an import, based on the design-model
        /// options, and always returns true. With multiple models it updates the display state
        /// without deletion and may build a work-session preview. With delete-existing alone it
        /// updates with deletion. Otherwise it selects the objects tagged by this plugin.
        /// </summary>
        internal bool PrepareRhinoDocument(RhinoDoc aDoc)
        {
            if (StructureModel.DesignModel.optMultipleModel)
            {
                int count = UpdateDisplayState(aDoc, false);
                if (StructureModel.DesignModel.optDeleteExisting && StructureModel.ImportState.PreviewLayer != null)
                    LayerAssigner.createWorkSessionPreview(this, StructureModel.ImportState.PreviewLayer, aDoc);
            }
            else if (StructureModel.DesignModel.optDeleteExisting)
                UpdateDisplayState(aDoc, true);
            else if (aDoc != null)
            {
                // Objects count as belonging to the model when they carry a non-empty user string
                // under LicenseKey; untagged objects stay unselected.
                foreach (Rhino.DocObjects.RhinoObject obj in aDoc.Objects.GetObjectList(new Rhino.DocObjects.ObjectEnumeratorSettings()))
                {
                    if (!string.IsNullOrEmpty(obj.Attributes.GetUserString(LicenseKey)))
                    {
                        aDoc.Objects.Select(obj.Id);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Must run after the import work. It reads the escape flag before resetting it, so a user
        /// cancel during import is still reported through getResult(true) after DrawAll has redrawn
        /// the model.
        /// </summary>
        internal bool FinishRhinoImport(RhinoDoc aDoc)
        {
            bool vb = GGRhinoUtil.mResponse.mEscaped;
            GGRhinoUtil.mResponse.resetEscape();
            aDoc.Objects.UnselectAll();
            DrawAll(aDoc);
            if (vb)
                GGRhinoUtil.mResponse.getResult(true);
            // The extra message only appears when existing objects were kept, that is, when the
            // delete-existing option is off.
            if (!StructureModel.DesignModel.optDeleteExisting)
                ggBasic.printMessage(StringTable.Lookup(35819));
            ggBasic.printMessage(StringTable.Lookup(35920));
            return true;
        }

        /// <summary>
        /// Builds a new IFC database holding the building, grids, storeys, materials, physical
        /// members and slabs. When GenerateStructureAnalysis is set, it also builds a structural
        /// analysis model with connections, members, load groups, loads, combinations, list groups
        /// and per-level groups. Later steps depend on earlier ones: slabs need the surface
        /// wrappers filled by member conversion, and loads need the pattern load groups.
        /// </summary>
        internal ZenviNia.Ifc.DatabaseIfc ConvertToIfc(ZenviNia.Ifc.ModelView mv, ConvertToIfcOptions options)
        {
            mSettingsMembraneBoundsMin = getNormalized(options.outputFolder, true);
            mSettingsMembraneBoundsMax = getNormalized(options.outputName, true);
            Ifc.IfcConversionCache temp = new Ifc.IfcConversionCache();
            ZenviNia.Ifc.ModelView dbView = mv;
            // The Ifc2x3Coordination check must come first: the enum comparison below would
            // otherwise lift it to Ifc4NotAssigned. Any other view ordered before Ifc4NotAssigned
            // is raised to it, and later views stay as they are.
            if (options.GenerateStructureAnalysis)
            {
                if (dbView == ZenviNia.Ifc.ModelView.Ifc2x3Coordination)
                    dbView = ZenviNia.Ifc.ModelView.Ifc2x3NotAssigned;
                else if (dbView < ZenviNia.Ifc.ModelView.Ifc4NotAssigned)
                    dbView = ZenviNia.Ifc.ModelView.Ifc4NotAssigned;
            }
            ZenviNia.Ifc.DatabaseIfc db = new ZenviNia.Ifc.DatabaseIfc(dbView);
            db.Factory.Options.GenerateOwnerHistory = false;
            // Default project and building names come from the string table; a non-empty model
            // title replaces both names but not the description.
            string pname = StringTable.Lookup(35969), bname = StringTable.Lookup(36044), bdesc = StringTable.Lookup(36070);
            if (Information != null && !string.IsNullOrEmpty(Information.Title))
            {
                pname = Information.Title;
                bname = Information.Title;
            }
            ZenviNia.Ifc.IfcBuilding building = new ZenviNia.Ifc.IfcBuilding(db, bname) { Description = bdesc };
            ZenviNia.Ifc.IfcProject project = new ZenviNia.Ifc.IfcProject(building, pname, ZenviNia.Ifc.IfcUnitAssignment.Length.Metre);
            project.UnitsInContext.setAngleRadians();
            int numGridLines = ModelRegistry.GridLines.Last + 1;
            List<Ifc.IfcGridAxis> xaxis = new List<ZenviNia.Ifc.IfcGridAxis>(), yaxis = new List<ZenviNia.Ifc.IfcGridAxis>();
            // Grid lines whose name contains any digit go into the first axis list, and all others
            // into the second, so "3" or "A1" lands in xaxis and "B" lands in yaxis. Lines for
            // which getIfcGridAxis returns null are dropped.
            for (int i = 1; i < numGridLines; i++)
            {
                Structure.StructGridLine sgrid = ModelRegistry.GridLines[i];
                if (sgrid == null)
                    continue;
                ZenviNia.Ifc.IfcGridAxis axis = sgrid.getIfcGridAxis(db);
                if (axis == null)
                    continue;
                if (System.Linq.Enumerable.Any(sgrid.Name, char.IsDigit))
                    xaxis.Add(axis);
                else
                    yaxis.Add(axis);
            }
            // A grid is only created when at least one axis survived.
            if (xaxis.Count > 0 || yaxis.Count > 0)
                new Ifc.IfcGrid(building, xaxis, yaxis, null, new List<int>());

            int numStoreys = ModelRegistry.GridPlanes.Last + 1;
            List<Ifc.IfcBuildingStorey> storeys = new List<ZenviNia.Ifc.IfcBuildingStorey>();
            Dictionary<string, Ifc.IfcBuildingStorey> storeyDict = new Dictionary<string, ZenviNia.Ifc.IfcBuildingStorey>();
            // Only grid planes flagged as stories become storeys. Each is inserted before the
            // first storey with a strictly greater elevation, so the list stays sorted ascending
            // and ties go after existing equals: with elevations 0, 3 and 6, a new 3 is inserted
            // at index 2.
            for (int i = 1; i < numStoreys; i++)
            {
                Structure.StructGridPlane sgrid = ModelRegistry.GridPlanes[i];
                if (sgrid == null || sgrid.mIsStory == false)
                    continue;
                int index = 0;
                for (; index < storeys.Count; index++)
                {
                    if (storeys[index].Elevation > sgrid.mElevation)
                        break;
                }
                Ifc.IfcLocalPlacement placement = new Ifc.IfcLocalPlacement(building.ObjectPlacement, new Ifc.IfcAxis2Placement3D(new Ifc.IfcCartesianPoint(db, 0, 0, sgrid.mElevation)));
                Ifc.IfcBuildingStorey storey = new Ifc.IfcBuildingStorey(building, sgrid.Name, placement, null);
                storey.Elevation = sgrid.mElevation;
                storeys.Insert(index, storey);
                // storeyDict is keyed by name, so a later storey with the same name replaces the
                // entry, while both storeys remain in the sorted list.
                storeyDict[storey.Name] = storey;
            }
            // Building levels are merged into the same sorted list after the grid-plane storeys,
            // using the same insertion rule, so a level and a story plane at one elevation both
            // produce storeys.
            numStoreys = ModelRegistry.Levels.Last + 1;
            for (int i = 1; i < numStoreys; i++)
            {
                BuildingStory sgrid = ModelRegistry.Levels[i];
                if (sgrid == null)
                    continue;
                int index = 0;
                for (; index < storeys.Count; index++)
                {
                    if (storeys[index].Elevation > sgrid.mElevation)
                        break;
                }
                Ifc.IfcLocalPlacement placement = new Ifc.IfcLocalPlacement(building.ObjectPlacement, new Ifc.IfcAxis2Placement3D(new Ifc.IfcCartesianPoint(db, 0, 0, sgrid.mElevation)));
                Ifc.IfcBuildingStorey storey = new Ifc.IfcBuildingStorey(building, sgrid.Name, placement, null);
                storey.Elevation = sgrid.mElevation;
                storeys.Insert(index, storey);
                storeyDict[storey.Name] = storey;
            }
            // Materials are created up front through the shared conversion cache, so later calls
            // to getMaterial for members and slabs can reuse them.
            int numMats = ModelRegistry.Materials.Last + 1;
            for (int i = 1; i < numMats; i++)
            {
                StructMaterial mat = ModelRegistry.Materials[i];
                if (mat != null)
                    mat.getMaterial(db, temp);
            }
            Ifc.IfcStructuralAnalysisModel analysis = null;
            if (options.GenerateStructureAnalysis)
            {
                // Nodes become structural connections before any member is converted, so members
                // built next can attach to them.
                analysis = new ZenviNia.Ifc.IfcStructuralAnalysisModel(building, "", ZenviNia.Ifc.IfcAnalysisModelTypeEnum.LOADING_3D);
                int numNodes = ModelRegistry.Nodes.Last + 1;
                for (int i = 1; i < numNodes; i++)
                {
                    StructNode sn = ModelRegistry.Nodes[i];
                    if (sn != null)
                        sn.getIfcStructuralConnection(analysis, options, new List<int>());
                }
            }

            // Each storey gets a wrapper that collects surface face sets during member conversion.
            // When no storey exists, one fallback storey at elevation 0 is created so converted
            // surfaces still have a host.
            List<Ifc.IfcStructuralSurfaceMember.SurfaceMemberWrapper> surfaceHelper = storeys.ConvertAll(x => new Ifc.IfcStructuralSurfaceMember.SurfaceMemberWrapper(x));
            if (storeys.Count == 0)
                surfaceHelper.Add(new Ifc.IfcStructuralSurfaceMember.SurfaceMemberWrapper(new Ifc.IfcBuildingStorey(building, StringTable.Lookup(36099), 0)));
            numStoreys = ModelRegistry.Elements2.Last + 1;

            List<StructElem> members = new List<StructElem>();
            for (int i = 1; i < numStoreys; i++)
            {
                StructElem sframe = ModelRegistry.Elements2[i];
                if (sframe == null)
                    continue;
                // Clearing the cached IFC references means only members converted in this run have
                // mIfcStructuralMember set, which the per-level grouping below relies on when it
                // skips null members.
                sframe.mIfcElement = null;
                sframe.mIfcStructuralMember = null;
                if (options.GenerateStructureAnalysis)
                    sframe.ToIfcStructuralMember(analysis, options, temp);
                // Nested elements still get a structural member above, but their physical elements
                // are not converted from this top-level list.
                if (!sframe.isNested)
                    members.Add(sframe);
            }
            for (int i = 0; i < members.Count; i++)
                members[i].convertElement(building, options, temp, surfaceHelper);

            int numAreas = ModelRegistry.Areas.Last + 1;
            for (int i = 1; i < numAreas; i++)
            {
                SAPArea area = ModelRegistry.Areas[i];
                if (area == null)
                    continue;
                area.mIfcElement = null;
                area.mIfcStructuralMember = null;
                // Areas always go through both conversions: the structural member with the current
                // analysis model, then the physical element that may add faces to the surface
                // wrappers.
                area.ToIfcStructuralMember(analysis, options, temp);
                area.convertElement(building, options, temp, surfaceHelper);
            }

            foreach (Ifc.IfcStructuralSurfaceMember.SurfaceMemberWrapper sp in surfaceHelper)
            {
                Ifc.IfcSpatialElement storey = sp.Storey;
                // With exactly one storey, slabs are placed directly in the building. With the
                // fallback storey, storeys is empty, so the wrapper's own storey is used.
                if (storeys.Count == 1)
                    storey = building;
                foreach (var kvp in sp.FaceSetsByIdSecond)
                {
                    // Face sets are keyed by shell property id. Sets whose shell or shell material
                    // is missing are skipped without producing a slab.
                    SAPShell sh = ModelRegistry.Props2D[kvp.Key];
                    StructMaterial mat = sh == null ? null : ModelRegistry.Materials[sh.mMaterialID];
                    if (mat == null)
                        continue;
                    Ifc.IfcMaterial stmat = mat.getMaterial(db, temp);
                    Ifc.IfcSlabType slabType = null;
                    // Slab types are cached per shell id in the conversion cache, so every face
                    // set using the same shell shares one type with a single material layer of the
                    // shell's thickness.
                    if (!temp.mSlabTypes.TryGetValue(sh.ID, out slabType) && slabType == null)
                    {
                        slabType = new Ifc.IfcSlabType(sh.Name, new Ifc.IfcMaterialLayerSet(new Ifc.IfcMaterialLayer(stmat, sh.mThickness, ""), sh.Name),
                                                                 Ifc.IfcSlabTypeEnum.FLOOR);
                        temp.mSlabTypes[sh.ID] = slabType;
                    }
                    Ifc.IfcMaterialLayerSet layerSet = slabType.getLayerSet();
                    // The octree is limited to the face set's bounding box, and faces are
                    // optimized against the node table within the database tolerances before breps
                    // are generated.
                    Geometry.NodeOctree octree = new ZenviNia.Geometry.NodeOctree(ModelRegistry.Nodes, kvp.Value.GetBoundingBox(false));
                    kvp.Value.optimizeGeometry(new ZenviNia.Ifc.IfcRepresentationItem.GeometryOptimizeOptions(ModelRegistry.Nodes, db.Tolerance, db.ToleranceAngleRadians), octree);
                    foreach (ZenviNia.Ifc.IfcFace f in kvp.Value.CfsFaces)
                    {
                        Rhino.Geometry.Brep brep = f.GetBrep(new Ifc.IfcRepresentationItem.GeometryGenerateOptions(ModelRegistry.Nodes, db.Tolerance, db.ToleranceAngleRadians) { Precise = true });
                        if (brep == null)
                            continue;
                        try
                        {
                            ZenviNia.Ifc.IfcRepresentationItem.ConvertCurveOptions curveOption = new ZenviNia.Ifc.IfcRepresentationItem.ConvertCurveOptions(db);
                            // The slab is offset by the negative mid-plane offset of its layer
                            // set. A failure on one face is printed and the loop moves to the next
                            // face.
                            new Ifc.IfcSlab(storey, slabType, brep, -layerSet.MidPlaneOffset, true, null, curveOption, new List<int>());
                        }
                        catch (Exception e)
                        {
                            ggBasic.printMessage(e.Message);
                        }
                    }
                }
            }
            if (options.GenerateStructureAnalysis)
            {
                // Load patterns must add their load groups before the loads pass, because each
                // load looks up mLoadGroup on its pattern.
                int numLP = ModelRegistry.LoadPatterns.Last + 1;
                for (int i = 1; i < numLP; i++)
                {
                    SAPLoadPattern lp = ModelRegistry.LoadPatterns[i];
                    if (lp != null)
                        lp.addLoadGroup(analysis);
                }
                int numLoads = ModelRegistry.Loads.Last + 1;
                for (int i = 1; i < numLoads; i++)
                {
                    StructLoads.StructLoad load = ModelRegistry.Loads[i];
                    if (load == null)
                        continue;
                    // Uniform load set assignments are applied with no load group; every other
                    // load needs its pattern (looked up by mCaseId) to have a group, or it is
                    // silently skipped.
                    if (load is SAPUniformLoadSetAssign)
                    {
                        load.ApplyToIfcModel(analysis, null);
                        continue;
                    }
                    // Any exception from the lookup or from applying a load is swallowed, so a bad
                    // case id drops only that load.
                    try
                    {
                        StructLoads.StructLoadCase lc = ModelRegistry.LoadPatterns[load.mCaseId];
                        if (lc != null && lc.mLoadGroup != null)
                            load.ApplyToIfcModel(analysis, lc.mLoadGroup);
                    }
                    catch (Exception) { }
                }
                int numCombos = ModelRegistry.LoadCombinations.Last + 1;
                for (int i = 1; i < numCombos; i++)
                {
                    StructLoads.StructLoadCaseCombination lcc = ModelRegistry.LoadCombinations[i];
                    if (lcc != null)
                        lcc.addCombinationToIfc(analysis, new List<int>());
                }
                int numList = ModelRegistry.Lists.Last + 1;
                for (int i = 1; i < numList; i++)
                {
                    StructLists.StructList fl = ModelRegistry.Lists[i];
                    if (fl != null)
                        fl.addGroup(analysis);
                }
                // One IfcGroup is created per distinct storey name and shared by frames and areas.
                // Each new group is attached to the analysis model once, then collects every
                // member whose Storey matches that name.
                Dictionary<string, Ifc.IfcGroup> levels = new Dictionary<string, ZenviNia.Ifc.IfcGroup>();
                foreach (SAPFrame f in ModelRegistry.Elements2)
                {
                    if (f.mIfcStructuralMember == null)
                        continue;
                    string sLevel = f.Storey;
                    if (string.IsNullOrEmpty(sLevel))
                        continue;
                    Ifc.IfcGroup group;
                    if (!levels.TryGetValue(sLevel, out group))
                    {
                        group = new ZenviNia.Ifc.IfcGroup(db, sLevel);
                        analysis.AddRelated(group);
                        levels[sLevel] = group;
                    }
                    group.AddRelated(f.mIfcStructuralMember);
                }

                foreach (SAPArea f in ModelRegistry.Areas)
                {
                    if (f.mIfcStructuralMember == null)
                        continue;
                    string sLevel = f.Storey;
                    if (string.IsNullOrEmpty(sLevel))
                        continue;
                    Ifc.IfcGroup group;
                    if (!levels.TryGetValue(sLevel, out group))
                    {
                        group = new ZenviNia.Ifc.IfcGroup(db, sLevel);
                        analysis.AddRelated(group);
                        levels[sLevel] = group;
                    }
                    group.AddRelated(f.mIfcStructuralMember);
                }
            }
            return db;
        }

        /// <summary>
        /// Creates one default frame per curve whose length is at least the tolerance, with end
        /// nodes found or created by findStructNode at each curve end. A negative tolerance gives a
        /// node search distance of 0.001 but still serves as the length limit. Frame numbering
        /// starts at 1 and rises only when a frame is added. Always returns true.
        /// </summary>
        internal bool CreateFramesFromCurves(List<Rhino.Geometry.Curve> curves, bool checkIntersections, double tolerance)
        {
            double currentMaxDim = tolerance;
            if (currentMaxDim < 0)
                currentMaxDim = 0.001;
            int flag = 1;
            int count = 1;
            bool bIgnoreTinyMembers;
            int num = curves.Count;
            for (int index = 0; index < num; index++)
            {
                Curve crv = curves[index];
                if (crv.GetLength() >= tolerance)
                {
                    Point3d pt = crv.PointAtStart;
                    FrameSection sn1 = ModelRegistry.findStructNode(pt, ref flag, currentMaxDim, out bIgnoreTinyMembers);
                    pt = crv.PointAtEnd;
                    FrameSection sn2 = ModelRegistry.findStructNode(pt, ref flag, currentMaxDim, out bIgnoreTinyMembers);
                    // With checkIntersections on, a frame is skipped when the start node already
                    // has a member to the end node; with it off, duplicates between the same nodes
                    // are added.
                    if (!checkIntersections || sn1.getStructuralMember(sn2.Index) == null)
                    {
                        Structure.SAP.SAPFrame fr = Structure.SAP.SAPFrame.CreateDefault(count++);
                        fr.mNodes = new int[2] { sn1.Index, sn2.Index }; fr.mCL = crv;
                        ModelRegistry.addElement(fr);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Shows a modal message naming the assembly whenever the license check returns anything
        /// other than VALID.
        /// </summary>
        internal void ShowValidationWarning()
        {
            if (ValidationChecks.LicenseChecker.Validate() != ValidationChecks.VALIDATE.VALID)
            {
                System.Windows.Forms.MessageBox.Show(StringTable.Lookup(57410) + ggAssembly.mName + StringTable.Lookup(57522), StringTable.Lookup(57662), System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Returns a frame only when the message tokenizes to at least one word, is not taken by
        /// FrameSection.parseFields, and parses as a SAPFrame. An empty message, no tokens, or a
        /// line taken by FrameSection.parseFields all give null.
        /// </summary>
        internal StructObj FindOrCreateFrame(string message)
        {
            if (message == "")
                return null;
            List<string> words = DefinitionTokenizer.Tokenize(message);
            if (words.Count < 1)
                return null;
            if (FrameSection.parseFields(this, words) != null)
                return null;
            SAP.SAPFrame frame = SAP.SAPFrame.ParseParts(words, this);
            if (frame != null)
                return frame;
            return null;
        }


        /// <summary>
        /// Reads definition lines in order, skipping empty and comment lines. The parsers are tried
        /// in turn through short-circuiting (FrameSection fields, frame, area, section), so the
        /// first one that returns non-null takes the line. Lines none of them accept are tried as
        /// materials and added to the registry, and the rest are set aside. An exception stops the
        /// remaining lines and is printed, yet the method still returns true.
        /// </summary>
        internal bool ImportFieldLines(List<string> contents)
        {
            try
            {
                int index;
                List<List<string>> secondRun = new List<List<string>>();
                for (index = 0; index < contents.Count; index++)
                {
                    string line0 = contents[index];
                    if (line0 == "" || DefinitionTokenizer.IsComment(line0))
                        continue;
                    List<string> fields = DefinitionTokenizer.Tokenize(line0);
                    if (fields.Count < 1)
                        continue;
                    if (FrameSection.parseFields(this, fields) != null || SAP.SAPFrame.ParseParts(fields, this) != null || SAP.SAPArea.FromLines(fields, this, 1) != null || SAP.SAPSect.Parse(this, fields.ToArray()) != null)
                        continue;
                    StructMaterial mat = StructMaterial.parseFields(fields.ToArray());
                    if (mat != null)
                        ModelRegistry.Materials.Add(mat);
                    else
                        secondRun.Add(fields);
                }
            }
            catch (Exception e)
            {
                ggBasic.printMessage(e.Message);
            }
            return true;
        }
        /// <summary>
        /// Returns a units label built on a fixed string-table entry.
        /// </summary>
        internal string GetDescription()
        {
            return GetUnitsLabel(StringTable.Lookup(57676));
        }
    }
}
