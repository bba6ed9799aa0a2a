/*
 * Connects this model to the analysis application's API and works with the model open there.
 * ConnectToApplication is the shared entry point: it attaches to a running instance or starts one,
 * then stores the API object in EtabsApi, which every other method reads. InitializeModel,
 * EnsureConnected, BrowseForModel, HideApplication and ExtractResults call it only when EtabsApi
 * is null or a fresh connection is wanted. Once connected, opened models, hinge and other
 * modifications, design runs and result extraction all go through EtabsApi.SapModel, using the
 * unit factors from GetUnitFactors.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Props;
using ETABSv1;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.Design;
using System.IO;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using System.Runtime.InteropServices;

namespace ZenviNia.Structure
{
	public partial class StructureAnalysisModel : StructureModel
	{
        /// <summary>
        /// Appends one entry to rows for each extractor, in extractor order, so rows lines up with
        /// extractors after any entries it already held. Returns false only when no API object can
        /// be obtained, with errorMessage set from the connection attempt.
        /// </summary>
        internal bool ExtractResults(LicenseLevel licLevel, bool preferAttach, List<Results.ResultsExtract> extractors, List<List<object>> rows, ref string errorMessage)
        {
            // OLE warnings are switched off for the whole extraction and switched back on only
            // after the loop finishes or when no connection can be made.
            ggBasic.warningsOLE(false);
            cOAPI oapi = EtabsApi;
            // Connecting with an empty path lets ConnectToApplication fall back to
            // DefaultModelPath and then to the install folder. Its return value is ignored;
            // success is judged by EtabsApi alone.
            if (oapi == null)
            {
                string strError = "";
                ConnectToApplication(licLevel, "", preferAttach, ref strError);
                if (EtabsApi == null)
                {
                    errorMessage = strError;
                    ggBasic.warningsOLE(true);
                    return false;
                }
            }
            double dLengthFactor = 1, dForceFactor = 1;
            setFactors(Units, out dLengthFactor, out dForceFactor);

            // These defaults stay in effect for any unit system not listed below, N_m_C included.
            // The N_cm_C and N_mm_C cases change only the length label and keep the default force
            // label.
            string sLength = StringTable.Lookup(4415), sForce = StringTable.Lookup(4402);
            switch (Units)
            {
                case UNITS.kgf_cm_C:
                    sLength = StringTable.Lookup(4400);
                    sForce = StringTable.Lookup(4448);
                    break;
                case UNITS.kgf_mm_C:
                    sLength = StringTable.Lookup(4468);
                    sForce = StringTable.Lookup(4448);
                    break;
                case UNITS.kgf_m_C:
                    sLength = StringTable.Lookup(4415);
                    sForce = StringTable.Lookup(4448);
                    break;
                case UNITS.kip_ft_F:
                    sLength = StringTable.Lookup(4465);
                    sForce = StringTable.Lookup(4495);
                    break;
                case UNITS.kip_in_F:
                    sLength = StringTable.Lookup(4491);
                    sForce = StringTable.Lookup(4495);
                    break;
                case UNITS.kN_cm_C:
                    sLength = StringTable.Lookup(4400);
                    sForce = StringTable.Lookup(4488);
                    break;
                case UNITS.kN_m_C:
                    sLength = StringTable.Lookup(4415);
                    sForce = StringTable.Lookup(4488);
                    break;
                case UNITS.kN_mm_C:
                    sLength = StringTable.Lookup(4468);
                    sForce = StringTable.Lookup(4488);
                    break;
                case UNITS.lb_ft_F:
                    sLength = StringTable.Lookup(4485);
                    sForce = StringTable.Lookup(4480);
                    break;
                case UNITS.lb_in_F:
                    sLength = StringTable.Lookup(4491);
                    sForce = StringTable.Lookup(4480);
                    break;
                case UNITS.N_cm_C:
                    sLength = StringTable.Lookup(4400);
                    break;
                case UNITS.N_mm_C:
                    sLength = StringTable.Lookup(4468);
                    break;
                case UNITS.Ton_cm_C:
                    sLength = StringTable.Lookup(4400);
                    sForce = StringTable.Lookup(4509);
                    break;
                case UNITS.Ton_mm_C:
                    sLength = StringTable.Lookup(4468);
                    sForce = StringTable.Lookup(4509);
                    break;
                case UNITS.Ton_m_C:
                    sLength = StringTable.Lookup(4415);
                    sForce = StringTable.Lookup(4509);
                    break;
            }

            // The first matching type test decides the branch, so a type that passes more than one
            // test goes to the earlier branch. Some branches wrap a single result in a one-element
            // list so that each extractor still adds exactly one row.
            foreach (ResultsExtract extract in extractors)
            {
                if (extract is Results.Results1dForceExtract e1d)
                    rows.Add(e1d.Extract1dForces(EtabsApi.SapModel, sForce, sLength));
                else if (extract is Results.Results2dPrincipalStress ePrincipalStress)
                    rows.Add(new List<object>() { ePrincipalStress.ExtractPrincipalStresses(EtabsApi.SapModel) });
                else if (extract is Results.ResultsExtract2d e2d)
                    rows.Add(e2d.Extract2dResults(EtabsApi.SapModel, sForce, sLength));
                else if (extract is Results.SAPResultsExtractStoreyDrifts eStoreyDrifts)
                    rows.Add(eStoreyDrifts.ExtractStoreyResults(EtabsApi.SapModel, sForce, sLength));
                else if(extract is Results.SAPResultsExtractStoreyForces eStoreyForces)
                    rows.Add(eStoreyForces.CollectStoreyForces(EtabsApi.SapModel, sForce, sLength));
                else if (extract is Results.SAPResultsExtractStoreyMoments eStoreyMoments)
                    rows.Add(eStoreyMoments.CollectStoreyMoments(EtabsApi.SapModel, sForce, sLength));
                else if (extract is Results.SAPResultsExtractDiaphragmMass eDiaMass)
                    rows.Add(new List<object> { eDiaMass.ExtractDiaphragmMass(EtabsApi.SapModel, sForce, sLength, dForceFactor) });
                else
                    rows.Add(new List<object>() { extract.ExtractResults(EtabsApi.SapModel, sForce, sLength) });
            }
            ggBasic.warningsOLE(true);
            return true;
        }
        /// <summary>
        /// Returns true only when an API object exists afterwards. Any exception is caught: a
        /// message naming DefaultModelPath is printed and strError receives the exception message
        /// and stack trace.
        /// </summary>
        internal bool InitializeModel(LicenseLevel eLevel, bool bNewModel, bool preferAttach, ref string strError)
        {
            try
            {
                // The UNITS value is shifted by one to get the matching eUnits member. Both enums
                // must therefore keep their members in the same order, with eUnits one position
                // ahead.
                eUnits units = (eUnits)((int)Units + 1);
                ConnectToApplication(eLevel, GetSettingsFolder(), preferAttach, ref strError);
                if (EtabsApi == null)
                    return false;
                if(bNewModel)
                    EtabsApi.SapModel.InitializeNewModel(units);
                EtabsApi.Unhide();
                return true;
            }
            catch (Exception e)
            {
                ggBasic.printMessage(StringTable.Lookup(4959) + DefaultModelPath);
                strError = e.Message + StringTable.Lookup(4970) + e.StackTrace;
            }
            return false;
        }
        /// <summary>
        /// Tries up to four ways to get an API object, stopping at the first that yields a non-null
        /// SapModel. First it attaches to a running instance when preferAttach is set. Next it
        /// starts from the resolved file, then by ProgID, then from the executable in the install
        /// folder. Returns true only when EtabsApi and its SapModel are both set at the end.
        /// </summary>
        private bool ConnectToApplication(LicenseLevel eLevel, string strPath, bool preferAttach, ref string strError)
        {
            bool bFile = false;
            string fn = "";
            string path = strPath;
            // An empty strPath falls back to DefaultModelPath. The recursive retry at the end
            // tests strPath, not path, so it can still happen after this fallback.
            if (string.IsNullOrEmpty(strPath) && !string.IsNullOrEmpty(DefaultModelPath))
                path = DefaultModelPath;
            string sInstance = StringTable.Lookup(5066);
            // A path may name a file directly or a folder that holds the instance file. For a
            // missing path, or a folder without that file, strError is set and printed, and the
            // file-based attempt is skipped.
            if (!string.IsNullOrEmpty(path))
			{
				if(File.Exists(path))
                {
                    fn = path;
                    bFile = true;
                }
				else if (!Directory.Exists(path))
				{
					strError = StringTable.Lookup(5058) + FirstSetting + StringTable.Lookup(5085) + path + StringTable.Lookup(5096);
					if (!string.IsNullOrEmpty(DefaultModelPath))
						strError += StringTable.Lookup(5151);
                    ggBasic.printMessage(strError);
				}
				else
				{
					fn = Path.Combine(path, sInstance + StringTable.Lookup(5158));
					if (!File.Exists(fn))
					{
						strError = StringTable.Lookup(5058) + FirstSetting + StringTable.Lookup(5180) + fn + StringTable.Lookup(5096);
						if (!string.IsNullOrEmpty(DefaultModelPath))
							strError += StringTable.Lookup(5151);
                        ggBasic.printMessage(strError);
					}
					else
						bFile = true;
				}
			}
            bool bLinux = false;
            string framework = RuntimeInformation.FrameworkDescription;
            // An empty framework description, or one containing the looked-up marker, sets bLinux.
            // That flag only selects which error text is reported when no helper can be created.
            if (string.IsNullOrEmpty(framework) || framework.ToLower().Contains(StringTable.Lookup(2605)))
                bLinux = true;
            string programName = ""; double programVersion = 0.0;
            cHelper helper = null;
            try
            {
                // The helper is first constructed directly; if that throws, it is created through
                // its ProgID. If both fail, the method returns false before any connection
                // attempt.
                try
                {
                    helper = new Helper();
                }
                catch
                {
                    helper = Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Lookup(31972)), true) as cHelper;
                }
            }
            catch { helper = null; }
            if (helper == null)
            {
                if (!bLinux)
                    strError = StringTable.Lookup(31986);
                else
                    strError = StringTable.Lookup(32170);
				return false;
            }
            
            if (preferAttach)
            {
                ggBasic.printMessage(StringTable.Lookup(32268) + sInstance);
                try
                {
                    cOAPI result = helper.GetObject(StringTable.Lookup(32319));
				    // An attach counts only when the returned object exposes a SapModel. Otherwise
				    // EtabsApi keeps its previous value and the later attempts decide.
				    if ((result != null) && (result.SapModel != null))
                    {
    					EtabsApi = result;
	    				ggBasic.printMessage(StringTable.Lookup(32325) + sInstance);
                    }
                    else
                        ggBasic.printMessage(StringTable.Lookup(32356) + sInstance);
                }
                catch (Exception)
                {
                    ggBasic.printMessage(StringTable.Lookup(32430) + sInstance);
                    strError = StringTable.Lookup(32475);
                }
            }
            // Each later attempt runs only while EtabsApi is still null. An API object set
            // earlier, by attaching or before this call, therefore skips them.
            if ((EtabsApi == null) && bFile)
            {
                try
                {
                    ggBasic.printMessage(StringTable.Lookup(32541) + FirstSetting + StringTable.Lookup(32531) + fn);
                    EtabsApi = helper.CreateObject(fn);
                    // An object without a SapModel is discarded, so the next attempt still runs.
                    // The program name and version read here are not used further in this method.
                    if ((EtabsApi == null) || (EtabsApi.SapModel == null))
                        EtabsApi = null;
                    else
                        EtabsApi.SapModel.GetVersion(ref programName, ref programVersion);
                }
                catch (Exception)
                {
                    EtabsApi = null;
                    strError = StringTable.Lookup(32544) + fn;
                }
            }
            if (EtabsApi == null)
            {
                try
                {
                    EtabsApi = helper.CreateObjectProgID(StringTable.Lookup(32319));
                    if ((EtabsApi == null) || (EtabsApi.SapModel == null))
                        EtabsApi = null;
                    else
                        EtabsApi.SapModel.GetVersion(ref programName, ref programVersion);
                }
                catch (Exception e)
                {
                    EtabsApi = null;
                    ggBasic.printMessage(StringTable.Lookup(32623) + e.Message.ToString());
                }
            }
            if (EtabsApi == null)
            {
                // This is the last attempt. If the install folder has no instance file, the method
                // returns false at once, without the retry or the failure message below.
                fn = Path.Combine(FindInstallFolder(), sInstance + StringTable.Lookup(5158));
                if (!File.Exists(fn))
					return false;
                try
                {
                    ggBasic.printMessage(StringTable.Lookup(32642) + fn);
                    EtabsApi = helper.CreateObject(fn);
                    if ((EtabsApi == null) || (EtabsApi.SapModel == null))
                        EtabsApi = null;
                    else
                        EtabsApi.SapModel.GetVersion(ref programName, ref programVersion);
                }
                catch
                {
                    strError = StringTable.Lookup(32544) + fn;
                }
            }
            if (EtabsApi != null)
            {
                string licenseFile = "";
                string backupFile = "";
                // For a defined license level, the license file under LocalApplicationData is
                // swapped for one holding the level name while ApplicationStart runs. Any existing
                // file is moved to the backup name first, deleting an older backup. Each file step
                // swallows its own failure so the start still happens.
                if (eLevel != LicenseLevel.NOTDEFINED)
                {
                    // When fn is empty or is not a directory, the install folder's name is used
                    // for the license location instead.
                    string folder = fn;
                    if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                        folder = FindInstallFolder();
                    if (Directory.Exists(folder))
                    {
                        string folderName = new DirectoryInfo(folder).Name;
                        licenseFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringTable.Lookup(32748), folderName, StringTable.Lookup(28713));
                        if (File.Exists(licenseFile))
                        {
                            backupFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringTable.Lookup(32748), folderName, StringTable.Lookup(28729));
                            if (File.Exists(backupFile))
                            {
                                try
                                {
                                    File.Delete(backupFile);
                                }
                                catch { }
                            }
                            try
                            {
                                File.Move(licenseFile, backupFile);
                            }
                            catch { }
                        }
                        try
                        {
                            File.WriteAllText(licenseFile, eLevel.ToString().Replace(StringTable.Lookup(28739), StringTable.Lookup(28737)));
                        }
                        catch { }
                    }
                }
                try
                {
                    EtabsApi.ApplicationStart();
                }
                catch { }
                // After the start, the temporary license file is deleted and the backup, if one
                // was made, is moved back to the license name.
                if (!string.IsNullOrEmpty(licenseFile))
                {
                    try
                    {
                        File.Delete(licenseFile);
                        if (!string.IsNullOrEmpty(backupFile))
                            File.Move(backupFile, licenseFile);
                    }
                    catch { }
                }
            }
            if (EtabsApi != null)
            {
                if (EtabsApi.SapModel != null)
                    return true;
                EtabsApi = null;
            }
            else if (string.IsNullOrEmpty(strPath))
            {
                string installFolder = FindInstallFolder();
                return ConnectToApplication(eLevel, installFolder, preferAttach, ref strError);
            }
            ggBasic.printMessage(StringTable.Lookup(28767) + (string.IsNullOrEmpty(fn) ? "" : StringTable.Lookup(28737) + fn));
            return false;
        }
		/// <summary>
		/// Requires both the API object and its SapModel. EnsureConnected, by contrast, checks only
		/// the API object.
		/// </summary>
		internal bool IsConnected()
		{
			return EtabsApi != null && EtabsApi.SapModel != null;
		}
		/// <summary>
		/// Imports only after BrowseForModel succeeds. It uses no license level, and the imported
		/// objects get EXTERNAL status, which RemoveExternalObjects later uses to find them.
		/// </summary>
		internal void ImportFile(string name, bool attach, List<string> strErrors)
        {
			if (BrowseForModel(LicenseLevel.NOTDEFINED, attach, name))
            {
				ImportModel(StructObj.STATUS.EXTERNAL, name, new ImportOptions() { AttachToInstance = attach }, strErrors);
            }
        }
		/// <summary>
		/// Registry collections are indexed from 1 through Last inclusive. Each upper bound is read
		/// before its loop, so removals made during the loop do not shorten the scan. Sections are
		/// cleared by setting their slot to null, while the other collections use their Remove
		/// methods.
		/// </summary>
		internal void RemoveExternalObjects()
        {
			int a = ModelRegistry.Sections.Last + 1;
			for (int i = 1; i < a; i++)
			{
                SAPSect s = ModelRegistry.Sections[i];
                StructPropSec sps = s;
                if (sps != null && sps.Status == StructObj.STATUS.EXTERNAL)
					ModelRegistry.Sections[sps.Index] = null;
			}
			a = ModelRegistry.Props2D.Last + 1;
			for (int i = 1; i < a; i++)
			{
				Struct2DProp sps = ModelRegistry.Props2D[i];
				if ((sps != null) && (sps.Status == StructObj.STATUS.EXTERNAL))
					ModelRegistry.Props2D.Remove(sps.Index, false);
			}
			a = ModelRegistry.Elements2.Last + 1;
			for (int i = 1; i < a; i++)
			{
				// Elements that are not SAPFrame instances turn into null here and are left in
				// place.
				SAPFrame sps = ModelRegistry.Elements2[i] as SAPFrame;
				if ((sps != null) && (sps.Status == StructObj.STATUS.EXTERNAL))
					ModelRegistry.RemoveFrame(sps, false);
			}
			a = ModelRegistry.Areas.Last + 1;
			for (int i = 1; i < a; i++)
			{
				SAPArea sps = ModelRegistry.Areas[i];
				if ((sps != null) && (sps.Status == StructObj.STATUS.EXTERNAL))
					ModelRegistry.RemoveArea(sps, false);
			}
			a = ModelRegistry.Nodes.Last + 1;
			for (int i = 1; i < a; i++)
			{
				StructNode sps = ModelRegistry.Nodes[i];
				if ((sps != null) && (sps.Status == StructObj.STATUS.EXTERNAL))
					ModelRegistry.RemoveNode(sps.Index, false);
			}
			a = ModelRegistry.LoadPatterns.Last + 1;
			for (int i = 1; i < a; i++)
			{
				StructLoadCase sps = ModelRegistry.LoadPatterns[i];
				if ((sps != null) && (sps.Status == StructObj.STATUS.EXTERNAL))
					ModelRegistry.LoadPatterns.Remove(sps.Index, false);
			}
			a = ModelRegistry.LoadCases.Last + 1;
			for (int i = 1; i < a; i++)
			{
				StructAnalysisCase sps = ModelRegistry.LoadCases[i];
				if ((sps != null) && (sps.Status == StructObj.STATUS.EXTERNAL))
					ModelRegistry.LoadCases.Remove(sps.Index, false);
			}

		}
		/// <summary>
		/// Connects using the settings folder and reports success only by whether an API object
		/// exists. Any error text is discarded.
		/// </summary>
		internal bool EnsureConnected(LicenseLevel eLevel, bool preferAttach)
		{
			string sError = "";
			ConnectToApplication(eLevel, GetSettingsFolder(), preferAttach, ref sError);
			if (EtabsApi != null)
				return true;
			return false;
		}
		/// <summary>
		/// An empty strPath opens a file dialog filtered by FourthSetting; cancelling returns false
		/// before OLE warnings are switched off. An existing connection is reused; otherwise
		/// InitializeModel connects without creating a new model.
		/// </summary>
		internal bool BrowseForModel(LicenseLevel eLevel, bool preferAttach, string strPath)
        {
            string _strPath = strPath;
            if (string.IsNullOrEmpty(_strPath))
            {
                OpenFileDialog fdDialog = new OpenFileDialog();
                fdDialog.CheckFileExists = true;
                fdDialog.Filter = FourthSetting;
                if (fdDialog.ShowDialog() != DialogResult.OK)
                    return false;
                _strPath = fdDialog.FileName;
            }
            ggBasic.warningsOLE(false);
            if (EtabsApi == null)
            {
                string strErrors = "";
                InitializeModel(eLevel, false, preferAttach, ref strErrors);
                if (!string.IsNullOrEmpty(strErrors))
                    ggBasic.printMessage(strErrors);
            }
            if (EtabsApi == null)
            {
                ggBasic.warningsOLE(true);
                return false;
            }
            return OpenModelFile(_strPath);
        }
		/// <summary>
		/// The current model's full file name is compared with strPath ignoring case; a match
		/// returns true without reopening. OpenFile returning 0 counts as success.
		/// </summary>
		private bool OpenModelFile(string strPath)
		{
			int i = string.Compare(EtabsApi.SapModel.GetModelFilename(true), strPath, true);
			if (i == 0)
				return true;
			else if (EtabsApi.SapModel.File.OpenFile(strPath) == 0)
			{
				// Units is reset from the opened model's database units by matching enum names. A
				// name that does not parse into UNITS falls back to kN_m_C.
				if (!Enum.TryParse(EtabsApi.SapModel.GetDatabaseUnits().ToString(), out Units))
					Units = UNITS.kN_m_C;
				ggBasic.printMessage(strPath + StringTable.Lookup(29500) + FirstSetting + StringTable.Lookup(30450));
				ggBasic.warningsOLE(true);
				return true;
			}
			else
				ggBasic.printMessage(StringTable.Lookup(29385) + strPath);
			return false;
		}
		/// <summary>
		/// A path that does not name an existing file triggers the file dialog. InitializeModel is
		/// called even when already connected, and the result is printed rather than returned.
		/// </summary>
		internal void OpenModelInteractive(LicenseLevel eLevel,bool preferAttach, string strPath)
        {
            string path = strPath;
            if (!File.Exists(path))
            {
                OpenFileDialog fdDialog = new OpenFileDialog();
                fdDialog.CheckFileExists = true;
                fdDialog.Filter = FourthSetting;
                if (fdDialog.ShowDialog() != DialogResult.OK)
                    return;
                path = fdDialog.FileName;
            }
            ggBasic.warningsOLE(false);
            string strErrors = "";
            InitializeModel(eLevel, false, preferAttach, ref strErrors);
            if (!string.IsNullOrEmpty(strErrors))
                ggBasic.printMessage(strErrors);
            if (EtabsApi != null && EtabsApi.SapModel.File.OpenFile(path) == 0)
                ggBasic.printMessage(path + StringTable.Lookup(30468));
            else
                ggBasic.printMessage(StringTable.Lookup(29385) + path);
            ggBasic.warningsOLE(true);
        }
        /// <summary>
        /// Changes are applied in three passes. Ordinary modifications go first, in list order.
        /// Next, all SetHinge items are collected into one HingeAssignments object and applied
        /// together. Last, all AssignHinge items are written into one FrameHingeAssignTable, which
        /// is saved to the database once.
        /// </summary>
        internal void ApplyModifications(List<ModifyModel> mods, ref string strError)
        {
			UNITS units = Units; 
            // The same one-step enum shift as in InitializeModel maps Units to eUnits here.
            GetUnitFactors((eUnits)((int)units + 1), out double dLengthFactor, out double dForceFactor);
            bool bLocked = EtabsApi.SapModel.GetModelIsLocked();
            if (bLocked)//Can't make changes to an analysed model
                EtabsApi.SapModel.SetModelIsLocked(false);
            List<ModifyModel> others = new List<ModifyModel>();
            List<SetHinge> setHinges = new List<SetHinge>();
            List<AssignHinge> assignHinges = new List<AssignHinge>();
            foreach (ModifyModel a in mods)
            {
                if (a is SetHinge sh)
                    setHinges.Add(sh);
                else if (a is AssignHinge sha)
                    assignHinges.Add(sha);
                else 
                    others.Add(a);
            }
            foreach (ModifyModel mod in others)
                mod.ApplyToModel(EtabsApi.SapModel, dLengthFactor, dForceFactor, ref strError);
            if (setHinges.Count > 0)
            {
                HingeAssignments sr = new HingeAssignments(EtabsApi.SapModel, dLengthFactor, dForceFactor);
                foreach (SetHinge sh in setHinges)
                    sr.AddHinge(sh.Hinge);
                sr.ApplyHinges(EtabsApi.SapModel);
            }
            if (assignHinges.Count > 0)
            {
                FrameHingeAssignTable sr = new FrameHingeAssignTable(EtabsApi.SapModel);
                foreach (AssignHinge ash in assignHinges)
                    sr.WriteHingeAssignments(ash.Frame, new List<SAPHingeAssign>() { ash.Assignment }, dLengthFactor);
                sr.WriteToDatabase(true);
            }
            EtabsApi.SapModel.View.RefreshWindow(0);
        }
        /// <summary>
        /// Applies every modification in order and notes whether any DesignSectionAssignment used
        /// steel or concrete frame material. Only the materials seen start their design after the
        /// view refresh, steel before concrete.
        /// </summary>
        internal void RunDesign(List<ModifyModel> mods, ref string strError)
        {
            bool bSteel = false;
            bool bConcrete = false;
            UNITS units = Units;
            bool bSACBUnitFactors = GetUnitFactors((eUnits)((int)units + 1), out double dLengthFactor, out double dForceFactor);
            EtabsApi.SapModel.GetModelIsLocked();
            foreach (ModifyModel mod in mods)
            {
                mod.ApplyToModel(EtabsApi.SapModel, dLengthFactor, dForceFactor, ref strError);
                if (mod is DesignSectionAssignment dsa)
                {
                    if(dsa.Material== Design.SAPDesignCode.Material.Steel)
                        bSteel = true;
                    else if (dsa.Material == Design.SAPDesignCode.Material.ConcreteFrame)
                        bConcrete = true;
                }
            }
            EtabsApi.SapModel.View.RefreshWindow(0);
            if (bSteel)
                EtabsApi.SapModel.DesignSteel.StartDesign();
            if(bConcrete)
                EtabsApi.SapModel.DesignConcrete.StartDesign();
        }
        /// <summary>
        /// Design return codes of 0 map to true and any other value to false. Materials not handled
        /// here are given 1, so they return false.
        /// </summary>
        internal bool StartDesignForCode(SAPDesignCode code, SAPDesignCode.SAPDesignInputs dInputs)
        {
            int iRet = 0;
            switch (code.DesignMaterial)
            {
                case SAPDesignCode.Material.ConcreteFrame:
                    iRet = EtabsApi.SapModel.DesignConcrete.StartDesign();
                    break;
                case SAPDesignCode.Material.Steel:
                    iRet = EtabsApi.SapModel.DesignSteel.StartDesign();
                    break;
                case SAPDesignCode.Material.CompositeBeam:
                    iRet = EtabsApi.SapModel.DesignCompositeBeam.StartDesign();
                    break;
                default:
                    iRet = 1;
                    break;
            }
            return !Convert.ToBoolean(iRet);
        }
        /// <summary>
        /// Reads consecutive digits starting at index and stops at the first non-digit. For
        /// example, s = "Frame12a" with index 5 collects "12" and returns 12. No digits, an index
        /// at or past the end, or digits too large for int make TryParse fail, which returns -1.
        /// </summary>
        internal static int ParseTrailingNumber(string s, int index)
        {
            string sRes = "";
            for (int i = index; i < s.Length; i++)
            {
                char c = s[i];
                if (Char.IsDigit(c))
                    sRes += c.ToString();
                else
                    break;
            }
            if (int.TryParse(sRes, out int res))
                return res;
            return -1;
        }
        public static bool setFactors(StructureAnalysisModel.UNITS units, out double lengthFactor, out double loadFactor)
        {
            // Maps UNITS to eUnits with the same one-step shift used elsewhere in this class.
            return GetUnitFactors((ETABSv1.eUnits)(units + 1), out lengthFactor, out loadFactor);
        }
        /// <summary>
        /// N_m_C leaves both factors at 1.0, so each pair here is relative to newtons and metres.
        /// For example, kN_cm_C gives a length factor of 100 and a force factor of 0.001. Units not
        /// listed print a message and return false, leaving both factors at 1.0.
        /// </summary>
        internal static bool GetUnitFactors(eUnits eUnit, out double dLengthFactor, out double dForceFactor)
		{
			dLengthFactor = 1.0;
			dForceFactor = 1.0;
			switch (eUnit)
            {
				case eUnits.kgf_cm_C:
					dLengthFactor = 100;
					dForceFactor = 0.10197162129779283;
					break;
				case eUnits.kgf_m_C:
					dLengthFactor = 1.0;
					dForceFactor = 0.10197162129779283;
					break;
				case eUnits.kgf_mm_C:
					dLengthFactor = 1000;
					dForceFactor = 0.10197162129779283;
					break;
				case eUnits.kip_ft_F:
					dLengthFactor = 3.28084;
					dForceFactor = 0.000224809;
					break;
				case eUnits.kip_in_F:
					dLengthFactor = 39.37007874;
					dForceFactor = 0.000224809;
					break;
				case eUnits.kN_m_C:
					dLengthFactor = 1.0;
					dForceFactor = 0.001;
					break;
				case eUnits.kN_cm_C:
					dLengthFactor = 100;
					dForceFactor = 0.001;
					break;
				case eUnits.kN_mm_C:
					dLengthFactor = 1000;
					dForceFactor = 0.001;
					break;
				case eUnits.lb_ft_F:
					dLengthFactor = 3.28084;
					dForceFactor = 0.22480894387;
					break;
				case eUnits.lb_in_F:
					dLengthFactor = 39.37007874;
					dForceFactor = 0.22480894387;
					break;
				case eUnits.N_cm_C:
					dLengthFactor = 100;
					break;
				case eUnits.N_mm_C:
					dLengthFactor = 1000;
					break;
				case eUnits.Ton_cm_C:
					dLengthFactor = 100;
					dForceFactor = 0.000101972;
					break;
				case eUnits.Ton_mm_C:
					dLengthFactor = 1000;
					dForceFactor = 0.000101972;
					break;
				// The length factor keeps its initial 1.0 because this unit system uses metres.
				case eUnits.Ton_m_C:
					dForceFactor = 0.000101972;
					break;
				case eUnits.N_m_C:

					break;
				default:
					ggBasic.printMessage(StringTable.Lookup(30553) + eUnit.ToString() + StringTable.Lookup(30591));
					return false;
			}
			return true;
        }
		/// <summary>
		/// When not connected, InitializeModel is called with a new model and attach preferred, so
		/// hiding can start a fresh instance before hiding it.
		/// </summary>
		internal void HideApplication()
        {
			cOAPI oLast = EtabsApi;
			if (oLast == null)
			{
				string lastError = "";
				InitializeModel(LicenseLevel.NOTDEFINED, true, true, ref lastError);
				if (!string.IsNullOrEmpty(lastError))
					ggBasic.printMessage(lastError);
			}
			if (EtabsApi != null)
				EtabsApi.Hide();
		}
		/// <summary>
		/// Callers must already hold a connection; unlike HideApplication, this method attempts
		/// none.
		/// </summary>
		internal void ShowApplication()
		{
            EtabsApi.Unhide();
        }
		/// <summary>
		/// Adds registry lists to the model as groups. Null lists are skipped, as are non-ACTIVE
		/// lists unless options.BakeAll is set. A list whose name already matches a group in the
		/// model is skipped too.
		/// </summary>
		private void BakeGroups(BakeOptions options)
        {
			int iCount = 0;
			int iLast = ModelRegistry.Lists.Last;
			string[] strings = new string[0];
			EtabsApi.SapModel.GroupDef.GetNameList(ref iCount, ref strings);
			// With a count of zero, the returned name array is not used, so an empty set stands
			// in.
			HashSet<string> hsDone = (iCount == 0) ? new HashSet<string>() : new HashSet<string>(strings);
			for (int i = 1; i <= iLast; i++)
			{
				StructList l = ModelRegistry.Lists[i];
				if ((l == null) || ((l.Status != StructObj.STATUS.ACTIVE) && !options.BakeAll))
					continue;
				if (hsDone.Contains(l.Name))
					continue;
				l.AddToModel(EtabsApi.SapModel);
			}
		}
		internal bool ImportActiveFile(string strPath, ImportOptions importOptions, List<string> strErrors)
        {
            return ImportModel(StructObj.STATUS.ACTIVE, strPath, importOptions, strErrors);
        }
        /// <summary>
        /// A TryLicense failure adds its error text, when there is any, to strErrors and shows an
        /// error dialog before returning false. On success, the work is handed to the overload that
        /// takes status, options and the error list.
        /// </summary>
        internal bool ImportModel(StructObj.STATUS eStatus, string strPath, ImportOptions importOptions, List<string> strErrors)
        {
            ggBasic.warningsOLE(false);
            string strError = "";
            bool result = TryLicense(LicenseLevel.NOTDEFINED, strPath, importOptions.AttachToInstance, ref strError);
            if (result)
                return ImportModel(eStatus, importOptions, strErrors);
            if (!string.IsNullOrEmpty(strError))
                strErrors.Add(strError);
            MessageBox.Show(StringTable.Lookup(30577) + FirstSetting + StringTable.Lookup(30602), StringTable.Lookup(30624), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }
}
