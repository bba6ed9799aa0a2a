namespace ZenviNia
{
    using ZenviNia.GGRhino;
    using ZenviNia.Properties;
    using ZenviNia.Structure;
    using RMA.OpenNURBS;
    using RMA.Rhino;
    using Rhino;
    using Rhino.Commands;
    using Rhino.PlugIns;
    using Rhino.UI;
    using System;
    using System.Collections.Generic;

    public class GGRhinoUtil
    {
        internal static RhinoDropTarget mDropTarget = null;
        internal static ggPropDialog mControl = null;
        internal static RHINOEventWatcher mEventWatcher = new RHINOEventWatcher();

        public GGRhinoUtil()
        {
        }

        /// <summary>
        /// Runs once at plug-in load. Every path returns true, including a throw from any step, so
        /// a failure part-way never stops the plug-in from loading.
        /// </summary>
        public static bool init(PlugIn rcPlugin)
        {
            try
            {
                // The panel control is created before anything else, so ReadDocument and unload
                // can reach it through mControl even when no host plug-in is passed.
                mControl = new ggPropDialog();
                // Without a host plug-in the panel is neither registered nor opened, but the drop
                // target, model reset and event watcher below are still set up.
                if (rcPlugin != null)
                {
                    Panels.RegisterPanel(rcPlugin, typeof(ggPropDialog), ggApp.ggProductName, Resources.ggIcon);
                    Panels.OpenPanel(ssiSectPropsDockBar.ID());
                }
                mDropTarget = new RhinoDropTarget();
                if (mDropTarget != null)
                {
                    mDropTarget.EnableDeselectAllOnDrag(false);
                    mDropTarget.EnableAllowDropOnRhinoView(true);
                    mDropTarget.EnableAllowDropOnRhinoLayerListControl(true);
                    mDropTarget.EnableRhinoDropTarget(true);
                }
                // List commands are suppressed while the model is reset, so clearing the model
                // cannot queue list scripts through applyListCmd or clearListCmd during start-up.
                ssiUtilListApply.mProcessLists = false;
                resetModel(true, false);
                // Switched back on before the event watcher starts, so later user edits do trigger
                // list processing.
                ssiUtilListApply.mProcessLists = true;
                startEventWatcher();
                GGRhino.GGRhino.LoadPlugInToolbarCollection();
                DateTime today = DateTime.Today;
                // The decoded stamp is read as yyyyMMdd: four year digits, two month digits, and
                // the rest as the day. A stamp of another shape throws and falls into the catch
                // below.
                string stamp = ggCoder.decode(ggApp.mSettings.binary);
                DateTime lastDate = new DateTime(int.Parse(stamp.Substring(0, 4)), int.Parse(stamp.Substring(4, 2)), int.Parse(stamp.Substring(6)));
                // The stored stamp only ever moves forward: it is rewritten only when today is
                // later than the saved date.
                if (today.CompareTo(lastDate) > 0)
                {
                    // The three pieces are joined with no separator, so the same layout as the
                    // parse above comes back only if the format strings pad month and day to two
                    // digits.
                    string todayStamp = today.Year.ToString(ggStrings.get(118752)) + today.Month.ToString(ggStrings.get(118765)) + today.Day.ToString(ggStrings.get(118765));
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
        /// Runs at plug-in shutdown. The model is closed only when the settings ask for it, while
        /// panel settings and the application settings file are saved every time.
        /// </summary>
        public static bool unload()
        {
            if (ggApp.mSettings.bCloseApp)
            {
                ssiModel.mModel.closeModel();
            }
            if (mControl != null)
            {
                mControl.saveSettings();
            }
            ggApp.mSettings.SaveAppSettingsFile(ggApp.ggProductName);
            return true;
        }

        /// <summary>
        /// Passes the model file extension out through the ref parameter and returns the file type
        /// description.
        /// </summary>
        public static string AddFileType(ref string extension)
        {
            extension = StructModelBase.EXT;
            return StructModelBase.FNAME_GDF;
        }

        /// <summary>
        /// Sets the level on the chosen structural nodes. Objects without a structural id, or whose
        /// id does not map to a node, are skipped without a message.
        /// </summary>
        public static int applyStructProps()
        {
            MRhinoGetOption go = new MRhinoGetOption();
            go.AcceptNothing();
            // The level defaults to 0 when no option is picked, even though the option itself only
            // accepts values from 1 upward.
            int level = 0;
            go.AddCommandOptionInteger(new MRhinoCommandOptionName("level"), new MRhinoGet.IntegerOption(level), "level", 1.0, 2147483647.0);
            // Keeps prompting while the user changes options. The last value entered wins, and
            // Enter or any other result ends the loop.
            for (IRhinoGet.result res = go.GetOption(); res == IRhinoGet.result.option; res = go.GetOption())
            {
                level = (int) go.Option().m_number_option_value;
            }
            MRhinoGetObject getObject = new MRhinoGetObject();
            getObject.SetGeometryFilter(IRhinoGetObject.GEOMETRY_TYPE_FILTER.curve_object);
            getObject.EnableSubObjectSelect(false);
            getObject.SetCommandPrompt("Select structural points for new level of ");
            getObject.GetObjects(0, 0);
            if (getObject.CommandResult() != IRhinoCommand.result.success)
            {
                return (int) getObject.CommandResult();
            }
            // The watcher is paused so that the attribute and level changes below are not treated
            // as user edits. It is turned back on only on the normal path.
            mEventWatcher.disable();
            int count = getObject.ObjectCount();
            if (ggActivate.getActivationType() != ggActivate.ACTIVATION_TYPE.PROFESSIONAL)
            {
                // Outside the professional activation, only the first 10 selected objects are
                // processed. The message is printed even when 10 or fewer were picked.
                count = Math.Min(count, 10);
                ggBasic.printMessage("The non-professional version of the GG Rhino plugin only allows 10 points to be changed at a time.\nUp to 10 points have be selected.");
            }
            List<int> node_level_ids = new List<int>();
            for (int no = 0; no < count; no++)
            {
                MRhinoObjectAttributes attrs = new MRhinoObjectAttributes(getObject.Object(no).Object().Attributes());
                string value = "";
                if (attrs.GetUserString(StructModelBase.idString, ref value))
                {
                    StructObj obj = StructObj.Parse(value, ssiModel.mModel);
                    if (obj != null)
                    {
                        StructNode item = ssiModel.mModel.mLists.mModelNodes[obj.mID];
                        if (item != null)
                        {
                            item.mLevel = level;
                            node_level_ids.Add(item.mID);
                        }
                    }
                }
            }
            // Only the collected node ids are passed; the other lists are empty on purpose, so
            // only node levels are applied.
            ssiModel.mModel.applyNodeLevelIDs(new List<StructNode>(), node_level_ids, new List<int>(), new List<int>(), new List<int>(), new List<int>(), new List<int>());
            mEventWatcher.enable(true);
            return 0;
        }

        public static Result requestLicense()
        {
            // Failure when the activation lookup returns an empty user id.
            return ((ggActivate.getuserID2(ggApp.ggProductName, ggApp.ggFriendlyName) == "") ? Result.Failure : Result.Success);
        }

        public static int disableEventWatcher()
        {
            // 0 means success and 3 means failure, matching the command result codes used
            // elsewhere in this class.
            return (mEventWatcher.disable() ? 0 : 3);
        }

        public static int drawModel()
        {
            return (int) ssiModel.mModel.DrawModel();
        }

        /// <summary>
        /// The chosen format index is read but not passed on. The text is always printed, and this
        /// cast fails unless the current model is a SAPModel.
        /// </summary>
        public static int extractModelText()
        {
            MRhinoCommandOptionValue[] values = new MRhinoCommandOptionValue[] { new MRhinoCommandOptionValue("Default"), new MRhinoCommandOptionValue("SwitchbackCSI"), new MRhinoCommandOptionValue("Straight") };
            int index = 0;
            MRhinoGetOption go = new MRhinoGetOption();
            go.SetCommandPrompt("Specify CSV text format");
            int no = go.AddCommandOptionList(new MRhinoCommandOptionName("Format"), values, index);
            go.AcceptNothing();
            IRhinoGet.result res = go.GetOption();
            // A list pick counts only when it comes from the Format option; Enter keeps index 0.
            if ((res == IRhinoGet.result.option) && (go.Option().m_option_index == no))
            {
                index = go.Option().m_list_option_current;
            }
            IRhinoCommand.result cr = go.CommandResult();
            if (cr != IRhinoCommand.result.success)
            {
                return (int) cr;
            }
            ((SAPModel) ssiModel.mModel).printFileText();
            return 0;
        }

        public static int extractNodes()
        {
            return ssiModelCmds.extractNodes(ssiModel.mModel);
        }

        public static object GetPlugInObjectInterface(ref Guid iid)
        {
            return ((object) new SSIScript());
        }

        public static int getSummary()
        {
            return (int) ssiModelCmds.getSummary(ssiModel.mModel);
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
        /// Always opens with full extraction; only the dialogs and the file name vary.
        /// </summary>
        public static bool openModel(string filename, bool showDialogs)
        {
            bool extractAll = true;
            return ssiModel.mModel.openModel(extractAll, showDialogs, filename);
        }

        /// <summary>
        /// Loads the document options stored with the file. It always returns false, and any parse
        /// failure replaces the options with an empty set.
        /// </summary>
        public static bool ReadDocument(string xmlString)
        {
            try
            {
                if (!string.IsNullOrEmpty(xmlString))
                {
                    StructModelBase.mStructInfo = new StructDocOptions(xmlString);
                    // A zero tolerance is replaced by 0.001 so that node matching never runs with
                    // a zero tolerance.
                    if (StructModelBase.mStructInfo.pointTol == 0.0)
                    {
                        StructModelBase.mStructInfo.pointTol = 0.001;
                    }
                    ssiModel.mModel.mNodeTol = StructModelBase.mStructInfo.pointTol;
                    if (mControl != null)
                    {
                        mControl.setNodeTol(StructModelBase.mStructInfo.pointTol);
                    }
                    // With the multiple-model option set, the event watcher stays off after
                    // loading and is not turned back on here.
                    if (StructModelBase.mStructInfo.optMultipleModel)
                    {
                        mEventWatcher.disable();
                    }
                    // Data listed as not drawn is erased from what was read, using the unique
                    // object names taken from the stored string.
                    List<string> typeNames = StructModelBase.mDataUtil.getUniqueObjNames(StructModelBase.mStructInfo.dataNotDrawn);
                    ssiModel.mModel.eraseReadData(typeNames);
                }
            }
            catch (Exception)
            {
                StructModelBase.mStructInfo = new StructDocOptions("");
            }
            return false;
        }

        /// <summary>
        /// Builds the options XML that is saved with the document, or an empty string if anything
        /// throws.
        /// </summary>
        public static string writeDoc()
        {
            try
            {
                // The header always comes first. The not-drawn names follow only when that option
                // is set, each closed by the same separator, so ReadDocument can split them again.
                string notDrawn = ssiModel.mModel.getDocHeader() + ggStrings.get(8298);
                if (StructModelBase.mStructInfo.saveDataNotDrawn)
                {
                    List<string> names = ssiModel.mModel.mLists.mDataNotDrawn;
                    for (int c = 0; c < names.Count; c++)
                    {
                        notDrawn = notDrawn + names[c] + ggStrings.get(8298);
                    }
                }
                StructModelBase.mStructInfo.dataNotDrawn = notDrawn;
                return StructModelBase.mStructInfo.getXMLString();
            }
            catch (Exception)
            {
            }
            return "";
        }

        public static Result resetModel(bool entire, bool deleteObjs)
        {
            return (Result) ssiModel.mModel.resetModel(entire, deleteObjs);
        }

        public static void showDlg()
        {
            Panels.OpenPanel(ssiSectPropsDockBar.ID());
        }

        /// <summary>
        /// Strip (the default) clears structural data from the whole model, including deleting
        /// objects. Delete removes structural data only from the objects the user selects.
        /// </summary>
        public static int stripOrDeleteStructure()
        {
            IRhinoCommand.result result;
            MRhinoCommandOptionValue[] values = new MRhinoCommandOptionValue[] { new MRhinoCommandOptionValue("Strip"), new MRhinoCommandOptionValue("Delete") };
            int index = 0;
            MRhinoGetOption go = new MRhinoGetOption();
            int no = go.AddCommandOptionList(new MRhinoCommandOptionName("StartStripAction"), values, index);
            go.AcceptNothing();
            IRhinoGet.result res = go.GetOption();
            if ((res == IRhinoGet.result.option) && (go.Option().m_option_index == no))
            {
                index = go.Option().m_list_option_current;
            }
            result = go.CommandResult();
            if (result != IRhinoCommand.result.success)
            {
                return (int) result;
            }
            if (index == 0)
            {
                resetModel(true, true);
                return 0;
            }
            MRhinoGetObject gObj = new MRhinoGetObject();
            gObj.SetCommandPrompt("Select objects for deleting structure");
            // At least one object is required, and there is no upper limit.
            gObj.GetObjects(1, 0);
            result = gObj.CommandResult();
            if (result != IRhinoCommand.result.success)
            {
                return (int) result;
            }
            int numParsed = 0;
            string idValue = "";
            int numMod = gObj.ObjectCount();
            int objNo = 0;
            while (objNo < numMod)
            {
                MRhinoObjectAttributes attrs = new MRhinoObjectAttributes(gObj.Object(objNo).Object().Attributes());
                if (attrs.GetUserString(StructModelBase.idString, ref idValue))
                {
                    numParsed++;
                    // The id, the second key and the generator key are set to empty strings, not
                    // removed, so the key names stay on the object.
                    attrs.SetUserString(StructModelBase.idString, "");
                    // Renaming marks each object that was stripped; an object with no name is left
                    // unnamed.
                    if (attrs.m_name != "")
                    {
                        attrs.m_name = "unstructured " + attrs.m_name;
                    }
                    attrs.SetUserString(ggStrings.get(8344), "");
                    attrs.SetUserString(StructObj.mGHgenKey, "");
                    RhUtil.RhinoApp().ActiveDoc().ModifyObjectAttributes(gObj.Object(objNo), attrs);
                }
                objNo++;
            }
            if (numParsed > 0)
            {
                ggBasic.printMessage(string.Concat(new object[] { StructModelBase.ssiName, "Stripped info from ", numParsed, " objects.\n" }));
            }
            RhinoDoc.ActiveDoc.Views.Redraw();
            return 0;
        }

        /// <summary>
        /// The watcher is started before it is enabled. Both calls run on every start-up and always
        /// report true.
        /// </summary>
        internal static bool startEventWatcher()
        {
            mEventWatcher.startEW();
            mEventWatcher.enable(true);
            return true;
        }

        public static int straightenElements()
        {
            return (int) ssiModelCmds.straightenElements();
        }

        public static int updateLicense()
        {
            return (ggActivate.update2License() ? 0 : 3);
        }

        /// <summary>
        /// Each visibility toggle offers the opposite of the current setting as its default, so
        /// pressing Enter flips the state. Picking the option sets it explicitly.
        /// </summary>
        public static int visContourConnectivity()
        {
            bool visContours = StructModelBase.mStructInfo.bVisCountourConn;
            bool value = !visContours;
            MRhinoGetOption go = new MRhinoGetOption();
            go.SetCommandPrompt(ggStrings.get(122719));
            int optionVis = go.AddCommandOptionToggle(new MRhinoCommandOptionName("show"), new MRhinoCommandOptionValue("False"), new MRhinoCommandOptionValue("True"), value, new MRhinoGet.BooleanOption(value));
            go.AcceptNothing();
            IRhinoGet.result goRes = go.GetOption();
            if ((goRes == IRhinoGet.result.option) && (go.Option().m_option_index == optionVis))
            {
                value = Convert.ToBoolean(go.Option().m_toggle_option_value);
            }
            // The new value is stored in the document options as well, so writeDoc saves it with
            // the file.
            StructModelBase.mStructInfo.bVisCountourConn = value;
            ssiModel.mModel.mUtilViewModel.setMakeVisConnectivity(value);
            RhinoDoc.ActiveDoc.Views.Redraw();
            return 0;
        }

        public static int visElems()
        {
            bool visElements = StructModelBase.mStructInfo.bVisElemLabels;
            bool value = !visElements;
            MRhinoGetOption go = new MRhinoGetOption();
            go.SetCommandPrompt(ggStrings.get(122673));
            int optionVis = go.AddCommandOptionToggle(new MRhinoCommandOptionName("show"), new MRhinoCommandOptionValue("False"), new MRhinoCommandOptionValue("True"), value, new MRhinoGet.BooleanOption(value));
            go.AcceptNothing();
            IRhinoGet.result goRes = go.GetOption();
            if ((goRes == IRhinoGet.result.option) && (go.Option().m_option_index == optionVis))
            {
                value = Convert.ToBoolean(go.Option().m_toggle_option_value);
            }
            StructModelBase.mStructInfo.bVisElemLabels = value;
            ssiModel.mModel.mUtilViewModel.setMakeVisElemLabels(value);
            RhinoDoc.ActiveDoc.Views.Redraw();
            return 0;
        }

        public static int visElemOrients()
        {
            bool visMemberOrient = StructModelBase.mStructInfo.bVisElemOrients;
            bool value = !visMemberOrient;
            MRhinoGetOption go = new MRhinoGetOption();
            go.SetCommandPrompt(ggStrings.get(122691));
            int optionVis = go.AddCommandOptionToggle(new MRhinoCommandOptionName("show"), new MRhinoCommandOptionValue("False"), new MRhinoCommandOptionValue("True"), value, new MRhinoGet.BooleanOption(value));
            go.AcceptNothing();
            IRhinoGet.result goRes = go.GetOption();
            if ((goRes == IRhinoGet.result.option) && (go.Option().m_option_index == optionVis))
            {
                value = Convert.ToBoolean(go.Option().m_toggle_option_value);
            }
            StructModelBase.mStructInfo.bVisElemOrients = value;
            // Orientations are recalculated before the conduit is enabled, so the first redraw
            // shows current data.
            if (value)
            {
                ssiModelCmds.updateElemOrients(ssiModel.mModel.mOrientConduit.mElems);
                ssiModel.mModel.mOrientConduit.Enabled = true;
            }
            else
            {
                ssiModel.mModel.mOrientConduit.Enabled = false;
            }
            RhinoDoc.ActiveDoc.Views.Redraw();
            return 0;
        }

        public static int visNames()
        {
            bool visNames = StructModelBase.mStructInfo.bVisNameLabels;
            bool value = !visNames;
            MRhinoGetOption go = new MRhinoGetOption();
            go.SetCommandPrompt("Select object name visibility");
            int optionVis = go.AddCommandOptionToggle(new MRhinoCommandOptionName("show"), new MRhinoCommandOptionValue("False"), new MRhinoCommandOptionValue("True"), value, new MRhinoGet.BooleanOption(value));
            go.AcceptNothing();
            IRhinoGet.result goRes = go.GetOption();
            if ((goRes == IRhinoGet.result.option) && (go.Option().m_option_index == optionVis))
            {
                value = Convert.ToBoolean(go.Option().m_toggle_option_value);
            }
            StructModelBase.mStructInfo.bVisNameLabels = value;
            ssiModel.mModel.mUtilViewModel.setMakeVisLabels(value);
            RhinoDoc.ActiveDoc.Views.Redraw();
            return 0;
        }

        public static int visNodes()
        {
            bool visPoints = StructModelBase.mStructInfo.bVisNodeLabels;
            bool value = !visPoints;
            MRhinoGetOption go = new MRhinoGetOption();
            go.SetCommandPrompt(ggStrings.get(122668));
            int optionVis = go.AddCommandOptionToggle(new MRhinoCommandOptionName("show"), new MRhinoCommandOptionValue("False"), new MRhinoCommandOptionValue("True"), value, new MRhinoGet.BooleanOption(value));
            go.AcceptNothing();
            IRhinoGet.result goRes = go.GetOption();
            if ((goRes == IRhinoGet.result.option) && (go.Option().m_option_index == optionVis))
            {
                value = Convert.ToBoolean(go.Option().m_toggle_option_value);
            }
            StructModelBase.mStructInfo.bVisNodeLabels = value;
            ssiModel.mModel.mUtilViewModel.setMakeVisNodeLabels(value);
            RhinoDoc.ActiveDoc.Views.Redraw();
            return 0;
        }
    }
}
