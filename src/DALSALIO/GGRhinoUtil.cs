/*
 * Static entry points for a Rhino plug-in that edits a structural model. init registers the
 * property panel, sets up drag-and-drop, resets the model display and starts the event watcher,
 * and unload saves settings and may close the analysis application. Most other methods are command
 * bodies: they prompt through Rhino's GetOption or GetObject, act on DocModel.Current and the
 * shared StructureModel.DesignModel, and return a Result cast to int, or 0 for success.
 * ReadDocument and writeDoc move the design options to and from the document as an XML string,
 * with the not-drawn type names joined by one separator. The static fields hold the panel, drop
 * target and event watcher that all these calls share.
 */
namespace ZenviNia
{
    using ZenviNia.GGRhino;
    using ZenviNia.Properties;
    using ZenviNia.Structure; using ZenviNia.Structure.Elements; using ZenviNia.Structure.SAP;
    using Rhino.DocObjects;
    using Rhino.Input; using Rhino.Input.Custom;
    using Rhino;
    using Rhino.Commands;
    using Rhino.PlugIns;
    using Rhino.UI;
    using System;
    using System.Collections.Generic; using System.Linq;

    public class GGRhinoUtil
    {
        /// <summary>
        /// Created by init; null until then.
        /// </summary>
        internal static RhinoDropTarget mDropTarget = null;
        /// <summary>
        /// Panel instance created by init. unload and ReadDocument check it for null, so they still
        /// run if init never got as far as creating it.
        /// </summary>
        internal static ggPropDialog mControl = null;
        /// <summary>
        /// Created with the class but idle until init calls startEventWatcher. applyStructProps
        /// calls EventCaptureEnabled before it changes nodes and EnableWatcher(true) after it has
        /// redrawn them.
        /// </summary>
        internal static RHINOEventWatcher mEventWatcher = new RHINOEventWatcher();
        internal static UserResponse mResponse = new UserResponse();

        public GGRhinoUtil()
        {
        }

