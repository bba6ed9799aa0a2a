/*
 * Connects the structure registry (nodes, frame and link elements, areas and sections in
 * ModelRegistry) to an ETABS instance through the ETABSv1 API, which is held in the static
 * EtabsApi and shared by every instance. AcquireBakeFactory or TryLicense sets up that connection,
 * and BakeIntoModel prepares the target model and reconciles the objects already in it with the
 * registry. BakeModel then writes sections, points, elements and areas, and RunAnalysis sets
 * solver options, active DOFs and run cases before it solves. Helper methods locate the install
 * folder, read the program version and supply SI-to-model unit multipliers. Most methods
 * dereference EtabsApi without a null check, so a connection must exist before they are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Rhino.Geometry;
using Rhino.Display;
using Microsoft.Win32;
using Rhino;

using ETABSv1;

using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.GUI;

namespace ZenviNia.Structure
{
    using UnitConversion = Units;

    public partial class StructureAnalysisModel : StructureModel
    {
        /// <summary>
        /// Static settings are read from the string table when the type is initialized.
        /// SaveModelFile requires paths to end with SaveFileExtension, and SaveLinesToFile uses
        /// FourthSetting as its dialog filter.
        /// </summary>
        internal static string FirstSetting = StringTable.Lookup(6477), SaveFileExtension = StringTable.Lookup(6483);
        internal static string DefaultModelFolder = StringTable.Lookup(6495), FourthSetting = StringTable.Lookup(6512);
        /// <summary>
        /// These copy the values that mLayerName and mUserStringKey hold when this type is
        /// initialized.
        /// </summary>
        internal static string FifthSetting = mLayerName, LicenseKey = mUserStringKey;
        /// <summary>
        /// This is the default version text. RunAnalysis overwrites it with the string reported by
        /// ParseVersion, and InitializeSapVersion restores the default.
        /// </summary>
        internal static string SapVersion = StringTable.Lookup(6542);

        /// <summary>
        /// This is the one ETABS connection shared by all instances, and null means there is no
        /// connection. AcquireBakeFactory, TryLicense and BakeModel call InitializeModel to fill
        /// it.
        /// </summary>
        internal static cOAPI EtabsApi = null;
        /// <summary>
        /// GetUnitsLabel returns this value as it stands.
        /// </summary>
        internal static string EighthSetting;

        internal bool IsDirty = false;

        #region Implementation
        /// <summary>
        /// Checks the shared connection by calling Unhide on it. Any exception drops the reference,
        /// so a new connection is made through InitializeModel. The initialized flag tells the
        /// caller whether initialization was attempted during this call. The method returns null
        /// when there is still no connection, and otherwise returns a factory over the current
        /// SapModel.
        /// </summary>
        private BakeFactory AcquireBakeFactory(BakeOptions options, ref bool initialized, ref string message)
        {
            try
            {
                if (EtabsApi != null)
                    EtabsApi.Unhide();
            }
            catch (Exception)
            {
                // Discarding a connection that throws here makes the code below reconnect, instead
                // of failing later on a dead COM object.
                EtabsApi = null;
            }

            initialized = false;
            if (EtabsApi == null)
            {
                InitializeModel(options.LicenseLevel, false, options.AttachToInstance, ref message);
                // This is set to true after the attempt even if InitializeModel did not connect.
                // Callers must still check the returned factory for null.
                initialized = true;
            }

            if (EtabsApi == null)
                return null;

            return new BakeFactory(EtabsApi.SapModel);
        }

        /// <summary>
        /// Prepares the ETABS model for baking. It opens a template, creates a blank model, or
        /// keeps the current model and deletes all of its results. It then stores unit factors in
        /// options and reconciles existing points, frames, links and areas with the registry by
        /// name. Finally it writes the auto-mesh tables when options carry them. EtabsApi must
        /// already be connected.
        /// </summary>
        private void BakeIntoModel(BakeOptions options, BakeFactory factory, bool newModel, ref string message)
        {
            string templatePath = options.TemplatePath;
            // A template path wins over creating a new model. When there is no template and
            // neither newModel nor NewFile is set, the existing model is kept and only its
            // analysis results are deleted.
            if (newModel || options.NewFile || string.IsNullOrEmpty(templatePath) == false)
            {
                if (string.IsNullOrEmpty(templatePath) == false)
                    OpenModelFile(templatePath);
                else
                {
                    // The ETABS unit enum is taken as this.Units plus one, so a Units value of 0
                    // maps to eUnits value 1. The same offset is used again for GetUnitFactors
                    // below.
                    ETABSv1.eUnits presentUnits = (ETABSv1.eUnits)((int)this.Units + 1);
                    bool createModel = options.NewFile | newModel;
                    if (createModel)
                    {
                        EtabsApi.SapModel.InitializeNewModel(presentUnits);
                        EtabsApi.SapModel.File.NewBlank();
                        EtabsApi.SapModel.SetPresentUnits(presentUnits);
                        // A fresh model starts with all six degrees of freedom active. RunAnalysis
                        // may later turn some of them off through the global restraint.
                        bool[] actDOFs = new bool[] { true, true, true, true, true, true };
                        EtabsApi.SapModel.Analyze.SetActiveDOF(ref actDOFs);
                    }
                }
            }
            else
                EtabsApi.SapModel.Analyze.DeleteResults("", true);
            // asq becomes options.lengthScale and mtoModel becomes options.forceScale. Coordinates
            // read back from ETABS are divided by asq to return to model units.
            double asq = 1, mtoModel = 1;
            GetUnitFactors((ETABSv1.eUnits)((int)this.Units + 1), out asq, out mtoModel);
            options.lengthScale = asq;
            options.forceScale = mtoModel;

            int count = 0;
            double xval = 0, yval = 0, zval = 0;
            // The one-element array is only a buffer. GetNameList replaces it and sets count by
            // reference, and a nonzero return skips the whole block.
            string[] names = new string[1];
            if (EtabsApi.SapModel.PointObj.GetNameList(ref count, ref names) == 0)
            {
                // When existing objects are reused, points whose names encode a node ID are
                // matched back into the registry. Points with no matching registry node are
                // adopted as new nodes. A renamed point only has its new name recorded in mOldName.
                for (int j = 0; j < count; j++)
                {
                    string key = names.GetValue(j) as string;
                    if (this.UseExistingObjects)
                    {
                        // A name that yields no positive ID is not treated as a registry node and
                        // is left untouched.
                        int nodeID = ParseTrailingNumber(key, 5);
                        if (nodeID > 0)
                        {
                            // Dividing by asq returns model units: with asq 1000, a point at 2500
                            // along X comes back as 2.5.
                            EtabsApi.SapModel.PointObj.GetCoordCartesian(key, ref xval, ref yval, ref zval, StringTable.Lookup(9350));
                            Point3d coor = new Point3d(xval / asq, yval / asq, zval / asq);
                            // Every point whose name yields an ID goes into the octree, whether or
                            // not the registry already has that node.
                            options.nodeOctree.Add(nodeID, coor);
                            StructNode ste = ModelRegistry.Nodes[nodeID];
                            if (ste == null)
                            {
                                ste = new StructNode(nodeID, coor);
                                ste.UniqueName = key;
                                options.nodes.Add(ste);
                                // Adopted points have their special-point flag cleared.
                                EtabsApi.SapModel.PointObj.SetSpecialPoint(key, false, StructObj.DefaultItemType);
                            }
                            else if (ste.UniqueName != key)
                                ste.mOldName = key;
                        }
                    }
                    else
                    {
                        // Without UseExistingObjects, points are matched to registry nodes by name
                        // instead of by a parsed ID. Each match is copied into options.nodes as a
                        // new StructNode with the same ID and model point.
                        FrameSection pNode = ModelRegistry.Nodes.getByName(key);
                        if (pNode != null)
                        {
                            StructNode newNode = new StructNode(pNode.ID, pNode.mModelPt);
                            options.nodes.Add(newNode);
                            EtabsApi.SapModel.PointObj.SetSpecialPoint(key, false, StructObj.DefaultItemType);
                        }
                    }
                }
            }

            // count and names are reused as buffers, and each GetNameList call overwrites them.
            if (EtabsApi.SapModel.FrameObj.GetNameList(ref count, ref names) == 0)
            {
                for (int i = 0; i < count; i++)
                {
                    string key = names.GetValue(i) as string;
                    if (this.UseExistingObjects)
                    {
                        // In ID mode only frames whose names start with the table prefix are
                        // considered; the match ignores case and uses the current culture. Other
                        // frames are left alone.
                        if (key.StartsWith(StringTable.Lookup(9368), true, System.Globalization.CultureInfo.CurrentCulture))
                        {
                            int beamID = ParseTrailingNumber(key, 7);
                            if (beamID > 0)
                            {
                                SAPElem memData = ModelRegistry.Elements2[beamID] as SAPElem;
                                // A prefixed frame whose ID has no SAPElem in Elements2 is deleted
                                // from ETABS. A failed delete is reported with the frame name and
                                // does not stop the loop.
                                if (memData == null)
                                {
                                    int ret = EtabsApi.SapModel.FrameObj.Delete(key, StructObj.DefaultItemType);
                                    if (ret != 0)
                                        ggBasic.printMessage(StringTable.Lookup(6184) + key);
                                }
                                else
                                {
                                    // Flagged marks registry elements that already exist as ETABS
                                    // objects.
                                    memData.Flagged = true;
                                    if (memData.UniqueName != key)
                                        memData.mOldName = key;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Name mode only flags elements that match, and never deletes anything.
                        SAPElem memData = ModelRegistry.Elements2.getByName(key) as SAPElem;
                        if (memData != null)
                            memData.Flagged = true;
                    }
                }
            }

            // Links follow the same rules as frames and are checked against the same Elements2
            // registry. An element ID therefore matches either a frame or a link name.
            if (EtabsApi.SapModel.LinkObj.GetNameList(ref count, ref names) == 0)
            {
                for (int i = 0; i < count; i++)
                {
                    string key = names.GetValue(i) as string;
                    if (this.UseExistingObjects)
                    {
                        if (key.StartsWith(StringTable.Lookup(9368), true, System.Globalization.CultureInfo.CurrentCulture))
                        {
                            int memberID = ParseTrailingNumber(key, 7);
                            if (memberID > 0)
                            {
                                SAPElem memData = ModelRegistry.Elements2[memberID] as SAPElem;
                                if (memData == null)
                                {
                                    int ret = EtabsApi.SapModel.LinkObj.Delete(key, StructObj.DefaultItemType);
                                    if (ret != 0)
                                        ggBasic.printMessage(StringTable.Lookup(6184) + key);
                                }
                                else
                                {
                                    memData.Flagged = true;
                                    if (memData.UniqueName != key)
                                        memData.mOldName = key;
                                }
                            }
                        }
                    }
                    else
                    {
                        SAPElem memData = ModelRegistry.Elements2.getByName(key) as SAPElem;
                        if (memData != null)
                            memData.Flagged = true;
                    }
                }
            }
            // Areas are handled the same way whether or not UseExistingObjects is set. They are
            // matched only by prefix and parsed ID against the Areas registry.
            if (EtabsApi.SapModel.AreaObj.GetNameList(ref count, ref names) == 0)
            {
                for (int i = 0; i < count; i++)
                {
                    string key = names.GetValue(i) as string;
                    // Areas are checked against the Areas registry for deletion. Survivors are
                    // flagged through Areas under the same ID.
                    if (key.StartsWith(StringTable.Lookup(9368), true, System.Globalization.CultureInfo.CurrentCulture))
                    {
                        int panelID = ParseTrailingNumber(key, 5);
                        if (panelID > 0)
                        {
                            if (ModelRegistry.Areas[panelID] == null)
                                EtabsApi.SapModel.AreaObj.Delete(key, StructObj.DefaultItemType);
                            else if (ModelRegistry.Areas[panelID] != null)
                                ModelRegistry.Areas[panelID].Flagged = true;
                        }
                    }
                }
            }

            // When this lookup succeeds, its set replaces factory.allowedTypes; otherwise the
            // factory keeps its existing set. Each table below is written only if its TableKey
            // appears in that set.
            if (ModelHelper.TryGetPointNames(EtabsApi.SapModel, factory.modelVersion, out HashSet<string> tags))
                factory.allowedTypes = tags;

            if (options.FileAutoMeshOpts != null)
            {
                AutoMeshOptionsTable autoMeshTable = new AutoMeshOptionsTable(EtabsApi.SapModel);
                if (factory.allowedTypes.Contains(autoMeshTable.TableKey))
                {
                    // Each table is loaded, changed and then written back. The auto-mesh sizes are
                    // scaled by lengthScale into model units before the write.
                    autoMeshTable.LoadRowsFromDatabase();
                    autoMeshTable.WriteAutoMeshOptions(options.FileAutoMeshOpts, options.lengthScale);
                    autoMeshTable.WriteTables();
                }
                AutoMeshWallTable meshTable = new AutoMeshWallTable(EtabsApi.SapModel);
                if (factory.allowedTypes.Contains(meshTable.TableKey))
                {
                    meshTable.LoadRowsFromDatabase();
                    // The wall table also receives dPointTol along with the scaled options.
                    meshTable.WriteMaxWallMeshSize(options.FileAutoMeshOpts, options.lengthScale, dPointTol);
                    meshTable.WriteTables();
                }
            }
        }
        /// <summary>
        /// Restores the default version text, replacing any string stored by RunAnalysis.
        /// </summary>
        private void InitializeSapVersion()
        {
            SapVersion = StringTable.Lookup(6542);
        }

        /// <summary>
        /// Returns a folder in this order of preference: the folder from settings, a registry
        /// entry, or the newest matching folder under Program Files. Each candidate is also tried
        /// with two table suffixes. When nothing is found, it prints a message and the candidate
        /// list, then returns the last candidate unchecked, which may be empty.
        /// </summary>
        internal static string FindInstallFolder()
        {
            string settingsFolder = GetSettingsFolder();
            if (string.IsNullOrEmpty(settingsFolder) == false && Directory.Exists(settingsFolder))
                return settingsFolder;
            string installedVersion = "";
            object val;
            // Versions are probed from 50 down, so the highest registered one wins.
            // Registry.GetValue returns null for a missing key but the empty default for a key
            // without the value, and in that case the loop stops with an empty string.
            for (int iVers = 50; iVers > 0; iVers--)
            {
                val = Registry.GetValue(StringTable.Lookup(6561) + iVers.ToString(), StringTable.Lookup(6644), "");
                if (val != null)
                {
                    installedVersion = val.ToString();
                    break;
                }
            }
            if (Directory.Exists(installedVersion) == false)
            {
                List<string> cNames = new List<string>();
                if (string.IsNullOrEmpty(installedVersion) == false)
                    cNames.Add(installedVersion);
                string psfx;
                if (Directory.Exists(installedVersion) == false)
                {
                    string dirName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), StringTable.Lookup(7110));
                    string basicName = StringTable.Lookup(7193);
                    string[] dirNames = Directory.Exists(dirName) ? Directory.GetDirectories(dirName, basicName + StringTable.Lookup(7187)) : new string[0];
                    if (dirNames.Length > 0)
                    {
                        // The folder names are sorted as strings and the last one is taken. This
                        // is lexical order, so a name ending in 9 sorts after one ending in 10.
                        installedVersion = Enumerable.OrderBy(dirNames, fd => fd).Last();
                        cNames.Add(installedVersion);
                    }
                }
                // psfx starts as the candidate itself. If the candidate exists, the block below is
                // skipped and the check after it returns the candidate.
                psfx = installedVersion;
                if (Directory.Exists(installedVersion) == false)
                {
                    cNames.Add(installedVersion);
                    psfx = installedVersion + StringTable.Lookup(7185);
                    if (Directory.Exists(psfx))
                    {
                        installedVersion = psfx;
                        return installedVersion;
                    }
                    cNames.Add(installedVersion);
                    psfx = installedVersion + StringTable.Lookup(7208);
                    if (Directory.Exists(psfx))
                    {
                        installedVersion = psfx;
                        return installedVersion;
                    }
                    cNames.Add(installedVersion);
                    psfx = installedVersion + StringTable.Lookup(7185);
                    if (Directory.Exists(psfx))
                    {
                        installedVersion = psfx;
                        return installedVersion;
                    }
                    cNames.Add(installedVersion);
                    psfx = installedVersion + StringTable.Lookup(7208);
                }
                if (Directory.Exists(psfx))
                {
                    installedVersion = psfx;
                    return installedVersion;
                }
                // Nothing matched. The candidate list can contain repeats, and the returned path
                // has not been confirmed to exist.
                ggBasic.printMessage(StringTable.Lookup(7229));
                foreach (string s in cNames)
                    ggBasic.printMessage(s);
            }

            return installedVersion;
        }
        /// <summary>
        /// The setting may hold either a folder or a file path; for a file, its containing folder
        /// is returned. An empty setting, a missing path or a missing folder gives an empty string.
        /// </summary>
        internal static string GetSettingsFolder()
        {
            string location = ggApp.mSettings.GetSetting(StringTable.Lookup(7301), "");
            if (string.IsNullOrEmpty(location))
                return "";
            if (Directory.Exists(location))
                return location;
            if (File.Exists(location) == false)
                return "";
            location = Path.GetDirectoryName(location);
            if (Directory.Exists(location))
                return location;
            return "";
        }
        /// <summary>
        /// Returns only the numeric version and discards the version string.
        /// </summary>
        internal static double GetVersionNumber(cSapModel s)
        {
            string v = "";
            return ParseVersion(s, out v);
        }
        /// <summary>
        /// Returns 0 if GetVersion fails. A string that System.Version accepts becomes Major plus
        /// Minor/10, so 21.2.0 gives 21.2. Otherwise the string is cut to its first two
        /// dot-separated fields and parsed only when the API's own number is about zero. For
        /// example, "19.0.0 beta" is cut to "19.0" and parses to 19.
        /// </summary>
        internal static double ParseVersion(cSapModel s, out string v)
        {
            double versionNo = 0;
            v = "";
            int ret = s.GetVersion(ref v, ref versionNo);
            if (ret != 0)
                return 0;
            if (System.Version.TryParse(v, out Version myversionNo))
            {
                versionNo = (double)myversionNo.Major + ((double)myversionNo.Minor) / 10;
                return versionNo;
            }
            int dotPos = v.IndexOf('.');
            if (dotPos > 0)
            {
                dotPos = v.IndexOf('.', dotPos + 1);
                if (dotPos > 0)
                    v = v.Substring(0, dotPos);
            }
            if (versionNo < 0.00001)
                double.TryParse(v, out versionNo);
            return versionNo;
        }

        /// <summary>
        /// The name argument is not used.
        /// </summary>
        internal string GetUnitsLabel(string name)
        {
            return EighthSetting;
        }
        internal string GetDialogTitle()
        {
            return StringTable.Lookup(7312);
        }

        /// <summary>
        /// Overwrites the chosen file with each entry of OutputLines, one per line, using the
        /// encoding named by the table. Returns false if the dialog is cancelled.
        /// </summary>
        internal bool SaveLinesToFile()
        {
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            dialog.Filter = FourthSetting;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                StreamWriter sw = new StreamWriter(dialog.FileName, false, Encoding.GetEncoding(StringTable.Lookup(7335)));
                for (int iLine = 0; iLine < ModelRegistry.OutputLines.Count; iLine++)
                    sw.WriteLine(ModelRegistry.OutputLines[iLine]);
                sw.Close();
            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// Finds the marker without regard to case and takes the text after it up to the end
        /// delimiter, then splits that text on the separator characters. The end delimiter must
        /// follow the marker, and at least two fields must come before it; otherwise Substring or
        /// the index throws. Returns -1 when the marker is absent.
        /// </summary>
        internal double ParseUnitScale(string messageLine)
        {
            string unitStr = StringTable.Lookup(7367);
            int getIndex = messageLine.IndexOf(unitStr, StringComparison.CurrentCultureIgnoreCase);
            if (getIndex >= 0)
            {
                string L1 = messageLine.Substring(getIndex + unitStr.Length);
                int pos = L1.IndexOf(StringTable.Lookup(7387));
                string[] parts = L1.Substring(0, pos).Split(StringTable.Lookup(7383).ToCharArray());
                // The unit token is assumed to be the second field after the marker. The parsed SI
                // factor is also cached in mUnitScale.LengthFactor as a side effect.
                return (mUnitScale.LengthFactor = UnitConversion.getXformUnitToSI(parts[1]));
            }
            return -1;
        }
        #endregion

        /// <summary>
        /// Sets multipliers from SI (N, m) into the requested units. Force or length values not
        /// listed keep the defaults from the ScaleFactors constructor. The temperature argument is
        /// ignored.
        /// </summary>
        internal static ScaleFactors GetScaleFactors(eForce force, eLength length, eTemperature temperature)
        {
            ScaleFactors x = new ScaleFactors();
            // The kip factor is pounds per newton divided by 1000, so 4448.2 N times
            // 0.00022480894387 is about 1 kip.
            if (force == eForce.kip)
                x.ForceFactor = 0.00022480894387;
            else if (force == eForce.kN)
                x.ForceFactor = 0.001;
            else if (force == eForce.lb)
                x.ForceFactor = 0.22480894387;
            else if (force == eForce.kgf)
                x.ForceFactor = 1 / 9.80665;
            else if (force == eForce.tonf)
                x.ForceFactor = 1 / 9806.65;

            // Length factors are units per metre, so 2 m times 3.28084 gives 6.56 ft.
            if (length == eLength.cm)
                x.LengthFactor = 100;
            else if (length == eLength.ft)
                x.LengthFactor = 3.28084;
            else if (length == eLength.inch)
                x.LengthFactor = 39.3708;
            else if (length == eLength.micron)
                x.LengthFactor = 1e6;
            else if (length == eLength.mm)
                x.LengthFactor = 1000;
            return x;
        }

        internal static ScaleFactors GetScaleFactorsForUnits(eUnits units)
        {
            // Uses the same constants as GetScaleFactors for combined unit sets. Newton and metre
            // parts are left at the ScaleFactors defaults, the temperature part has no effect, and
            // any unlisted value returns all defaults.
            switch (units)
            {
                case eUnits.kgf_cm_C:
                    return new ScaleFactors() { ForceFactor = 1 / 9.80665, LengthFactor = 100 };
                case eUnits.kgf_mm_C:
                    return new ScaleFactors() { ForceFactor = 1 / 9.80665, LengthFactor = 1000 };
                case eUnits.kgf_m_C:
                    return new ScaleFactors() { ForceFactor = 1 / 9.80665 };
                case eUnits.kip_ft_F:
                    return new ScaleFactors() { ForceFactor = 0.00022480894387, LengthFactor = 3.28084 };
                case eUnits.kip_in_F:
                    return new ScaleFactors() { ForceFactor = 0.00022480894387, LengthFactor = 39.3708 };
                case eUnits.kN_cm_C:
                    return new ScaleFactors() { ForceFactor = 0.001, LengthFactor = 100 };
                case eUnits.kN_mm_C:
                    return new ScaleFactors() { ForceFactor = 0.001, LengthFactor = 1000 };
                case eUnits.kN_m_C:
                    return new ScaleFactors() { ForceFactor = 0.001 };
                case eUnits.lb_ft_F:
                    return new ScaleFactors() { ForceFactor = 0.22480894387, LengthFactor = 3.28084 };
                // Unit scale factors multiply SI values (N, m) into model units; LengthFactor is length and
                // ForceFactor is force, for example kN_m_C gives ForceFactor = 0.001, so 5000 N becomes 5 kN.
                case eUnits.lb_in_F:
                    return new ScaleFactors() { ForceFactor = 0.22480894387, LengthFactor = 39.3708 };
                case eUnits.N_cm_C:
                    return new ScaleFactors() { LengthFactor = 100 };
                case eUnits.N_mm_C:
                    return new ScaleFactors() { LengthFactor = 1000 };
                case eUnits.Ton_cm_C:
                    return new ScaleFactors() { ForceFactor = 1 / 9806.65, LengthFactor = 100 };
                case eUnits.Ton_mm_C:
                    return new ScaleFactors() { ForceFactor = 1 / 9806.65, LengthFactor = 1000 };
                case eUnits.Ton_m_C:
                    return new ScaleFactors() { ForceFactor = 1 / 9806.65 };
                default:
                    return new ScaleFactors();
            }
        }
        /// <summary>
        /// Reads the section properties that ETABS computed for section.Name and stores them
        /// scaled. Areas are multiplied by lengthFactor squared, and torsion and inertia by its
        /// fourth power. With lengthFactor 0.001, an area of 5000 becomes 0.005 and an inertia of
        /// 1e8 becomes 1e-4. ETABS 2-axis values go to z and 3-axis values go to y. The query runs
        /// through EtabsApi.SapModel.
        /// </summary>
        private void ApplySectionProperties(cSapModel sapModel, SAPSect section, double lengthFactor)
        {
            if (section.mSectProps == null)
                return;

            double aValue = 0, as2Value = 0, as3Value = 0, torsion = 0, i22Value = 0, i33Value = 0;
            double s22Value = 0, s33Value = 0, z22Value = 0, z33Value = 0, r22Value = 0, r33Value = 0;
            if (EtabsApi.SapModel.PropFrame.GetSectProps(section.Name, ref aValue, ref as2Value, ref as3Value, ref torsion, ref i22Value, ref i33Value,
                                                    ref s22Value, ref s33Value, ref z22Value, ref z33Value, ref r22Value, ref r33Value) == 0)
            {
                double mtoModelUnits2 = lengthFactor * lengthFactor;
                double factor = mtoModelUnits2 * mtoModelUnits2;
                section.mSectProps.A = mtoModelUnits2 * aValue;
                section.mSectProps.Asz = mtoModelUnits2 * as2Value;
                section.mSectProps.Asy = mtoModelUnits2 * as3Value;
                section.mSectProps.It = torsion * factor;
                section.mSectProps.Iyy = i33Value * factor;
                section.mSectProps.Izz = i22Value * factor;
            }
        }
        /// <summary>
        /// Connects if needed and calls BrowseForModel. If that throws, the connection is dropped,
        /// recreated, and BrowseForModel is tried once more. Exceptions are swallowed, and false
        /// means both attempts failed or threw.
        /// </summary>
        private bool TryLicense(LicenseLevel level, string path, bool attachToInstance, ref string message)
        {
            // BrowseForModel is called even if this initialization did not connect. A throw then
            // leads to the reconnect-and-retry below.
            cOAPI oCOAPI = EtabsApi;
            if (oCOAPI == null)
            {
                InitializeModel(level, false, attachToInstance, ref message);
            }
            try
            {
                return BrowseForModel(level, attachToInstance, path);
            }
            catch
            { }
            try
            {
                EtabsApi = null;
                InitializeModel(level, false, attachToInstance, ref message);
                if (EtabsApi != null)
                    return BrowseForModel(level, attachToInstance, path);
            }
            catch
            { }
            return false;
        }
        /// <summary>
        /// Writes the registry into the connected ETABS model in a fixed order. Sections come
        /// first, then points with their restraints, then frame and link elements, then areas.
        /// Elements and areas are baked after the sections and points have been created. It
        /// connects first if needed and returns silently when that fails.
        /// </summary>
        internal void BakeModel(LicenseLevel level)
        {
            string omessage = "";
            bool NoWarn = false;
            // OLE warnings are off while baking and are turned back on at both normal exits. An
            // exception in between leaves them off.
            ggBasic.warningsOLE(NoWarn);

            cOAPI oCOAPI = EtabsApi;
            if (oCOAPI == null)
            {
                InitializeModel(level, true, false, ref omessage);
                if (!string.IsNullOrEmpty(omessage))
                    ggBasic.printMessage(omessage);
                if (EtabsApi == null)
                {
                    ggBasic.warningsOLE(true);
                    return;
                }
            }
            // Scale factors come from the units ETABS currently uses, not from this.Units. A node
            // at X = 1 in a model using feet is therefore sent as 3.28084.
            ScaleFactors sf = GetScaleFactorsForUnits(EtabsApi.SapModel.GetPresentUnits());
            BakeOptions a3 = new BakeOptions(this, true, false, false, false);
            double asq = a3.lengthScale = sf.LengthFactor;
            a3.forceScale = sf.ForceFactor;
            BakeFactory b = new BakeFactory(EtabsApi.SapModel);

            // Registries are indexed from 1 through Last inclusive, and empty slots are skipped.
            int count = ModelRegistry.Sections.Last;
            for (int i = 1; i <= count; ++i)
            {
                SAPSect memberSection = ModelRegistry.Sections[i];
                if (memberSection == null || memberSection.ToString() == "")
                    continue;
                // -1 is sent when the section has no color; otherwise the color is converted with
                // ToRGB.
                int ardbg = -1;
                if (!memberSection.mColor.IsEmpty)
                    ardbg = ggBasic.ToRGB(memberSection.mColor);

                // An empty Guid is sent as an empty string.
                memberSection.mSectProps.updateCOM(EtabsApi.SapModel, memberSection.UniqueName, memberSection.Material, ardbg, a3.lengthScale, memberSection.mSapNotes, memberSection.Guid == Guid.Empty ? "" : memberSection.Guid.ToString());
            }

            EtabsApi.SapModel.GetPresentCoordSystem();
            count = ModelRegistry.Nodes.Last;
            for (int i = 1; i <= count; ++i)
            {
                FrameSection localNode = ModelRegistry.Nodes[i];
                if (localNode == null)
                    continue;
                Point3d coor = localNode.mModelPt;
                // AddCartesian may rename the point and writes the final name back into UniqueName,
                // the name the restraints below are set on.
                int ret = EtabsApi.SapModel.PointObj.AddCartesian(coor.X * asq, coor.Y * asq, coor.Z * asq, ref localNode.UniqueName, localNode.UniqueName, StringTable.Lookup(7377), true, 0);
                StructNodeRestraint restraints = localNode.Restraint;
                if (restraints != null)
                {
                    // Restraints are written only when at least one DOF is fixed. Fully free nodes
                    // keep whatever ETABS assigned.
                    if (restraints.X || restraints.Y || restraints.Z || restraints.XX || restraints.YY || restraints.ZZ)
                    {
                        bool[] restr = new bool[] { restraints.X, restraints.Y, restraints.Z, restraints.XX, restraints.YY, restraints.ZZ };
                        EtabsApi.SapModel.PointObj.SetRestraint(localNode.UniqueName, ref restr, StructObj.DefaultItemType);
                    }
                }
            }

            count = ModelRegistry.Elements2.Last;
            for (int i = 1; i <= count; ++i)
            {
                SAPElem memberData = ModelRegistry.Elements2[i] as SAPElem;
                if (memberData != null)
                    memberData.BakeToModel(EtabsApi.SapModel, a3, b);
            }
            // Last + 1 with a strict bound covers the same 1 through Last range as the loops
            // above.
            count = ModelRegistry.Areas.Last + 1;
            for (int i = 1; i < count; ++i)
            {
                SAPArea panelData = ModelRegistry.Areas[i];
                if (panelData != null)
                    panelData.BakeToModel(EtabsApi.SapModel, a3, b);
            }
            ggBasic.warningsOLE(true);
            EtabsApi.SapModel.View.RefreshView(0, false);
        }
        /// <summary>
        /// Gets factors from this.Units and passes only the length factor to each non-null design.
        /// Every design appends to the same names, messages and beams lists. The method always
        /// returns true.
        /// </summary>
        internal bool ProcessDesigns(List<StructDesign> designs, List<string> names, List<string> messages, List<IStructBeam> beams)
        {
            double asq = 1, mtoModel = 1;
            bool r = setFactors(Units, out asq, out mtoModel);
            for (int i = 0; i < designs.Count; i++)
            {
                if (designs[i] == null)
                    continue;
                designs[i].DesignBeams(EtabsApi.SapModel, asq, names, messages, beams);
            }
            return true;
        }
        /// <summary>
        /// Does nothing when there is no connection or the path is empty. It also does nothing when
        /// the path does not end with SaveFileExtension, compared without regard to case.
        /// </summary>
        internal void SaveModelFile(string path)
        {
            cOAPI aInstance = EtabsApi;
            if (aInstance == null)
                return;
            if (string.IsNullOrEmpty(path))
                return;
            if (!path.EndsWith(SaveFileExtension, true, System.Globalization.CultureInfo.CurrentCulture))
                return;
            EtabsApi.SapModel.File.Save(path);
        }
        /// <summary>
        /// Reports whether the connected model has no file path, which means it has never been
        /// saved. Versions below 19 read the path through GetModelFilepath and later versions
        /// through File.GetFilePath.
        /// </summary>
        internal bool IsModelUnsaved()
        {
            string v;
            double verNo = ParseVersion(EtabsApi.SapModel, out v);
            string oldModelName = "";
            if (verNo < 19)
                oldModelName = EtabsApi.SapModel.GetModelFilepath();
            else
                EtabsApi.SapModel.File.GetFilePath(ref oldModelName);
            return string.IsNullOrEmpty(oldModelName);
        }

        /// <summary>
        /// Runs in this order: turn off OLE warnings, optionally save, set solver options for the
        /// detected version, narrow the active DOFs, set run-case flags, then run. Returns false
        /// with a message when there is no connection, and false when RunAnalysis reports a nonzero
        /// code.
        /// </summary>
        internal bool RunAnalysis(string oldModelName, bool saveModel, SolveOptions options, ref string message)
        {
            bool noWarn = false;
            ggBasic.warningsOLE(noWarn);

            cOAPI aInstance = EtabsApi;
            if (aInstance == null)
            {
                message = StringTable.Lookup(7442);
                return false;
            }
            cSapModel s = EtabsApi.SapModel;
            if (saveModel)
            {
                // With saveModel set and no file name, the model is saved under a fixed name in an
                // ApplicationData subfolder, which is created if missing. message reports that
                // path.
                if (string.IsNullOrEmpty(oldModelName))
                {
                    if (!oldModelName.EndsWith(StringTable.Lookup(7549), true, System.Globalization.CultureInfo.CurrentCulture))
                    {
                        string dirName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringTable.Lookup(7544));
                        if (Directory.Exists(dirName) == false)
                            Directory.CreateDirectory(dirName);
                        oldModelName = Path.Combine(dirName, StringTable.Lookup(7562));
                    }
                    message = StringTable.Lookup(7582) + oldModelName + StringTable.Lookup(7602);
                }
                s.File.Save(oldModelName);
            }
            // Besides the number, this refreshes the static SapVersion with the reported version
            // string.
            double verNo = ParseVersion(s, out SapVersion);
            SAPSolverOptions runData = options.solverOptions;
            // Version 23 and later use SetSolverOption_3. Older versions use SetSolverOption_1,
            // which also takes the 32-bit solver flag.
            if (verNo >= 23)
                EtabsApi.SapModel.Analyze.SetSolverOption_3((int)runData.SolverNature, (int)runData.RunProcess, runData.NumberParallelRuns, runData.MaximumSizeResponseFile, runData.NumberParallelRuns, runData.StiffnessCaseName);
            else
                EtabsApi.SapModel.Analyze.SetSolverOption_1((int)runData.SolverNature, (int)runData.RunProcess, runData.m32BitSolver, runData.StiffnessCaseName);

            StructNodeRestraint rel = options.globalRestraint;
            if (rel != null)
            {
                // A restrained direction becomes an inactive DOF. X and Z restrained gives {false,
                // true, false, true, true, true}. When nothing is restrained, the DOFs set earlier
                // are kept.
                if (rel.X || rel.Y || rel.Z || rel.XX || rel.YY || rel.ZZ)
                {
                    bool[] rEl = new bool[] { !rel.X, !rel.Y, !rel.Z, !rel.XX, !rel.YY, !rel.ZZ };
                    EtabsApi.SapModel.Analyze.SetActiveDOF(ref rEl);
                }
            }
            // skipSolve is passed as allCases. True deletes all results and flags every case to
            // run; false runs only the listed cases.
            SetRunCases(options.tasks, options.skipSolve);
            if (EtabsApi.SapModel.Analyze.RunAnalysis() == 0)
                ggBasic.printMessage(StringTable.Lookup(7642));
            else
            {
                ggBasic.printMessage(StringTable.Lookup(7672));
                return false;
            }
            ggBasic.warningsOLE(true);

            return true;
        }

        /// <summary>
        /// The empty name, combined with the all-cases argument set to true, applies each call to
        /// every case. In the selective branch, every case is switched off, then each listed case
        /// has its results deleted and its run flag turned on. Only the last call's return code
        /// counts.
        /// </summary>
        private bool SetRunCases(List<SAPLoadCase> cases, bool allCases)
        {
            int ret = 0;
            if (allCases)
            {
                ret = EtabsApi.SapModel.Analyze.DeleteResults("", true);
            }
            if (allCases)
            {
                ret = EtabsApi.SapModel.Analyze.SetRunCaseFlag("", true, true);
            }
            else
            {
                ret = EtabsApi.SapModel.Analyze.SetRunCaseFlag("", false, true);
                foreach (SAPLoadCase lc in cases)
                {
                    ret = EtabsApi.SapModel.Analyze.DeleteResults(lc.Name, false);
                    ret = EtabsApi.SapModel.Analyze.SetRunCaseFlag(lc.Name, true, false);
                }
            }

            // Convert.ToBoolean is true for any nonzero code, so the result is true only when the
            // last call returned 0.
            return !System.Convert.ToBoolean(ret);
        }
        /// <summary>
        /// Reads the current run flags and switches on any listed case that is currently off. Cases
        /// missing from the model are ignored, and no flag is ever turned off. The result reflects
        /// only the GetRunCaseFlag call.
        /// </summary>
        private bool UpdateRunCaseFlags(List<SAPLoadCase> cases)
        {
            string[] caseNames = new string[0];
            bool[] runFlags = new bool[0];
            int numNames = 0;
            int ret = EtabsApi.SapModel.Analyze.GetRunCaseFlag(ref numNames, ref caseNames, ref runFlags);
            List<string> names = caseNames.ToList();
            foreach (SAPLoadCase lc in cases)
            {
                int i = names.IndexOf(lc.Name);
                if (i > -1 && runFlags[i] == false)
                {
                    EtabsApi.SapModel.Analyze.SetRunCaseFlag(lc.Name, true, false);
                }
            }
            return !System.Convert.ToBoolean(ret);
        }
    }
}
