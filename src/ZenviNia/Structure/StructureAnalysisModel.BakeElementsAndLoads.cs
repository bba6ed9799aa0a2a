/*
 * Bakes the structure registry into an open ETABS model through its cSapModel API and database
 * tables, and defines the option and helper types that travel with a bake. BakeOptions carries
 * state through every bake method: the BakeAll filter, the length and force scales, and the detail
 * and summary logs. BakeFactory reads the model version once and collects the table keys that
 * later decide whether table-based load exports run. Most objects are created through per-object
 * API calls. Frame, area, spectrum, mass-source and load-set properties are instead gathered into
 * lists or table rows and written in one batch per table after the objects exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ETABSv1;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
namespace ZenviNia.Structure
{
	public partial class StructureAnalysisModel : StructureModel
	{
		/// <summary>
		/// Plain text holder for a title, subtitle and job number. Each starts as an empty string,
		/// so a getter returns null only if null was assigned.
		/// </summary>
		public class ModelInformation
		{
			private string titleText = "";

			private string subTitleText = "";

			private string jobNumberText = "";

			public string Title
			{
				get
				{
					return this.titleText;
				}
				set
				{
					this.titleText = value;
				}
			}

			public string SubTitle
			{
				get
				{
					return this.subTitleText;
				}
				set
				{
					this.subTitleText = value;
				}
			}

			public string JobNumber
			{
				get
				{
					return this.jobNumberText;
				}
				set
				{
					this.jobNumberText = value;
				}
			}
		}

		/// <summary>
		/// Conversion flags that all default to true. The internal fields can be set only from
		/// inside this assembly.
		/// </summary>
		public class ConvertToIfcOptions
		{
			internal bool convertFlag;

			public bool IgnoreDummyElements = true;

			public bool VerticalElementsAsColumns = true;

			public bool GenerateStructureAnalysis = true;

			public bool MergeAdjacentCurveElements = true;

			internal string outputFolder = "";

			internal string outputName = "";
		}

		/// <summary>
		/// Case- and whitespace-insensitive string map. Keys are lowercased and trimmed before
		/// ggBasic.ASCII is applied, and values are trimmed. A second AddEntry whose key normalizes
		/// to the same text overwrites the first value.
		/// </summary>
		internal class AsciiKeyMap
		{
			private Dictionary<string, string> entries = new Dictionary<string, string>();

			internal void AddEntry(string key, string value)
			{
				this.entries[ggBasic.ASCII(key.ToLower().Trim())] = value.Trim();
			}

			internal string Lookup(string name)
			{
				// The lookup key goes through the same lowercase, trim and ASCII steps as in
				// AddEntry, so " Beam" and "beam" reach the same entry.
				string key = ggBasic.ASCII(name.ToLower().Trim());
				string result = "";
				if (this.entries.TryGetValue(key, out result))
				{
					return result;
				}
				// On a miss the caller's name comes back unchanged, without trimming. For example,
				// Lookup(" Col ") with no match returns " Col ".
				return name;
			}
		}

		/// <summary>
		/// Settings and working state shared by all bake methods during one bake.
		/// </summary>
		public class BakeOptions
		{
			public bool SaveModelOnBake;

			private bool attachToInstanceValue;

			public LicenseLevel LicenseLevel;

			public SAPModelAutoMeshOptions FileAutoMeshOpts;

			public SAPModelPDeltaOptions FilePDeltaOpts;

			public bool PlaceInClipboard;

			private bool comBakeValue;

			/// <summary>
			/// Null by default, which turns off per-object logging. Each bake method appends an
			/// entry only when this builder exists.
			/// </summary>
			internal StringBuilder detailLog;

			internal StructureArray<StructNode> nodes;

			public bool AttachToInstance
			{
				get
				{
					return attachToInstanceValue;
				}
				set
				{
					attachToInstanceValue = value;
				}
			}

			public bool ComBake
			{
				get
				{
					return comBakeValue;
				}
				set
				{
					comBakeValue = value;
				}
			}

			public bool BakeAll = true;

			public bool NewFile = true;

			public string DocumentPath = "";

			public string TemplatePath = "";

			public string ApplicationPath = "";

			/// <summary>
			/// Receives the per-category counts that the bake methods append.
			/// </summary>
			internal StringBuilder summaryLog = new StringBuilder();

			/// <summary>
			/// Both scales are passed to element, table and load writers. The uniform load set
			/// values use forceScale / lengthScale².
			/// </summary>
			internal double lengthScale = 1.0;

			internal double forceScale = 1.0;

			internal ZenviNia.Geometry.NodeOctree nodeOctree = new ZenviNia.Geometry.NodeOctree(StructureModel.DesignModel.pointTol);

			public BakeOptions()
			{
				// The default node array is bound to no model; the internal constructor replaces
				// it with one bound to the model being baked.
				nodes = new StructureArray<StructNode>((StructureAnalysisModel)null);
			}

			/// <summary>
			/// Chains to the default constructor first, then replaces the node array and the
			/// summary log with fresh, model-bound ones.
			/// </summary>
			internal BakeOptions(StructureAnalysisModel model, bool withCom, bool newFile, bool bakeSelect, bool bakeAll)
				: this()
			{
				ComBake = withCom;
				nodes = new StructureArray<StructNode>(model);
				NewFile = newFile;
				BakeAll = bakeAll;
				summaryLog = new StringBuilder();
			}

			/// <summary>
			/// Copies settings but shares the same nodes array instance. If the source logs detail,
			/// a new empty detail builder is made, so logging stays on but the text is not copied.
			/// The summary log starts empty. SaveModelOnBake, LicenseLevel and nodeOctree are not
			/// copied; nodeOctree gets a new octree from its field initializer.
			/// </summary>
			public BakeOptions(BakeOptions options)
			{
				ComBake = options.ComBake;
				PlaceInClipboard = options.PlaceInClipboard;
				NewFile = options.NewFile;
				BakeAll = options.BakeAll;
				if (options.detailLog != null)
				{
					detailLog = new StringBuilder();
				}
				summaryLog = new StringBuilder();
				DocumentPath = options.DocumentPath;
				TemplatePath = options.TemplatePath;
				nodes = options.nodes;
				AttachToInstance = options.AttachToInstance;
				lengthScale = options.lengthScale;
				forceScale = options.forceScale;
				FileAutoMeshOpts = options.FileAutoMeshOpts;
				FilePDeltaOpts = options.FilePDeltaOpts;
				ApplicationPath = options.ApplicationPath;
			}
		}

		public enum UNITS
		{
			lb_in_F,

			lb_ft_F,

			kip_in_F,

			kip_ft_F,

			kN_mm_C,

			kN_m_C,

			kgf_mm_C,

			kgf_m_C,

			N_mm_C,

			N_m_C,

			Ton_mm_C,

			Ton_m_C,

			kN_cm_C,

			kgf_cm_C,

			N_cm_C,

			Ton_cm_C
		}

		internal enum ModelMode
		{
			Unspecified,

			Primary,

			Secondary
		}

		/// <summary>
		/// Holds per-model facts that bake methods consult.
		/// </summary>
		public class BakeFactory
		{
			internal double modelVersion;

			internal string modelVersionName = "";

			internal HashSet<string> allowedTypes = new HashSet<string>();

			public BakeFactory(cSapModel model)
			{
				modelVersion = ParseVersion(model, out modelVersionName);
				// Only models of version 23.0 or later fill allowedTypes. For older models the set
				// stays empty, so BakeLoadPatternsAndLoads skips both the seismic and the wind
				// table and prints a message for each.
				if (modelVersion >= 23.0)
				{
					ModelHelper.TryGetPointNames(model, modelVersion, out allowedTypes);
				}
			}
		}

		/// <summary>
		/// Runs once, before the type's first use. FirstSetting, FifthSetting and LicenseKey
		/// receive the same lookup. EtabsApi starts null, yet every bake method dereferences it, so
		/// it must be assigned before any bake.
		/// </summary>
		static StructureAnalysisModel()
		{
			FirstSetting = StringTable.Lookup(79758);
			SaveFileExtension = StringTable.Lookup(79747);
			DefaultModelFolder = StringTable.Lookup(79768);
			FourthSetting = StringTable.Lookup(79802);
			FifthSetting = StringTable.Lookup(79758);
			LicenseKey = StringTable.Lookup(79758);
			SapVersion = "";
			EtabsApi = null;
			EighthSetting = StringTable.Lookup(79828);
		}

		/// <summary>
		/// Bakes registry elements and then areas. Frame- and area-level extras (hinges, auto mesh,
		/// rigid zones, lateral bracing, edge releases) are queued during the object loop and
		/// written afterwards, one table at a time, so each table is loaded and committed once.
		/// </summary>
		private void BakeElements(BakeOptions a, BakeFactory f)
		{
			FrameHingeAssignTable hingeTable = new FrameHingeAssignTable(EtabsApi.SapModel);
			bool flag = false;
			List<SAPFrame> list = new List<SAPFrame>();
			List<SAPFrame> list2 = new List<SAPFrame>();
			List<SAPFrame> list3 = new List<SAPFrame>();
			// Registry slots run from 1 to Last inclusive; slot 0 is not visited and null slots
			// are skipped.
			int last = ModelRegistry.Elements2.Last + 1;
			int num4 = 0;
			for (int i = 1; i < last; i++)
			{
				StructElem structElem = ModelRegistry.Elements2[i];
				// INTERNAL objects are always baked; any other status is baked only when BakeAll
				// is set.
				if (structElem == null || (structElem.Status != StructObj.STATUS.INTERNAL && !a.BakeAll))
				{
					continue;
				}
				num4++;
				string text = structElem.ToString();
				if (a.detailLog != null)
				{
					a.detailLog.Append(text + StringTable.Lookup(78758));
				}
				// Extras are queued only for frames whose BakeToModel returned true. Other element
				// types and failed frames get no table rows.
				if (structElem.BakeToModel(EtabsApi.SapModel, a, f) && structElem is SAPFrame sAPFrame)
				{
					if (sAPFrame.HingeAssignments.Count > 0)
					{
						// Hinge rows go into the table per frame as they are found. The flag
						// records that at least one row exists, so the commit after the loop runs
						// only then.
						hingeTable.WriteHingeAssignments(sAPFrame, sAPFrame.HingeAssignments, a.lengthScale);
						flag = true;
					}
					if (sAPFrame.LateralBracings.Count > 0)
					{
						list3.Add(sAPFrame);
					}
					if (sAPFrame.EndOffsets != null && sAPFrame.EndOffsets.AutoOffset)
					{
						list2.Add(sAPFrame);
					}
					if (sAPFrame.mAutoMesh != null)
					{
						list.Add(sAPFrame);
					}
				}
			}
			a.summaryLog.Append(StringTable.Lookup(78755) + num4.ToString());
			if (flag)
			{
				hingeTable.WriteToDatabase(true);
			}
			if (list.Count > 0)
			{
				// The table is reloaded before rows are written, so the new rows are combined with
				// what the model already holds.
				FrameAutoMeshTable autoMeshTable = new FrameAutoMeshTable(EtabsApi.SapModel);
				autoMeshTable.ReloadTables(false);
				foreach (SAPFrame item in list)
				{
					autoMeshTable.WriteAutoMesh(item);
				}
				autoMeshTable.WriteToDatabase(true);
			}
			if (list2.Count > 0)
			{
				FrameRigidZoneTable rigidZoneTable = new FrameRigidZoneTable(EtabsApi.SapModel);
				rigidZoneTable.ReloadTables(false);
				foreach (SAPFrame item2 in list2)
				{
					rigidZoneTable.WriteRigidZone(item2);
				}
				rigidZoneTable.WriteToDatabase(true);
			}
			if (list3.Count > 0)
			{
				// Each bracing goes to the dual table when UniformBracing is set and to the plain
				// table otherwise. The dual table is committed before the plain one.
				FrameLateralBracingDualTable dualBracingTable = new FrameLateralBracingDualTable(EtabsApi.SapModel);
				dualBracingTable.LoadRowsFromDatabase();
				FrameLateralBracingTable bracingTable = new FrameLateralBracingTable(EtabsApi.SapModel);
				bracingTable.LoadRowsFromDatabase();
				foreach (SAPFrame item3 in list3)
				{
					foreach (SAPFrameLateralBracing lateralBracing in item3.LateralBracings)
					{
						if (lateralBracing.UniformBracing)
						{
							dualBracingTable.WriteDualLateralBracing(item3, lateralBracing, a.lengthScale);
						}
						else
						{
							bracingTable.WriteLateralBracing(item3, lateralBracing, a.lengthScale);
						}
					}
				}
				dualBracingTable.WriteToDatabase(false);
				bracingTable.WriteToDatabase(true);
			}
			List<SAPArea> list4 = new List<SAPArea>();
			List<SAPArea> list5 = new List<SAPArea>();
			// num4 is not reset here, so the area summary reports frames plus areas. For example,
			// 4 elements and 3 areas give 4 in the first summary and 7 in the second.
			last = ModelRegistry.Areas.Last + 1;
			for (int j = 1; j < last; j++)
			{
				SAPArea sAPArea = ModelRegistry.Areas[j];
				if (sAPArea == null || (sAPArea.Status != StructObj.STATUS.INTERNAL && !a.BakeAll))
				{
					continue;
				}
				num4++;
				if (a.detailLog != null)
				{
					a.detailLog.Append(sAPArea.ToString() + StringTable.Lookup(78758));
				}
				// Unlike frames, areas are queued for auto mesh and edge releases whatever
				// BakeToModel returns.
				sAPArea.BakeToModel(EtabsApi.SapModel, a, f);
				if (sAPArea.mAutoMesh != null)
				{
					list4.Add(sAPArea);
				}
				if (sAPArea.EdgeReleases.Count > 0)
				{
					list5.Add(sAPArea);
				}
			}
			a.summaryLog.Append(StringTable.Lookup(78799) + num4.ToString());
			// Struct lists are added after all elements and areas are baked, and before the area
			// auto-mesh and edge-release tables are written.
			BakeStructLists(a);
			if (list4.Count > 0)
			{
				AreaAutoMeshTable areaAutoMeshTable = new AreaAutoMeshTable(EtabsApi.SapModel);
				areaAutoMeshTable.ReloadTables(false);
				foreach (SAPArea item4 in list4)
				{
					areaAutoMeshTable.AddAutoMeshRow(item4);
				}
				areaAutoMeshTable.WriteToDatabase(true);
			}
			if (list5.Count > 0)
			{
				AreaEdgeReleaseTable edgeReleaseTable = new AreaEdgeReleaseTable(EtabsApi.SapModel);
				edgeReleaseTable.ReloadTables(false);
				foreach (SAPArea item5 in list5)
				{
					edgeReleaseTable.AddEdgeReleaseRows(item5);
				}
				edgeReleaseTable.WriteToDatabase(true);
			}
		}

		private void BakePlaceholder(BakeOptions a, BakeFactory f)
		{
		}

		/// <summary>
		/// Makes no model calls. It counts lines and planes that pass the INTERNAL/BakeAll filter,
		/// optionally logs each, and appends a summary line only for a non-zero count.
		/// </summary>
		private void BakeLinesAndAreas(BakeOptions a)
		{
			int last = ModelRegistry.Lines.Last + 1;
			int num3 = 0;
			for (int i = 1; i < last; i++)
			{
				StructLine structLine = ModelRegistry.Lines[i];
				if (structLine != null && (structLine.Status == StructObj.STATUS.INTERNAL || a.BakeAll))
				{
					num3++;
					string text = structLine.ToString();
					if (a.detailLog != null)
					{
						a.detailLog.Append(text + StringTable.Lookup(78864));
					}
				}
			}
			if (num3 > 0)
			{
				a.summaryLog.Append(StringTable.Lookup(78890) + num3.ToString());
			}
			num3 = 0;
			last = ModelRegistry.Planes.Last + 1;
			for (int j = 1; j < last; j++)
			{
				StructArea structArea = ModelRegistry.Planes[j];
				if (structArea != null && (structArea.Status == StructObj.STATUS.INTERNAL || a.BakeAll))
				{
					num3++;
					string text2 = structArea.ToString();
					if (a.detailLog != null)
					{
						a.detailLog.Append(text2 + StringTable.Lookup(78864));
					}
				}
			}
			if (num3 > 0)
			{
				a.summaryLog.Append(StringTable.Lookup(78905) + num3.ToString());
			}
		}

		/// <summary>
		/// Adds every list that passes the filter to the model. The loop's &lt;= Last covers the
		/// same 1..Last range as the other registry loops.
		/// </summary>
		private void BakeStructLists(BakeOptions a)
		{
			int last = ModelRegistry.Lists.Last;
			int num3 = 0;
			for (int i = 1; i <= last; i++)
			{
				ZenviNia.Structure.StructLists.StructList structList = ModelRegistry.Lists[i];
				if (structList != null && (structList.Status == StructObj.STATUS.INTERNAL || a.BakeAll))
				{
					num3++;
					string text = structList.ToString();
					if (a.detailLog != null)
					{
						a.detailLog.Append(text + StringTable.Lookup(78953));
					}
					structList.AddToModel(EtabsApi.SapModel);
				}
			}
			if (num3 > 0)
			{
				a.summaryLog.Append(StringTable.Lookup(79076) + num3.ToString());
			}
		}

		/// <summary>
		/// Writes response spectrum functions, then mass sources, then load cases, then
		/// combinations. One counter is shared by mass sources and load cases, and reset before
		/// combinations.
		/// </summary>
		private void BakeLoadCasesAndSpectra(BakeOptions a)
		{
			int num4 = 0;
			// Spectra are split by runtime type, and each type is exported into its own table.
			// Spectra of any other type are not written here.
			List<SAPResponseSpectrumEuroCode8> ostfsEC = ModelRegistry.ResponseSpectra.OfType<SAPResponseSpectrumEuroCode8>().ToList();
			List<SAPResponseSpectrumNZ1170> ostfsSNZ = ModelRegistry.ResponseSpectra.OfType<SAPResponseSpectrumNZ1170>().ToList();
			List<SAPResponseSpectrumUserDefined> ostfsUD = ModelRegistry.ResponseSpectra.OfType<SAPResponseSpectrumUserDefined>().ToList();
			if (ostfsEC.Count > 0)
			{
				MappedFrameTable euroCodeTable = new MappedFrameTable(EtabsApi.SapModel);
				euroCodeTable.LoadRowsFromDatabase();
				foreach (SAPResponseSpectrumEuroCode8 item in ostfsEC)
				{
					item.ExportEuroCode8(euroCodeTable);
				}
				euroCodeTable.WriteToDatabase(true);
			}
			if (ostfsSNZ.Count > 0)
			{
				MappedPierTable nzTable = new MappedPierTable(EtabsApi.SapModel);
				nzTable.LoadRowsFromDatabase();
				foreach (SAPResponseSpectrumNZ1170 item2 in ostfsSNZ)
				{
					item2.ExportNZ1170(nzTable);
				}
				nzTable.WriteToDatabase(true);
			}
			if (ostfsUD.Count > 0)
			{
				MappedSpandrelTable userDefinedTable = new MappedSpandrelTable(EtabsApi.SapModel);
				userDefinedTable.LoadRowsFromDatabase();
				foreach (SAPResponseSpectrumUserDefined item3 in ostfsUD)
				{
					item3.ExportFunctionItems(userDefinedTable);
				}
				userDefinedTable.WriteToDatabase(true);
			}
			int num5 = 0;
			string[] ExistingLoadCaseNames = new string[0];
			// Existing case names are lowercased so duplicate checks against the model ignore
			// case.
			EtabsApi.SapModel.LoadCases.GetNameList(ref num5, ref ExistingLoadCaseNames);
			HashSet<string> hashSet = new HashSet<string>();
			HashSet<string> hashSet2 = new HashSet<string>();
			foreach (string item4 in ExistingLoadCaseNames)
			{
				hashSet.Add(item4.ToLower());
			}
			int last = ModelRegistry.MassSources.Last + 1;
			// Rows are loaded and then cleared, so only the rows added below are written back.
			AnalysisOptionsTable massSourceTable = new AnalysisOptionsTable(EtabsApi.SapModel);
			massSourceTable.LoadRowsFromDatabase();
			massSourceTable.ClearRows();
			for (int j = 1; j < last; j++)
			{
				SAPMassSource sAPMassSource = ModelRegistry.MassSources[j];
				if (sAPMassSource == null)
				{
					continue;
				}
				try
				{
					string text = sAPMassSource.ToString();
					// An object whose ToString is empty is skipped without logging or counting.
					if (!(text != ""))
					{
						continue;
					}
					if (a.detailLog != null)
					{
						a.detailLog.Append(text + StringTable.Lookup(79115));
					}
					// Mass sources are deduplicated by lowercased name within this run, and the
					// first one wins. For "MS1" followed by "ms1", only "MS1" is written and
					// counted.
					if (!hashSet2.Contains(sAPMassSource.Name.ToLower()))
					{
						hashSet2.Add(sAPMassSource.Name.ToLower());
						sAPMassSource.WriteMassSourceTable(massSourceTable, a.lengthScale, a.forceScale);
						num4++;
					}
				}
				catch (Exception ex)
				{
					// A failure is printed and the loop moves on to the next source.
					ggBasic.printMessage(StringTable.Lookup(79129) + sAPMassSource.Name.ToString() + StringTable.Lookup(79181) + ex.Message);
				}
			}
			// The table is committed whenever the registry has any slot past 0, even if every slot
			// was null or skipped.
			if (last > 1)
			{
				massSourceTable.WriteToDatabase(true);
			}
			// num4 keeps growing through the load-case loop. With 2 mass sources and 3 new cases,
			// the two summaries read 2 and 5.
			if (num4 > 0)
			{
				a.summaryLog.Append(StringTable.Lookup(79179) + num4.ToString());
			}
			List<SAPLoadCase> list = new List<SAPLoadCase>();
			List<SAPLoadCaseResponseSpectrum> list2 = new List<SAPLoadCaseResponseSpectrum>();
			EigenLoadCaseTable eigenTable = new EigenLoadCaseTable(EtabsApi.SapModel);
			RitzLoadCaseTable ritzTable = new RitzLoadCaseTable(EtabsApi.SapModel);
			last = ModelRegistry.LoadCases.Last + 1;
			for (int k = 1; k < last; k++)
			{
				SAPLoadCase sAPLoadCase = ModelRegistry.LoadCases[k];
				if (sAPLoadCase == null)
				{
					continue;
				}
				try
				{
					string text2 = sAPLoadCase.ToString();
					if (!(text2 != ""))
					{
						continue;
					}
					// EXTERNAL cases are skipped before logging. A case whose name already exists
					// in the model, or appeared earlier in this loop, is logged but not added.
					if (sAPLoadCase.Status == StructObj.STATUS.EXTERNAL)
					{
						continue;
					}
					if (a.detailLog != null)
					{
						a.detailLog.Append(text2 + StringTable.Lookup(79115));
					}
					string caseName = sAPLoadCase.Name.ToLower();
					if (hashSet.Contains(caseName))
					{
						continue;
					}
					hashSet.Add(caseName);
					// Modal eigen and Ritz cases become table rows. Response spectrum cases are
					// held for last, and all other cases are added through the API after the loop.
					if (sAPLoadCase is SAPLoadCaseModalEigen sAPLoadCaseModalEigen)
					{
						eigenTable.WriteEigenLoadCase(sAPLoadCaseModalEigen, DatabaseTableBase.EditMode.Add);
					}
					else if (sAPLoadCase is SAPLoadCaseModalRitz loadCase)
					{
						ritzTable.WriteRitzLoadCase(loadCase, DatabaseTableBase.EditMode.Add);
					}
					else if (sAPLoadCase is SAPLoadCaseResponseSpectrum item5)
					{
						list2.Add(item5);
					}
					else
					{
						list.Add(sAPLoadCase);
					}
					num4++;
				}
				catch (Exception ex2)
				{
					ggBasic.printMessage(StringTable.Lookup(79190) + sAPLoadCase.Name.ToString() + StringTable.Lookup(79181) + ex2.Message);
				}
			}
			// Order: general cases first, then the eigen and Ritz tables, then response spectrum
			// cases. Changing it changes which cases already exist when each later one is added.
			foreach (SAPLoadCase item6 in list)
			{
				try
				{
					item6.AddToModel(EtabsApi.SapModel, a.lengthScale);
				}
				catch (Exception ex3)
				{
					ggBasic.printMessage(StringTable.Lookup(79190) + item6.Name.ToString() + StringTable.Lookup(79181) + ex3.Message);
				}
			}
			if (eigenTable.Rows.Count > 0)
			{
				eigenTable.WriteToDatabase(true);
			}
			if (ritzTable.Rows.Count > 0)
			{
				ritzTable.WriteToDatabase(true);
			}
			// These calls have no try/catch, so an exception here leaves the method before the
			// combinations are written.
			foreach (SAPLoadCaseResponseSpectrum item7 in list2)
			{
				item7.AddToModel(EtabsApi.SapModel, a.lengthScale);
			}
			if (num4 > 0)
			{
				a.summaryLog.Append(StringTable.Lookup(79227) + num4.ToString());
			}
			last = ModelRegistry.LoadCombinations.Last + 1;
			// The counter restarts, so the combination summary counts combinations only.
			// Combinations get no name deduplication.
			num4 = 0;
			for (int l = 1; l < last; l++)
			{
				StructLoadCaseCombination structLoadCaseCombination = ModelRegistry.LoadCombinations[l];
				if (structLoadCaseCombination == null)
				{
					continue;
				}
				try
				{
					if (structLoadCaseCombination.Status == StructObj.STATUS.EXTERNAL)
					{
						continue;
					}
					string text3 = structLoadCaseCombination.ToString();
					if (!(text3 != ""))
					{
						continue;
					}
					if (a.detailLog != null)
					{
						a.detailLog.Append(text3 + StringTable.Lookup(79115));
					}
					structLoadCaseCombination.AddToModel(EtabsApi.SapModel);
					num4++;
				}
				catch (Exception ex4)
				{
					ggBasic.printMessage(StringTable.Lookup(79240) + structLoadCaseCombination.ToString() + StringTable.Lookup(79181) + ex4.Message);
				}
			}
			if (num4 > 0)
			{
				a.summaryLog.Append(StringTable.Lookup(79275) + num4.ToString());
			}
		}

		/// <summary>
		/// Writes load patterns (seismic and wind through tables, others through the API), then
		/// uniform load sets and their area assignments, then the individual loads.
		/// </summary>
		private void BakeLoadPatternsAndLoads(BakeOptions a, BakeFactory f)
		{
			int num = 0;
			int num2 = 0;
			string[] ExistingLoadPatternNames = new string[0];
			// Existing pattern names are lowercased into a set that also collects the names added
			// in this run.
			EtabsApi.SapModel.LoadPatterns.GetNameList(ref num2, ref ExistingLoadPatternNames);
			HashSet<string> hashSet = new HashSet<string>();
			foreach (string item in ExistingLoadPatternNames)
			{
				hashSet.Add(item.ToLower());
			}
			MappedLoadTable seismicTable = new MappedLoadTable(EtabsApi.SapModel);
			seismicTable.LoadRowsFromDatabase();
			seismicTable.ClearRows();
			MappedStoryTable windTable = new MappedStoryTable(EtabsApi.SapModel);
			windTable.LoadRowsFromDatabase();
			windTable.ClearRows();
			foreach (SAPLoadPattern item2 in (IEnumerable<SAPLoadPattern>)ModelRegistry.LoadPatterns)
			{
				// Null, Auto and EXTERNAL patterns are skipped without counting.
				if (item2 == null || item2.Auto || item2.Status == StructObj.STATUS.EXTERNAL)
				{
					continue;
				}
				string text = item2.ToString();
				if (!string.IsNullOrEmpty(text))
				{
					num++;
					if (a.detailLog != null)
					{
						a.detailLog.Append(text + StringTable.Lookup(79520));
					}
					// A pattern already in the model is not re-created. Its point forces, frame
					// distributed and point loads and area uniform loads are cleared, and its
					// self-weight multiplier is reset. The selection is then cleared.
					if (hashSet.Contains(item2.Name.ToLower()))
					{
						if (item2.Status != StructObj.STATUS.EXTERNAL)
						{
							// Every object is selected first, so the SelectedObjects deletes act
							// on all objects.
							EtabsApi.SapModel.SelectObj.All(false);
							EtabsApi.SapModel.PointObj.DeleteLoadForce("", item2.Name, eItemType.SelectedObjects);
							EtabsApi.SapModel.LoadPatterns.SetSelfWTMultiplier(item2.Name, item2.mSelfWeightMltpr);
							EtabsApi.SapModel.FrameObj.DeleteLoadDistributed("", item2.Name, eItemType.SelectedObjects);
							EtabsApi.SapModel.FrameObj.DeleteLoadPoint("", item2.Name, eItemType.SelectedObjects);
							EtabsApi.SapModel.AreaObj.DeleteLoadUniform("", item2.Name, eItemType.SelectedObjects);
						}
						EtabsApi.SapModel.SelectObj.ClearSelection();
						continue;
					}
					hashSet.Add(item2.Name.ToLower());
					// Seismic and wind user patterns only add rows here; their tables are written
					// after the loop.
					if (item2 is SAPLoadPatternAutoSeismicUser autoSeismicPattern)
					{
						autoSeismicPattern.ExportLoadsets(seismicTable, a.lengthScale, a.forceScale);
					}
					else if (item2 is SAPLoadPatternAutoWindUser autoWindPattern)
					{
						autoWindPattern.ExportLoadsets(windTable, a.lengthScale, a.forceScale);
					}
					else
					{
						item2.AddToModel(EtabsApi.SapModel, a.lengthScale);
					}
				}
			}
			// A table is written only when its key is in BakeFactory.allowedTypes and it has rows.
			// If the key is missing, a message naming the table is printed instead.
			if (f.allowedTypes.Contains(seismicTable.TableKey))
			{
				if (seismicTable.Rows.Count > 0)
				{
					seismicTable.WriteTables();
				}
			}
			else
			{
				ggBasic.printMessage(StringTable.Lookup(79557) + seismicTable.TableName);
			}
			if (f.allowedTypes.Contains(windTable.TableKey))
			{
				if (windTable.Rows.Count > 0)
				{
					windTable.WriteTables();
				}
			}
			else
			{
				ggBasic.printMessage(StringTable.Lookup(79557) + windTable.TableName);
			}
			// Commits the edited tables in one step after both exports.
			DatabaseTableBase.CommitEditedTables(EtabsApi.SapModel);
			if (num > 0)
			{
				a.summaryLog.Append(StringTable.Lookup(79612) + num.ToString());
			}
			num = 0;
			ShellSectionTable assignTable = null;
			int last = ModelRegistry.UniformLoadSets.Last + 1;
			bool flag = last > 0;
			if (flag)
			{
				ProjectInfoTable loadSetTable = new ProjectInfoTable(EtabsApi.SapModel);
				loadSetTable.LoadRowsFromDatabase();
				loadSetTable.ClearRows();
				// Converts a load per area. For example, forceScale 1000 and lengthScale 1000 give
				// 1000 / 1000 / 1000 = 0.001, so a value of 5 is written as 0.005.
				double num4 = a.forceScale / a.lengthScale / a.lengthScale;
				for (int i = 0; i < last; i++)
				{
					SAPUniformLoadSet sAPUniformLoadSet = ModelRegistry.UniformLoadSets[i];
					if (sAPUniformLoadSet == null)
					{
						continue;
					}
					foreach (SAPUniformLoadSet.PatternAndLoad item3 in sAPUniformLoadSet.PatternValues)
					{
						TableRow row = loadSetTable.AddRow();
						row[StringTable.Lookup(79618)] = sAPUniformLoadSet.Name;
						// The pattern name is found by the stored pattern index through getByID.
						row[StringTable.Lookup(79640)] = ModelRegistry.LoadPatterns.getByID(item3.LoadPatternIndex).Name;
						row[StringTable.Lookup(79657)] = (item3.LoadValue * num4).ToString(ggBasic.niDOT);
					}
				}
				if (loadSetTable.Rows.Count > 0)
				{
					loadSetTable.WriteToDatabase(true);
				}
				// The assignment table is created only inside this branch; the load loop adds
				// assignment rows to it.
				assignTable = new ShellSectionTable(EtabsApi.SapModel);
				assignTable.LoadRowsFromDatabase();
				assignTable.ClearRows();
			}
			last = ModelRegistry.Loads.Last + 1;
			for (int j = 1; j < last; j++)
			{
				StructLoad structLoad = ModelRegistry.Loads[j];
				// Loads use the same INTERNAL/BakeAll filter as elements.
				if (structLoad == null || (structLoad.Status != StructObj.STATUS.INTERNAL && !a.BakeAll))
				{
					continue;
				}
				string text2 = structLoad.ToString();
				if (a.detailLog != null)
				{
					a.detailLog.Append(text2 + StringTable.Lookup(79520));
				}
				// A load-set assignment becomes an area/load-set row. All other loads are added
				// through the API, and they are counted only when AddToModel returns true.
				if (structLoad is SAPUniformLoadSetAssign sAPUniformLoadSetAssign)
				{
					TableRow row2 = assignTable.AddRow();
					row2[StringTable.Lookup(79679)] = ModelRegistry.Areas.getByID(sAPUniformLoadSetAssign.mAppliedTo).Name;
					row2[StringTable.Lookup(79668)] = ModelRegistry.UniformLoadSets.getByID(sAPUniformLoadSetAssign.mLoadSet).Name;
					num++;
				}
				else if (structLoad.AddToModel(EtabsApi.SapModel, a.lengthScale, a.forceScale))
				{
					num++;
				}
				else
				{
					ggBasic.printMessage(StringTable.Lookup(79692) + structLoad.ToString());
				}
			}
			if (flag && assignTable.Rows.Count > 0)
			{
				assignTable.WriteToDatabase(false);
			}
			if (num > 0)
			{
				a.summaryLog.Append(StringTable.Lookup(79702) + num.ToString());
			}
		}
	}
}