        /// <summary>
        /// Any exception in the steps below is caught and true is still returned, so a failing step
        /// silently skips every step after it.
        /// </summary>
        public static bool init(PlugIn rcPlugin)
        {
            try
            {
                mControl = new ggPropDialog();
                // With a null plug-in the panel object is still created, but it is neither
                // registered nor opened.
                if (rcPlugin != null)
                {
                    Panels.RegisterPanel(rcPlugin, typeof(ggPropDialog), ggAssembly.mName, Resources.ggIcon);
                    Panels.OpenPanel(typeof(ggPropDialog).GUID);
                }
                mDropTarget = new RhinoDropTarget();
                if (mDropTarget != null)
                {
                    mDropTarget.EnableDeselectAllOnDrag(false);
                    mDropTarget.EnableAllowDropOnRhinoView(true);
                    mDropTarget.EnableAllowDropOnRhinoLayerListControl(true);
                    mDropTarget.EnableRhinoDropTarget(true);
                }
                // applyListCmd and clearListCmd do nothing while this flag is false, so list
                // commands raised during the reset below do not run scripts. The flag is set back
                // to true after the reset.
                ssiUtilListApply.mProcessLists = false;
                resetModel(true, false);
                ssiUtilListApply.mProcessLists = true;
                startEventWatcher();
                GGRhino.GGRhino.LoadPlugInToolbarCollection();
                DateTime today = DateTime.Today;
                // The decoded stamp is read as digits: the first four characters are the year, the
                // next two the month and the rest the day. A stamp that does not parse throws into
                // the catch, and the stored value is left unchanged.
                string stamp = ggCoder.decode(ggApp.mSettings.binary);
                DateTime lastDate = new DateTime(int.Parse(stamp.Substring(0, 4)), int.Parse(stamp.Substring(4, 2)), int.Parse(stamp.Substring(6)));
                // The stored stamp only moves forward. It is rewritten only when today is later,
                // so it keeps the latest date seen.
                if (today.CompareTo(lastDate) > 0)
                {
                    // Year, month and day are each formatted with a string-table pattern and
                    // concatenated in the same order the parse above reads them.
                    string todayStamp = today.Year.ToString(StringTable.Get(118752)) + today.Month.ToString(StringTable.Get(118765)) + today.Day.ToString(StringTable.Get(118765));
                    ggApp.mSettings.binary = ggCoder.encode(todayStamp);
                }
                return true;
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// The analysis application is closed only when the bCloseApp setting asks for it. Panel
        /// settings are saved before the app settings file is written.
        /// </summary>
        public static bool unload()
        {
            if (ggApp.mSettings.bCloseApp)
            {
                StructureAnalysisModel.CloseEtabsApplication();
            }
            if (mControl != null)
            {
                mControl.saveSettings();
            }
            ggApp.mSettings.SaveAppSettingsFile(ggAssembly.mName);
            return true;
        }

        /// <summary>
        /// Returns the description and hands back the extension through the ref parameter.
        /// </summary>
        public static string AddFileType(ref string extension)
        {
            extension = ggPluginBasic.mExtText;
            return ggPluginBasic.fileDesc;
        }

        /// <summary>
        /// Sets the level of the picked structural nodes. The first prompt loops for as long as the
        /// user picks the level option; Enter ends the loop. level starts at 0 even though the
        /// option's lower bound is 1, so pressing Enter at once assigns level 0.
        /// </summary>
        public static int applyStructProps()
        {
            GetOption go = new GetOption();
            go.AcceptNothing(true);
            int level = 0;
            OptionInteger levelOption = new OptionInteger(level, 1, int.MaxValue); go.AddOptionInteger("level", ref levelOption);
            for (GetResult res = go.Get(); res == GetResult.Option; res = go.Get())
            {
                level = levelOption.CurrentValue;
            }
            GetObject getObject = new GetObject();
            getObject.GeometryFilter = ObjectType.Curve;
            getObject.SubObjectSelect = false;
            getObject.SetCommandPrompt("Select structural points for new level of ");
            // Minimum and maximum of 0 accept any number of curves.
            getObject.GetMultiple(0, 0);
            if (getObject.CommandResult() != Result.Success)
            {
                return (int) getObject.CommandResult();
            }
            mEventWatcher.EventCaptureEnabled();
            int count = getObject.ObjectCount;
            // Non-professional activation keeps only the first 10 picked objects, for example 10
            // of 25. The message is printed whenever the activation is not professional, even if
            // fewer objects were picked.
            if (ggActivate.getActivationType() != ggActivate.ACTIVATION_TYPE.PROFESSIONAL)
            {
                count = Math.Min(count, 10);
                ggBasic.printMessage("The non-professional version of the GG Rhino plugin only allows 10 points to be changed at a time.\nUp to 10 points have be selected.");
            }
            List<int> node_level_ids = new List<int>();
            for (int no = 0; no < count; no++)
            {
                ObjectAttributes attrs = getObject.Object(no).Object().Attributes;
                string value = "";
                // Picked objects without the structure user string are skipped.
                if (!string.IsNullOrEmpty(value = attrs.GetUserString(StructureModel.mUserStringKey)))
                {
                    StructObj obj = StructNode.Parse(DocModel.Current, value);
                    if (obj != null)
                    {
                        // The parsed ID is looked up in the registry. Only nodes that are found
                        // are changed, and their IDs are collected for the redraw.
                        StructNode item = DocModel.Current.ModelRegistry.Nodes[obj.ID];
                        if (item != null)
                        {
                            item.mLevel = level;
                            node_level_ids.Add(item.ID);
                        }
                    }
                }
            }
            // Only the node-level ID list is filled; all other change lists are passed empty.
            DocModel.Current.RedrawConnected(new List<StructNode>(), node_level_ids, new List<int>(), new List<int>(), new List<int>(), new List<int>(), new List<int>());
            mEventWatcher.EnableWatcher(true);
            return 0;
        }

        public static Result requestLicense()
        {
            // An empty user ID counts as failure.
            return ((ggActivate.getuserID2(ggAssembly.mName, ggPluginBasic.mStrModelType) == "") ? Result.Failure : Result.Success);
        }

        public static int disableEventWatcher()
        {
            // Returns 0 when EventCaptureEnabled returns true and 3 otherwise.
            return (mEventWatcher.EventCaptureEnabled() ? 0 : 3);
        }

        public static int drawModel()
        {
            return (int) DocModel.Current.DrawAll(RhinoDoc.ActiveDoc);
        }

        /// <summary>
        /// The chosen format index is read but not passed on. The text is always printed: the model's
        /// records, one a line.
        /// </summary>
        public static int extractModelText()
        {
            string[] values = new string[] { "Default", "SwitchbackCSI", "Straight" };
            int index = 0;
            GetOption go = new GetOption();
            go.SetCommandPrompt("Specify CSV text format");
            int no = go.AddOptionList("Format", values, index);
            go.AcceptNothing(true);
            GetResult res = go.Get();
            // Only a pick of the Format option changes index; Enter keeps 0.
            if ((res == GetResult.Option) && (go.Option().Index == no))
            {
                index = go.Option().CurrentListOptionIndex;
            }
            // Any result other than success, such as a cancel, returns early without printing
            // anything.
            Result cr = go.CommandResult();
            if (cr != Result.Success)
            {
                return (int) cr;
            }
            ggBasic.printMessage(modelText(DocModel.Current));
            return 0;
        }

        /// <summary>
        /// The model as text: the records of its nodes, sections, shell properties, frames, areas,
        /// lists, grid axes, stories, constraints, load patterns, load cases and combinations, one a
        /// line (what extractModelText prints and SSIScript.exportModel returns). Frames and areas
        /// come in one list, given twice, so each list is taken once.
        /// </summary>
        internal static string modelText(StructureAnalysisModel model)
        {
            // The lines are joined with the same string-table separator that ReadDocument splits
            // on and writeDoc appends.
            return string.Join(StringTable.Get(8298), model.CollectModelStrings(new List<StructNode>(), new List<IStructBeam>(), new List<SAPArea>(), new List<StructMaterial>(), new List<Structure.Props.StructPropSec>(), new List<Structure.Props.Struct2DProp>(), new List<Structure.StructLists.StructList>(), new List<SAPGridAxis>(), new List<BuildingStory>(), new List<SAPConstraint>(), new List<SAPLoadPattern>(), new List<SAPLoadCase>(), new List<Structure.StructLoads.StructLoadCaseCombination>()).Distinct().SelectMany(part => part));
        }

        public static int extractNodes()
        {
            return ssiModelCmds.extractNodes(DocModel.Current);
        }

        /// <summary>
        /// iid is ignored; every call returns a new SSIScript.
        /// </summary>
        public static object GetPlugInObjectInterface(ref Guid iid)
        {
            return ((object) new SSIScript());
        }

        public static int getSummary()
        {
            return (int) ssiModelCmds.getSummary(DocModel.Current);
        }

        public static int filterNonStraightElements()
        {
            return (int) ssiModelCmds.filterNonStraightElements();
        }

        public static int selectString()
        {
            return ssiUtilSelectString.selectString();
        }

        public static int generateElemsFromCurvesAndPoints()
        {
            return ssiUtilGenNodes.generateElemsFromCurvesAndPoints();
        }

        public static int generateElemsFromMesh()
        {
            return ssiUtilGenNodes.generateElemsFromMesh();
        }

        public static int genNodes()
        {
            return ssiUtilGenNodes.generateNodes();
        }

        /// <summary>
        /// The whole model is always extracted.
        /// </summary>
        public static bool openModel(string filename, bool showDialogs)
        {
            bool extractAll = true;
            return DocModel.Current.ImportAndDraw(RhinoDoc.ActiveDoc, extractAll, showDialogs, filename);
        }

        /// <summary>
        /// Always returns false, even after a successful read. An empty or null string leaves
        /// DesignModel unchanged. Any exception replaces DesignModel with options built from an
        /// empty string.
        /// </summary>
        public static bool ReadDocument(string xmlString)
        {
            try
            {
                if (!string.IsNullOrEmpty(xmlString))
                {
                    StructureModel.DesignModel = new StructDocOptions(xmlString);
                    // A tolerance of 0 is replaced by 0.001. The registry and the panel then get
                    // the same value.
                    if (StructureModel.DesignModel.pointTol == 0.0)
                    {
                        StructureModel.DesignModel.pointTol = 0.001;
                    }
                    DocModel.Current.ModelRegistry.mdTol = StructureModel.DesignModel.pointTol;
                    if (mControl != null)
                    {
                        mControl.setNodeTol(StructureModel.DesignModel.pointTol);
                    }
                    if (StructureModel.DesignModel.optMultipleModel)
                    {
                        mEventWatcher.EventCaptureEnabled();
                    }
                    // The text is split on the separator, empty pieces are dropped and duplicates
                    // removed. Because writeDoc puts the model description first, that description
                    // is among the names passed to eraseReadData.
                    List<string> typeNames = StructureModel.DesignModel.dataNotDrawn.Split(new[] { StringTable.Get(8298) }, StringSplitOptions.RemoveEmptyEntries).Distinct().ToList();
                    DocModel.Current.eraseReadData(typeNames);
                }
            }
            catch (Exception)
            {
                StructureModel.DesignModel = new StructDocOptions("");
            }
            return false;
        }

        /// <summary>
        /// The model description always comes first. The not-drawn names follow only when
        /// saveDataNotDrawn is set, and each piece ends with the separator S: description D and
        /// names A and B give "D S A S B S". Any exception returns "".
        /// </summary>
        public static string writeDoc()
        {
            try
            {
                string notDrawn = DocModel.Current.GetDescription() + StringTable.Get(8298);
                if (StructureModel.DesignModel.saveDataNotDrawn)
                {
                    List<string> names = DocModel.Current.mDataNotDrawn;
                    for (int c = 0; c < names.Count; c++)
                    {
                        notDrawn = notDrawn + names[c] + StringTable.Get(8298);
                    }
                }
                StructureModel.DesignModel.dataNotDrawn = notDrawn;
                return StructureModel.DesignModel.getXMLString();
            }
            catch (Exception)
            {
            }
            return "";
        }

        public static Result resetModel(bool entire, bool deleteObjs)
        {
            // entire chooses between the active document and null.
            return (Result) DocModel.Current.UpdateDisplayState(entire ? RhinoDoc.ActiveDoc : null, deleteObjs);
        }

        public static void showDlg()
        {
            Panels.OpenPanel(typeof(ggPropDialog).GUID);
        }

        /// <summary>
        /// Option 0, the default taken when the user presses Enter, resets the whole model with
        /// deleteObjs true. Option 1 asks for objects and clears the structure data stored on each
        /// of them.
        /// </summary>
        public static int stripOrDeleteStructure()
        {
            Result result;
            string[] values = new string[] { "Strip", "Delete" };
            int index = 0;
            GetOption go = new GetOption();
            int no = go.AddOptionList("StartStripAction", values, index);
            go.AcceptNothing(true);
            GetResult res = go.Get();
            if ((res == GetResult.Option) && (go.Option().Index == no))
            {
                index = go.Option().CurrentListOptionIndex;
            }
            result = go.CommandResult();
            if (result != Result.Success)
            {
                return (int) result;
            }
            if (index == 0)
            {
                resetModel(true, true);
                return 0;
            }
            GetObject gObj = new GetObject();
            gObj.SetCommandPrompt("Select objects for deleting structure");
            // At least one object is required.
            gObj.GetMultiple(1, 0);
            result = gObj.CommandResult();
            if (result != Result.Success)
            {
                return (int) result;
            }
            int numParsed = 0;
            string idValue = "";
            int numMod = gObj.ObjectCount;
            int objNo = 0;
            while (objNo < numMod)
            {
                ObjectAttributes attrs = gObj.Object(objNo).Object().Attributes;
                // Only objects that carry the structure key are counted. On each of them the
                // structure, SAP GUID and generator keys are cleared, and a non-empty name is
                // prefixed.
                if (!string.IsNullOrEmpty(idValue = attrs.GetUserString(StructureModel.mUserStringKey)))
                {
                    numParsed++;
                    attrs.SetUserString(StructureModel.mUserStringKey, "");
                    if (!string.IsNullOrEmpty(attrs.Name))
                    {
                        attrs.Name = "unstructured " + attrs.Name;
                    }
                    attrs.SetUserString(GGConstants.SAP_GUID, "");
                    attrs.SetUserString(StructObj.mGHgenKey, "");
                    // The changed attributes are written back to the document object; the quiet
                    // flag is true.
                    RhinoDoc.ActiveDoc.Objects.ModifyAttributes(gObj.Object(objNo).Object(), attrs, true);
                }
                objNo++;
            }
            if (numParsed > 0)
            {
                // The count is printed only when at least one object was stripped.
                ggBasic.printMessage(string.Concat(new object[] { ggAssembly.mName + ": ", "Stripped info from ", numParsed, " objects.\n" }));
            }
            RhinoDoc.ActiveDoc.Views.Redraw();
            return 0;
        }

        /// <summary>
        /// Listeners are registered before the watcher is enabled.
        /// </summary>
        internal static bool startEventWatcher()
        {
            mEventWatcher.RegisterListeners();
            mEventWatcher.EnableWatcher(true);
            return true;
        }

        public static int straightenElements()
        {
            return (int) ssiModelCmds.straightenElements();
        }

        public static int updateLicense()
        {
            // Returns 0 when the update succeeds and 3 otherwise.
            return (ggActivate.update2License() ? 0 : 3);
        }

        /// <summary>
        /// The proposed value is the opposite of the stored flag. Any result other than picking the
        /// option, cancel included, stores that flipped value: with the flag true, pressing Enter
        /// stores false. Picking the option stores the toggle's value. visElems, visElemOrients,
        /// visNames and visNodes follow the same pattern.
        /// </summary>
        public static int visContourConnectivity()
        {
            bool visContours = StructureModel.DesignModel.bVisCountourConn;
            bool value = !visContours;
            GetOption go = new GetOption();
            go.SetCommandPrompt(StringTable.Get(122719));
            // The toggle's off label is "False" and its on label is "True".
            OptionToggle toggle = new OptionToggle(value, "False", "True"); int optionVis = go.AddOptionToggle("show", ref toggle);
            go.AcceptNothing(true);
            GetResult goRes = go.Get();
            if ((goRes == GetResult.Option) && (go.Option().Index == optionVis))
            {
                value = toggle.CurrentValue;
            }
            StructureModel.DesignModel.bVisCountourConn = value;
            // The new value goes to both the design options and the model view, and the views are
            // redrawn.
            DocModel.Current.mModelPointsModelView.setMakeVisConnectivity(value);
            RhinoDoc.ActiveDoc.Views.Redraw();
            return 0;
        }

        public static int visElems()
        {
            bool visElements = StructureModel.DesignModel.bVisElemLabels;
            bool value = !visElements;
            GetOption go = new GetOption();
            go.SetCommandPrompt(StringTable.Get(122673));
            OptionToggle toggle = new OptionToggle(value, "False", "True"); int optionVis = go.AddOptionToggle("show", ref toggle);
            go.AcceptNothing(true);
            GetResult goRes = go.Get();
            if ((goRes == GetResult.Option) && (go.Option().Index == optionVis))
            {
                value = toggle.CurrentValue;
            }
            StructureModel.DesignModel.bVisElemLabels = value;
            DocModel.Current.mModelPointsModelView.setMakeVisElemLabels(value);
            RhinoDoc.ActiveDoc.Views.Redraw();
            return 0;
        }

        /// <summary>
        /// Turning orientations on first recomputes them for the view's elements, then enables the
        /// view. Turning them off only disables the view.
        /// </summary>
        public static int visElemOrients()
        {
            bool visMemberOrient = StructureModel.DesignModel.bVisElemOrients;
            bool value = !visMemberOrient;
            GetOption go = new GetOption();
            go.SetCommandPrompt(StringTable.Get(122691));
            OptionToggle toggle = new OptionToggle(value, "False", "True"); int optionVis = go.AddOptionToggle("show", ref toggle);
            go.AcceptNothing(true);
            GetResult goRes = go.Get();
            if ((goRes == GetResult.Option) && (go.Option().Index == optionVis))
            {
                value = toggle.CurrentValue;
            }
            StructureModel.DesignModel.bVisElemOrients = value;
            if (value)
            {
                ssiModelCmds.updateElemOrients(DocModel.Current.mModelPointsModelView.mElems);
                DocModel.Current.mModelPointsModelView.Enabled = true;
            }
            else
            {
                DocModel.Current.mModelPointsModelView.Enabled = false;
            }
            RhinoDoc.ActiveDoc.Views.Redraw();
            return 0;
        }

        public static int visNames()
        {
            // Same pattern as visContourConnectivity, for the name labels.
            bool visNames = StructureModel.DesignModel.bVisNameLabels;
            bool value = !visNames;
            GetOption go = new GetOption();
            go.SetCommandPrompt("Select object name visibility");
            OptionToggle toggle = new OptionToggle(value, "False", "True"); int optionVis = go.AddOptionToggle("show", ref toggle);
            go.AcceptNothing(true);
            GetResult goRes = go.Get();
            if ((goRes == GetResult.Option) && (go.Option().Index == optionVis))
            {
                value = toggle.CurrentValue;
            }
            StructureModel.DesignModel.bVisNameLabels = value;
            DocModel.Current.mModelPointsModelView.setMakeVisLabels(value);
            RhinoDoc.ActiveDoc.Views.Redraw();
            return 0;
        }

        public static int visNodes()
        {
            // Same pattern, for the node labels.
            bool visPoints = StructureModel.DesignModel.bVisNodeLabels;
            bool value = !visPoints;
            GetOption go = new GetOption();
            go.SetCommandPrompt(StringTable.Get(122668));
            OptionToggle toggle = new OptionToggle(value, "False", "True"); int optionVis = go.AddOptionToggle("show", ref toggle);
            go.AcceptNothing(true);
            GetResult goRes = go.Get();
            if ((goRes == GetResult.Option) && (go.Option().Index == optionVis))
            {
                value = toggle.CurrentValue;
            }
            StructureModel.DesignModel.bVisNodeLabels = value;
            DocModel.Current.mModelPointsModelView.setMakeVisNodeLabels(value);
            RhinoDoc.ActiveDoc.Views.Redraw();
            return 0;
        }
    }
}
