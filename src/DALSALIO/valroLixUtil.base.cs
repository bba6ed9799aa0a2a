using Rhino.Geometry;
using System;
using System.Collections.Generic; using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using GGContentShare;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLoads;
using ZenviNia.GGRhino;
using ZenviNia.Geometry;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.Results;
using ZenviNia.IFC;
using ZenviNia.Structure.SAP;

namespace ZenviNia
{
    /// <summary>
    /// A library for managing structural analysis models in Grasshopper
    /// </summary>
    public partial class valroLixUtil
    {
        /// <summary>
        /// The model objects of all analysis instances
        /// </summary>
        internal static List<StructureAnalysisModel> mModels = new List<StructureAnalysisModel>();

        /// <summary>
        /// The model object of active analysis instance
        /// </summary>
        internal static StructureAnalysisModel mModel { get { return DocModel.Current; } set { DocModel.Current = value; } }

        /// <summary>
        /// Whether the licence notice is still to be shown
        /// </summary>
        private static bool mShowWarning = true;

        private static bool mNewModel = false;

        private static StructureAnalysisModel.UNITS mUnits = StructureAnalysisModel.UNITS.kN_m_C;

        private static bool mUpdate = true;

        /// <summary>
        /// Shows the licence notice once, unless the notice is suppressed
        /// </summary>
        private static void warn()
        {
            // This is cleared before showing, so the notice appears at most once per session, even
            // when suppressed.
            mShowWarning = false;
            if (!GlobalSettings.Current.bSuppressLicense)
            {
                var info = Strings.message_LicenceWarning + Strings.message_ForAssistanceContact + Strings.message_LicenceWarningEnd;
                System.Windows.Forms.MessageBox.Show(info, "Attention", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Flag to suppress the license info of the GG Libraries.
        /// </summary>
        public static bool LicenseSuppression
        {
            get { return GlobalSettings.Current.bSuppressLicense; }
            set { GlobalSettings.Current.bSuppressLicense = value; }
        }

        /// <summary>
        /// Flag to copy a summary of the results to the clipboard.
        /// </summary>
        public static bool ClipboardSummary { get { return mModel.ClipboardSummary; } set { mModel.ClipboardSummary = value; } }


        /// <summary>
        /// The analysis replaced an existing instance in Etabs, but all structural elements remain
        /// </summary>
        public static bool NewModel { get { return mModel.NewModel; } set { mNewModel = mModel.NewModel = value; } }


        /// <summary>
        /// Units for conversion
        /// </summary>
        public static StructureAnalysisModel.UNITS Units { get { return mModel.Units; } set { mUnits = mModel.Units = value; } }


        /// <summary>
        /// Whether metadata tags update their own values
        /// </summary>
        public static bool UpdateTag { get { return mModel.UpdateTags; } set { mUpdate = mModel.UpdateTags = value; } }


        /// <summary>
        /// Makes the model with the given id the active one, creating it when needed
        /// </summary>
        /// <param name="id"></param>
        public static void changeDatabase(ulong id)
        {
            // A shared database keeps one model for all instances, so switching is ignored.
            if (GlobalSettings.Current.bSharedDatabase)
                return;

            for (int i = 0; i < mModels.Count; i++)
                if (mModels[i].ID == id)
                {
                    mModel = mModels[i];
                    return;
                }

            // new database
            mModel = new StructureAnalysisModel();
            mModel.Units = mUnits;
            mModel.UpdateTags = mUpdate;
            mModel.NewModel = mNewModel;
            mModel.ID = id;
            mModels.Add(mModel);
        }

        /// <summary>
        /// Disposes and forgets the model with the given id
        /// </summary>
        /// <param name="id"></param>
        public static void closeDatabase(ulong id)
        {
            for (int i = 0; i < mModels.Count; i++)
                if (mModels[i].ID == id)
                {
                    // The active model falls back to the document's model before this one is removed.
                    if (mModel == mModels[i]) mModel = DocModel.Current;
                    mModels.RemoveAt(i);
                    return;
                }
        }

        /// <summary>
        /// Checks the licence and throws if it is not valid.
        /// </summary>
        private static void validate()
        {
            string mes = "";
            if (LicenseCheck.Check(ref mes) != LicenseCheck.Result.Valid)
            {
                // Every failed check throws. Only the first one also shows the notice.
                if (mShowWarning)
                    warn();
                throw new Exception(mes + Strings.message_ContactDeveloper + Strings.message_ForAssistanceContact);
            }
        }

        /// <summary>
        /// Checks the licence, taking the suppression flag into account, and throws if it is not valid.
        /// </summary>
        private static void validateBullAnt()
        {
            string mes = "";
            LicenseCheck.Result code;
            // With suppression on, the lighter check is used, so suppressed sessions may pass
            // where the full check fails.
            if (GlobalSettings.Current.bSuppressLicense)
                code = LicenseCheck.CheckSuppressed(ref mes);
            else
                code = LicenseCheck.Check(ref mes);
            if (code != LicenseCheck.Result.Valid)
            {
                if (mShowWarning)
                    warn();
                throw new Exception(mes + Strings.message_ContactDeveloper + Strings.message_ForAssistanceContact);
            }
        }

        /// <summary>
        /// Asks for orientation planes of beam elements.
        /// </summary>
        /// <param name="elements"></param>
        /// <returns></returns>
        public static List<Plane> getOrientations(List<int> elements)
        {
            List<Plane> ret = new List<Plane>(elements.Count);
            for (int i = 0; i < elements.Count; i++)
            {
                var be = mModel.ModelRegistry.Elements2[elements[i]];
                StructElem elem = be;
                // Ids with no beam give Plane.Unset, keeping the output aligned one to one with
                // the input.
                if (elem == null)
                    ret.Add(Plane.Unset);
                else
                    ret.Add(elem.getOrientation());
            }
            return ret;
        }


        /// <summary>
        /// Performs a solve with a new model
        /// </summary>
        /// <param name="tasks">Optional a table with run tasks</param>
        /// <param name="combos">Optional a list with combinations of load cases</param>
        /// <returns></returns>
        public static bool solve(string filePath, bool newModel, bool bake, List<SAPLoadCase> tasks, List<StructLoadCaseCombination> combos, StructNodeRestraint globalRestraint, SAPSolverOptions so, List<ResultsExtract> extractResults, List<object> results, ref string log)
        {
            // beginSolve and endSolve bracket the run. The NewModel flag is swapped for this solve
            // and restored at the end.
            ggBasic.warningsOLE(false);
            bool back = mModel.NewModel;
            mModel.NewModel = newModel;
            if (bake)
            {
                // Baking writes the virtual contents into the document first. The solve then
                // updates the existing external model instead of replacing it.
                mModel.DrawAll(Rhino.RhinoDoc.ActiveDoc);
                mModel.NewModel = false;
            }
            // The run list is the given tasks followed by the cases of every combination. A
            // combination's cases may repeat tasks already listed.
            List<SAPLoadCase> theTasks = new List<SAPLoadCase>(tasks.Count);
            theTasks.AddRange(tasks);
            if (combos != null && combos.Count > 0)
                for (int i = 0; i < combos.Count; i++)
                    theTasks.AddRange(combos[i].getCases());
            if (mModel.BakeModel(new StructureAnalysisModel.BakeOptions(mModel, true, mModel.NewModel, false, true), ref filePath)) mModel.RunAnalysis(filePath, true, new SolveOptions(theTasks, globalRestraint, so), ref log);
            if ((extractResults != null) && (extractResults.Count > 0))
                query(extractResults, results, ref log);
            // An exception from the solve skips this restore and the endSolve call.
            mModel.NewModel = back;
            ggBasic.warningsOLE(true);
            return true;
        }


        public static bool query(List<ResultsExtract> extractResults, List<object> results, ref string log)
        {
            var rows = new List<List<object>>(); mModel.ExtractResults(LicenseLevel.NOTDEFINED, true, extractResults, rows, ref log); rows.ForEach(results.AddRange);
            // Results come back in SI. Geometry and stress locations are moved to document units
            // in place.
            for (int i = 0; i < results.Count; ++i)
            {
                var geo = results[i] as GeometryBase;
                if (geo != null)
                {
                    geo.Transform(GGRhino.GGRhino.mXformToCAD);
                }
                else
                {
                    var result = results[i] as ResultSet2dElementsPrincipalStress;
                    if (result != null)
                        for (int j = 0; j < result.mLocations.Count; ++j)
                        {
                            var pta = result.mLocations[j];
                            pta.Transform(GGRhino.GGRhino.mXformToCAD);
                            // Point3d is a value type, so the transformed copy has to be written
                            // back into the list.
                            result.mLocations[j] = pta;
                        }
                }
            }
            return true;
        }


        /// <summary>
        /// performs a design workflow for elements of interest
        /// </summary>
        /// <param name="tasks">Optional a table with run tasks</param>
        /// <param name="combos">Optional a list with combinations of load cases</param>
        /// <returns></returns>
        public static bool design(string filePath, bool newModel, bool bake, List<SAPLoadCase> tasks, List<StructLoadCaseCombination> combos, StructNodeRestraint globalRestraint, SAPSolverOptions so, List<ResultsExtract> extractResults, List<object> results, ref string log, List<StructDesign> designTasks, List<string> failed, List<string> notChecked, List<IStructBeam> designed)
        {
            // Results are not read during the solve. They are read once, after design, so they
            // reflect the designed sections.
            if (!solve(filePath, newModel, bake, tasks, combos, globalRestraint, so, null, results, ref log))
                return false;
            mModel.ProcessDesigns(designTasks, failed, notChecked, designed);
            query(extractResults, results, ref log);
            return true;
        }


        public static ResultsExtractBaseReaction createResultGlobalReaction(int resultcase, bool combo) { return new ResultsExtractBaseReaction(resultcase, combo, mModel); }
        public static ResultsExtractNodeDisplacement createResultNodeDisp(List<int> elements, int resultcase, bool combo) { return new ResultsExtractNodeDisplacement(elements, resultcase, combo, mModel); }
        public static ResultsExtractNodeReactionF createResultNodeReactionF(List<int> ids, int resultcase, bool combo) { return new ResultsExtractNodeReactionF(ids, resultcase, combo, mModel); }
        public static ResultsExtractNodeReactionM createResultNodeReactionM(List<int> ids, int resultcase, bool combo) { return new ResultsExtractNodeReactionM(ids, resultcase, combo, mModel); }

        public static Results1dForceExtract createResultForce1d(List<int> elements, int resultcase, bool Fx, bool Fy, bool Fz, bool Mxx, bool Myy, bool mZZ, Results1DOption opt, bool combo)
        { return new Results1dForceExtract(elements, resultcase, Fx, Fy, Fz, Mxx, Myy, mZZ, opt, combo, mModel); }

        public static Results2dPrincipalStress createResult2dPrincipalStress(List<int> elements, int resultcase, Results2DOption opt, bool combo)
        { return new Results2dPrincipalStress(elements, resultcase, opt, combo, mModel); }


        /// <summary>
        /// The objects of an object list
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static List<StructObj> GetListElements(int id)
        {
            var ret = new List<StructObj>();
            var lis = mModel.ModelRegistry.Lists[id];
            // A missing list gives an empty list, never null.
            if (lis == null)
                return new List<StructObj>();
            else
                return lis.getObjects();
        }


        /// <summary>
        /// Decompose a model into its constituent parts
        /// </summary>
        /// <param name="rhino">If true, then the database is Rhino</param>
        /// <param name="nodes">Node points cast into space</param>
        /// <param name="linElems">Named with some ID different from node points, and they represent beam like elements</param>
        /// <param name="finElems">Named with a different ID and represent area like or solid like elements</param>
        /// <param name="mats">Materials</param>
        /// <param name="sps">Section properties</param>
        /// <param name="aps">Two dimensional properties</param>
        /// <param name="lists">Object lists</param>
        /// <param name="tasks">Analysis cases</param>
        /// <returns></returns>
        public static List<List<String>> ModelDecompose(bool rhino, List<StructNode> nodes, List<IStructBeam> linElems, List<SAPArea> finElems, List<StructMaterial> mats, List<StructPropSec> sps, List<Struct2DProp> aps, List<StructList> lists, List<SAPLoadCase> tasks)
        {
            return mModel.CollectModelStrings(nodes, linElems, finElems, mats, sps, aps, lists, new List<SAPGridAxis>(), new List<BuildingStory>(), new List<SAPConstraint>(), new List<SAPLoadPattern>(), tasks, new List<StructLoadCaseCombination>());
        }
        public static void extractModel(String filePath, bool append, List<StructNode> nodes, List<IStructBeam> linElems, List<SAPArea> finElems, List<StructMaterial> mats, List<StructPropSec> sps, List<Struct2DProp> aps, List<StructList> lists, List<SAPLoadCase> tasks)
        {
            StructureAnalysisModel mod;
            // Unless appending, the file is read into a throwaway model and only its parts are
            // returned. Appending reads into the active model.
            if (!append)
                mod = new StructureAnalysisModel();
            else
                mod = mModel;
            mod.ImportModelFile(filePath);
            mod.CollectModelStrings(nodes, linElems, finElems, mats, sps, aps, lists, new List<SAPGridAxis>(), new List<BuildingStory>(), new List<SAPConstraint>(), new List<SAPLoadPattern>(), tasks, new List<StructLoadCaseCombination>());
        }



        #region Baking
        /// <summary>
        /// Writes the model to an IFC file
        /// </summary>
        public static void BakeToIFC()
        {
            var ret = mModel.ConvertToIfc(ZenviNia.Ifc.ModelView.Ifc4NotAssigned, new StructureAnalysisModel.ConvertToIfcOptions());
            ret.WriteFile(System.IO.Path.ChangeExtension(mModel.DefaultModelPath, "ifc"));
        }


        /// <summary>
        /// Resets state of the database
        /// </summary>
        public static void bakeVirtual()
        {
            ggBasic.printMessage(GGContentShare.Strings.message_bakingVirtualContents);
            try
            {
                mModel.DrawAll(Rhino.RhinoDoc.ActiveDoc);
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(GGContentShare.Strings.message_failedWhenBakingContents + ex.Message);
            }
        }



        /// <summary>
        /// Removes the structural object linked with a Rhino object
        /// </summary>
        /// <param name="uuid"></param>
        public static void deleteRhinoStructureElement(System.Guid uuid)
        {
            mModel.ModelRegistry.removeByGuid(uuid);
        }
        #endregion


        #region Node methods
        /// <summary>
        /// Releases a node by id number
        /// </summary>
        /// <param name="id"></param>
        public static void releaseNode(int id)
        {
            FrameSection node = mModel.ModelRegistry.Nodes[id];
            if (node != null)
                releaseNode(node);
        }
        /// <summary>
        /// Releases a node if nothing refers to it any more
        /// </summary>
        /// <param name="node"></param>
        private static void releaseNode(FrameSection node)
        {
            if (node == null)
                return;

            // Each allocation raises the reference count and each release lowers it. The node
            // survives while any beam, area, line, spacer or load still points at it, or while the
            // count stays above zero.
            node.mRefCount = node.mRefCount - 1;

            if (node.mRefElems.Count != 0 || node.mRefCount > 0)
                return;
            if (node.mRefOthers.Count != 0)
                return;
            if (node.mRefActions.Count != 0)
                return;
            // With a shared database, a node that still has a document object is kept, so baked
            // geometry is not left without its record.
            if (!GlobalSettings.Current.bSharedDatabase || Rhino.RhinoDoc.ActiveDoc.Objects.Find(node.Guid) == null)
                mModel.ModelRegistry.RemoveNode(node.ID, false);
        }

        /// <summary>
        /// Clone a node from the database by id number
        /// </summary>
        /// <param name="node">The node identification number</param>
        /// <returns>The copy of the stored node, or of the given node if it was not found</returns>
        public static IStructNode duplicateNode(IStructNode node)
        {
            FrameSection n = mModel.ModelRegistry.Nodes[node.ID];
            return null == n ? new StructNode(node) : new StructNode((StructNode)n);
        }

        /// <summary>
        /// Main ID for the scene is given to the Rhino Id of the just generated object
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static System.Guid bakeNode(IStructNode node)
        {
            // In a separate database the event watcher's current state is saved and restored after
            // drawing. In a shared database it is re-enabled afterwards.
            var prev = GlobalSettings.Current.bSharedDatabase;
            bool prevKill = true;
            if (!prev)
                prevKill = !GGRhinoUtil.mEventWatcher.mEventEnabled;
            var evW = GGRhinoUtil.mEventWatcher;
            // Document events stay off while drawing, so the new objects do not feed back into the
            // database.
            evW.mEventEnabled = false;
            // The model's layers are made in the document when first asked for.
            _ = mModel.layers.Parent;
            FrameSection n = mModel.ModelRegistry.Nodes[node.ID];
            if (n == null)
            {
                n = new FrameSection(node.ID, Point3d.Origin);
                mModel.ModelRegistry.addNode(n);
            }
            n.Point = node.Point;
            // In a shared database the node becomes a document object. Otherwise it remains owned
            // by the scripting session.
            if (GlobalSettings.Current.bSharedDatabase)
                n.Status = StructObj.STATUS.DOC;
            n.rhDraw();
            // This restores the state saved above. For a shared database, prevKill stays true.
            GGRhinoUtil.mEventWatcher.mEventEnabled = !prevKill;
            return n.Guid;
        }

        /// <summary>
        /// allocates a node to a model
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="atts"></param>
        /// <param name="loID"></param>
        /// <param name="tol"></param>
        /// <param name="scaleToSI"></param>
        /// <returns></returns>
        public static IStructNode allocateNode(Rhino.Geometry.Point3d pt, IStructNodeAtts atts, int loID, double tol, bool scaleToSI)
        {
            return allocateNode(pt, atts, Plane.Unset, loID, 0, tol, scaleToSI);
        }



        /// <summary>
        /// allocates a node to a model. If <code>loId</code>&lt;=0 the lowest available id will be given to the new node
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="atts"></param>
        /// <param name="localAxis"></param>
        /// <param name="loID"></param>
        /// <param name="merge"></param>
        /// <param name="tol"></param>
        /// <param name="scaleToSI"></param>
        /// <returns></returns>
        public static IStructNode allocateNode(Rhino.Geometry.Point3d pt, IStructNodeAtts atts, Plane localAxis, int loID, int merge, double tol, bool scaleToSI)
        {
            validateBullAnt();
            var cpt = default(Rhino.Geometry.Point3d);
            // An invalid input point leaves the default origin, so the node is placed at 0,0,0.
            if (pt.IsValid)
                cpt = new Rhino.Geometry.Point3d(pt.X, pt.Y, pt.Z);
            if (scaleToSI)
                cpt.Transform(GGRhino.GGRhino.mXformFromCAD);
            // Ids start at 1. A loID of 0 or below asks for the lowest free id.
            int id = Math.Max(1, loID);//the lowest id is one

            bool bExisting = false;

            // The tolerance is in document units and node points are in SI, so it is scaled the
            // same way as the point when scaleToSI is set.
            FrameSection nn = mModel.ModelRegistry.findStructNode(cpt, ref id, tol * (scaleToSI ? GGRhino.GGRhino.mScaleFromCAD : 1.0), out bExisting);

            // A node found within tolerance is taken over by the scripting session even if it came
            // from the document.
            if (bExisting)
                nn.Status = StructObj.STATUS.VIRTUALGH;
            // One count per caller that allocates this node. releaseNode lowers it again, and the
            // node can only be removed once it reaches zero.
            ++nn.mRefCount;
            if (atts != null)
                nn.updateAtts(atts);

            if (mModel.UpdateTags)
            {
                // Automatic names carry the id, with the user name appended through the glue
                // string. For example, id 12 named "A" gives the prefix followed by 12, the glue
                // and A.
                nn.Name = Strings.String_Auto_Named + nn.ID + (atts != null && !String.IsNullOrEmpty(atts.Name) ? Strings.String_ParenthesisGlue + atts.Name : "");
            }
            else if (atts != null && !String.IsNullOrEmpty(atts.Name))
            {
                // A user name already held by another node is made unique by prefixing this node's
                // id.
                FrameSection una = mModel.ModelRegistry.Nodes.getByName(atts.Name);
                if (una != null && una != nn)
                    nn.Name = nn.ID.ToString() + Strings.String_ParenthesisGlue + atts.Name;
                else
                    nn.Name = atts.Name;
            }
            else
            {
                nn.Name = nn.ID.ToString();
            }
            nn.mLocalAxis = localAxis;
            nn.mMerge = merge;
            return nn;
        }

        /// <summary>
        /// Releases a node if it lies orphaned in the database
        /// </summary>
        /// <param name="id"></param>
        public static void releasePoint(int id)
        {
            StructNode n = mModel.ModelRegistry.Nodes[id];
            if (n == null)
                return;
            if (n.mRefElems.Count != 0)
                return;
            if (Rhino.RhinoDoc.ActiveDoc.Objects.Find(n.Guid) == null)
                mModel.ModelRegistry.RemoveNode(n.ID, false);
        }
        /// <summary>
        /// Releases a lone point if it lies orphaned in the database
        /// </summary>
        /// <param name="node"></param>
        private static void releasePoint(StructNode node)
        {
            if (node == null)
                return;
            if (node.mRefElems.Count != 0)
                return;
            if (Rhino.RhinoDoc.ActiveDoc.Objects.Find(node.Guid) == null)
                mModel.ModelRegistry.RemoveNode(node.ID, false);
        }
        /// <summary>
        /// Clone a lone point from the database
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static ZenviNia.Structure.IStructNode duplicatePoint(IStructNode node)
        {
            ZenviNia.Structure.StructNode n = mModel.ModelRegistry.Nodes[node.ID];
            return null == n ? new ZenviNia.Structure.StructNode(node) : new Structure.StructNode(n);
        }

        /// <summary>
        /// Draws a lone point into the document
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static System.Guid bakePoint(ZenviNia.Structure.IStructNode node)
        {
            var prev = GlobalSettings.Current.bSharedDatabase;
            // The returned state is not kept and the watcher is left untouched here.
            if (!prev)
                _ = !GGRhinoUtil.mEventWatcher.mEventEnabled;
            ZenviNia.Structure.StructNode n = mModel.ModelRegistry.Nodes[node.ID];
            if (n == null)
            {
                n = new FrameSection(node.ID, Point3d.Origin);
                mModel.ModelRegistry.addNode((FrameSection)n);
            }
            n.Point = node.Point;
            if (GlobalSettings.Current.bSharedDatabase)
                n.Status = StructObj.STATUS.DOC;
            // The model's layers are made in the document when first asked for.
            _ = mModel.layers.Parent;
            n.rhDraw();
            return n.Guid;
        }
        /// <summary>
        /// allocates a lone node point
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="atts"></param>
        /// <param name="loID"></param>
        /// <param name="tol"></param>
        /// <returns></returns>
        public static IStructNode allocatePoint(Rhino.Geometry.Point3d pt, ZenviNia.Structure.IStructNodeAtts atts, int loID, double tol)
        {
            validateBullAnt();
            var ptc = default(Rhino.Geometry.Point3d);
            if (pt.IsValid)
                ptc = new Rhino.Geometry.Point3d(pt.X, pt.Y, pt.Z);

            ptc.Transform(GGRhino.GGRhino.mXformFromCAD);
            int id = Math.Max(1, loID);//the lowest id is one
            bool bExisting = false;
            var nn = mModel.ModelRegistry.findStructNode(ptc, ref id, tol, out bExisting);
            if (bExisting)
                nn.Status = StructObj.STATUS.VIRTUALGH;
            nn.updateAtts(atts);
            return nn;
        }
        #endregion



        #region Element methods


        /// <summary>
        /// The CAD point of a frame end: the node's point when the end is a node id, else pt.
        /// </summary>
        internal static Rhino.Geometry.Point3d endPoint(int nodeID, Rhino.Geometry.Point3d pt)
        {
            return nodeID > 0 ? mModel.ModelRegistry.Nodes[nodeID]?.Point ?? Point3d.Unset : pt;
        }

        /// <summary>
        /// Add new beam in the Database
        /// </summary>
        /// <param name="atts"></param>
        /// <param name="propID"></param>
        /// <param name="nodeIDOne"></param>
        /// <param name="nodeIDTwo"></param>
        /// <param name="nPt1"></param>
        /// <param name="nPt2"></param>
        /// <param name="cl"></param>
        /// <param name="nodeIDOrient"></param>
        /// <param name="ptOrient"></param>
        /// <param name="angle">Angle of elem. from Y axis (rad)</param>
        /// <returns></returns>
        public static IStructBeam allocateBeam(StructElem.StructCurveElemAtts atts, int propID, int nodeIDOne, int nodeIDTwo, Rhino.Geometry.Point3d nPt1, Rhino.Geometry.Point3d nPt2, Rhino.Geometry.Curve cl, int nodeIDOrient, Rhino.Geometry.Point3d ptOrient, Double angle, ref bool flipped)
        {
            return genBeam(atts, propID, nodeIDOne, nodeIDTwo, nPt1, nPt2, cl, nodeIDOrient, ptOrient, angle, ref flipped);
        }
        internal static SAPFrame genBeam(StructElem.StructCurveElemAtts atts, int propID, int nodeIDOne, int nodeIDTwo, Rhino.Geometry.Point3d nPt1, Rhino.Geometry.Point3d nPt2, Rhino.Geometry.Curve cl, int nodeIDOrient, Rhino.Geometry.Point3d ptOrient, Double angle, ref bool flipped)
        {
            validateBullAnt();
            var pposis = GGRhino.GGRhino.getScaleFromCAD();
            // This id is fixed before any nodes are allocated. id is then reused below as the
            // lowest node id for the end nodes.
            var id = mModel.ModelRegistry.Elements2.maxIndex(Math.Max(1, atts.mLowID));//the lowest id is one

            var bm = new SAPFrame(id, 0, 0, 0);
            bm.Guid = atts.mGlobalID;
            var sid = nodeIDOne;
            var eid = nodeIDTwo;
            var oid = nodeIDOrient;

            var loc = Point3d.Unset;

            id = Math.Max(1, atts.mLowID);//the lowest id is one
            var ttol = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * GGRhino.GGRhino.mScaleFromCAD;
            Vector3d os = Vector3d.Unset, oe = Vector3d.Unset;
            FrameSection ns = null, ne = null;
            // A non-positive end id means the end comes from a point. The node may snap to an
            // existing one within the coincidence tolerance. Any gap larger than the model
            // tolerance is kept as an end offset in SI.
            if (nodeIDOne <= 0)
            {
                if (nPt1 != Point3d.Unset)
                {
                    var tnPt = pposis * nPt1;
                    ns = (FrameSection)allocateNode(nPt1, null, Plane.Unset, id, 0, atts.mCoincTol, true);
                    sid = ns.ID;
                    var nsf = ns.mModelPt;
                    if (nsf.DistanceTo(tnPt) > ttol)
                        os = tnPt - nsf;
                }
            }
            else
            {
                // A given node id is reused with one more reference. It is not checked for
                // existence here.
                ns = mModel.ModelRegistry.Nodes[sid];
                if (ns != null)
                    ns.mRefCount += 1;
            }
            if (nodeIDTwo <= 0)
            {
                if (nPt2 != Point3d.Unset)
                {
                    var nPt2c = pposis * nPt2;
                    ne = (FrameSection)allocateNode(nPt2, null, Plane.Unset, id, 0, atts.mCoincTol, true);
                    eid = ne.ID;
                    var nef = ne.mModelPt;
                    if (nef.DistanceTo(nPt2c) > ttol)
                        oe = nPt2c - nef;
                }
            }
            else
            {
                ne = mModel.ModelRegistry.Nodes[eid];
                if (ne != null)
                    ne.mRefCount += 1;
            }

            if (nodeIDOrient <= 0)
                oid = 0;

            // A centre line overrides both end points and ids. Its start and end define the nodes,
            // with offsets for any snapping gap.
            if (cl != null)
            {
                loc = cl.PointAtStart;
                ns = (FrameSection)allocateNode(loc, null, Plane.Unset, id, 0, atts.mCoincTol, true);
                sid = ns.ID;
                var nsf2 = ns.mModelPt;
                loc *= GGRhino.GGRhino.mScaleFromCAD;
                // ttol is already in SI and is scaled again here, so this threshold differs from
                // the one used for the point ends.
                if (nsf2.DistanceTo(loc) > ttol * GGRhino.GGRhino.mScaleFromCAD)
                    os = loc - nsf2;

                loc = cl.PointAtEnd;
                ne = (FrameSection)allocateNode(loc, null, Plane.Unset, id, 0, atts.mCoincTol, true);
                eid = ne.ID;
                var nsf3 = ne.mModelPt;
                loc *= GGRhino.GGRhino.mScaleFromCAD;
                if (nsf3.DistanceTo(loc) > ttol * GGRhino.GGRhino.mScaleFromCAD)
                    oe = loc - nsf3;

                // A curved centre line is stored as an arc through its start, length midpoint and
                // end, all in SI.
                if (!cl.IsLinear(mModel.Tolerance))
                {
                    var mid = cl.PointAtNormalizedLength(0.5) * GGRhino.GGRhino.mScaleFromCAD;
                    bm.mCL = new ArcCurve(new Arc(cl.PointAtStart * GGRhino.GGRhino.mScaleFromCAD, mid, cl.PointAtEnd * GGRhino.GGRhino.mScaleFromCAD));
                }
            }

            // A beam whose two ends land on the same node is refused. The references just taken
            // are given back before throwing.
            if (sid == eid)
            {
                var node = mModel.ModelRegistry.Nodes[sid];
                var sds = "";
                if (node != null)
                {
                    var pt = node.mModelPt;
                    sds = pt.ToString();
                }
                ns.mRefCount -= 1; ne.mRefCount -= 1;
                throw new Exception(Strings.message_nodenumbersareidenticaltoeachother + sid + Strings.String_ParenthesisGlue + sds);
            }

            // If a beam already joins these two nodes it is returned instead of a duplicate, and
            // the extra references are dropped.
            var bx = ns.mRefElems.Select(i => mModel.ModelRegistry.Elements2[i] as SAPFrame).FirstOrDefault(b => b != null && b.hasNode(ne.ID));
            if (bx != null)
            {
                ns.mRefCount -= 1; ne.mRefCount -= 1;
                return bx;
            }

            bm.mPropID = propID;
            bm.mOrientNode = oid;
            // Offsets are stored only when a gap exceeds the model tolerance. Index 0 is the start
            // and index 1 is the end.
            if (os.IsValid && os.Length > mModel.Tolerance)
            {
                if (bm.mOffsets == null)
                {
                    bm.mOffsets = new Vector3d[2];
                    bm.mOffsets[0] = os;
                }
                else if (bm.mOffsets[0].IsValid)
                    bm.mOffsets[0] += os;
                else
                    bm.mOffsets[0] = os;
            }
            if (oe.IsValid && oe.Length > mModel.Tolerance)
            {
                if (bm.mOffsets == null)
                {
                    bm.mOffsets = new Vector3d[2];
                    bm.mOffsets[1] = oe;
                }
                else if (bm.mOffsets[1].IsValid)
                    bm.mOffsets[1] += oe;
                else
                    bm.mOffsets[1] = oe;
            }

            bm.mNodes = new int[] { sid, eid };
            // A frame whose end lies lower than its start is turned round with its end offsets;
            // its releases stay as given.
            if (flipped = ne.mModelPt.Z < ns.mModelPt.Z) { bm.flipElem(); if (bm.mOffsets != null) Array.Reverse(bm.mOffsets); }

            // The beam is added before its orientation is set, so setOrientationPoint works on a
            // stored beam.
            mModel.ModelRegistry.addElement(bm);
            // An orientation point is scaled to SI and fixes the local axes with the given angle.
            // Without one, the angle alone is the rotation.
            if (ptOrient.IsValid)
                bm.setOrientationPoint(ptOrient * pposis, angle);
            else
                bm.OrientAngle = angle;
            bm.setAtts(atts);
            bm.Status = ZenviNia.Structure.StructObj.STATUS.VIRTUALGH;
            return bm;
        }

        /// <summary>
        /// Clone a beam element from the database by id number
        /// </summary>
        /// <param name="elem">The element</param>
        /// <returns>The copy of the stored beam, or of the given beam if it was not found</returns>
        public static IStructBeam duplicateBeam(IStructBeam elem)
        {
            SAPFrame b = mModel.ModelRegistry.Elements2[elem.ID] as SAPFrame;
            return null == b ? new SAPFrame(elem) : new SAPFrame((IStructBeam)b);
        }

        /// <summary>
        /// Clone a beam element and apply transformation to its controls
        /// </summary>
        /// <param name="id">The element identification number</param>
        /// <returns>The object or null if the object was not found</returns>
        public static IStructBeam TransformBeam(int id, int loId, int loNode, int group, Rhino.Geometry.Transform xform, double tol)
        {
            string mes = "";
            if (LicenseCheck.CheckSuppressed(ref mes) != LicenseCheck.Result.Valid)
            {
                if (mShowWarning)
                    warn();
                throw new Exception(mes + Strings.message_LicenceNotValid + Strings.message_ForAssistanceContact);
            }
            try
            {
                var b = mModel.ModelRegistry.Elements2[id];
                if (b == null)
                    return null;
                var BT = new SAPFrame((IStructBeam)b);
                // The copy takes the next free beam id at or above loId, so it never replaces the
                // source.
                BT.ID = mModel.ModelRegistry.Elements2.maxIndex(loId);
                BT.Status = StructObj.STATUS.VIRTUALGH;
                if (group > 0)
                    BT.mGroupID = group;
                // Each end is taken to document units, transformed by xform, then brought back to
                // SI, because xform is expressed in document space.
                StructNode n = mModel.ModelRegistry.Nodes[BT.mNodes[0]];
                if (n == null)
                    return null;
                Point3d p = n.mModelPt;
                p.Transform(GGRhino.GGRhino.mXformToCAD);
                p.Transform(xform);
                p.Transform(GGRhino.GGRhino.mXformFromCAD);
                // The transformed start point is kept so the orientation vector below is measured
                // from the new start.
                Point3d pt = p;
                // The copied node reuses the source node's attributes, so the transformed copy
                // keeps restraints, supports and names. allocateNode may merge it with an existing
                // node within tol.
                BT.mNodes[0] = allocateNode(p, new StructNode.StructNodeAtts(n.mColor, n.mRestraint, n.mSupportStiffness, n.Name, n.mConstraintAxis, loNode), loNode, tol, false).ID;
                n = mModel.ModelRegistry.Nodes[BT.mNodes[1]];
                if (n == null)
                    return null;
                p = n.mModelPt;
                p.Transform(GGRhino.GGRhino.mXformToCAD);
                p.Transform(xform);
                p.Transform(GGRhino.GGRhino.mXformFromCAD);
                BT.mNodes[1] = allocateNode(p, new StructNode.StructNodeAtts(n.mColor, n.mRestraint, n.mSupportStiffness, n.Name, n.mConstraintAxis, loNode), loNode, tol, false).ID;
                if (BT.mOrientNode > 0)
                {
                    n = mModel.ModelRegistry.Nodes[BT.mOrientNode];
                    p = n.mModelPt;
                    p.Transform(GGRhino.GGRhino.mXformToCAD);
                    p.Transform(xform);
                    p.Transform(GGRhino.GGRhino.mXformFromCAD);
                    BT.mOrientNode = allocateNode(p, new StructNode.StructNodeAtts(n.mColor, n.mRestraint, n.mSupportStiffness, n.Name, n.mConstraintAxis, loNode), loNode, tol, false).ID;
                }
                else
                {
                    // Without an orientation node, the point one unit along the local Z axis is
                    // transformed the same way. Its offset from the new start becomes the new
                    // orientation vector.
                    var pl = b.getOrientation();

                    p = GGRhino.GGRhino.mScaleToCAD * (pl.Origin + pl.ZAxis);
                    p.Transform(xform);
                    p = GGRhino.GGRhino.mScaleFromCAD * p;
                    var v = p - pt;
                    BT.setOrientationVector(v, 0);
                }
                mModel.ModelRegistry.addElement(BT);
                return BT;
            }
            catch (Exception)
            { }
            return null;
        }




        /// <summary>
        /// Main ID for the scene is given to the Rhino Id of the just generated object
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        public static System.Guid bakeElement(ZenviNia.Structure.Elements.IStructElement elem)
        {
            var prev = GlobalSettings.Current.bSharedDatabase;
            bool prevKill = true;
            if (!prev)
                prevKill = !GGRhinoUtil.mEventWatcher.mEventEnabled;
            var evW = GGRhinoUtil.mEventWatcher;
            evW.mEventEnabled = false;
            SAPFrame bm = mModel.ModelRegistry.Elements2[elem.ID] as SAPFrame;
            if (bm == null)
            {
                bm = new SAPFrame(elem);
                mModel.ModelRegistry.addElement(bm);
            }
            if (GlobalSettings.Current.bSharedDatabase)
                bm.Status = StructObj.STATUS.DOC;
            // The model's layers are made in the document when first asked for.
            _ = mModel.layers.Parent;
            // End nodes not yet in the document are drawn first so the beam has its nodes there.
            FrameSection n = mModel.ModelRegistry.Nodes[bm.mNodes[0]];
            if (n != null && !n.IsBaked)
                bakeNode(n);
            n = mModel.ModelRegistry.Nodes[bm.mNodes[1]];
            if (n != null && !n.IsBaked)
                bakeNode(n);
            bm.rhCLDraw(mModel.layers.m_cl_2d.LayerIndex);
            if (StructureModel.DesignModel.optDraw3D)
            {
                // The 3D view needs the section in the document model. A missing one is copied
                // there as a document section.
                if (DocModel.Current.ModelRegistry.Sections[bm.mPropID] == null)
                {
                    SAPSect sap = new SAPSect((StructPropSec)mModel.ModelRegistry.Sections[bm.mPropID]);
                    sap.Status = StructObj.STATUS.DOC;
                    DocModel.Current.ModelRegistry.Sections.Add(sap);
                }
                bm.rhDraw3d();
            }
            GGRhinoUtil.mEventWatcher.mEventEnabled = !prevKill;
            return bm.Guid;
        }

        /// <summary>
        /// Releases a beam and the nodes it leaves orphaned
        /// </summary>
        /// <param name="id"></param>
        public static void releaseElement(int id)
        {
            SAPFrame b2 = mModel.ModelRegistry.Elements2[id] as SAPFrame;
            List<int> nodes = new List<int>();
            if (b2 != null)
            {
                // In a separate database the beam is always removed. In a shared one, only when no
                // document object refers to it.
                if (!GlobalSettings.Current.bSharedDatabase || Rhino.RhinoDoc.ActiveDoc.Objects.Find(b2.Guid) == null)
                {
                    nodes.AddRange(b2.mNodes);
                    mModel.ModelRegistry.RemoveFrame(b2, false);
                }
            }
            for (int i = 0; i < nodes.Count; i++)
            {
                FrameSection n = mModel.ModelRegistry.Nodes[nodes[i]];
                if (n == null) continue;
                releaseNode(n);
            }
        }
        #endregion



        #region Holy Grail

        /// <summary>
        /// allocates a structural line between two nodes
        /// </summary>
        /// <param name="nodeIDOne"></param>
        /// <param name="nodeIDTwo"></param>
        /// <param name="nPt1"></param>
        /// <param name="nPt2"></param>
        /// <param name="cl"></param>
        /// <param name="atts"></param>
        /// <returns></returns>
        public static IStructLine allocateLine(int nodeIDOne, int nodeIDTwo, Point3d nPt1, Point3d nPt2, Curve cl, ZenviNia.Structure.Elements.LineAttributes atts)
        {
            string mes = "";
            if (LicenseCheck.Check(ref mes) != LicenseCheck.Result.Valid)
            {
                if (mShowWarning)
                    warn();
                throw new Exception(mes + Strings.message_LicenceNotValid + Strings.message_ForAssistanceContact);
            }
            try
            {
                var pposis = GGRhino.GGRhino.getScaleFromCAD();
                var sid = nodeIDOne;
                var eid = nodeIDTwo;
                var oid = 0;

                // All new nodes of this line draw ids from at or above the requested low id.
                var id = mModel.ModelRegistry.Nodes.maxIndex(atts.mLoNodeID);
                bool bExisting = false;
                // Lines snap to nodes by exact position lookup rather than by a tolerance. An
                // existing node found there is claimed for the scripting session.
                if (nodeIDOne <= 0 && nPt1 != Point3d.Unset)
                {
                    var tnPt = new Point3d(pposis * nPt1.X, pposis * nPt1.Y, pposis * nPt1.Z);
                    var ns = mModel.ModelRegistry.findStructNode(tnPt, ref id, 0, out bExisting);
                    sid = ns.ID;
                    if (bExisting)
                        ns.Status = StructObj.STATUS.VIRTUALGH;
                    ns.mRefCount += 1;
                }
                if (nodeIDTwo <= 0 && nPt2 != Point3d.Unset)
                {
                    var nsf = new Point3d(pposis * nPt2.X, pposis * nPt2.Y, pposis * nPt2.Z);
                    var ne = mModel.ModelRegistry.findStructNode(nsf, ref id, 0, out bExisting);
                    eid = ne.ID;
                    if (bExisting)
                        ne.Status = StructObj.STATUS.VIRTUALGH;
                    ne.mRefCount += 1;
                }
                if (cl != null)
                {
                    // The curve is duplicated before conversion to SI, so the caller's curve keeps
                    // document units.
                    var pline = cl.DuplicateCurve();

                    pline.Transform(GGRhino.GGRhino.mXformFromCAD);
                    var nsv = mModel.ModelRegistry.findStructNode(pline.PointAtStart, ref id, 0, out bExisting);
                    sid = nsv.ID;
                    if (bExisting)
                        nsv.Status = StructObj.STATUS.VIRTUALGH;
                    nsv.mRefCount += 1;
                    var nev = mModel.ModelRegistry.findStructNode(pline.PointAtEnd, ref id, 0, out bExisting);
                    eid = nev.ID;
                    if (bExisting)
                        nev.Status = StructObj.STATUS.VIRTUALGH;
                    nev.mRefCount += 1;
                }
                // A line from a node to itself is refused.
                if (sid == eid && oid == 0)
                    return null;
                if (oid == sid || oid == eid)
                    return null;
                var node = mModel.ModelRegistry.Nodes[sid];
                // An existing line between these two nodes is returned instead of a new one.
                var cLine = mModel.ModelRegistry.Lines.FirstOrDefault(l => l.hasNode(sid) && l.hasNode(eid));
                if (cLine != null)
                    return cLine;

                id = mModel.ModelRegistry.Lines.maxIndex(Math.Max(1, atts.mLoID));
                cLine = new StructLine(id);
                cLine.mNodeIDs = new int[2] { sid, eid };
                cLine.Status = StructObj.STATUS.VIRTUALGH;
                mModel.ModelRegistry.Lines.Add(cLine);
                return cLine;
            }
            catch (Exception ex) { ggBasic.printMessage(ex.Message); }
            return null;
        }

        /// <summary>
        /// Clone a structural line from the database
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public static ZenviNia.Structure.IStructLine duplicateLine(IStructLine line)
        {
            StructLine l = mModel.ModelRegistry.Lines[line.ID];
            return null == l ? new StructLine(line) : new StructLine(l);
        }

        /// <summary>
        /// Draws a structural line and its nodes into the document
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        public static System.Guid bakeLine(IStructLine elem)
        {
            var prev = GlobalSettings.Current.bSharedDatabase;
            bool prevKill = true;
            if (!prev)
                prevKill = !GGRhinoUtil.mEventWatcher.mEventEnabled;
            StructLine cLine = mModel.ModelRegistry.Lines[elem.ID];
            if (cLine == null)
            {
                cLine = new StructLine(elem); mModel.ModelRegistry.Lines.Add(cLine);
            }
            if (GlobalSettings.Current.bSharedDatabase)
                cLine.Status = StructObj.STATUS.DOC;
            // The model's layers are made in the document when first asked for.
            _ = mModel.layers.Parent;
            cLine.addCentLine();
            FrameSection n = mModel.ModelRegistry.Nodes[cLine.mNodeIDs[0]];
            // Only nodes that are not local are drawn with the line.
            if (n != null && n.Status != StructObj.STATUS.LOCAL)
                bakeNode(n);
            n = mModel.ModelRegistry.Nodes[cLine.mNodeIDs[1]];
            if (n != null && n.Status != StructObj.STATUS.LOCAL)
                bakeNode(n);
            GGRhinoUtil.mEventWatcher.mEventEnabled = !prevKill;
            return cLine.Guid;
        }

        /// <summary>
        /// Releases a structural line and the nodes it leaves orphaned
        /// </summary>
        /// <param name="id"></param>
        public static void releaseLine(int id)
        {
            StructLine cLine = mModel.ModelRegistry.Lines[id];
            List<int> nodes = new List<int>();
            // A line still present in the document is kept, and its nodes are left alone.
            if (cLine != null && Rhino.RhinoDoc.ActiveDoc.Objects.Find(cLine.Guid) == null)
            {
                nodes.AddRange(cLine.mNodeIDs);
                mModel.ModelRegistry.Lines.Remove(cLine.ID, false);
            }
            for (int j = 0; j < nodes.Count; j++)
            {
                FrameSection n = mModel.ModelRegistry.Nodes[nodes[j]];
                if (n == null)
                    continue;
                // The line's own reference is dropped here. releaseNode lowers the count once more
                // before it decides.
                n.mRefCount -= 1;
                if (n.mRefCount <= 0)
                    releaseNode(n);
            }
        }
        #endregion



        /// <summary>
        /// Adds a storey to the model
        /// </summary>
        /// <param name="name"></param>
        /// <param name="elevation"></param>
        /// <returns></returns>
        public static ZenviNia.Structure.IStructObj allocateStorey(string name, double elevation)
        {
            if (LicenseCheck.CheckBasic() != LicenseCheck.Result.Valid)
            {
                if (mShowWarning)
                    warn();
                throw new Exception(Strings.message_SorryYourLicenceHasExpired + Strings.message_ForAssistanceContact);
            }
            var id = mModel.ModelRegistry.Levels.maxIndex(1);
            var story = new BuildingStory(id, name, elevation);
            mModel.ModelRegistry.Levels.Add(story);
            return story;
        }


        /// <summary>
        /// Removes a storey from the model
        /// </summary>
        /// <param name="id"></param>
        public static void releaseStorey(int id)
        {
            mModel.ModelRegistry.Levels.Remove(id, true);
        }




        #region Models - Autoselect

        /// <summary>
        /// Adds an auto select list of sections
        /// </summary>
        /// <param name="name"></param>
        /// <param name="candidates"></param>
        /// <param name="initialIndex"></param>
        /// <param name="notes"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static StructObj allocateAutoSelect(string name, List<StructPropSec> candidates, int initialIndex, string notes, SAPAutoSelect.Type type)
        {
            if (LicenseCheck.CheckBasic() != LicenseCheck.Result.Valid)
            {
                if (mShowWarning)
                    warn();
                throw new Exception(Strings.message_SorryYourLicenceHasExpired + Strings.message_ForAssistanceContact);
            }
            var id = mModel.ModelRegistry.Sections.maxIndex(1);
            var ret = new SAPAutoSelect(name, candidates, initialIndex, notes, type);
            ret.ID = id;
            ret.Status = StructObj.STATUS.VIRTUALGH;
            mModel.ModelRegistry.Sections.Add(ret);
            return ret;
        }
        #endregion


        #region Models - Two Dimensional Element
        /// <summary>
        /// Generates a mesh of finite elements over a mesh surface geometry
        /// </summary>
        /// <param name="prop">The area property name</param>
        /// <param name="mesh">The mesh to trace</param>
        /// <param name="tol">The node merge tolerance</param>
        /// <returns></returns>
        public static List<IStructFiniteElement> MeshGenFE(string prop, Mesh mesh, double tol, out List<IStructNode> nodes, bool triangulate)
        {
            var reshapedFaces = new Mesh();
            // Throws if no area property has this name, because section is dereferenced unchecked.
            var section = mModel.ModelRegistry.Props2D.getByName(prop);
            // This overload always uses group 1, low ids of 1 and no orientations. The
            // reshaped-face mesh is discarded.
            return MeshGenFE(new List<int>() { section.ID }, 1, mesh, 1, 1, tol, out nodes, triangulate, new List<Vector3d>(), new List<double>(), null, false, out reshapedFaces);
        }
        public static List<IStructFiniteElement> MeshGenFE(List<int> propIDs, int groupID, Mesh mesh, int lowNodeID, int lowElemID, double tol, out List<IStructNode> nodes, bool triangulate, List<Vector3d> orientations, List<double> rotAngles, IStructNode orientNode, bool dummy, out Mesh reshapedFaces)
        {
            validate();
            reshapedFaces = new Mesh();
            nodes = new List<IStructNode>();
            // With no property id there is nothing to assign. Null is returned and the node list
            // stays empty.
            if (propIDs == null || propIDs.Count == 0)
            {
                return null;
            }
            var rt_Angles = new List<System.Double>();
            if (rotAngles != null) { rt_Angles = rotAngles; }
            var moPlanes = new List<Vector3d>();
            if (orientations != null) { moPlanes = orientations; }
            var lo = Math.Max(1, lowNodeID);//the lowest id is one

            int ns = mesh.Vertices.Count;
            int pid = propIDs[0];
            var nids = new int[ns];
            var elems = new List<IStructFiniteElement>(mesh.Faces.Count);

            var prevKill = false;
            var sconversam = GGRhino.GGRhino.mScaleFromCAD;
            var tt = tol * sconversam;


            var atts = new ZenviNia.Structure.Elements.StructElem.StructFiniteElemAtts(lowElemID, "", groupID, System.Drawing.Color.Empty, dummy, lowNodeID, null, null, 0, 0);


            // Every mesh vertex becomes or reuses a node within tolerance, with its reference
            // count raised. nids maps the vertex index to the node id for the face loop.
            for (int i = 0; i < ns; i++)
            {
                var pt = mesh.Vertices[i];
                var node = mModel.ModelRegistry.findStructNode(new Rhino.Geometry.Point3d(pt.X * sconversam, pt.Y * sconversam, pt.Z * sconversam), ref lo, tt, out prevKill);
                // The flag reports that the node already existed. Such a node is claimed for the
                // scripting session and renamed with the automatic prefix.
                if (prevKill)
                {
                    node.Status = StructObj.STATUS.VIRTUALGH;
                    node.Name = Strings.String_Auto_Named + node.ID;
                }
                node.mRefCount += 1;

                nodes.Add(node);
                nids[i] = node.ID;
            }


            ns = mesh.Faces.Count;
            IStructFiniteElement fea;
            Vector3d Orientations = Vector3d.Unset;
            for (int i = 0; i < ns; i++)
            {
                // Properties, rotation angles and orientations are matched to faces by index. Once
                // a list runs out, faces reuse the last property, angle 0 and no orientation.
                if (i < propIDs.Count)
                    pid = propIDs[i];
                atts.mAngle = i < rt_Angles.Count ? rt_Angles[i] : 0;
                if (i < moPlanes.Count)
                    Orientations = moPlanes[i];
                else
                    Orientations = Vector3d.Unset;

                var face = mesh.Faces.GetFace(i);
                var nidOne = face.A;
                var nidTwo = face.B;
                var nidThree = face.C;
                var nidFour = face.D;


                // allocateFE sets this only when it splits a quadrilateral, so it must be cleared
                // before each face.
                fea = null;
                elems.Add(allocateFE(pid, groupID, nids[nidOne], nids[nidTwo], nids[nidThree], nids[nidFour], Point3d.Unset, Point3d.Unset, Point3d.Unset, Point3d.Unset, orientNode, Orientations, atts.mAngle, ref fea, lowNodeID, lowElemID, triangulate, dummy));

                // A split face yields two elements. Its outline, shrunk to 90% about the face
                // centroid, is added in red to reshapedFaces so split faces can be shown.
                if (fea != null)
                {
                    elems.Add(fea);

                    var pia = mesh.Vertices[nidOne];
                    var pib = mesh.Vertices[nidTwo];
                    var pic = mesh.Vertices[nidThree];
                    var pid_ = mesh.Vertices[nidFour];


                    // The centroid is the plain average of the four vertices. For a triangle face,
                    // D repeats C, so C counts twice.
                    var pifm = new Point3f((pia.X + pib.X + pic.X + pid_.X) / 4f, (pia.Y + pib.Y + pic.Y + pid_.Y) / 4f, (pia.Z + pib.Z + pic.Z + pid_.Z) / 4f);
                    var xf = Rhino.Geometry.Transform.Scale((Point3d)pifm, 0.9);
                    var p1 = new Point3d(pia.X, pia.Y, pia.Z);
                    var p2 = new Point3d(pib.X, pib.Y, pib.Z);
                    var p3 = new Point3d(pic.X, pic.Y, pic.Z);
                    var p4 = new Point3d(pid_.X, pid_.Y, pid_.Z);
                    p1.Transform(xf);
                    p2.Transform(xf);
                    p3.Transform(xf);
                    p4.Transform(xf);
                    Color col = Color.Red;
                    var tind = reshapedFaces.Vertices.Count;
                    reshapedFaces.Vertices.Add(p1);
                    reshapedFaces.Vertices.Add(p2);
                    reshapedFaces.Vertices.Add(p3);
                    reshapedFaces.Vertices.Add(p4);
                    reshapedFaces.VertexColors.Add(col);
                    reshapedFaces.VertexColors.Add(col);
                    reshapedFaces.VertexColors.Add(col);
                    reshapedFaces.VertexColors.Add(col);
                    reshapedFaces.Faces.AddFace(tind, tind + 1, tind + 2, tind + 3);
                }
            }
            // Null rather than an empty mesh tells the caller that no face was split.
            if (reshapedFaces.Vertices.Count == 0)
                reshapedFaces = null;
            return elems;
        }


        #region specific FEA




        /// <summary>
        /// Create new SAPArea area (FEA) over a closed perimeter
        /// </summary>
        /// <param name="prop">The section property to be applied to the area</param>
        /// <param name="perim">The perimeter points</param>
        /// <param name="direction">Optional local axis direction</param>
        /// <param name="nodes">The nodes of the area</param>
        /// <returns></returns>
        public static ZenviNia.Structure.SAP.SAPArea allocateArea(Struct2DProp prop, Polyline perim, string propName, Vector3d direction, ref List<StructNode> nodes, StructElem.StructFiniteElemAtts atts)
        {
            nodes = new List<StructNode>(4);
            // Unlike most methods, a failed licence check here returns null instead of throwing.
            if (LicenseCheck.CheckAdvanced() != LicenseCheck.Result.Valid)
            {
                if (mShowWarning)
                    warn();
                return null;
            }
            var lo = Math.Max(1, atts.mLowNodeID);//lowest id is 1
            List<int> elems = new List<int>();

            var cnt = perim.Count;

            var pt = perim[cnt - 1];
            var tol = mModel.Tolerance;
            // Closing points that repeat the first point within tolerance are dropped from the
            // end.
            while (pt.DistanceTo(perim[0]) < tol)
            {
                --cnt;
                pt = perim[cnt - 1];
            }
            for (int i = 0; i < cnt; ++i)
            {
                var cpt = perim[i];
                // Consecutive points closer than tolerance give one corner. pt starts at the last
                // kept point, so a first point equal to it is skipped too.
                if (!(cpt.DistanceTo(pt) < tol))
                {
                    // Perimeter points are used as given, in SI, with no scaling.
                    var node = allocateNode(cpt, null, lo, atts.mCoincTol == 0 ? mModel.Tolerance : atts.mCoincTol, false);
                    elems.Add(node.ID);
                    nodes.Add((StructNode)node);
                    pt = cpt;
                }
            }
            // Fewer than three distinct corners cannot form an area, so null is returned.
            if (elems.Count < 3)
                return null;
            SAPArea ret = new SAPArea(mModel.ModelRegistry.Areas.maxIndex(atts.mLowID), prop != null ? prop.ID : mModel.ModelRegistry.Props2D.getByName(propName)?.ID ?? 0, elems.ToArray());
            // The area is stored first: its orientation is worked out from its nodes in the model.
            mModel.ModelRegistry.addArea(ret);
            if (direction.IsValid)
                ret.setOrientationVector(direction, atts.mAngle);
            ret.Status = StructObj.STATUS.VIRTUALGH;
            ret.Name = string.IsNullOrEmpty(atts.mName) ? ret.ID.ToString() : atts.mName; ret.mGroupID = atts.mGroup; ret.mColor = atts.mCol; ret.mDummy = atts.mDummy; ret.Guid = atts.mGlobalID;
            ret.mPierLabel = atts.mPierLabel; ret.mSpandrelLabel = atts.mSpandrelLabel; ret.mAutoMesh = atts.mAutoMesh; ret.mModifier = atts.mPropertyModifier;
            if (atts.mAreaSpring != null) ret.mAreaSprings.Add(atts.mAreaSpring);
            return ret;
        }

        /// <summary>
        /// Create new SAPArea area (FEA) over quadrilateral surfrace
        /// </summary>
        /// <param name="prop">The name of the section property to be applied to the area</param>
        /// <param name="pt1">Point1</param>
        /// <param name="pt2">Point2</param>
        /// <param name="pt3">Point3</param>
        /// <param name="pt4">Point4</param>
        /// <returns></returns>
        public static IStructFiniteElement allocateFE(string prop, int groupID, int nodeIDOne, int nodeIDTwo, int nodeIDThree, int nodeIDFour, Point3d pt1, Point3d pt2, Point3d pt3, Point3d pt4, IStructNode orientNode, double orientAngle, ref IStructFiniteElement triAdditional, int lowNodeID, int lowElemID, bool triangulate, bool dummy)
        {
            var section = mModel.ModelRegistry.Props2D.getByName(prop);
            return allocateFE(section.ID, groupID, nodeIDOne, nodeIDTwo, nodeIDThree, nodeIDFour, pt1, pt2, pt3, pt4, orientNode, Vector3d.Unset, orientAngle, ref triAdditional, lowNodeID, lowElemID, triangulate, dummy);
        }



        /// <summary>
        /// Create new SAPArea area (FEA) over quadrilateral surfrace
        /// </summary>
        /// <param name="propID">The ID for the section property to be applied to the area</param>
        /// <param name="pt1">Rhino.Geometry.Point3d</param>
        /// <param name="pt2">Rhino.Geometry.Point3d</param>
        /// <param name="pt3">Rhino.Geometry.Point3d</param>
        /// <param name="pt4">Rhino.Geometry.Point3d</param>
        /// <returns></returns>
        public static IStructFiniteElement allocateFE(int propID, int groupID, int nodeIDOne, int nodeIDTwo, int nodeIDThree, int nodeIDFour, Point3d pt1, Point3d pt2, Point3d pt3, Point3d pt4, IStructNode orientNode, Vector3d direction, double orientAngle, ref IStructFiniteElement triAdditional, int lowNodeID, int lowElemID, bool triangulate, bool dummy)
        {
            // This checks the licence twice. A failure in either one throws.
            validate();
            string mes = "";
            if (LicenseCheck.Check(ref mes) != LicenseCheck.Result.Valid)
            {
                if (mShowWarning)
                    warn();
                throw new Exception(mes + Strings.message_LicenceNotValid + Strings.message_ForAssistanceContact);
            }
            try
            {
                var sid = nodeIDOne;
                var eid = nodeIDTwo;
                var tid = nodeIDThree;
                var fid = nodeIDFour;

                var pposis = GGRhino.GGRhino.mScaleFromCAD;
                var lo = lowNodeID;
                // Becomes false when any positive node id is not in the database. That blocks the
                // fold test further down.
                bool stat = true;
                bool bExisting = false;
                SAPArea triB = null;
                if (sid <= 0)
                {
                    if (pt1 != Point3d.Unset)
                    {
                        var tpt = new Point3d(pt1.X * pposis, pt1.Y * pposis, pt1.Z * pposis);
                        var s = mModel.ModelRegistry.findStructNode(tpt, ref lo, 0, out bExisting);
                        sid = s.ID;
                        if (bExisting)
                        {
                            s.Status = StructObj.STATUS.VIRTUALGH;
                            s.Name = Strings.String_Auto_Named + s.ID;
                        }
                        s.mRefCount += 1;
                        pt1 = s.mModelPt;
                    }
                }
                else
                {
                    FrameSection node = mModel.ModelRegistry.Nodes[sid];
                    if (node != null)
                        pt1 = node.mModelPt;
                    else
                        stat = false;
                }

                if (eid <= 0)
                {
                    if (pt2 != Point3d.Unset)
                    {
                        var tpt = new Point3d(pt2.X * pposis, pt2.Y * pposis, pt2.Z * pposis);
                        var e = mModel.ModelRegistry.findStructNode(tpt, ref lo, 0, out bExisting); eid = e.ID;
                        if (bExisting)
                        {
                            e.Status = StructObj.STATUS.VIRTUALGH;
                            e.Name = Strings.String_Auto_Named + e.ID;
                        }
                        e.mRefCount += 1;
                        pt2 = e.mModelPt;
                    }
                }
                else
                {
                    FrameSection node = mModel.ModelRegistry.Nodes[eid];
                    if (node != null)
                        pt2 = node.mModelPt;
                    else
                        stat = false;
                }

                if (tid <= 0)
                {
                    if (pt3 != Point3d.Unset)
                    {
                        var t = mModel.ModelRegistry.findStructNode(new Point3d(pt3.X * pposis, pt3.Y * pposis, pt3.Z * pposis), ref lo, 0, out bExisting); tid = t.ID;
                        if (bExisting)
                        {
                            t.Status = StructObj.STATUS.VIRTUALGH;
                            t.Name = Strings.String_Auto_Named + t.ID;
                        }
                        t.mRefCount += 1;
                        pt3 = t.mModelPt;
                    }
                }
                else
                {
                    FrameSection node = mModel.ModelRegistry.Nodes[tid];
                    if (node != null)
                        pt3 = node.mModelPt;
                    else
                        stat = false;
                }

                // A fourth id that is positive, or equal to the first or third, is looked up as an
                // existing node rather than created from pt4.
                if (fid <= 0 && fid != sid && fid != tid)
                {
                    if (pt4 != Point3d.Unset)
                    {
                        var f = mModel.ModelRegistry.findStructNode(new Point3d(pt4.X * pposis, pt4.Y * pposis, pt4.Z * pposis), ref lo, 0, out bExisting); fid = f.ID;
                        if (bExisting)
                        {
                            f.Status = StructObj.STATUS.VIRTUALGH;
                            f.Name = Strings.String_Auto_Named + f.ID;
                        }
                        f.mRefCount += 1;
                        pt4 = f.mModelPt;
                    }
                }
                else
                {
                    FrameSection node = mModel.ModelRegistry.Nodes[fid];
                    if (node != null)
                        pt4 = node.mModelPt;
                    else
                        stat = false;
                }

                SAPArea b = null;
                // No fourth node, or a fourth node that repeats the first or third, makes this a
                // triangle. A triangle with any two equal corners is refused with null.
                if (fid <= 0 || tid == fid || sid == fid)
                {
                    if (sid == eid || sid == tid || eid == tid)
                        return null;
                    b = new SAPArea(mModel.ModelRegistry.Areas.maxIndex(1), propID, new int[] { sid, eid, tid });
                    if (orientNode != null)
                    {
                        b.mOrientNode = orientNode.ID;
                        b.OrientAngle = orientAngle;
                    }
                    else if (direction.IsValid)
                        b.setOrientationVector(direction, orientAngle);
                    else
                        b.OrientAngle = orientAngle;
                    b.Status = StructObj.STATUS.VIRTUALGH;

                    b.mGroupID = groupID;
                    b.mDummy = dummy;
                }
                else if (!triangulate)
                {
                    var aid = mModel.ModelRegistry.Areas.maxIndex(lowElemID);
                    b = new SAPArea(aid, propID, new int[] { sid, eid, tid, fid });
                    if (orientNode != null)
                    {
                        b.mOrientNode = orientNode.ID;
                        b.OrientAngle = orientAngle;
                    }
                    else if (direction.IsValid)
                        b.setOrientationVector(direction, orientAngle);
                    else
                        b.OrientAngle = orientAngle;

                    b.Status = StructObj.STATUS.VIRTUALGH;

                    b.mGroupID = groupID;
                    b.mDummy = dummy;
                }
                else
                {
                    int id = mModel.ModelRegistry.Areas.maxIndex(lowElemID);

                    // If any given node id was missing from the database, its point was never
                    // resolved, so the fold test cannot run and the four-node area is stored
                    // unchanged.
                    if (!stat)
                    {
                        b = new SAPArea(id, propID, new int[] { sid, eid, tid, fid });
                        if (orientNode != null)
                        {
                            b.mOrientNode = orientNode.ID;
                            b.OrientAngle = orientAngle;
                        }
                        else if (direction.IsValid)
                            b.setOrientationVector(direction, orientAngle);
                        else
                            b.OrientAngle = orientAngle;
                        b.mGroupID = groupID;
                        b.Status = StructObj.STATUS.VIRTUALGH;
                        b.mDummy = dummy;
                        mModel.ModelRegistry.addArea(b);
                        return b;
                    }

                    // a quadrilateral folded too far out of plane is split in two triangles
                    var mp1 = new Plane(pt1, pt2, pt3);
                    Plane mp2 = new Plane(pt4, pt2, pt3);
                    var irmp = BasicOpenNurbs.calcAngleBetweenVectors(mp1.ZAxis, mp2.ZAxis);
                    // A quadrilateral whose two halves meet at more than this angle between their
                    // normals is split into two triangles. A flatter one is kept as a single
                    // four-node area.
                    if (irmp > 0.5235987755982988)
                    {
                        // The second triangle takes the next free id above the first, so the pair
                        // get neighbouring ids when both are free.
                        int id2 = mModel.ModelRegistry.Areas.maxIndex(id + 1); // next id
                        // The quadrilateral is cut along its shorter diagonal. When B-D is shorter
                        // than A-C, the triangles are A-B-D and B-C-D, otherwise A-B-C and C-D-A.
                        if (pt2.DistanceTo(pt4) < pt1.DistanceTo(pt3))
                        {
                            b = new SAPArea(id, propID, new int[] { sid, eid, fid });
                            triB = new SAPArea(id2, propID, new int[] { eid, tid, fid });
                        }
                        else
                        {
                            b = new SAPArea(id, propID, new int[] { sid, eid, tid });
                            triB = new SAPArea(id2, propID, new int[] { tid, fid, sid });
                        }
                        mModel.ModelRegistry.addArea(triB);
                        if (orientNode != null)
                        {
                            triB.mOrientNode = orientNode.ID;
                            triB.OrientAngle = orientAngle;
                        }
                        else if (direction.IsValid)
                            triB.setOrientationVector(direction, orientAngle);
                        else
                            triB.OrientAngle = orientAngle;
                        triB.Status = StructObj.STATUS.VIRTUALGH;
                        triAdditional = triB;
                        triB.mGroupID = groupID;
                        triB.mDummy = dummy;
                    }
                    else
                    {
                        b = new SAPArea(id, propID, new int[] { sid, eid, tid, fid });
                    }
                    if (orientNode != null)
                    {
                        b.mOrientNode = orientNode.ID;
                        b.OrientAngle = orientAngle;
                    }
                    else if (direction.IsValid)
                        b.setOrientationVector(direction, orientAngle);
                    else
                        b.OrientAngle = orientAngle;
                    b.mGroupID = groupID;
                    b.mGroupID = groupID;
                    b.Status = StructObj.STATUS.VIRTUALGH;
                    b.mDummy = dummy;
                }
                mModel.ModelRegistry.addArea(b);
                return b;
            }
            catch (Exception)
            { }
            return null;
        }


        /// <summary>
        /// Clone a finite element from the database
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        public static ZenviNia.Structure.Elements.IStructFiniteElement duplicateFE(ZenviNia.Structure.Elements.IStructFiniteElement elem)
        {
            ZenviNia.Structure.SAP.SAPArea b = mModel.ModelRegistry.Areas[elem.ID];
            return null == b ? new Structure.SAP.SAPArea(elem) : new Structure.SAP.SAPArea((IStructFiniteElement)b);
        }

        /// <summary>
        /// Main ID for the scene is given to the Rhino Id of the just generated object
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        public static System.Guid bakeFE(ZenviNia.Structure.Elements.IStructFiniteElement elem)
        {
            var prev = GlobalSettings.Current.bSharedDatabase;
            bool prevKill = true;
            if (!prev)
                prevKill = !GGRhinoUtil.mEventWatcher.mEventEnabled;
            ZenviNia.Structure.SAP.SAPArea f = mModel.ModelRegistry.Areas[elem.ID];
            if (f == null)
            {
                f = new ZenviNia.Structure.SAP.SAPArea(elem);
                mModel.ModelRegistry.addArea(f);
            }
            if (GlobalSettings.Current.bSharedDatabase)
                f.Status = StructObj.STATUS.DOC;
            // The model's layers are made in the document when first asked for.
            _ = mModel.layers.Parent;
            f.rhCLDraw(mModel.layers.m_cl_2d.LayerIndex);

            int m = f.mNodes.GetUpperBound(0);
            for (int j = 0; j <= m; ++j)
            {
                var n = mModel.ModelRegistry.Nodes[f.mNodes[j]];
                // Nodes are read unchecked, so every node id of the area is expected to exist.
                if (n.Status != StructObj.STATUS.LOCAL)
                    bakeNode(n);
            }
            if (StructureModel.DesignModel.optExtrude2d)
                f.rhDraw3d();

            GGRhinoUtil.mEventWatcher.mEventEnabled = !prevKill;
            return f.Guid;
        }

        /// <summary>
        /// Releases a finite element and the nodes it leaves orphaned
        /// </summary>
        /// <param name="id"></param>
        public static void releaseFE(int id)
        {
            ZenviNia.Structure.SAP.SAPArea f = mModel.ModelRegistry.Areas[id];
            if (f == null)
                return;
            List<int> nodes = new List<int>();
            if (Rhino.RhinoDoc.ActiveDoc.Objects.Find(f.Guid) == null)
            {
                nodes.AddRange(f.mNodes);
                mModel.ModelRegistry.RemoveArea(f, false);
                for (int j = 0; j < nodes.Count; j++)
                {
                    FrameSection n = mModel.ModelRegistry.Nodes[nodes[j]];
                    if (n != null)
                        releaseNode(n);
                }
            }
            // This second removal always runs, even when the document still holds the element.
            mModel.ModelRegistry.RemoveArea(f, true);
        }
        #endregion
        #endregion




        #region StructAxis -> system grid lines
        /// <summary>
        /// Generates a IStruct grid line 
        /// </summary>
        /// <param name="loID">The lowest id to allocate</param>
        /// <param name="name"></param>
        /// <param name="plane"></param>
        /// <returns></returns>
        public static IStructAxis allocateAxis(int loID, string name, Rhino.Geometry.Plane plane)
        {
            validate();
            try
            {
                if (plane.IsValid)
                {
                    var id = mModel.ModelRegistry.GridAxes.maxIndex(loID);
                    var pl = new StructAxis(id, Strings.String_Grid + id + Strings.String_ParenthesisGlue + name, STRUCTAXISTYPE.CART, plane);
                    pl.Status = StructObj.STATUS.VIRTUALGH;
                    mModel.ModelRegistry.GridAxes.Add(pl);

                    return pl;
                }
            }
            catch (Exception)
            { }
            return null;
        }

        /// <summary>
        /// Removes a grid line from the model
        /// </summary>
        /// <param name="id"></param>
        public static void releaseAxis(int id)
        {
            mModel.ModelRegistry.GridAxes.Remove(id, false);
        }
        #endregion



        #region StructList - Object lists
        /// <summary>
        /// Adds an object list to the model
        /// </summary>
        /// <param name="type"></param>
        /// <param name="loiD"></param>
        /// <param name="name"></param>
        /// <param name="ids"></param>
        /// <param name="slo"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public static IStructList allocateList(StructListType type, int loiD, string name, List<int> ids, SAPListOptions slo, System.Drawing.Color col)
        {
            validate();

            if (ids.Count < 1) return null;

            var ns = mModel.ModelRegistry.Lists.maxIndex(Math.Max(1, loiD));
            if (name == "")
            {
                name = Strings.String_List + ns;
            }

            var list = new StructList(ns, name, type, ids);
            list.parse();
            list.Status = StructObj.STATUS.VIRTUALGH;
            list.mColor = col;
            if (slo != null)
                list.mListOptions = slo;
            mModel.ModelRegistry.Lists.Add(list);
            return list;
        }
        public static void releaseList(int id)
        {
            mModel.ModelRegistry.Lists.Remove(id, false);
        }





        /// <summary>
        /// Copies an object list into the document model
        /// </summary>
        /// <param name="id"></param>
        public static void bakeList(int id)
        {
            StructList sl = mModel.ModelRegistry.Lists[id];
            if (sl == null)
                return;
            if (GlobalSettings.Current.bSharedDatabase)
                sl.Status = StructObj.STATUS.DOC;
            else
                DocModel.Current.ModelRegistry.Lists.Add(new StructList(sl.ID, sl.Name, sl.mListType, sl.mDef));
        }
        #endregion




        #region Modify an etabs model in the database

        /// <summary>
        /// Opens model to modify existing geometry or contents
        /// </summary>
        /// <param name="path"></param>
        public static void remoteOpen(string path)
        {
            if (LicenseCheck.CheckBasic() != LicenseCheck.Result.Valid)
            {
                if (mShowWarning)
                    warn();
                throw new Exception(Strings.message_SorryYourLicenceHasExpired + Strings.message_ForAssistanceContact);
            }
            mModel.OpenModelInteractive(LicenseLevel.NOTDEFINED, true, path);
        }

        /// <summary>
        /// Deletes the connection
        /// </summary>
        public static void comRemove()
        {
            StructureAnalysisModel.CloseEtabsApplication();
        }

        /// <summary>
        /// Reads in the model content to be used later
        /// </summary>
        /// <param name="path"></param>
        /// <param name="n"></param>
        /// <param name="e"></param>
        /// <param name="a"></param>
        /// <param name="sp"></param>
        /// <param name="ap"></param>
        public static void comExtract(string path, int n, int e, int a, int sp, int ap)
        {
            mModel.ImportModel(StructObj.STATUS.EXTERNAL, path, new ImportOptions(), new List<string>());
        }

        /// <summary>
        /// Modifies the primary or default external model
        /// </summary>
        public static void comNew()
        {
            string m = ""; mModel.InitializeModel(LicenseLevel.NOTDEFINED, true, false, ref m);
        }
        #endregion



        #region Loading
        /// <summary>
        /// Generates tributary area loads on beams from load surfaces
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="loadings"></param>
        /// <param name="cases"></param>
        /// <param name="StructureReference"></param>
        /// <param name="loadReference"></param>
        /// <param name="SIscale"></param>
        /// <param name="tribAreaPerims"></param>
        /// <param name="areas"></param>
        /// <returns></returns>
        public static List<StructLoad> tribAreaLoads(List<IStructBeam> elements, List<Brep> loadings, List<StructLoadCase> cases, Plane StructureReference, Plane loadReference, int maxFaceEdgeCount, double SIscale, Vector3d optLoadDir, bool projectedAreas, List<double> areas, List<Curve> tribAreaPerims)
        {
            validate();

            // An edge limit of 2 or less means no limit.
            var mface = int.MaxValue; if (maxFaceEdgeCount > 2) mface = maxFaceEdgeCount;
            var te = new ggTribAreaEngine(elements, mModel, false, true, true, mface); te.plctrim = false;
            var lns = te.tribgen(loadings, cases, StructureReference, loadReference, optLoadDir, projectedAreas, SIscale, tribAreaPerims, areas);

            List<StructLoad> ret = new List<StructLoad>(lns.Count);
            // Load ids continue from the highest existing id, one per generated load, without
            // searching for gaps.
            var lid = mModel.ModelRegistry.Loads.Last + 1;//highest

            for (int i = 0; i < lns.Count; i++)
            {
                var ln = lns[i];
                ln.Status = StructObj.STATUS.VIRTUALGH;
                ln.ID = lid;
                ++lid;
                mModel.ModelRegistry.Loads.Add(ln);
                ret.Add(ln);
            }
            // Perimeters come back in SI and are converted to document units in place.
            for (int i = 0; i < tribAreaPerims.Count; i++)
            {
                var pc = tribAreaPerims[i]; if (pc != null)
                {
                    pc.Transform(GGRhino.GGRhino.mXformToCAD);
                    tribAreaPerims[i] = pc;
                }
            }
            return ret;
        }



        #region Load cases
        /// <summary>
        /// Creates a load pattern in the database
        /// </summary>
        /// <param name="lc"></param>
        /// <returns></returns>
        public static int allocateLoadCase(SAPLoadPattern lc)
        {
            validate();
            var id = mModel.ModelRegistry.LoadPatterns.maxIndex(Math.Max(lc.ID, 1));
            lc.ID = id;

            lc.Status = StructObj.STATUS.VIRTUALGH;
            mModel.ModelRegistry.LoadPatterns.Add(lc);
            return lc.ID;
        }

        /// <summary>
        /// Creates an analysis case in the database linked with a owning task
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public static int allocateAnalysisCase(SAPLoadCase ac)
        {
            validate();
            var id = mModel.ModelRegistry.LoadCases.maxIndex(Math.Max(1, ac.ID));
            ac.ID = id;
            // When its owning task exists, the case is also registered with that task.
            var task = mModel.ModelRegistry.Tasks[ac.mTask];
            if (task != null)
                task.mCases.Add(ac);
            mModel.ModelRegistry.LoadCases.Add(ac);
            return ac.ID;
        }
        public static void releaseAnalysisCase(int id)
        {
            mModel.ModelRegistry.LoadCases.Remove(id, false);
        }
        public static void releaseLoadCase(int id)
        {
            mModel.ModelRegistry.LoadPatterns.Remove(id, false);
        }
        #endregion


        #region Load case outcomes
        /// <summary>
        /// Adds a load case combination
        /// </summary>
        /// <param name="loID"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="cases"></param>
        /// <param name="casefactors"></param>
        /// <param name="combos"></param>
        /// <param name="comboFactors"></param>
        /// <param name="notes"></param>
        /// <returns></returns>
        public static StructLoadCaseCombination allocateCaseCombination(int loID, string name, StructLoadCaseCombination.Type type, List<StructAnalysisCase> cases, List<double> casefactors, List<StructLoadCaseCombination> combos, List<double> comboFactors, string notes)
        {
            var id = mModel.ModelRegistry.LoadCombinations.maxIndex(Math.Max(1, loID));
            var comb = new StructLoadCaseCombination(id, name, type, cases, casefactors, combos, comboFactors, notes);
            comb.Status = StructObj.STATUS.VIRTUALGH;
            mModel.ModelRegistry.LoadCombinations.Add(comb);
            return comb;
        }


        /// <summary>
        /// Removes a load case combination
        /// </summary>
        /// <param name="id"></param>
        public static void releaseCaseCombination(int id)
        {
            mModel.ModelRegistry.LoadCombinations.Remove(id, false);
            // The same id is also removed from the load patterns.
            mModel.ModelRegistry.LoadPatterns.Remove(id, false);
        }

        /// <summary>
        /// Removes loads by id
        /// </summary>
        /// <param name="existing"></param>
        public static void clearLoads(List<int> existing)
        {
            for (int i = 0; i < existing.Count; ++i)
                mModel.ModelRegistry.Loads.Remove(existing[i], false);
        }





        /// <summary>
        /// Load due to gravity 
        /// </summary>
        /// <param name="elems"></param>
        /// <param name="lc"></param>
        /// <param name="grav"></param>
        /// <returns></returns>
        public static StructLoad allocateLoadGravity(string elems, StructLoadCase lc, Vector3d grav)
        {
            validate();
            StructLoad l = new StructLoadGravity(elems, lc.ID, grav);
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            l.ID = id;
            l.Status = StructObj.STATUS.VIRTUALGH;
            mModel.ModelRegistry.Loads.Add(l);
            return l;
        }

        /// <summary>
        /// Load at a node
        /// Returning a list but only contains one item, the StructLoad interface indicates growth
        /// </summary>
        /// <param name="node"></param>
        /// <param name="lc"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static List<StructLoad> allocateLoadNode(ZenviNia.Structure.IStructNode node, StructLoadCase lc, Vector3d dir)
        {
            validate();
            var ret = new List<StructLoad>();
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            StructLoad l = new StructLoadNode(lc.ID, node.ID, dir, new Vector3d());
            l.ID = id;
            l.Status = StructObj.STATUS.VIRTUALGH;
            ret.Add(l);
            mModel.ModelRegistry.Loads.Add(l);
            return ret;
        }
        /// <summary>
        /// Load per list
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="lc"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static List<StructLoad> allocateLoadNode(IStructList nodes, StructLoadCase lc, Vector3d dir)
        {
            validate();
            var ret = new List<StructLoad>();
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            var list = new StructList(0, "", StructListType.NODE, nodes.Def);
            var ids = list.getIDs(mModel.ModelRegistry.Lists);
            foreach (var ni in ids)
            {
                StructLoad l = new StructLoadNode(lc.ID, ni, dir, new Vector3d());
                l.ID = id;
                l.Status = StructObj.STATUS.VIRTUALGH;
                ret.Add(l);
                mModel.ModelRegistry.Loads.Add(l);
                // Each further load takes the next free id above the previous one, so a list gives
                // one load per node with distinct ids.
                id = mModel.ModelRegistry.Loads.maxIndex(id);
            }
            return ret;
        }


        /// <summary>
        /// This creates a loading of uniform value spread across an area
        /// </summary>
        /// <param name="area"></param>
        /// <param name="lc"></param>
        /// <param name="projected"></param>
        /// <param name="axis"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static StructLoad allocateLoadAreaUniform(ZenviNia.Structure.Elements.IStructFiniteElement area, StructLoadCase lc, AxisReference axisRef, bool projected, ZenviNia.AXIS axis, double val)
        {
            if (LicenseCheck.CheckBasic() != LicenseCheck.Result.Valid)
            {
                if (mShowWarning)
                    warn();
                throw new Exception(Strings.message_SorryYourLicenceHasExpired + Strings.message_ForAssistanceContact);
            }
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            StructLoad bm = new SAPLoadAreaUniform(area.ID, lc.ID, val, axisRef, projected, axis);
            bm.ID = id;
            bm.Status = StructObj.STATUS.VIRTUALGH;
            mModel.ModelRegistry.Loads.Add(bm);
            id = mModel.ModelRegistry.Loads.maxIndex(id);
            return bm;
        }

        /// <summary>
        /// This creates a loading of uniform value spread across several areas
        /// </summary>
        /// <param name="elems"></param>
        /// <param name="lc"></param>
        /// <param name="projected"></param>
        /// <param name="axis"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static List<StructLoad> allocateLoadAreaUniform(IStructList elems, StructLoadCase lc, AxisReference axisRef, bool projected, ZenviNia.AXIS axis, double val)
        {
            if (LicenseCheck.CheckBasic() != LicenseCheck.Result.Valid)
            {
                if (mShowWarning)
                    warn();
                throw new Exception(Strings.message_SorryYourLicenceHasExpired + Strings.message_ForAssistanceContact);
            }
            var ret = new List<StructLoad>();
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            var list = new StructList(0, "", StructListType.ELEMENT, elems.Def);
            var ids = list.getIDs(mModel.ModelRegistry.Lists);
            for (int i = 0; i < ids.Count; ++i)
            {
                StructLoad l = new SAPLoadAreaUniform(ids[i], lc.ID, val, axisRef, projected, axis);
                l.ID = id;
                l.Status = StructObj.STATUS.VIRTUALGH;
                ret.Add(l);
                mModel.ModelRegistry.Loads.Add(l);
                id = mModel.ModelRegistry.Loads.maxIndex(id);
            }
            return ret;
        }





        #region Support movement
        /// <summary>
        /// Many settlements, as movement at a support. Where support registry is not defined this command doesn't work.
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="lc"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static List<StructLoad> allocateLoadSettlements(IStructList nodes, StructLoadCase lc, Vector3d dir)
        {
            validate();
            var ret = new List<StructLoad>();
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            // Only non-zero components create a settlement, one load per axis. A zero vector
            // returns an empty list.
            if (dir.X != 0.0)
            {
                var ld = new StructLoadSettlement(Strings.String_Quote + nodes.Name + Strings.String_Quote, lc.ID, DIRECTION.X, dir.X);
                ld.ID = id; ld.Status = StructObj.STATUS.VIRTUALGH;
                mModel.ModelRegistry.Loads.Add(ld);
                id = mModel.ModelRegistry.Loads.maxIndex(id);
                ret.Add(ld);
            }

            if (dir.Y != 0.0)
            {
                var ld = new StructLoadSettlement(Strings.String_Quote + nodes.Name + Strings.String_Quote, lc.ID, DIRECTION.Y, dir.Y);
                ld.ID = id; ld.Status = StructObj.STATUS.VIRTUALGH;
                mModel.ModelRegistry.Loads.Add(ld);
                id = mModel.ModelRegistry.Loads.maxIndex(id); ret.Add(ld);
            }

            if (dir.Z != 0.0)
            {
                var ld = new StructLoadSettlement(Strings.String_Quote + nodes.Name + Strings.String_Quote, lc.ID, DIRECTION.Z, dir.Z);
                ld.ID = id; ld.Status = StructObj.STATUS.VIRTUALGH;
                mModel.ModelRegistry.Loads.Add(ld);
                id = mModel.ModelRegistry.Loads.maxIndex(id);
                ret.Add(ld);
            }
            return ret;
        }

        /// <summary>
        /// Displacements attributed to the nodes of a list. Where support registry is not defined this command doesn't work.
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="lc"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static List<StructLoad> allocateLoadNodeDisplacement(IStructList nodes, StructLoadCase lc, Vector3d dir)
        {
            validate();
            var ret = new List<StructLoad>();
            var twoW = new StructList(0, "", StructListType.NODE, nodes.Def);
            var lst = twoW.getIDs(mModel.ModelRegistry.Lists);
            foreach (var ni in lst)
            {
                // Each load takes the lowest free id. Ids stay distinct because each load is added
                // before the next lookup.
                var id = mModel.ModelRegistry.Loads.maxIndex(1);
                StructLoad l = new StructLoadNodeDisp(ni.ToString(), lc.ID, dir, new Vector3d());
                l.ID = id;
                mModel.ModelRegistry.Loads.Add(l);
                ret.Add(l);
            }
            return ret;
        }
        /// <summary>
        /// Many settlements, as movement at a support. Where support registry is not defined this command doesn't work.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="lc"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static List<StructLoad> allocateLoadSettlements(ZenviNia.Structure.IStructNode node, StructLoadCase lc, Vector3d dir)
        {
            validate();
            var ret = new List<StructLoad>();
            var id = mModel.ModelRegistry.Loads.maxIndex(1);

            if (dir.X != 0.0)
            {
                var ni = node.ID;
                var ld = new StructLoadSettlement(ni.ToString(), lc.ID, DIRECTION.X, dir.X);
                ld.ID = id; ld.Status = StructObj.STATUS.VIRTUALGH;
                mModel.ModelRegistry.Loads.Add(ld);
                id = mModel.ModelRegistry.Loads.maxIndex(id); ret.Add(ld);
            }

            if (dir.Y != 0.0)
            {
                var ld = new StructLoadSettlement(node.ID.ToString(), lc.ID, DIRECTION.Y, dir.Y);
                ld.ID = id; ld.Status = StructObj.STATUS.VIRTUALGH;
                mModel.ModelRegistry.Loads.Add(ld);
                id = mModel.ModelRegistry.Loads.maxIndex(id); ret.Add(ld);
            }

            if (dir.Z != 0.0)
            {
                var ld = new StructLoadSettlement(node.ID.ToString(), lc.ID, DIRECTION.Z, dir.Z);
                ld.ID = id; ld.Status = StructObj.STATUS.VIRTUALGH;
                mModel.ModelRegistry.Loads.Add(ld);
                id = mModel.ModelRegistry.Loads.maxIndex(id);
                ret.Add(ld);
            }
            return ret;
        }
        public static List<StructLoad> allocateLoadNodeDisplacement(ZenviNia.Structure.IStructNode node, StructLoadCase lc, Vector3d dir)
        {
            validate();
            var ret = new List<StructLoad>();
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            StructLoad l = new StructLoadNodeDisp(node.ID.ToString(), lc.ID, dir, new Vector3d());
            l.ID = id;
            mModel.ModelRegistry.Loads.Add(l);
            ret.Add(l);
            return ret;
        }
        #endregion



        #region from beams
        /// <summary>
        /// Line load
        /// </summary>
        /// <param name="elems">The elements, the object is intended for one dimensional objects</param>
        /// <param name="lc">The load case to edit</param>
        /// <param name="axis">The load coordinate axis</param>
        /// <param name="dir">The direction to be acted on</param>
        /// <param name="load">The load</param>
        /// <param name="projected">Whether the line load is projected onto beam perpendicular surface</param>
        /// <returns></returns>
        public static List<StructLoad> allocateLoadBeamUDL(IStructList elems, StructLoadCase lc, AxisReference axis, DIRECTION dir, double load, bool projected)
        {
            if (LicenseCheck.CheckBasic() != LicenseCheck.Result.Valid)
            {
                if (mShowWarning)
                    warn();
                throw new Exception(Strings.message_SorryYourLicenceHasExpired + Strings.message_ForAssistanceContact);
            }
            var twoW = new StructList(0, "", StructListType.ELEMENT, elems.Def);
            var lst = twoW.getIDs(mModel.ModelRegistry.Lists);
            var ret = new List<StructLoad>();

            for (int i = 0; i < lst.Count; ++i)
            {
                var id = mModel.ModelRegistry.Loads.maxIndex(1);
                StructLoad b = new StructLoadBeamUDL(lc.ID, lst[i], axis, projected, dir, load);
                b.ID = id;
                b.Status = StructObj.STATUS.VIRTUALGH;
                mModel.ModelRegistry.Loads.Add(b);
                ret.Add(b);
            }

            return ret;
        }
        /// <summary>
        /// Line load
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="lc"></param>
        /// <param name="axis"></param>
        /// <param name="dir"></param>
        /// <param name="load"></param>
        /// <param name="projected"></param>
        /// <returns></returns>
        public static StructLoad allocateLoadBeamUDL(IStructBeam elem, StructLoadCase lc, AxisReference axis, DIRECTION dir, double load, bool projected)
        {
            validate();
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            StructLoad bm = new StructLoadBeamUDL(lc.ID, elem.ID, axis, projected, dir, load);
            bm.ID = id;
            bm.Status = StructObj.STATUS.VIRTUALGH;
            mModel.ModelRegistry.Loads.Add(bm);
            return bm;
        }

        /// <summary>
        /// Patch load on the elements of a list
        /// </summary>
        /// <param name="elems"></param>
        /// <param name="lc"></param>
        /// <param name="axis"></param>
        /// <param name="dir"></param>
        /// <param name="pos1"></param>
        /// <param name="load1"></param>
        /// <param name="pos2"></param>
        /// <param name="load2"></param>
        /// <param name="projected"></param>
        /// <returns></returns>
        public static List<StructLoad> allocateLoadBeamPatch(IStructList elems, StructLoadCase lc, AxisReference axis, DIRECTION dir, double pos1, double load1, double pos2, double load2, bool projected)
        {
            validate();
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            List<StructLoad> ret = new List<StructLoad>();
            var al = new StructList(elems.ID, elems.Name, elems.Type, elems.Def);
            var ces = al.getIDs(mModel.ModelRegistry.Lists);
            for (int i = 0; i < ces.Count; ++i)
            {
                StructLoad bm = new StructLoadBeamTrapezoid(lc.ID, ces[i], axis, projected, dir, pos1, load1, pos2, load2);
                bm.ID = id;
                bm.Status = StructObj.STATUS.VIRTUALGH;
                mModel.ModelRegistry.Loads.Add(bm);
                ret.Add(bm);

                // This asks for the lowest free id again, after adding the previous load.
                id = mModel.ModelRegistry.Loads.maxIndex(1);
            }
            return ret;
        }
        /// <summary>
        /// Patch load on a beam
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="lc"></param>
        /// <param name="axis"></param>
        /// <param name="dir"></param>
        /// <param name="pos1"></param>
        /// <param name="load1"></param>
        /// <param name="pos2"></param>
        /// <param name="load2"></param>
        /// <param name="projected"></param>
        /// <returns></returns>
        public static StructLoad allocateLoadBeamPatch(IStructBeam elem, StructLoadCase lc, AxisReference axis, DIRECTION dir, double pos1, double load1, double pos2, double load2, bool projected)
        {
            validate();
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            StructLoad bm = new StructLoadBeamTrapezoid(lc.ID, elem.ID, axis, projected, dir, pos1, load1, pos2, load2);
            bm.ID = id;
            bm.Status = StructObj.STATUS.VIRTUALGH;
            mModel.ModelRegistry.Loads.Add(bm);
            return bm;
        }


        /// <summary>
        /// Point load on a beam
        /// </summary>
        /// <param name="elems">The elements, the object is intended for one dimensional objects</param>
        /// <param name="lc">The load case to edit</param>
        /// <param name="global">Local or global orientation</param>
        /// <param name="dir">The direction to apply the load along</param>
        /// <param name="pos">Position along, where zero is the start and 1 is the end</param>
        /// <param name="load">The value of the load</param>
        /// <param name="projected">Is the load projected on to a surface</param>
        /// <returns></returns>
        public static List<StructLoad> allocateLoadBeamPoint(IStructList elems, StructLoadCase lc, bool global, DIRECTION dir, double pos, double load, bool projected)
        {
            validate();
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            // A list load refers to the list by its quoted name, while a single beam load uses the
            // beam id as text.
            StructLoad bm = new StructLoadBeamPoint(Strings.String_Quote + elems.Name + Strings.String_Quote, lc.ID, global ? AxisReference.GLOBAL : AxisReference.LOCAL, projected, dir, pos, load);
            bm.ID = id;
            bm.Status = StructObj.STATUS.VIRTUALGH;
            mModel.ModelRegistry.Loads.Add(bm);
            return new List<StructLoad> { bm };
        }

        /// <summary>
        /// Point load on a beam
        /// </summary>
        /// <param name="elem">One element, the object is intended for a one dimensional object</param>
        /// <param name="lc">The load case to edit</param>
        /// <param name="global">Local or global orientation</param>
        /// <param name="dir">The direction to apply the load along</param>
        /// <param name="pos">Position along, where zero is the start and 1 is the end</param>
        /// <param name="load">The value of the load</param>
        /// <param name="projected">Is the load projected on to a surface</param>
        /// <returns></returns>
        public static StructLoad allocateLoadBeamPoint(IStructBeam elem, StructLoadCase lc, bool global, DIRECTION dir, double pos, double load, bool projected)
        {
            validate();
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            var sid = elem.ID;
            StructLoad bm = new StructLoadBeamPoint(sid.ToString(), lc.ID, global ? AxisReference.GLOBAL : AxisReference.LOCAL, projected, dir, pos, load);
            bm.ID = id;
            bm.Status = StructObj.STATUS.VIRTUALGH;
            mModel.ModelRegistry.Loads.Add(bm);
            return bm;
        }
        /// <summary>
        /// Lack of fit
        /// </summary>
        /// <param name="elems"></param>
        /// <param name="lc"></param>
        /// <param name="load"></param>
        /// <returns></returns>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadBeamLackOfFit(IStructList elems, StructLoadCase lc, double load)
        {
            validate();
            StructLoad b = new SAPLoadBeamLackOfFit(Strings.String_Quote + elems.Name + Strings.String_Quote, lc.ID, load);
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            b.ID = id;
            mModel.ModelRegistry.Loads.Add(b);
            b.Status = StructObj.STATUS.VIRTUALGH;
            return b;
        }
        /// <summary>
        /// Lack of fit on a one dimensional element
        /// </summary>
        /// <param name="beam"></param>
        /// <param name="lc"></param>
        /// <param name="load"></param>
        /// <returns></returns>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadBeamLackOfFit(IStructBeam beam, StructLoadCase lc, double load)
        {
            validate();
            var sid = beam.ID;
            StructLoad b = new SAPLoadBeamLackOfFit(sid.ToString(), lc.ID, load);
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            b.ID = id;
            mModel.ModelRegistry.Loads.Add(b);
            b.Status = StructObj.STATUS.VIRTUALGH;
            return b;
        }
        /// <summary>
        /// Prestress for the beams of a list
        /// </summary>
        /// <param name="elems"></param>
        /// <param name="lc"></param>
        /// <param name="load"></param>
        /// <returns></returns>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadBeamPrestress(IStructList elems, StructLoadCase lc, double load)
        {
            validate();
            StructLoad b = new StructLoadBeamPrestress(Strings.String_Quote + elems.Name + Strings.String_Quote, lc.ID, load);
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            b.ID = id;
            mModel.ModelRegistry.Loads.Add(b);
            b.Status = StructObj.STATUS.VIRTUALGH;
            return b;
        }

        /// <summary>
        /// Prestress for a one dimensional element
        /// </summary>
        /// <param name="beam"></param>
        /// <param name="lc"></param>
        /// <param name="load"></param>
        /// <returns></returns>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadBeamPrestress(IStructBeam beam, StructLoadCase lc, double load)
        {
            validate();
            var sid = beam.ID;
            StructLoad b = new StructLoadBeamPrestress(sid.ToString(), lc.ID, load);
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            b.ID = id;
            mModel.ModelRegistry.Loads.Add(b);
            b.Status = StructObj.STATUS.VIRTUALGH;
            return b;
        }
        /// <summary>
        /// Strain for the beams of a list
        /// </summary>
        /// <param name="elems"></param>
        /// <param name="lc"></param>
        /// <param name="load"></param>
        /// <returns></returns>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadBeamStrain(IStructList elems, StructLoadCase lc, double load)
        {
            validate();
            StructLoad b = new StructLoadBeamStrain(Strings.String_Quote + elems.Name + Strings.String_Quote, lc.ID, load);
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            b.ID = id;
            mModel.ModelRegistry.Loads.Add(b);
            b.Status = StructObj.STATUS.VIRTUALGH;
            return b;
        }

        /// <summary>
        /// Strain for a one dimensional element
        /// </summary>
        /// <param name="beam"></param>
        /// <param name="lc"></param>
        /// <param name="load"></param>
        /// <returns></returns>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadBeamStrain(IStructBeam beam, StructLoadCase lc, double load)
        {
            validate();
            var sid = beam.ID;
            StructLoad b = new StructLoadBeamStrain(sid.ToString(), lc.ID, load);
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            b.ID = id;
            mModel.ModelRegistry.Loads.Add(b);
            b.Status = StructObj.STATUS.VIRTUALGH;
            return b;
        }

        /// <summary>
        /// Temperature load on the beams of a list
        /// </summary>
        /// <param name="elems"></param>
        /// <param name="lc"></param>
        /// <param name="type"></param>
        /// <param name="load"></param>
        /// <returns></returns>
        public static List<StructLoad> allocateLoadBeamThermal(IStructList elems, StructLoadCase lc, StructLoadBeamTemp.TYPE type, double load)
        {
            if (LicenseCheck.CheckBasic() != LicenseCheck.Result.Valid)
            {
                if (mShowWarning)
                    warn();
                throw new Exception(Strings.message_SorryYourLicenceHasExpired + Strings.message_ForAssistanceContact);
            }
            var list = new StructList(0, "", StructListType.ELEMENT, elems.Def);
            var ids = list.getIDs(mModel.ModelRegistry.Lists);
            var ret = new List<StructLoad>();
            for (int i = 0; i < ids.Count; ++i)
            {
                var id = mModel.ModelRegistry.Loads.maxIndex(1);
                StructLoad b = new StructLoadBeamTemp(lc.ID, ids[i], load, type);
                b.ID = id;
                b.Status = StructObj.STATUS.VIRTUALGH;
                mModel.ModelRegistry.Loads.Add(b);
                ret.Add(b);
            }
            return ret;
        }
        /// <summary>
        /// Temperature load on a beam
        /// </summary>
        /// <param name="beam"></param>
        /// <param name="lc"></param>
        /// <param name="type"></param>
        /// <param name="load"></param>
        /// <returns></returns>
        public static StructLoad allocateLoadBeamThermal(IStructBeam beam, StructLoadCase lc, StructLoadBeamTemp.TYPE type, double load)
        {
            validate();
            StructLoad b = new StructLoadBeamTemp(lc.ID, beam.ID, load, type);
            var id = mModel.ModelRegistry.Loads.maxIndex(1);
            b.ID = id;
            mModel.ModelRegistry.Loads.Add(b);
            b.Status = StructObj.STATUS.VIRTUALGH;
            return b;
        }
        /// <summary>
        /// Temperature load on the areas of a list
        /// </summary>
        /// <param name="elems"></param>
        /// <param name="lc"></param>
        /// <param name="gradient"></param>
        /// <param name="load"></param>
        /// <returns></returns>
        public static List<StructLoad> allocateLoadAreaThermal(IStructList elems, StructLoadCase lc, bool gradient, double load)
        {
            if (LicenseCheck.CheckBasic() != LicenseCheck.Result.Valid)
            {
                if (mShowWarning)
                    warn();
                throw new Exception(Strings.message_SorryYourLicenceHasExpired + Strings.message_ForAssistanceContact);
            }
            var list = new StructList(0, "", StructListType.AREA, elems.Def);
            var ids = list.getIDs(mModel.ModelRegistry.Lists);
            var ret = new List<StructLoad>();
            for (int i = 0; i < ids.Count; ++i)
            {
                var id = mModel.ModelRegistry.Loads.maxIndex(1);
                StructLoad b = new AreaTemperatureLoad(lc.ID, ids[i], load, gradient);
                b.ID = id;
                b.Status = StructObj.STATUS.VIRTUALGH;
                mModel.ModelRegistry.Loads.Add(b);
                ret.Add(b);
            }
            return ret;
        }
        /// <summary>
        /// Temperature load on an area
        /// </summary>
        /// <param name="area"></param>
        /// <param name="lc"></param>
        /// <param name="gradient"></param>
        /// <param name="load"></param>
        /// <returns></returns>
        public static StructLoad allocateLoadAreaThermal(ZenviNia.Structure.Elements.IStructFiniteElement area, StructLoadCase lc, bool gradient, double load)
        {
            if (LicenseCheck.CheckBasic() != LicenseCheck.Result.Valid)
            {
                if (mShowWarning)
                    warn();
                throw new Exception(Strings.message_SorryYourLicenceHasExpired + Strings.message_ForAssistanceContact);
            }
            StructLoad b = new AreaTemperatureLoad(lc.ID, area.ID, load, gradient);
            b.ID = mModel.ModelRegistry.Loads.maxIndex(1);
            mModel.ModelRegistry.Loads.Add(b);
            b.Status = StructObj.STATUS.VIRTUALGH;
            return b;
        }
        #endregion
        #endregion



        #region Models - Summary
        /// <summary>
        /// Finds a section by name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static SAPSect findSection(string name)
        {
            return mModel.ModelRegistry.Sections.getByName(name);
        }

        /// <summary>
        /// Create a template for a section. If a section of the same name exists it is returned when it matches, otherwise an exception is thrown.
        /// </summary>
        /// <param name="profile">Generator object to be released in the models database</param>
        /// <param name="name">Shape ID, unique to the type of shape. This value SHOULD NOT be differentiated by shape type.</param>
        /// <param name="material">The material to apply to the entire profile</param>
        /// <param name="filename">Filename</param>
        /// <returns>The section, or null if the profile could not be applied</returns>
        public static ZenviNia.Structure.SAP.SAPSect allocateSection(ZenviNia.Structure.Props.IStructProfile profile, string name, StructMaterial material, string filename, StructPropSec.Parameters prms)
        {
            validateBullAnt();

            var prev_lo = mModel.ModelRegistry.Sections.Last + 1;
            var ttol = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * GGRhino.GGRhino.mScaleFromCAD;
            // Section names match without regard to case. A match with the same profile within
            // tolerance and the same material is reused. Any other match throws so a name never
            // carries two definitions.
            for (int i = 1; i < prev_lo; ++i)
            {
                var ssc = mModel.ModelRegistry.Sections[i];
                if (ssc != null && string.Compare(ssc.Name, name, true) == 0)
                {
                    if (ssc.mSectProps != null && ssc.mSectProps.compareProfile(profile, ttol) && string.Compare(material.Name, ssc.Material, true) == 0)
                        return ssc;
                    throw new Exception(Strings.message_existingmatch + i + Strings.message_differenttopropertynameinpit + name);
                }
            }
            var id = mModel.ModelRegistry.Sections.maxIndex(prms.mLoID);
            var ret = new SAPSect(id, name, material, prms);
            ret.Status = StructObj.STATUS.VIRTUALGH;
            // A profile that cannot be applied leaves the section out of the database and returns
            // null.
            if (ret.setProfile(profile, name, 1.0))
            {
                mModel.ModelRegistry.Sections.Add(ret);
                ret.mImportFile = filename;
                return ret;
            }
            return null;
        }
        /// <summary>
        /// Create a template for a section from a profile description
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="name"></param>
        /// <param name="material"></param>
        /// <param name="filename"></param>
        /// <param name="prms"></param>
        /// <returns></returns>
        public static ZenviNia.Structure.SAP.SAPSect allocateSection(string profile, string name, StructMaterial material, string filename, StructPropSec.Parameters prms)
        {
            validateBullAnt();

            StructBaseProperties bb = StructBaseProperties.Parse(profile);
            var prev_lo = mModel.ModelRegistry.Sections.Last + 1;
            var ttol = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * GGRhino.GGRhino.mScaleFromCAD;
            for (int i = 1; i < prev_lo; ++i)
            {
                var acs = mModel.ModelRegistry.Sections[i];
                if (acs != null && string.Compare(acs.Name, name, true) == 0)
                {
                    if (bb != null && acs.mSectProps != null && acs.mSectProps.compareProfile(bb, ttol) && string.Compare(material.Name, acs.Material, true) == 0)
                        return acs;
                    throw new Exception(Strings.message_existingmatch + i + Strings.message_differenttopropertynameinpit + name);
                }
            }

            // An unparsable profile text returns null, but only after the name check has passed.
            if (bb == null)
                return null;
            var id = mModel.ModelRegistry.Sections.maxIndex(prms.mLoID);
            var ret = new SAPSect(id, name, material, prms);
            ret.Status = StructObj.STATUS.VIRTUALGH;
            ret.mSectProps = bb;
            ret.mParseDef = false;
            ret.mDef = profile;
            ret.mImportFile = filename;
            mModel.ModelRegistry.Sections.Add(ret);
            return ret;
        }
        /// <summary>
        /// Create a non prismatic template for a section.
        /// </summary>
        /// <param name="name">Section ID, unique to this property</param>
        /// <param name="starts">Generator objects for the start segment to be released in the models database</param>
        /// <param name="ends">Generator objects for the end segment to be released in the models database</param>
        /// <param name="lengths">Length/Distance along a beam where the transition occurs</param>
        /// <param name="types">The type of taper </param>
        /// <param name="var33">Internal parameters used for 1D and 2D shape transition, none or linear</param>
        /// <param name="var22"> Internal parameters used for 1D and 2D shape transition, none or linear</param>
        /// <returns>The section</returns>
        public static SAPSect allocateTaperedSection(string name, List<ZenviNia.Structure.Props.IStructCrossSectProfile> starts, List<ZenviNia.Structure.Props.IStructCrossSectProfile> ends, List<double> lengths, List<bool> types, List<SapSectNonPrismatic.Variation> var33, List<SapSectNonPrismatic.Variation> var22, StructPropSec.Parameters prms)
        {
            if (LicenseCheck.CheckAdvanced() != LicenseCheck.Result.Valid)
            {
                if (mShowWarning)
                    warn();
                throw new Exception(Strings.message_SorryYourLicenceHasExpired + Strings.message_ForAssistanceContact);
            }
            var id = mModel.ModelRegistry.Sections.maxIndex(prms.mLoID);


            var ret = new SapSectNonPrismatic(id, name, prms, starts, ends, lengths, types, var33, var22);
            ret.Status = StructObj.STATUS.VIRTUALGH;


            mModel.ModelRegistry.Sections.Add(ret);



            return ret;
        }


        /// <summary>
        /// Create a template for a section of known properties.
        /// </summary>
        /// <param name="name">Section ID, unique to this property</param>
        /// <param name="material">The material to apply to the entire profile</param>
        /// <param name="d">Profile Height</param>
        /// <param name="w">Profile Width</param>
        /// <param name="a">Profile area</param>
        /// <param name="s2">Section property</param>
        /// <param name="s3">Section property</param>
        /// <param name="t">Profile thickness</param>
        /// <param name="i22">MOI</param>
        /// <param name="i33">MOI</param>
        /// <param name="s33">Section modulus</param>
        /// <param name="s22">Section modulus</param>
        /// <param name="z22">Plastic modulus</param>
        /// <param name="z33">Plastic modulus</param>
        /// <param name="r2">Radius of gyration</param>
        /// <param name="r3">Radius of gyration</param>
        /// <param name="prms">Internal parameters </param>
        /// <returns>The section</returns>
        public static ZenviNia.Structure.SAP.SAPSect allocateGeneralSection(string name, StructMaterial material, double d, double w, double a, double s2, double s3, double t, double i22, double i33, double s22, double s33, double z22, double z33, double r2, double r3, StructPropSec.Parameters prms)
        {
            if (LicenseCheck.CheckAdvanced() != LicenseCheck.Result.Valid)
            {
                if (mShowWarning)
                    warn();
                throw new Exception(Strings.message_SorryYourLicenceHasExpired + Strings.message_ForAssistanceContact);
            }
            var id = mModel.ModelRegistry.Sections.maxIndex(prms.mLoID);
            var ret = new SAPSect(id, name, material, prms);

            ret.mSectProps = new StructBaseProperties(d, w, a, s2, s3, t, i22, i33, s22, s33, z22, z33, r2, r3);

            ret.Status = StructObj.STATUS.VIRTUALGH;


            mModel.ModelRegistry.Sections.Add(ret);

            return ret;
        }

        /// <summary>
        /// Release the section property from the database.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static void releaseSectionProperty(int id)
        {
            // Only the last section can be removed outright. Any other id is replaced by a dummy
            // placeholder, so later ids keep their positions.
            if (id == mModel.ModelRegistry.Sections.Last)
            {
                mModel.ModelRegistry.Sections.Remove(id, false);
                return;
            }
            var sap = new SAPSect(id);
            sap.mDummy = true;
            mModel.ModelRegistry.Sections.Add(sap);
        }

        /// <summary>
        /// Release the section properties from the database.
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static void releaseSectionProperty(List<int> ids)
        {
            for (int i = 0; i < ids.Count; ++i)
            {
                var n = ids[i];
                if (n == mModel.ModelRegistry.Sections.Last)
                {
                    mModel.ModelRegistry.Sections.Remove(n, false);
                }
                else
                {
                    var sap = new SAPSect(n);
                    sap.mDummy = true;
                    mModel.ModelRegistry.Sections.Add(sap);
                }
            }
        }
        #endregion


        #region Models - Spacers
        /// <summary>
        /// Allocates spacer properties to carry out spring analyses
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="col"></param>
        /// <param name="axis"></param>
        /// <param name="type"></param>
        /// <param name="lenType"></param>
        /// <param name="stiffness"></param>
        /// <param name="ratio"></param>
        /// <returns></returns>
        public static StructObj allocateSpacerProp(int id, string name, System.Drawing.Color col, int axis, SPACERTYPE type, SPACERLENGTHTYPE lenType, double stiffness, double ratio)
        {
            validate();
            var o = new StructPropSpacer(id, name, col, axis, type, lenType, stiffness, ratio);
            o.Status = StructObj.STATUS.VIRTUALGH;

            mModel.ModelRegistry.Spacers.Add(o);

            return o;
        }
        /// <summary>
        /// Removes a spacer property
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static void releaseSpacerProperty(int id)
        {
            mModel.ModelRegistry.Spacers.Remove(id, false);
        }
        #endregion


        #region Models - Soap Stress
        /// <summary>
        /// Generate a template to assign structure soap-bubble stress values to areas
        /// </summary>
        public static StructObj allocateSoapStress1Prop(int id, string name, int axis, double stress)
        {
            validate();
            var o = new ZenviNia.Structure.Props.StructSoapStress1D(id, name, axis, stress);
            o.Status = StructObj.STATUS.VIRTUALGH;

            mModel.ModelRegistry.SoapStresses1D.Add(o);

            return o;
        }
        public static void releaseSoapStress1Property(int id)
        {
            mModel.ModelRegistry.SoapStresses1D.Remove(id, false);
        }
        public static StructObj allocateSoapStress2Prop(int id, string name, double stressX, double stressY)
        {
            validate();
            var o = new ZenviNia.Structure.Props.StructSoapStress2D(id, name, stressX, stressY);
            o.Status = StructObj.STATUS.VIRTUALGH;

            mModel.ModelRegistry.SoapStresses2D.Add(o);

            return o;
        }
        public static void releaseSoapStress2Property(int id)
        {
            mModel.ModelRegistry.SoapStresses2D.Remove(id, false);
        }
        #endregion


        #region Models - Material 
        /// <summary>
        /// Finds or adds a material sourced from the library.
        /// </summary>
        /// <param name="region">The library region, or empty for any</param>
        /// <param name="name">The material name</param>
        /// <returns>The material, or null if the library holds none of that name</returns>
        public static StructMaterial allocateLibraryMaterial(string region, string name)
        {
            validate();

            int prev_lo = mModel.ModelRegistry.Materials.Last;
            // An empty region matches a library material by name alone. Otherwise region and name
            // must both match, without regard to case.
            if (string.IsNullOrEmpty(region))
            {
                for (int i = 1; i <= prev_lo; ++i)
                {
                    var sc = (mModel.ModelRegistry.Materials[i]) as ZenviNia.Structure.SAP.SAPMaterialLibrary;
                    if (sc != null && string.Compare(name, sc.Name, true) == 0)
                        return sc;
                }
            }
            else
            {
                for (int i = 1; i <= prev_lo; ++i)
                {
                    var sc = (mModel.ModelRegistry.Materials[i]) as ZenviNia.Structure.SAP.SAPMaterialLibrary;
                    if (sc != null && string.Compare(region, sc.Region, true) == 0 && string.Compare(name, sc.Name, true) == 0)
                        return sc;
                }
            }

            // A material not yet in the model is taken from the library and given the next free
            // id.
            ZenviNia.Structure.SAP.SAPMaterialLibrary m = ZenviNia.Structure.SAP.SAPMaterialLibrary.FindLibraryMaterial(region, name);
            if (m == null)
                return null;
            m.ID = mModel.ModelRegistry.Materials.maxIndex(1);
            mModel.ModelRegistry.Materials.Add(m);
            m.Status = StructObj.STATUS.VIRTUALGH;
            return m;
        }


        /// <summary>
        /// Finds or adds a standard steel material from the library.
        /// </summary>
        /// <param name="s">A steel material</param>
        /// <returns>The material</returns>
        public static StructMaterial allocateSteel(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdSteel s)
        {
            validate();

            var name = ZenviNia.Structure.SAP.SapMaterial.GetSteelGradeName(s);
            return allocateLibraryMaterial("", name);
        }

        /// <summary>
        /// Finds or adds a standard concrete material from the library.
        /// </summary>
        /// <param name="s">A concrete material</param>
        /// <returns>The material</returns>
        public static StructMaterial allocateConcrete(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete s)
        {
            validate();
            var names = ZenviNia.Structure.SAP.SapMaterial.GetConcreteStandard(s);
            if (names != null)
                return allocateLibraryMaterial(names.Item1, names.Item2);
            return null;
        }

        /// <summary>
        /// Finds or adds a standard aluminium material from the library.
        /// </summary>
        /// <param name="a">An aluminium material</param>
        /// <returns>The material</returns>
        public static StructMaterial allocateAluminium(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdAluminium a)
        {
            validate();
            // The enum name is split on hyphens and must have exactly three parts. The last two
            // are joined without a separator to form the library name.
            var names = (a.ToString()).Split(Strings.String_Hyphen.ToCharArray());
            if (names.Length != 3)
                return null;
            return allocateLibraryMaterial("", names[1] + names[2]);
        }


        /// <summary>
        /// Finds or adds a standard cold formed material from the library.
        /// </summary>
        /// <param name="c">A cold formed material</param>
        /// <returns>The material</returns>
        public static StructMaterial allocateColdFormed(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdColdFormed c)
        {
            validate();
            var names = (c.ToString()).Split(Strings.String_Hyphen.ToCharArray());
            // The name must have exactly two parts, and the second is the library name.
            if (names.Length != 2)
                return null;
            return allocateLibraryMaterial("", names[1]);
        }

        /// <summary>
        /// Finds or adds a standard rebar material from the library.
        /// </summary>
        /// <param name="r">A rebar like material</param>
        /// <returns>The material</returns>
        public static StructMaterial allocateRebar(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdRebar r)
        {
            validate();
            var names = (r.ToString()).Split(Strings.String_Hyphen.ToCharArray());
            if (names.Length != 2)
                return null;
            return allocateLibraryMaterial("", names[1]);
        }

        /// <summary>
        /// Finds or adds a standard tendon material from the library.
        /// </summary>
        /// <param name="t">A tendon material</param>
        /// <returns>The material</returns>
        public static StructMaterial allocateTendon(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdTendon t)
        {
            validate();
            var names = (t.ToString()).Split(Strings.String_Hyphen.ToCharArray());
            if (names.Length != 2)
                return null;
            return allocateLibraryMaterial("", names[1]);
        }
        /// <summary>
        /// Adds a material to the model; a material without an id gets the next free one.
        /// </summary>
        /// <param name="sm">The material</param>
        /// <returns>The material id</returns>
        public static int allocateMaterial(StructMaterial sm)
        {
            validateBullAnt();
            // Id 0 means no id was given. A non-zero id is kept as is.
            if (sm.ID == 0)
                sm.ID = mModel.ModelRegistry.Materials.maxIndex(1);
            mModel.ModelRegistry.Materials.Add(sm);
            sm.Status = StructObj.STATUS.VIRTUALGH;
            return sm.ID;
        }
        /// <summary>
        /// Removes a material
        /// </summary>
        /// <param name="id"></param>
        public static void releaseMaterial(int id)
        {
            mModel.ModelRegistry.Materials.Remove(id, false);
        }
        #endregion


        #region Models - 2D Property
        /// <summary>
        /// Create a template for a 2d generator and allocate it to the Etabs model
        /// </summary>
        /// <param name="p">Generator object</param>
        /// <param name="loID">The lowest id allocatable at the time of the call</param>
        /// <returns>The id given to the property</returns>
        public static int allocate2dProp(SAPShell p, int loID)
        {
            validate();
            var lo = mModel.ModelRegistry.Props2D.maxIndex(loID);
            p.Status = StructObj.STATUS.VIRTUALGH;
            p.ID = lo;
            mModel.ModelRegistry.Props2D.Add(p);
            return lo;
        }

        /// <summary>
        /// Create a template for a 2d generator and allocate it to the Etabs model, replacing the preexisting definition in the database
        /// </summary>
        /// <param name="p">Generator object</param>
        public static void allocate2dProp(SAPShell p)
        {
            validate();
            // A non-zero id is kept, so adding may replace the property already stored under it.
            if (p.ID == 0)
                p.ID = mModel.ModelRegistry.Props2D.maxIndex(1);
            p.Status = StructObj.STATUS.VIRTUALGH;
            mModel.ModelRegistry.Props2D.Add(p);
        }
        /// <summary>
        /// Removes a 2d property
        /// </summary>
        /// <param name="id"></param>
        public static void release2dProp(int id)
        {
            mModel.ModelRegistry.Props2D.Remove(id, false);
        }
        #endregion



        #endregion


        /// <summary>
        /// Groups mesh nodes and elements that lie on a polyline
        /// </summary>
        internal class MeshTiedLines
        {
            internal PolylineCurve mCurve;
            private double mTolerance;
            internal List<List<int>> mNodes = new List<List<int>>();
            internal List<List<int>> mElementIDs = new List<List<int>>();
            private int mCurrent = -1;

            internal MeshTiedLines(PolylineCurve curve, double tol)
            {
                mTolerance = tol;
                mCurve = curve;
            }

            internal bool reset()
            {
                mCurrent = -1;
                return true;
            }

            internal bool addNode(int id, Point3d pt)
            {
                double t;
                // Points off the curve within tolerance are ignored. The first point on the curve
                // after a reset opens a new group of nodes and elements.
                if (!mCurve.ClosestPoint(pt, out t, mTolerance))
                    return false;
                if (mCurrent == -1)
                {
                    mElementIDs.Add(new List<int>());
                    mCurrent = mElementIDs.Count - 1;
                    mNodes.Add(new List<int>());
                }
                mNodes[mCurrent].Add(id);
                return true;
            }

            internal bool addElement(int id)
            {
                // This needs a group already open through addNode, otherwise the index is -1.
                mElementIDs[mCurrent].Add(id);
                return true;
            }

            internal bool report()
            {
                // No group and one group only print a message. Several groups are listed with
                // their node and element ids.
                if (mElementIDs.Count < 1)
                {
                    Rhino.RhinoApp.Write(Strings.message_NoTiedLines);
                    return true;
                }
                if (mElementIDs.Count == 1)
                {
                    Rhino.RhinoApp.Write(Strings.message_SingleTiedLine);
                    return true;
                }
                Rhino.RhinoApp.Write(Strings.message_TiedLinesCount + mElementIDs.Count + Strings.message_TiedLinesFound);
                for (int i = 0; i < mElementIDs.Count; i++)
                {
                    string nodesText = "";
                    string elemsText = "";
                    var group = mElementIDs[i];
                    for (int j = 0; j < group.Count; j++)
                        elemsText = elemsText + group[j] + Strings.String_ParenthesisGlue;
                    group = mNodes[i];
                    for (int j = 0; j < group.Count; j++)
                        nodesText = nodesText + group[j] + Strings.String_ParenthesisGlue;
                    Rhino.RhinoApp.Write(i + Strings.String_Separator + nodesText + Strings.String_Separator + elemsText + Strings.String_Separator);
                }
                return true;
            }
        }
    }
}
