/*
 * Writes the structural model held in ModelRegistry into the model behind EtabsApi.SapModel.
 * BakeModel validates first, switches the shared number format and OLE warnings, then gets a bake
 * factory and runs the category steps in a fixed order: materials, sections, stories and grids,
 * frames, elements and the rest. It then commits edited tables, tidies unused points and saves.
 * Most steps walk a 1-based registry, skip null entries, and skip entries that are not NEW unless
 * BakeAll is set. Per-item text goes to options.detailLog when it exists, and counts go to
 * options.summaryLog. Many writes go through table wrappers that load rows, edit them and write
 * them back, and factory.allowedTypes decides which of those tables may be touched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Props;

namespace ZenviNia.Structure
{
    public partial class StructureAnalysisModel : StructureModel
    {
        /// <summary>
        /// Returns true only after every step has run. It returns false on a failed validation, a
        /// null factory or any exception that reaches the catch block. path is passed by ref to
        /// AcquireBakeFactory and BakeIntoModel, so the caller sees any path they set.
        /// </summary>
        internal bool BakeModel(StructureAnalysisModel.BakeOptions options, ref string path)
        {
            // Passing false switches OLE warnings off for the bake; they are switched back on with
            // warningsOLE(true) before each of the returns that follow the validation.
            bool warnings = false;
            ggBasic.warningsOLE(warnings);
            // The steps below run on this copy; ComBake is set on the caller's options only after
            // the copy has been made, while NewFile and DocumentPath are still read from options.
            StructureAnalysisModel.BakeOptions retryOptions = new StructureAnalysisModel.BakeOptions(options);
            options.ComBake = true;
            // The shared number format is swapped below and put back on the success path, the
            // early validation return and in the catch block.
            System.Globalization.NumberFormatInfo nfiOld = ggBasic.ni;
            // These fields are assigned explicitly after construction, so the copy carries them
            // whatever the copy constructor takes over.
            retryOptions.LicenseLevel = options.LicenseLevel;
            retryOptions.TemplatePath = options.TemplatePath;
            // When this setting is true, every value later formatted with ggBasic.ni, such as the
            // RHS table cells in BakeSections, uses niCOMMA.
            if (ggApp.mSettings.GetSetting(FirstSetting + StringTable.Lookup(57666), false))
                { ggBasic.ni = ggBasic.niCOMMA; }
            retryOptions.FileAutoMeshOpts = options.FileAutoMeshOpts;
            retryOptions.FilePDeltaOpts = options.FilePDeltaOpts;
            string sError = "";
            // Validation happens before anything touches the model. A result other than VALID
            // prints the error text and leaves the model unchanged.
            if (ValidationChecks.Instance.Validate(ref sError) != ValidationChecks.VALIDATE.VALID)
                { ggBasic.printMessage(sError); ggBasic.ni = nfiOld; ggBasic.warningsOLE(true); return false; }
            try
                {
                bool bLocal = true;
                // AcquireBakeFactory may change bLocal and path. A null factory ends the bake
                // before any category is written.
                StructureAnalysisModel.BakeFactory bakeFactory = AcquireBakeFactory(retryOptions, ref bLocal, ref path);
                if (bakeFactory == null)
                    { return false; }
                // The order matters for references between categories: sections written later name
                // their material (the RHS rows carry sectT.Material), and frames come after the
                // stories and grids.
                BakeIntoModel(retryOptions, bakeFactory, bLocal, ref path);
                PrepareModel(retryOptions);
                BakeMaterials(retryOptions, bakeFactory);
                BakeSections(retryOptions, bakeFactory);
                BakeStoriesAndGrids(retryOptions, bakeFactory);
                BakeFrames(retryOptions);
                BakeElements(retryOptions, bakeFactory);
                BakeLinesAndAreas(retryOptions);
                BakePlaceholder(retryOptions, bakeFactory);
                BakeConstraints(retryOptions, bakeFactory);
                BakeLoadPatternsAndLoads(retryOptions, bakeFactory);
                BakeLoadCasesAndSpectra(retryOptions);
                // P-delta options are written only when a file of them was supplied and the
                // factory allows that table. The rows are first loaded from the database so that
                // the write edits the existing table contents.
                if (retryOptions.FilePDeltaOpts != null)
                    {
                    PDeltaOptionsTable codeProviderP = new PDeltaOptionsTable(EtabsApi.SapModel);
                    if (bakeFactory.allowedTypes.Contains(codeProviderP.TableKey))
                        {
                        codeProviderP.LoadRowsFromDatabase();
                        codeProviderP.WritePDeltaOptions(retryOptions.FilePDeltaOpts, retryOptions.lengthScale);
                        codeProviderP.WriteTables();
                        }
                    }
                string sMessage = "";
                // Commits every table edit made by the steps above in one call and prints one of
                // two messages depending on the result.
                if (DatabaseTableBase.CommitEditedTables(EtabsApi.SapModel))
                    { ggBasic.printMessage(StringTable.Lookup(57725)); }
                else
                    { ggBasic.printMessage(StringTable.Lookup(57752) + sMessage); }
                // This block runs only when baking into an existing file. A point qualifies when
                // its name starts with a fixed prefix (compared case-insensitively in the current
                // culture), it is not a baked registry node, and GetCommonTo reports zero
                // connected objects. Such a point loses its restraint and special-point flags. For
                // example, a prefixed point that is absent from the registry with cAssoc 0 is
                // cleared, while the same point with cAssoc 2 is left alone.
                int numExisting = 0;
                if (!options.NewFile)
                    {
                    // The one-element array is only a starting value. GetNameList receives it by
                    // ref, and the loop runs over the array it leaves behind.
                    string[] names = new string[1];
                    if (EtabsApi.SapModel.PointObj.GetNameList(ref numExisting, ref names) == 0)
                        {
                        int cAssoc = 0;
                        for (int i = 0; i < names.Count(); i++)
                            {
                            string name = (string)names.GetValue(i);
                            if (!string.IsNullOrEmpty(name) && name.StartsWith(StringTable.Lookup(57807), true, System.Globalization.CultureInfo.CurrentCulture))
                                {
                                FrameSection sp = ModelRegistry.Nodes.getByName(name);
                                if ((sp == null || !sp.IsBaked))
                                    {
                                    if (EtabsApi.SapModel.PointObj.GetCommonTo(name, ref cAssoc) == 0 && cAssoc == 0)
                                        {
                                        EtabsApi.SapModel.PointObj.DeleteRestraint(name, StructObj.DefaultItemType);
                                        EtabsApi.SapModel.PointObj.DeleteSpecialPoint(name, StructObj.DefaultItemType);
                                        }
                                    }
                                }
                            }
                        }
                    }
                // The dialog title goes at the end of the detail log, which is then copied to the
                // clipboard once the model is refreshed and saved.
                if (retryOptions.detailLog != null)
                    { retryOptions.detailLog.Append(GetDialogTitle()); }
                EtabsApi.SapModel.View.RefreshView(0, false);
                if (!string.IsNullOrEmpty(options.DocumentPath))
                    { EtabsApi.SapModel.File.Save(options.DocumentPath); }
                ggBasic.warningsOLE(true);
                if (retryOptions.detailLog != null)
                    { Clipboard.SetText(retryOptions.detailLog.ToString()); }
                // Substring(2) drops the first two characters of the accumulated summary before it
                // is shown. The catch block does the same only after checking that the summary is
                // longer than two characters.
                ggBasic.printMessage(retryOptions.summaryLog.ToString().Substring(2));
                }
            catch (Exception ex)
                {
                // Whatever summary has built up before the failure is shown first, followed by the
                // exception message and stack trace.
                string s = retryOptions.summaryLog.ToString();
                if (!string.IsNullOrEmpty(s) && s.Length > 2)
                    { ggBasic.printMessage(s.Substring(2)); }
                ggBasic.printMessage(StringTable.Lookup(57810) + ex.Message + StringTable.Lookup(57830) + ex.StackTrace + StringTable.Lookup(57830));
                ggBasic.ni = nfiOld;
                ggBasic.warningsOLE(true);
                return false;
                }
            ggBasic.ni = nfiOld;
            ggBasic.warningsOLE(true);
            return true;
            }
        /// <summary>
        /// Names of existing steel and concrete materials are gathered first, so the loop can skip
        /// materials already in the file. External materials are never created; a missing one only
        /// produces a message. Other materials are baked unless they are catalogue entries or print
        /// as an empty string. Exceptions are caught and printed here, so BakeModel goes on with
        /// the sections.
        /// </summary>
        private void BakeMaterials(StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
            {
            try
                {
                int numMat = 0;
                // Registry indices start at 1, so Last + 1 is used as the exclusive bound: with
                // Last = 3 the loop visits 1, 2 and 3.
                int modNumMat = ModelRegistry.Materials.Last + 1;
                HashSet<string> existing = new HashSet<string>();
                string[] names = new string[0];
                // The same names array and numMat are reused by both GetNameList calls, each call
                // replacing the array. numMat is reset at the start of the loop so it counts only
                // the materials baked in this pass.
                if (EtabsApi.SapModel.PropMaterial.GetNameList(ref numMat, ref names, ETABSv1.eMatType.Steel) == 0)
                    { foreach (string s in names)
                        existing.Add(s); }
                if (EtabsApi.SapModel.PropMaterial.GetNameList(ref numMat, ref names, ETABSv1.eMatType.Concrete) == 0)
                    { foreach (string s in names)
                        existing.Add(s); }
                numMat = 0;
                for (int j = 1; j < modNumMat; j++)
                    {
                    StructMaterial material = ModelRegistry.Materials[j];
                    if (material == null)
                        { continue; }
                    // An external material is expected to be present in the file already. If it is
                    // found, it is skipped silently; if not, its name is printed and it is still
                    // skipped.
                    if (material.Status == StructObj.STATUS.EXTERNAL)
                        {
                        if (existing.Contains(material.Name))
                            { continue; }
                        ggBasic.printMessage(StringTable.Lookup(57861) + material.Name);
                        continue;
                        }
                    if (existing.Contains(material.Name) || material == null || material.IsCatalouge)
                        { continue; }
                    // An empty ToString result marks a material that is not written. Such a
                    // material is neither counted nor logged.
                    string ss = material.ToString();
                    if (ss == "")
                        { continue; }
                    ++numMat;
                    if (options.detailLog != null)
                        { options.detailLog.Append(ss + StringTable.Lookup(57964)); }
                    material.BakeToModel(EtabsApi.SapModel, options.lengthScale, options.forceScale, factory);
                    }
                options.summaryLog.Append(StringTable.Lookup(57961) + numMat.ToString());
                }
            catch (Exception ex)
                {
                ggBasic.printMessage(StringTable.Lookup(57987) + ex.Message);
                }
            }
        /// <summary>
        /// Sections are sorted into routes. Filled pipes and tubes, fiber hinges, other hinges and
        /// RHS sections that ApplyToModel refuses are collected and written in batches after the
        /// loop. Auto-select sections write groups into a shared table, and everything else is
        /// applied one at a time. Pier and spandrel labels, point springs and area properties
        /// follow. Exceptions stop the remaining work of this method but are caught here, so
        /// BakeModel continues.
        /// </summary>
        private void BakeSections(StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
            {
            try
                {
                // numSectFPs counts every section that passes the filters, filled pipes and tubes
                // included. It is reset and reused below as the counter for each later block.
                int modNumSect = 1, numSectFPs = 0;
                List<SapSectFilledPipe> sectsFPs = new List<SapSectFilledPipe>();
                List<SapSectFilledTube> sectsFTs = new List<SapSectFilledTube>();
                List<SAPSect> sectsRHS = new List<SAPSect>();
                List<SAPHingeDefinitionFiber> sectsHingeDefnsFiber = new List<SAPHingeDefinitionFiber>();
                List<SAPHingeDefinitionFiberDeformation> sectsHingeDefnsFiberDef = new List<SAPHingeDefinitionFiberDeformation>();
                List<SAPSectMultiLinearLink> sectsMultiLin = new List<SAPSectMultiLinearLink>();
                int numExisting = 0;
                HingeAssignments delegateHinge = new HingeAssignments(EtabsApi.SapModel, options.lengthScale, options.forceScale);
                List<string> rigidZone = new List<string>();
                string[] names = new string[0];
                // The name arrays are passed by ref and replaced. Only the names are kept, in sets
                // used to skip properties that are already defined.
                EtabsApi.SapModel.PropFrame.GetNameList(ref numExisting, ref names, 0);
                HashSet<string> existingFrame = new HashSet<string>(names);
                EtabsApi.SapModel.PropArea.GetNameList(ref numExisting, ref names, 0);
                HashSet<string> existingArea = new HashSet<string>(names);
                BasicPipeTable pAddRemove = new BasicPipeTable(EtabsApi.SapModel);
                // When the factory allows the table, its current rows are loaded and then cleared,
                // so only the groups written in this pass reach the database at the end of the
                // method.
                if (factory.allowedTypes.Contains(pAddRemove.TableKey))
                    {
                    pAddRemove.LoadRowsFromDatabase();
                    pAddRemove.ClearRows();
                    }
                else
                    { ggBasic.printMessage(StringTable.Lookup(58093) + pAddRemove.TableName); }
                BasicSpringTable pAddRemoveArea = new BasicSpringTable(EtabsApi.SapModel);
                if (factory.allowedTypes.Contains(pAddRemoveArea.TableKey))
                    {
                    pAddRemoveArea.LoadRowsFromDatabase();
                    pAddRemoveArea.ClearRows();
                    }
                else
                    { ggBasic.printMessage(StringTable.Lookup(58093) + pAddRemoveArea.TableName); }
                modNumSect = ModelRegistry.Sections.Last + 1;
                numSectFPs = 0;
                for (int d = 1; d < modNumSect; ++d)
                    {
                    SAPSect section = ModelRegistry.Sections[d];
                    // Entries are skipped when they are null, when they are not NEW and BakeAll is
                    // off, when they already exist in the file, or when they are external.
                    if (section == null || (!options.BakeAll && section.Status != StructObj.STATUS.NEW))
                        { continue; }
                    if (section.mExistsInFile || section.Status == StructObj.STATUS.EXTERNAL)
                        { continue; }
                    // Filled pipes and tubes are counted here but bypass initSection, the detail
                    // log and the existing-name check. They are written in one batch by their own
                    // tables after the loop.
                    if (section is SapSectFilledPipe spfp)
                        {
                        sectsFPs.Add(spfp);
                        ++numSectFPs;
                        continue;
                        }
                    if (section is SapSectFilledTube spftb)
                        {
                        sectsFTs.Add(spftb);
                        ++numSectFPs;
                        continue;
                        }
                    // initSection runs before ToString, so the logged text and the empty-string
                    // test both see the initialised section.
                    section.initSection(false);
                    string entry = section.ToString();
                    if (entry == "")
                        { continue; }
                    ++numSectFPs;
                    if (options.detailLog != null)
                        { options.detailLog.Append(entry + StringTable.Lookup(58123)); }
                    // A section whose name is already a frame property is still counted and logged
                    // but is not written again.
                    if (existingFrame.Contains(section.Name))
                        { continue; }
                    // A fiber hinge definition goes into the fiber list, and a deformation subtype
                    // also goes into the deformation list. Any other hinge is queued on
                    // delegateHinge, which applies all of them after the loop.
                    if (section is SAPHinge zeroLengthSection)
                        {
                        if (section is SAPHingeDefinitionFiber spF)
                            {
                            sectsHingeDefnsFiber.Add(spF);
                            if (spF is SAPHingeDefinitionFiberDeformation spFD)
                                { sectsHingeDefnsFiberDef.Add(spFD); }
                            continue;
                            }
                        delegateHinge.AddHinge(zeroLengthSection);
                        continue;
                        }
                    if (section is SAPAutoSelect sp)
                        {
                        sp.WriteFrameGroups(options.lengthScale, options.forceScale, pAddRemove);
                        continue;
                        }
                    // On success, a section flagged for automatic rigid zones records its
                    // UniqueName for the batch export. On failure, only sections with RHS
                    // properties get a second route, through the table below; any other property
                    // type is left unwritten here.
                    if (section.ApplyToModel(EtabsApi.SapModel, options, factory))
                        {
                        if (section.mIncAutomaticRigidZoneOverCol)
                            { rigidZone.Add(section.UniqueName); }
                        }
                    else if (section.mSectProps is StructRHSProperties)
                        { sectsRHS.Add(section); continue; }
                    if (section is SAPSectMultiLinearLink linkP && linkP.mStiffnessOptions != null)
                        { sectsMultiLin.Add(linkP); }
                    }
                if (sectsRHS.Count > 0)
                    {
                    HingeSummaryTable matTable = new HingeSummaryTable(EtabsApi.SapModel);
                    // Pending table edits are committed before the table rows are loaded, so the
                    // loaded rows include what this bake has already written.
                    DatabaseTableBase.CommitEditedTables(EtabsApi.SapModel);
                    matTable.LoadRowsFromDatabase();
                    double fUnit = options.lengthScale;
                    foreach (SAPSect sectT in sectsRHS)
                        {
                        TableRow pm = matTable.AddRow();
                        pm[StringTable.Lookup(58114)] = sectT.Name;
                        pm[StringTable.Lookup(58246)] = sectT.Material;
                        pm[StringTable.Lookup(58269)] = StringTable.Lookup(58263);
                        StructRHSProperties sect = sectT.mSectProps as StructRHSProperties;
                        // A near-zero tf is replaced by tw for the top thickness, and a near-zero
                        // tw by tf for the side walls. A NaN radius is written as 0.
                        double h = sect.h * fUnit, wTop = sect.b * fUnit, hT = (sect.tf < 0.00001 ? sect.tw : sect.tf) * fUnit;
                        double hB = (sect.tw < 0.00001 ? sect.tf : sect.tw) * fUnit, rRib = double.IsNaN(sect.r) ? 0 : sect.r * fUnit;
                        // With fUnit = 1000, h = 0.3, b = 0.2, tf = 0, tw = 0.01 and r = NaN, the
                        // row receives 300, 200, 10, 10 and 0, each formatted with ggBasic.ni.
                        pm[StringTable.Lookup(58286)] = h.ToString(ggBasic.ni);
                        pm[StringTable.Lookup(58283)] = wTop.ToString(ggBasic.ni);
                        pm[StringTable.Lookup(58280)] = hT.ToString(ggBasic.ni);
                        pm[StringTable.Lookup(58274)] = hB.ToString(ggBasic.ni);
                        pm[StringTable.Lookup(58316)] = rRib.ToString(ggBasic.ni);
                        }
                    // All RHS rows are written in one call before ApplyRibSection runs for each
                    // collected section.
                    matTable.WriteToDatabase(true);
                    foreach (SAPSect sectR in sectsRHS)
                        { sectR.ApplyRibSection(EtabsApi.SapModel, fUnit, options.forceScale); }
                    }
                // The hinges queued during the loop are applied together in a single call.
                delegateHinge.ApplyHinges(EtabsApi.SapModel);
                if (sectsHingeDefnsFiber.Count > 0)
                    {
                    // The deformation table is written before the general fiber definition table.
                    // The data table then receives only the definitions whose mDefinition is set.
                    if (sectsHingeDefnsFiberDef.Count > 0)
                        {
                        FiberDeformationHingeTable hingeDeformDefns = new FiberDeformationHingeTable(EtabsApi.SapModel);
                        hingeDeformDefns.WriteFiberDeformationHinges(sectsHingeDefnsFiberDef);
                        hingeDeformDefns.WriteToDatabase(true);
                        }
                    FiberHingeDefinitionTable hinges = new FiberHingeDefinitionTable(EtabsApi.SapModel);
                    hinges.WriteFiberHingeDefinitions(sectsHingeDefnsFiber, options.lengthScale);
                    hinges.WriteToDatabase(true);
                    List<SAPHingeDefinitionFiber> sectsHingeDefnsFiberAgg = sectsHingeDefnsFiber.Where(x => (x.mDefinition != null)).ToList();
                    if (sectsHingeDefnsFiberAgg.Count > 0)
                        {
                        FiberHingeDataTable hingeAgg = new FiberHingeDataTable(EtabsApi.SapModel);
                        hingeAgg.WriteFiberHingeData(sectsHingeDefnsFiberAgg, options.lengthScale);
                        hingeAgg.WriteToDatabase(true);
                        }
                    }
                if (sectsFPs.Count > 0)
                    { new FilledPipeTable(EtabsApi.SapModel).BakeFilledPipes(sectsFPs, options); }
                if (sectsFTs.Count > 0)
                    { new FilledTubeTable(EtabsApi.SapModel).BakeFilledTubes(sectsFTs, options); }
                // The rigid-zone section names collected in the loop are exported in one pass and
                // then finalised.
                if (rigidZone.Count > 0)
                    {
                    TableSyncCoordinator rigidZoneFactorsLateral = new TableSyncCoordinator(EtabsApi.SapModel);
                    rigidZoneFactorsLateral.ExportNames(rigidZone);
                    rigidZoneFactorsLateral.FinalizeExport();
                    }
                if (numSectFPs > 0)
                    {
                    options.summaryLog.Append(StringTable.Lookup(58306) + (numSectFPs).ToString());
                    }
                numSectFPs = 0;
                // Every non-null pier label is added, whatever its Status and whatever the BakeAll
                // setting.
                modNumSect = ModelRegistry.PierLabels.Last + 1;
                for (int j1 = 1; j1 < modNumSect; ++j1)
                    {
                    PierLabel label = ModelRegistry.PierLabels[j1];
                    if (label == null)
                        { continue; }
                    ++numSectFPs;
                    label.AddToModel(EtabsApi.SapModel);
                    }
                if (numSectFPs > 0)
                    { options.summaryLog.Append(StringTable.Lookup(58336) + (numSectFPs).ToString()); }
                numSectFPs = 0;
                modNumSect = ModelRegistry.SpandrelLabels.Last + 1;
                for (int k1 = 1; k1 < modNumSect; ++k1)
                    {
                    SpandrelLabel label = ModelRegistry.SpandrelLabels[k1];
                    if (label == null)
                        { continue; }
                    ++numSectFPs;
                    label.AddToModel(EtabsApi.SapModel);
                    }
                if (numSectFPs > 0)
                    { options.summaryLog.Append(StringTable.Lookup(58379) + (numSectFPs).ToString()); }
                numSectFPs = 0;
                // The point spring table is touched only when the registry holds at least one
                // entry. The logged count is whatever WritePointSpringProps returns.
                modNumSect = ModelRegistry.PointSprings.Last + 1;
                if (modNumSect > 1)
                    {
                    PointSpringTable mOrdO = new PointSpringTable(EtabsApi.SapModel);
                    mOrdO.LoadRowsFromDatabase();
                    numSectFPs = mOrdO.WritePointSpringProps(ModelRegistry.PointSprings, options.lengthScale, options.forceScale);
                    mOrdO.WriteToDatabase(true);
                    }
                if (numSectFPs > 0)
                    {
                    options.summaryLog.Append(StringTable.Lookup(58386) + (numSectFPs).ToString());
                    }
                List<SAPShell> areasOneWayWalls = new List<SAPShell>(), areasDecking = new List<SAPShell>();
                numSectFPs = 0;
                modNumSect = ModelRegistry.Props2D.Last + 1;
                for (int l1 = 1; l1 < modNumSect; ++l1)
                    {
                    SAPShell SAPSolid = ModelRegistry.Props2D[l1];
                    // Area properties use the same filter as sections. An area property already in
                    // the file is counted and logged, but it is not applied again.
                    if (SAPSolid == null || (!options.BakeAll && SAPSolid.Status != StructObj.STATUS.NEW))
                        { continue; }
                    string ss = SAPSolid.ToString();
                    if (ss == "")
                        { continue; }
                    ++numSectFPs;
                    if (options.detailLog != null)
                        { options.detailLog.Append(ss + StringTable.Lookup(58123)); }
                    if (existingArea.Contains(SAPSolid.Name))
                        { continue; }
                    // One-way membrane walls and non-solid-slab decks are still applied one at a
                    // time below. They are also kept for a batch pass by their own tables once all
                    // areas have been applied.
                    if (SAPSolid.mAreaType == SAPShell.AreaType.Wall && SAPSolid.mShellType == ShellType.Membrane && SAPSolid.mMembraneOneWayLoading)
                        { areasOneWayWalls.Add(SAPSolid); }
                    else if (SAPSolid.mAreaType == SAPShell.AreaType.Deck && SAPSolid.mDeckType != SAPShell.DECKPROPTYPE.Solid_Slab)
                        { areasDecking.Add(SAPSolid); }
                    if (SAPSolid is SAPAutoSelectWall spAW)
                        { spAW.WriteWallGroups(options.lengthScale, options.forceScale, pAddRemoveArea); }
                    else
                        { SAPSolid.ApplyToModel(EtabsApi.SapModel, options.lengthScale, options.forceScale); }
                    }
                if (areasOneWayWalls.Count > 0)
                    {
                    OneWayShellTable oneWaySpans = new OneWayShellTable(EtabsApi.SapModel);
                    oneWaySpans.MarkOneWayShells(areasOneWayWalls, options);
                    }
                if (areasDecking.Count > 0)
                    {
                    DeckShellTable decking = new DeckShellTable(EtabsApi.SapModel);
                    decking.FillDeckShells(areasDecking, options);
                    }
                // The two group tables filled by auto-select sections and walls are written only
                // here, after every section and area has been handled.
                pAddRemove.WriteToDatabase(false);
                pAddRemoveArea.WriteToDatabase(true);
                if (numSectFPs > 0)
                    { options.summaryLog.Append(StringTable.Lookup(58421) + (numSectFPs).ToString()); }
                }
            catch (Exception ex)
                { ggBasic.printMessage(StringTable.Lookup(58462) + ex.Message); }
            }
        /// <summary>
        /// Existing stories (when there are any) and registry levels are merged into one
        /// elevation-sorted list, which is written with SetStories. Every mapped spring row is then
        /// pointed at the top and base stories. Grid axes and grid lines are written next, through
        /// their tables, followed by grid planes. If the first grid table is not allowed, the
        /// method returns after the stories, and no grids or planes are written.
        /// </summary>
        private void BakeStoriesAndGrids(StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
            {
            int modNumPts = ModelRegistry.Levels.Last, numDone = 0;
            ETABSv1.cStory api = EtabsApi.SapModel.Story;
            double fUnit = options.lengthScale;
            List<BuildingStory> stories = new List<BuildingStory>();
            Dictionary<string, BuildingStory> storiesByName = new Dictionary<string, BuildingStory>();
            // Stories already in the model are read only when baking into an existing file or from
            // a template. Their elevations are divided by fUnit to bring them into registry units.
            if (!options.NewFile || !string.IsNullOrEmpty(options.TemplatePath))
                {
                int numObjects = 0;
                string[] sNamesP = new string[0];
                string[] sBelows = new string[0];
                double[] heights = new double[0];
                double[] sHeightP = new double[0];
                double[] sElevP = new double[0];
                bool[] bIsMasters = new bool[0];
                bool[] bSimMasters = new bool[0];
                api.GetStories(ref numObjects, ref sNamesP, ref sElevP, ref heights, ref bIsMasters, ref sBelows, ref bSimMasters, ref sHeightP);
                for (int i = 0; i < sNamesP.Length; i++)
                    {
                    string name = sNamesP[i];
                    double elevation = (sElevP[i]) / fUnit;
                    BuildingStory bs = new BuildingStory(0, name, elevation);
                    stories.Add(bs);
                    storiesByName[name] = bs;
                    }
                }
            // Levels are matched in two ways. A level with the same name as an existing story
            // overwrites that story's elevation. A level is then added only if no story lies
            // within 0.0001 of its elevation. For example, with an existing L2 at 3.0 and a
            // registry L2 at 3.5, the existing L2 moves to 3.5 and is matched, so it appears once.
            // A registry L3 at 3.0 next to an existing L1 at 3.0 is not added.
            for (int j = 1; j <= modNumPts; j++)
                {
                BuildingStory bs = ModelRegistry.Levels[j];
                if (bs != null)
                    {
                    BuildingStory existingStory;
                    if (storiesByName.TryGetValue(bs.Name, out existingStory))
                        { existingStory.mElevation = bs.mElevation; }
                    BuildingStory match = null;
                    foreach (BuildingStory story in stories)
                        {
                        if (Math.Abs(story.mElevation - bs.mElevation) < 0.0001)
                            {
                            match = story;
                            break;
                            }
                        }
                    if (match == null)
                        { stories.Add(bs); }
                    }
                }
            // At least two distinct elevations are needed: the lowest story becomes the base and
            // the highest the top.
            stories = stories.OrderBy(j => j.mElevation).ToList();
            if (stories.Count < 1)
                {
                ggBasic.printMessage(StringTable.Lookup(58852));
                }
            else if (stories.Count < 2)
                {
                ggBasic.printMessage(StringTable.Lookup(59125));
                }
            else
                {
                // The base story has an elevation slot but no name slot. For stories at 0, 3 and
                // 6, elevs holds all three scaled values, while names holds only the second and
                // third story names. The heights and flags stay at zero and false, and every
                // below-name is empty.
                string sBase = stories.First().Name, sTop = stories.Last().Name;
                string[] names = new string[stories.Count - 1];
                string[] sBelows = new string[stories.Count - 1];
                double[] elevs = new double[stories.Count];
                double[] heights = new double[stories.Count - 1];
                bool[] isMasters = new bool[stories.Count - 1];
                bool[] simMasters = new bool[stories.Count - 1];
                double[] simulatedH;
                for (int k1 = 0; k1 < stories.Count; k1++)
                    {
                    BuildingStory story = stories[k1];
                    elevs[k1] = story.mElevation * fUnit;
                    if (k1 > 0)
                        {
                        names[k1 - 1] = story.Name;
                        sBelows[k1 - 1] = "";
                        }
                    }
                simulatedH = new double[0];
                // A nonzero return from SetStories prints a message, but the rest of the method
                // still runs.
                if (api.SetStories(names, elevs, simulatedH, isMasters, sBelows, simMasters, heights) != 0)
                    { ggBasic.printMessage(StringTable.Lookup(53269)); }
                MappedSpringTable cPLabelsModT = new MappedSpringTable(EtabsApi.SapModel);
                cPLabelsModT.LoadRowsFromDatabase();
                // Every existing row of the mapped spring table gets the top and base story names
                // computed above.
                if (cPLabelsModT.Rows.Count > 0)
                    {
                    foreach (TableRow pair in cPLabelsModT.Rows)
                        {
                        pair[StringTable.Lookup(53305)] = sTop;
                        pair[StringTable.Lookup(53314)] = sBase;
                        }
                    cPLabelsModT.WriteToDatabase(true);
                    }
                }

            // Without this table, grids and grid planes are skipped entirely, while the stories
            // written above are kept.
            DefaultTable mOPH = new DefaultTable(EtabsApi.SapModel);
            if (factory.allowedTypes.Contains(mOPH.TableKey))
                {
                mOPH.LoadRowsFromDatabase();
                }
            else
                {
                ggBasic.printMessage(StringTable.Lookup(53337) + mOPH.TableName);
                return;
                }
            modNumPts = ModelRegistry.GridAxes.Last;
            HashSet<string> gridName = new HashSet<string>();
            List<SAPGridAxis> gridLabels = new List<SAPGridAxis>();
            // Only entries that cast to SAPGridAxis and pass the NEW/BakeAll filter are logged and
            // collected.
            for (int j1 = 1; j1 <= modNumPts; j1++)
                {
                SAPGridAxis gridNameLabel = ModelRegistry.GridAxes[j1] as SAPGridAxis;
                if (gridNameLabel == null || (gridNameLabel.Status != StructObj.STATUS.NEW && !options.BakeAll))
                    { continue; }
                ++numDone;
                string ss = gridNameLabel.ToString();
                if (options.detailLog != null)
                    { options.detailLog.Append(ss + StringTable.Lookup(53391)); }
                gridName.Add(gridNameLabel.Name);
                gridLabels.Add(gridNameLabel);
                }
            if (gridName.Count > 0)
                {
                // KeepRowsIn receives the name field and the set of axes being baked. The table is
                // then written once before the axes add their own rows, and written again to the
                // database afterwards.
                mOPH.KeepRowsIn(mOPH.GetField(StringTable.Lookup(53388)), gridName);
                mOPH.WriteTables();
                foreach (SAPGridAxis grid in gridLabels)
                    { grid.WriteToTable(EtabsApi.SapModel, options.lengthScale, mOPH); }
                mOPH.WriteToDatabase(true);
                }
            if (numDone > 0)
                { options.summaryLog.Append(StringTable.Lookup(53383) + (numDone).ToString()); }
            // numDone is not reset here, so the second summary entry includes the axes. With 2
            // axes and 5 lines, the entries read 2 and 7.
            if (gridName.Count > 0)
                {
                SelectionTable mOP = new SelectionTable(EtabsApi.SapModel);
                bool bSelLoaded = factory.allowedTypes.Contains(mOP.TableKey);
                if (bSelLoaded)
                    {
                    mOP.LoadRowsFromDatabase();
                    }
                else
                    {
                    ggBasic.printMessage(StringTable.Lookup(53949) + mOP.TableName);
                    }
                // This table is loaded only when it is available; when it is not, its rows and the
                // grid lines are skipped.
                if (bSelLoaded)
                    {
                    mOP.KeepRowsIn(mOP.GetField(StringTable.Lookup(53388)), gridName);
                    mOP.WriteToDatabase(true);
                    }
                modNumPts = ModelRegistry.GridLines.Last;
                HashSet<string> gridNameN = new HashSet<string>();
                for (int j2 = 1; j2 <= modNumPts; j2++)
                    {
                    SAPGridLine grid = ModelRegistry.GridLines[j2] as SAPGridLine;
                    // Every non-null grid line is written regardless of its Status, but none is
                    // written when the selection table was not allowed.
                    if (grid == null || !bSelLoaded)
                        { continue; }
                    ++numDone;
                    string ss = grid.ToString();
                    if (options.detailLog != null)
                        { options.detailLog.Append(ss + StringTable.Lookup(53391)); }
                    gridNameN.Add(grid.Name);
                    grid.WriteToTable(EtabsApi.SapModel, options.lengthScale, mOP);
                    }
                if (gridNameN.Count > 0)
                    {
                    mOP.KeepRowsIn(mOP.GetField(StringTable.Lookup(53995)), gridNameN);
                    mOP.WriteToDatabase(true);
                    }
                if (numDone > 0)
                    { options.summaryLog.Append(StringTable.Lookup(53992) + (numDone).ToString()); }
                }
            // Grid planes are written in one batch whenever the registry has any, independent of
            // the table checks above.
            modNumPts = ModelRegistry.GridPlanes.Last;
            if (modNumPts > 0)
                {
                List<StructGridPlane> grids = ModelRegistry.GridPlanes.OfType<StructGridPlane>().ToList();
                new GridPlaneTable(EtabsApi.SapModel).BakeGridPlanes(grids, options);
                }
            }
        /// <summary>
        /// Walks the Nodes registry with the same NEW/BakeAll filter as the other steps. Each node
        /// is logged and then applied with the octree, node collection and scales carried by
        /// options. The count is appended to the summary even when it is zero.
        /// </summary>
        private void BakeFrames(StructureAnalysisModel.BakeOptions options)
            {
            int modNumNodes = ModelRegistry.Nodes.Last + 1, numDone = 0;
            for (int k = 1; k < modNumNodes; ++k)
                {
                FrameSection node = ModelRegistry.Nodes[k];
                if (node == null || (node.Status != StructObj.STATUS.NEW && !options.BakeAll))
                    { continue; }
                ++numDone;
                string ss = node.ToString();
                if (options.detailLog != null)
                    { options.detailLog.Append(ss + StringTable.Lookup(51794)); }
                node.ApplyToModel(EtabsApi.SapModel, options.nodeOctree, options.nodes, options.lengthScale, options.forceScale);
                }
            options.summaryLog.Append(StringTable.Lookup(78741) + numDone.ToString());
            }
        /// <summary>
        /// Applies every non-null constraint in the registry, with no status filter and no count in
        /// the summary.
        /// </summary>
        private void BakeConstraints(StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
            {
            foreach (SAPConstraint sp in ModelRegistry.Constraints)
                {
                sp?.ApplyToModel(EtabsApi.SapModel);
                }
            }
        }
    }
