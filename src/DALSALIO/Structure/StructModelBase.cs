/*
 * Holds one structural model in mData and works with it in three ways: it draws the model's nodes,
 * elements, areas, lines, grids and result sections into the active Rhino document; it shows,
 * hides or selects Rhino objects that carry the model's user string according to a StructList; and
 * it exchanges the model with ETABS through the static mEtabs session or exports it to IFC. Text
 * lines enter through ImportModel or ImportFile, go to LoadModel, are parsed into mData by
 * ParseDataLines, and are then drawn by DrawModel. Most loops walk mData collections from index 1
 * to qqn, or to Last for isd, and skip empty slots. The static mOptions, mLayers, mReader and
 * mEtabs are shared by all instances, and the constructor replaces the shared options and reader.
 * DrawModel, RedrawConnected and LoadModel switch off the GGRhinoUtil event watcher while they
 * work, and switch it back on only if it was on before.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using ZenviNia.GGRhino;
using StructElem = ZenviNia.Structure.Elements.StructElem;
using StructPropSec = ZenviNia.Structure.Props.StructPropSec;
using StructList = ZenviNia.Structure.StructLists.StructList;
using StructListType = ZenviNia.Structure.StructLists.StructListType;
namespace ZenviNia.Structure
{
	public class StructModelBase
	{
		/// <summary>
		/// Shared by all instances. The constructor first reads pointTol from the current options
		/// and then replaces them with a fresh StructDocOptions, so options set before a new model
		/// is created are reset.
		/// </summary>
		internal static StructDocOptions mOptions = new StructDocOptions();
		/// <summary>
		/// Static layer helper shared by all instances. ResetModel clears its ive flag, and
		/// RedrawConnected calls ivg whenever that flag is false.
		/// </summary>
		internal static acr mLayers = new acr();
		/// <summary>
		/// Each constructor replaces this with a new ao. ImportModel, ImportFile, ParseObject and
		/// ParseDataLines read or split lines through it.
		/// </summary>
		internal static an mReader;
		internal static string mTitle = StringTable.Get(11445);
		internal static string mSubtitle = StringTable.Get(11441);
		internal static string mVersion = StringTable.Get(11452);
		internal static string mDataFileName = StringTable.Get(11472);
		/// <summary>
		/// mLayerName and mUserStringKey use the same table entry as mTitle. mUserStringKey is the
		/// user-string key that ShowStructObjects, ApplyList and LoadModel look for on Rhino
		/// objects.
		/// </summary>
		internal static string mLayerName = StringTable.Get(11445);
		internal static string mUserStringKey = StringTable.Get(11445);
		/// <summary>
		/// Backing field for mCatalogue. It stays null until the first read of mCatalogue or a call
		/// to resetCatalogue.
		/// </summary>
		private static ZenviNia.SectionCatalogue.StructCatalogueCollection mCatalogueInstance = null;
		/// <summary>
		/// One ETABS session shared by all instances. StartEtabs fills it, CloseEtabs clears it
		/// after a clean exit, and BakeToEtabs drops it when Unhide throws.
		/// </summary>
		internal static ETABSv1.cOAPI mEtabs = null;
		internal aed mHistory = new aed(new List<aeb>(0), false);
		internal acu mTools = new acu();
		internal bool mUsePrefixedNames = true;
		internal bool mTemplate;
		internal bool mWriteToClipboard;
		internal double mNodeTol = 0.005;
		internal acp mData;
		/// <summary>
		/// Cosine of a small angle tolerance. The constructor sets the same value again.
		/// </summary>
		internal double mCosAngleTol = Math.Cos(0.017453292519943295);
		/// <summary>
		/// The constructor overwrites this with mOptions.pointTol when the shared options exist.
		/// </summary>
		internal double mPointTol = 0.001;
		internal double mAngleTol = 0.08726646259971647;
		internal bool mEnabled = true;
		internal int mStartId = 1;
		/// <summary>
		/// Starts with all 64 bits set.
		/// </summary>
		internal ulong mMask = 18446744073709551615uL;
		/// <summary>
		/// StartEtabs, RunDesign and BakeToEtabs cast this directly to ETABSv1.eUnits, so the cast
		/// maps by the enums' integer values. ExtractResults picks its unit labels from it.
		/// </summary>
		internal SAPModel.UNITS mUnits = SAPModel.UNITS.kN_m_C;
		internal bool mUpdateView = true;
		internal double mScale = 1.0;
		/// <summary>
		/// ExportIfc fills this from the entity map file, keyed by lower-cased, trimmed names, and
		/// clears it at the start of each export.
		/// </summary>
		internal Dictionary<string, string> mAttributesMapping = new Dictionary<string, string>();
		/// <summary>
		/// ExportIfc fills this from the type map file, with the same key rules as
		/// mAttributesMapping.
		/// </summary>
		internal Dictionary<string, string> mEntitiesMapping = new Dictionary<string, string>();
		/// <summary>
		/// Discards the cached catalogue. Later reads of mCatalogue return the new instance created
		/// here.
		/// </summary>
		public static void resetCatalogue()
		{
			mCatalogueInstance = new ZenviNia.SectionCatalogue.StructCatalogueCollection();
		}
		/// <summary>
		/// Creates the catalogue on first read and returns the same instance until resetCatalogue
		/// replaces it.
		/// </summary>
		public static ZenviNia.SectionCatalogue.StructCatalogueCollection mCatalogue
		{
			get
			{
				if (mCatalogueInstance == null)
				{
					mCatalogueInstance = new ZenviNia.SectionCatalogue.StructCatalogueCollection();
				}
				return mCatalogueInstance;
			}
		}
		/// <summary>
		/// Passes the active document's absolute tolerance as the node tolerance, or 0.001 when no
		/// document is open.
		/// </summary>
		internal StructModelBase() : this((RhinoDoc.ActiveDoc == null) ? 0.001 : RhinoDoc.ActiveDoc.ModelAbsoluteTolerance)
		{
		}
		/// <summary>
		/// The order of steps matters. pointTol is copied from the shared options before they are
		/// replaced at the end. mData is created with a reference to this model before itp runs and
		/// isj is set to the node tolerance.
		/// </summary>
		internal StructModelBase(double addNodeTol)
		{
			if (mOptions != null)
			{
				this.mPointTol = mOptions.pointTol;
			}
			this.mData = new acp(this);
			this.mData.itp(true, false);
			this.mData.isj = addNodeTol;
			// Each new model replaces the shared reader, so all instances use the most recent one
			// from then on.
			mReader = new ao();
			this.mCosAngleTol = Math.Cos(0.017453292519943295);
			this.mHistory.Enabled = false;
			mOptions = new StructDocOptions();
		}

		/// <summary>
		/// With clearAll, the history is disabled and mLayers.ivh is called on the model layer. In
		/// multiple-model mode that name is extended by a separator and mData.isf, and ivh receives
		/// true. mData.itp receives both flags when mData exists. The method always returns 0.
		/// </summary>
		internal int ResetModel(bool clearAll, bool resetCounter)
		{
			if (clearAll)
			{
				this.mHistory.Enabled = false;
				if (mOptions.optMultipleModel)
				{
					mLayers.ivh(mLayerName + StringTable.Get(8305) + this.mData.isf, true);
				}
				else
				{
					mLayers.ivh(mLayerName, false);
				}
			}
			if (this.mData != null)
			{
				this.mData.itp(clearAll, resetCounter);
			}
			// Clearing ive makes the next RedrawConnected call mLayers.ivg before it draws.
			mLayers.ive = false;
			return 0;
		}
		/// <summary>
		/// Joins the ToString of each non-null entry in isn and then in isi, indices 1 to qqn, with
		/// the table separator after each one. Empty collections give an empty string.
		/// </summary>
		internal string DumpNodesAndElements()
		{
			string text = "";
			int qqn = this.mData.isn.qqn;
			for (int i = 1; i <= qqn; i++)
			{
				ak node = this.mData.isn[i];
				if (node != null)
				{
					text = text + node.ToString() + StringTable.Get(8298);
				}
			}
			qqn = this.mData.isi.qqn;
			for (int i = 1; i <= qqn; i++)
			{
				StructElem structElem = this.mData.isi[i];
				if (structElem != null)
				{
					text = text + structElem.ToString() + StringTable.Get(8298);
				}
			}
			return text;
		}
		/// <summary>
		/// Redraws what touches the given nodes. Each node's anu and any ids are merged into
		/// loadNodes and its anx ids into loadLines, without duplicates. LINE elements whose afl
		/// appears in checkLines are then added. Despite its name, loadNodes holds indices into
		/// mData.isi, and loadLines holds indices into mData.ith. The caller's lists are filled in
		/// place and come back enlarged. The method returns true.
		/// </summary>
		internal bool RedrawConnected(List<StructNode> list, List<int> loadNodes, List<int> loadLines, List<int> loadNotLines, List<int> loadAreas, List<int> loadNotAreas, List<int> checkLines)
		{
			// The watcher is switched off for the redraw and switched back on at the end only if
			// it was on before.
			bool watcherWasOn = GGRhinoUtil.mEventWatcher.jmc;
			GGRhinoUtil.mEventWatcher.jmm();
			List<int> sectionIds = new List<int>();
			// A null checkLines leaves sectionIds empty, so no element is added by its section.
			if (checkLines != null)
			{
				sectionIds = checkLines;
			}
			int qqn = list.Count;
			// nodeIds keeps the ids of the given nodes, for the StructLine test further down.
			List<int> nodeIds = new List<int>(qqn);
			for (int i = 0; i < qqn; i++)
			{
				nodeIds.Add(list[i].mID);
			}
			for (int i = 0; i < qqn; i++)
			{
				ak node = this.mData.isn[list[i].mID];
				if (node != null)
				{
					int count = node.anu.Count;
					for (int k = 0; k < count; k++)
					{
						if (!loadNodes.Contains(node.anu[k]))
						{
							loadNodes.Add(node.anu[k]);
						}
					}
					count = node.any.Count;
					for (int k = 0; k < count; k++)
					{
						if (!loadNodes.Contains(node.any[k]))
						{
							loadNodes.Add(node.any[k]);
						}
					}
					count = node.anx.Count;
					for (int k = 0; k < count; k++)
					{
						if (!loadLines.Contains(node.anx[k]))
						{
							loadLines.Add(node.anx[k]);
						}
					}
				}
			}
			qqn = this.mData.isi.qqn;
			// Adds each LINE element whose afl section id is in sectionIds and that is not listed
			// yet.
			for (int i = 0; i <= qqn; i++)
			{
				j elem = this.mData.isi[i];
				if (elem != null && elem.afv == StructElem.ELEMTYPE.LINE && sectionIds.Contains(elem.afl) && !loadNodes.Contains(elem.mID))
				{
					loadNodes.Add(elem.mID);
				}
			}
			// The count is taken before the loop, so element ids appended below from user-string
			// ranges are not redrawn here. They still take part in the 3D pass further down, which
			// tests loadNodes with Contains.
			qqn = loadNodes.Count;
			if (qqn > 0)
			{
				if (!mLayers.ive)
				{
					mLayers.ivg(this, true, false);
				}
				int layerIndex = mLayers.iuy.LayerIndex;
				for (int i = 0; i < qqn; i++)
				{
					j elem = this.mData.isi[loadNodes[i]];
					if (elem != null)
					{
						if (mOptions.optDrawCL)
						{
							// The global id is read before rhCLDraw runs. When the call returns
							// true, the object that id referred to is deleted from the document.
							Guid mGlobalID = elem.mGlobalID;
							if (elem.rhCLDraw(layerIndex))
							{
								RhinoDoc.ActiveDoc.Objects.Delete(mGlobalID, true);
							}
						}
						RhinoObject rhinoObject = RhinoDoc.ActiveDoc.Objects.Find(elem.mUuid3d);
						if (rhinoObject != null)
						{
							ObjectAttributes attributes = rhinoObject.Attributes;
							// The user string stored under aco.isa is split on a table separator,
							// and fields 1 and 2 give an inclusive id range. For example, fields
							// 12 and 14 add 12, 13 and 14 to loadNodes unless they are already
							// present. int.Parse throws on a non-numeric field.
							string userString = attributes.GetUserString(aco.isa);
							if (userString != null)
							{
								string[] array = userString.Split(StringTable.Get(8327).ToCharArray());
								if (array.Length >= 3)
								{
									int first = int.Parse(array[1]);
									int last = int.Parse(array[2]);
									for (int k = first; k <= last; k++)
									{
										if (!loadNodes.Contains(k))
										{
											loadNodes.Add(k);
										}
									}
								}
							}
						}
					}
				}
			}
			qqn = loadLines.Count;
			if (qqn > 0)
			{
				if (!mLayers.ive)
				{
					mLayers.ivg(this, true, false);
				}
				int layerIndex = mLayers.iuy.LayerIndex;
				for (int i = 0; i < qqn; i++)
				{
					// SAP areas listed in loadLines get their centre lines redrawn on the iuy
					// layer, with the same delete-on-true rule as elements.
					ZenviNia.Structure.SAP.SAPArea sAPArea = this.mData.ith[loadLines[i]];
					if (sAPArea != null && mOptions.optDrawCL)
					{
						Guid mGlobalID2 = sAPArea.mGlobalID;
						if (sAPArea.rhCLDraw(layerIndex))
						{
							RhinoDoc.ActiveDoc.Objects.Delete(mGlobalID2, true);
						}
					}
				}
			}
			// With optDrawLines on, a StructLine is redrawn with iqu when its index is already in
			// loadNotLines or when one of its iqg ids is a given node. Its index is then added to
			// loadNotLines.
			if (mOptions.optDrawLines)
			{
				qqn = this.mData.iso.qqn;
				if (qqn > 0)
				{
					if (!mLayers.ive)
					{
						mLayers.ivg(this, true, false);
					}
					for (int i = 1; i <= qqn; i++)
					{
						StructLine structLine = this.mData.iso[i];
						if (structLine != null)
						{
							if (loadNotLines.Contains(i))
							{
								structLine.iqu();
								loadNotLines.Add(i);
							}
							else if (structLine.iqg != null)
							{
								int count = structLine.iqg.Length;
								for (int k = 0; k < count; k++)
								{
									if (nodeIds.Contains(structLine.iqg[k]))
									{
										structLine.iqu();
										loadNotLines.Add(i);
									}
								}
							}
						}
					}
				}
			}
			// The value returned by rhDraw3d replaces i, so the loop resumes after the index it
			// returns. Draw3D counts that span as i - start + 1.
			if (mOptions.optDraw3D)
			{
				qqn = this.mData.isi.qqn;
				for (int i = 0; i <= qqn; i++)
				{
					StructElem structElem = this.mData.isi[i];
					if (structElem != null && loadNodes.Contains(i))
					{
						i = structElem.rhDraw3d();
					}
				}
				if (mOptions.optExtrude2d)
				{
					qqn = loadLines.Count;
					for (int i = 0; i < qqn; i++)
					{
						ZenviNia.Structure.SAP.SAPArea sAPArea = this.mData.ith[loadLines[i]];
						if (sAPArea != null)
						{
							sAPArea.rhDraw3d();
						}
					}
				}
			}
			if (watcherWasOn)
			{
				GGRhinoUtil.mEventWatcher.jml(true);
			}
			return true;
		}
		/// <summary>
		/// Draws the whole model in a fixed order: nodes, centre lines, 3D solids, lines, areas,
		/// result sections, then grids. Each step runs only when its collection is non-empty and,
		/// for most steps, when its option is set. ggBasic.ni is switched to the dot format for the
		/// run and restored before the method returns. The method always returns Result.Success.
		/// </summary>
		internal Result DrawModel()
		{
			NumberFormatInfo nfHold = ggBasic.ni;
			ggBasic.ni = ggBasic.niDOT;
			bool watcherWasOn = false;
			if (GGRhinoUtil.mEventWatcher.jmc)
			{
				watcherWasOn = true;
				GGRhinoUtil.mEventWatcher.jmm();
			}
			// ivg runs before any drawing, and the draws that follow read layer indices from
			// mLayers.
			mLayers.ivg(this, true, false);
			if (mOptions.optDrawNodes && this.mData.isn.qqn + this.mData.ism.qqn > 0)
			{
				this.DrawNodes();
				RhinoDoc.ActiveDoc.Views.Redraw();
			}
			if (this.mData.isi.qqn > 0 || this.mData.ith.qqn > 0)
			{
				if (mOptions.optDrawCL)
				{
					// With optDrawCLon3dLayer on, list layers are created first. After drawing,
					// AssignSectionLayers reparents each section's 3D layer under its list layer.
					if (mOptions.optDrawCLon3dLayer)
					{
						this.CreateListLayers();
					}
					this.DrawCenterLines(mOptions.optDraw2DCL, mOptions.optDrawCLon3dLayer);
					if (mOptions.optDrawCLon3dLayer)
					{
						this.AssignSectionLayers();
					}
					RhinoDoc.ActiveDoc.Views.Redraw();
				}
				if (mOptions.optDraw3D)
				{
					this.CreateListLayers();
					this.Draw3D();
					this.AssignSectionLayers();
					RhinoDoc.ActiveDoc.Views.Redraw();
				}
			}
			if (this.mData.iso.qqn > 0 && mOptions.optDrawLines)
			{
				this.DrawLines();
			}
			if (this.mData.isv.qqn > 0 && mOptions.optDrawArea)
			{
				this.DrawAreas();
			}
			if (this.mData.isy.qqn > 0)
			{
				this.DrawResultSections();
			}
			if (this.mData.isk.qqn > 0)
			{
				this.DrawGrids();
			}
			if (watcherWasOn)
			{
				GGRhinoUtil.mEventWatcher.jml(true);
			}
			ggBasic.ni = nfHold;
			return Result.Success;
		}

		/// <summary>
		/// Takes one of three paths. When abm.ifi does not return 1, nodes are drawn in order until
		/// more than 150 have been drawn: the 151st is drawn, a message is printed and the method
		/// returns. When both optDrawDummyNodes and optDrawUnused are on, every node is drawn.
		/// Otherwise only nodes that pass the used and dummy test below are drawn. All paths return
		/// true.
		/// </summary>
		internal bool DrawNodes()
		{
			int qqn = this.mData.isn.qqn;
			string text = "";
			abm.abn state = abm.ifi(ref text);
			if (state != (abm.abn)1)
			{
				int drawn = 0;
				int limit = 150;
				for (int i = 1; i <= qqn; i++)
				{
					StructNode node = this.mData.isn[i];
					if (node != null)
					{
						node.rhDraw();
						drawn++;
						if (drawn > limit)
						{
							ggBasic.printMessage(StringTable.Get(10039) + limit + StringTable.Get(10070));
							return true;
						}
					}
				}
				return true;
			}
			if (mOptions.optDrawDummyNodes && mOptions.optDrawUnused)
			{
				for (int i = 1; i <= qqn; i++)
				{
					StructNode node = this.mData.isn[i];
					if (node != null)
					{
						node.rhDraw();
					}
				}
				return true;
			}
			int elemCount = this.mData.isi.qqn;
			// The arrays have qqn + 1 slots, so node ids 0 to qqn index them directly. Ids outside
			// that range are ignored.
			bool[] used = new bool[qqn + 1];
			bool[] dummy = new bool[qqn + 1];
			for (int i = 1; i <= elemCount; i++)
			{
				j elem = this.mData.isi[i];
				if (elem != null)
				{
					// Nodes of a dummy element are marked dummy only when dummy nodes are not
					// drawn. With optDrawDummyNodes on, they count as used.
					bool isDummy = elem.mDummy && !mOptions.optDrawDummyNodes;
					int upperBound = elem.afk.GetUpperBound(0);
					for (int k = 0; k <= upperBound; k++)
					{
						int nodeId = elem.afk[k];
						if (nodeId <= qqn && 0 <= nodeId)
						{
							if (isDummy)
							{
								dummy[nodeId] = true;
							}
							else
							{
								used[nodeId] = true;
							}
						}
					}
				}
			}
			// Both ends of each itk entry, ipv and ipu, also count as used.
			int count = this.mData.itk.Count;
			for (int l = 0; l < count; l++)
			{
				acf link = this.mData.itk[l];
				if (link != null)
				{
					int nodeId = link.ipv;
					if (0 <= nodeId && nodeId <= qqn)
					{
						used[nodeId] = true;
					}
					nodeId = link.ipu;
					if (0 <= nodeId && nodeId <= qqn)
					{
						used[nodeId] = true;
					}
				}
			}
			bool optDrawUnused = mOptions.optDrawUnused;
			bool optDrawDummyNodes = mOptions.optDrawDummyNodes;
			for (int i = 1; i <= qqn; i++)
			{
				ak node = this.mData.isn[i];
				// A node is drawn if it is used, if it is dummy and dummy nodes are drawn, or if
				// it is not dummy and unused nodes are drawn. For example, with optDrawDummyNodes
				// off and optDrawUnused on, a node reached only by dummy elements is skipped,
				// while a node reached by nothing is drawn.
				if (node != null && (used[i] || (optDrawDummyNodes && dummy[i]) || (!dummy[i] && optDrawUnused)))
				{
					node.rhDraw();
				}
			}
			return true;
		}

		/// <summary>
		/// Draws the centre lines of all elements, and of SAP areas when optDraw2DCL is on. With
		/// draw3Dlayer, each element goes on its section's get3DLayer, or layer 0 when the section
		/// is missing; without it, all elements go on mLayers.iuy. Areas always use mLayers.iuy.
		/// Unless abm.ifg returns 1, the method returns false once more than 150 elements have been
		/// drawn. Only a complete run redraws the views and returns true.
		/// </summary>
		internal bool DrawCenterLines(bool withLines, bool draw3Dlayer)
		{
			int qqn = this.mData.isi.qqn;
			int limit = 150;
			// full selects the unlimited loops. In the other branches, the drawn counter caps the
			// work.
			bool full = abm.ifg() == (abm.abn)1;
			int drawn = 0;
			if (!draw3Dlayer)
			{
				if (full)
				{
					for (int i = 1; i <= qqn; i++)
					{
						StructElem structElem = this.mData.isi[i];
						if (structElem != null)
						{
							structElem.rhCLDraw(mLayers.iuy.LayerIndex);
						}
					}
					if (mOptions.optDraw2DCL)
					{
						qqn = this.mData.ith.qqn;
						for (int i = 1; i <= qqn; i++)
						{
							ZenviNia.Structure.SAP.SAPArea sAPArea = this.mData.ith[i];
							if (sAPArea != null)
							{
								sAPArea.rhCLDraw(mLayers.iuy.LayerIndex);
							}
						}
					}
				}
				else
				{
					for (int i = 1; i <= qqn; i++)
					{
						StructElem structElem = this.mData.isi[i];
						if (structElem != null)
						{
							structElem.rhCLDraw(mLayers.iuy.LayerIndex);
							drawn++;
							if (drawn > limit)
							{
								return false;
							}
						}
					}
					if (mOptions.optDraw2DCL)
					{
						qqn = this.mData.ith.qqn;
						for (int i = 1; i <= qqn; i++)
						{
							ZenviNia.Structure.SAP.SAPArea sAPArea = this.mData.ith[i];
							if (sAPArea != null)
							{
								sAPArea.rhCLDraw(mLayers.iuy.LayerIndex);
								if (drawn > limit)
								{
									return false;
								}
							}
						}
					}
				}
			}
			else
			{
				if (full)
				{
					for (int i = 1; i <= qqn; i++)
					{
						StructElem structElem = this.mData.isi[i];
						if (structElem != null)
						{
							// isd is indexed by the element's afl section id.
							StructPropSec structPropSec = this.mData.isd[structElem.afl];
							int layer = 0;
							if (structPropSec != null)
							{
								layer = structPropSec.get3DLayer();
							}
							structElem.rhCLDraw(layer);
						}
					}
					if (mOptions.optDraw2DCL)
					{
						qqn = this.mData.ith.qqn;
						for (int i = 1; i <= qqn; i++)
						{
							ZenviNia.Structure.SAP.SAPArea sAPArea = this.mData.ith[i];
							if (sAPArea != null)
							{
								sAPArea.rhCLDraw(mLayers.iuy.LayerIndex);
							}
						}
					}
				}
				else
				{
					for (int i = 1; i <= qqn; i++)
					{
						StructElem structElem = this.mData.isi[i];
						if (structElem != null)
						{
							StructPropSec structPropSec = this.mData.isd[structElem.afl];
							int layer = 0;
							if (structPropSec != null)
							{
								layer = structPropSec.get3DLayer();
							}
							structElem.rhCLDraw(layer);
							drawn++;
							if (drawn > limit)
							{
								return false;
							}
						}
					}
					if (mOptions.optDraw2DCL)
					{
						qqn = this.mData.ith.qqn;
						for (int i = 1; i <= qqn; i++)
						{
							ZenviNia.Structure.SAP.SAPArea sAPArea = this.mData.ith[i];
							if (sAPArea != null)
							{
								sAPArea.rhCLDraw(mLayers.iuy.LayerIndex);
								if (drawn > limit)
								{
									return false;
								}
							}
						}
					}
				}
			}
			RhinoDoc.ActiveDoc.Views.Redraw();
			return true;
		}
		/// <summary>
		/// Calls iqu on every non-null StructLine, then redraws the views once.
		/// </summary>
		internal bool DrawLines()
		{
			int qqn = this.mData.iso.qqn;
			for (int i = 1; i <= qqn; i++)
			{
				StructLine structLine = this.mData.iso[i];
				if (structLine != null)
				{
					structLine.iqu();
				}
			}
			RhinoDoc.ActiveDoc.Views.Redraw();
			return true;
		}
		/// <summary>
		/// Draws every result section on the mLayers.iva layer and redraws once.
		/// </summary>
		internal bool DrawResultSections()
		{
			int qqn = this.mData.isy.qqn;
			for (int i = 1; i <= qqn; i++)
			{
				ada resultSection = this.mData.isy[i];
				if (resultSection != null)
				{
					resultSection.iyj(mLayers.iva.LayerIndex);
				}
			}
			RhinoDoc.ActiveDoc.Views.Redraw();
			return true;
		}
		/// <summary>
		/// For each grid, iyd runs first. Then a named construction plane for the grid is added, or
		/// moved if one with that name already exists. The plane's origin is the curve start, its x
		/// direction follows the start tangent, and its y direction leans toward world Z. Grids
		/// whose ixz returns null get no plane.
		/// </summary>
		internal bool DrawGrids()
		{
			int qqn = this.mData.isk.qqn;
			for (int i = 1; i <= qqn; i++)
			{
				acz grid = this.mData.isk[i];
				if (grid != null)
				{
					grid.iyd();
					Curve curve = grid.ixz();
					if (curve != null)
					{
						Point3d pointAtStart = curve.PointAtStart;
						Plane plane = new Plane(pointAtStart, pointAtStart + curve.TangentAt(curve.Domain.Min), pointAtStart + new Vector3d(0.0, 0.0, 1.0));
						string text = StringTable.Get(10078) + grid.mName;
						// Find returns a negative index when no plane of that name exists, so the
						// plane is added; otherwise the existing plane is replaced in place.
						int num = RhinoDoc.ActiveDoc.NamedConstructionPlanes.Find(text);
						if (num < 0)
						{
							RhinoDoc.ActiveDoc.NamedConstructionPlanes.Add(StringTable.Get(10078) + grid.mName, plane);
						}
						else
						{
							RhinoDoc.ActiveDoc.NamedConstructionPlanes[num].Plane = plane;
						}
					}
				}
			}
			RhinoDoc.ActiveDoc.Views.Redraw();
			return true;
		}
		/// <summary>
		/// iot always runs on each area. iou runs only when both 3D drawing and area extrusion are
		/// on.
		/// </summary>
		internal bool DrawAreas()
		{
			int qqn = mData.isv.qqn;
			for (int i = 1; i <= qqn; i++)
			{
				StructArea structArea = mData.isv[i];
				if (structArea != null)
				{
					structArea.iot();
					if (mOptions.optDraw3D && mOptions.optExtrudeArea)
						structArea.iou();
				}
			}
			RhinoDoc.ActiveDoc.Views.Redraw();
			return true;
		}
		/// <summary>
		/// When abm.ifg returns 1, all elements are drawn: AREA elements only with optExtrude2d,
		/// others through rhDraw3d, whose return value replaces i. SAP areas follow when
		/// optExtrude2d is set. Otherwise drawing stops with a message once more than 150 objects
		/// have been counted. optContourLayers then runs contourSubLayers on mLayers.iux. Early
		/// stops skip that step and the redraw. All paths return true.
		/// </summary>
		internal bool Draw3D()
		{
			int limit = 150;
			abm.abn state = abm.ifg();
			if (state == (abm.abn)1)
			{
				int qqn = this.mData.isi.qqn;
				for (int i = 1; i <= qqn; i++)
				{
					StructElem structElem = this.mData.isi[i];
					if (structElem != null)
					{
						if (structElem.afv == StructElem.ELEMTYPE.AREA)
						{
							if (mOptions.optExtrude2d)
							{
								structElem.rhDraw3d();
							}
						}
						else
						{
							i = structElem.rhDraw3d();
						}
					}
				}
				if (mOptions.optExtrude2d)
				{
					// qqn is one past the last index here, so the loop uses < and still reaches
					// the last area.
					qqn = this.mData.ith.qqn + 1;
					for (int i = 1; i < qqn; i++)
					{
						ZenviNia.Structure.SAP.SAPArea sAPArea = this.mData.ith[i];
						if (sAPArea != null)
						{
							sAPArea.rhDraw3d();
						}
					}
				}
			}
			else
			{
				int drawn = 0;
				int qqn = this.mData.isi.qqn;
				for (int i = 1; i <= qqn; i++)
				{
					StructElem structElem = this.mData.isi[i];
					if (structElem != null)
					{
						if (structElem.afv == StructElem.ELEMTYPE.AREA)
						{
							// In the limited path, an AREA element only calls ise.ate with its
							// afl, and it counts toward the limit only when optExtrude2d is on.
							this.mData.ise.ate(structElem.afl);
							if (mOptions.optExtrude2d)
							{
								drawn++;
								if (drawn > limit)
								{
									return true;
								}
							}
						}
						else
						{
							int start = i;
							i = structElem.rhDraw3d();
							// Counts each index that rhDraw3d moved past. Starting at i = 10 and
							// returning 12 adds 3.
							drawn += i - start + 1;
							if (drawn > limit)
							{
								ggBasic.printMessage(StringTable.Get(10039) + limit + StringTable.Get(10072));
								return true;
							}
						}
					}
				}
				if (mOptions.optExtrude2d)
				{
					qqn = this.mData.ith.qqn;
					for (int i = 1; i <= qqn; i++)
					{
						ZenviNia.Structure.SAP.SAPArea sAPArea2 = this.mData.ith[i];
						if (sAPArea2 != null)
						{
							sAPArea2.rhDraw3d();
							drawn++;
							if (drawn > limit)
							{
								ggBasic.printMessage(StringTable.Get(10039) + limit + StringTable.Get(10093));
								return true;
							}
						}
					}
				}
			}
			if (mOptions.optContourLayers)
			{
				GGRhino.GGRhino.contourSubLayers(mLayers.iux, true, 0.0, 1.0);
			}
			RhinoDoc.ActiveDoc.Views.Redraw();
			return true;
		}
		/// <summary>
		/// For each list whose name contains the layer tag, finds or creates a layer under
		/// mLayers.iux named after the list with the tag removed. Lists without the tag get no
		/// layer.
		/// </summary>
		internal bool CreateListLayers()
		{
			int qqn = this.mData.itm.qqn;
			for (int i = 1; i <= qqn; i++)
			{
				StructList structList = this.mData.itm[i];
				if (structList != null)
				{
					string text = structList.aqy();
					text = this.StripLayerTag(text);
					if (text != "")
					{
						GGRhino.GGRhino.findLayer(text, mLayers.iux, true);
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Cuts the tag out at its first case-insensitive match and returns the rest; returns an
		/// empty string when there is no tag. It always removes five characters from where the
		/// match starts. With the tag at index 4 of a 12-character name, characters 0 to 3 and 9 to
		/// 11 remain. A name that ends less than five characters after the match makes Substring
		/// throw.
		/// </summary>
		private string StripLayerTag(string LayerName)
		{
			int num = LayerName.IndexOf(StringTable.Get(10097), StringComparison.InvariantCultureIgnoreCase);
			if (0 <= num)
			{
				return LayerName.Substring(0, num) + LayerName.Substring(num + 5, LayerName.Length - num - 5);
			}
			return "";
		}
		/// <summary>
		/// Works on each list that carries the layer tag. Member names from ara and arj that start
		/// with the one-character section prefix are parsed as section ids. Each id up to isd.Last
		/// whose section exists and has a non-negative 3D layer gets that layer reparented under
		/// the list layer. int.Parse throws when the prefix is followed by non-digits.
		/// </summary>
		internal bool AssignSectionLayers()
		{
			int qqn = this.mData.itm.qqn;
			for (int i = 1; i <= qqn; i++)
			{
				StructList structList = this.mData.itm[i];
				if (structList != null)
				{
					string text = structList.aqy();
					text = this.StripLayerTag(text);
					if (text != "")
					{
						string otherListname = structList.ara(this.mData.itm);
						string[] array = StructList.arj(otherListname);
						// findLayer is called with true, so the list layer is found or created
						// under iux before any section layer is moved into it.
						Layer layer = GGRhino.GGRhino.findLayer(text, mLayers.iux, true);
						foreach (string text2 in array)
						{
							if (1 <= text2.Length && text2.Substring(0, 1) == StringTable.Get(10107))
							{
								int num = int.Parse(text2.Substring(1));
								if (num <= this.mData.isd.Last)
								{
									StructPropSec structPropSec = this.mData.isd[num];
									if (structPropSec != null)
									{
										int num2 = structPropSec.get3DLayer();
										if (0 <= num2)
										{
											Layer layer2 = RhinoDoc.ActiveDoc.Layers[num2];
											layer2.ParentLayerId = layer.Id;
											RhinoDoc.ActiveDoc.Layers.Modify(layer2, num2, true);
										}
									}
								}
							}
						}
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Looks among LINE elements, other than the one whose id is storyId, for one with an end
		/// node equal to checkStoryId and a centre-line end point within dNodeTol of wherEndPt. It
		/// picks the one whose direction is closest to inverse, within 45 degrees. A start-node
		/// match compares the end tangent and leaves flipping false. An end-node match compares the
		/// start-to-end chord and sets flipping true. The method returns null when no element
		/// qualifies.
		/// </summary>
		internal StructElem FindNextElement(Vector3d inverse, Point3d wherEndPt, int storyId, int checkStoryId, bool flipIfNecessary, ref bool flipping)
		{
			StructElem result = null;
			double bestAngle = ggBasic.DEGREES_TO_RADIANS * 45.0;
			// inverse is unitized so that its dot product with a unit tangent is the cosine of the
			// angle between them.
			inverse.Unitize();
			int qqn = this.mData.isi.qqn;
			for (int i = 1; i <= qqn; i++)
			{
				StructElem structElem = this.mData.isi[i];
				if (structElem == null || structElem.afv != StructElem.ELEMTYPE.LINE || structElem.mID == storyId)
				{
					continue;
				}
				if (structElem.afk[0] == checkStoryId)
				{
					Curve centLine = structElem.getCentLine();
					// Centre lines are moved with mXformToCAD before distances are measured, so
					// wherEndPt is expected in those coordinates.
					centLine.Transform(GGRhino.GGRhino.mXformToCAD);
					if (centLine.PointAtEnd.DistanceTo(wherEndPt) < mOptions.dNodeTol)
					{
						Vector3d vector3d = centLine.TangentAtEnd;
						vector3d.Unitize();
						Vector3d vector3d2 = vector3d - inverse;
						// A tangent equal to inverse within model tolerance is taken at once, with
						// angle 0, and the continue skips the end-node test for that element. A
						// later exact match replaces an earlier one, because once bestAngle is 0
						// only exact matches can pass.
						if (vector3d2.IsTiny(RhinoDoc.ActiveDoc.ModelAbsoluteTolerance))
						{
							bestAngle = 0.0;
							flipping = false;
							result = structElem;
							continue;
						}
						double angle = Math.Acos(inverse * vector3d);
						if (angle < bestAngle)
						{
							bestAngle = angle;
							flipping = false;
							result = structElem;
						}
					}
				}
				if (structElem.afk[1] == checkStoryId)
				{
					Curve centLine2 = structElem.getCentLine();
					centLine2.Transform(GGRhino.GGRhino.mXformToCAD);
					if (centLine2.PointAtEnd.DistanceTo(wherEndPt) < mOptions.dNodeTol)
					{
						Vector3d vector3d3 = centLine2.PointAtEnd - centLine2.PointAtStart;
						vector3d3.Unitize();
						Vector3d vector3d4 = vector3d3 - inverse;
						if (vector3d4.IsTiny(RhinoDoc.ActiveDoc.ModelAbsoluteTolerance))
						{
							bestAngle = 0.0;
							flipping = true;
							result = structElem;
						}
						else
						{
							double angle = Math.Acos(inverse * vector3d3 / inverse.Length / vector3d3.Length);
							if (angle < bestAngle)
							{
								bestAngle = angle;
								flipping = true;
								result = structElem;
							}
						}
					}
				}
			}
			// If nothing was chosen, flipping keeps the value the caller passed in. A chosen
			// end-node match is flipped in place with flipElem before it is returned.
			if (result != null && flipping)
			{
				result.flipElem();
			}
			return result;
		}
		/// <summary>
		/// Joins, each followed by the table separator: every list, then the sections up to
		/// isd.Last, 2D properties and materials whose status is DOC, and every non-null iss entry.
		/// </summary>
		internal string DumpProperties()
		{
			string text = "";
			int qqn = this.mData.itm.qqn;
			for (int i = 1; i <= qqn; i++)
			{
				StructList structList = this.mData.itm[i];
				if (structList != null)
				{
					text = text + structList.ToString() + StringTable.Get(8298);
				}
			}
			qqn = this.mData.isd.Last;
			for (int i = 1; i <= qqn; i++)
			{
				StructPropSec structPropSec = this.mData.isd[i];
				if (structPropSec != null && structPropSec.mStatus == StructObj.STATUS.DOC)
				{
					text = text + structPropSec.ToString() + StringTable.Get(8298);
				}
			}
			qqn = this.mData.ise.qqn;
			for (int i = 1; i <= qqn; i++)
			{
				ZenviNia.Structure.Props.Struct2DProp struct2DProp = this.mData.ise[i];
				if (struct2DProp != null && struct2DProp.mStatus == StructObj.STATUS.DOC)
				{
					text = text + struct2DProp.ToString() + StringTable.Get(8298);
				}
			}
			qqn = this.mData.iss.qqn;
			for (int i = 1; i <= qqn; i++)
			{
				ade item = this.mData.iss[i];
				if (item != null)
				{
					text = text + item.ToString() + StringTable.Get(8298);
				}
			}
			qqn = this.mData.isw.qqn;
			for (int i = 1; i <= qqn; i++)
			{
				StructMaterial structMaterial = this.mData.isw[i];
				if (structMaterial != null && structMaterial.mStatus == StructObj.STATUS.DOC)
				{
					text = text + structMaterial.ToString() + StringTable.Get(8298);
				}
			}
			return text;
		}
		/// <summary>
		/// Shows each Rhino object, lights and grips excluded, whose user string under
		/// mUserStringKey has a first field that j.Parse or ak.Parse accepts. For a j match, the 3D
		/// object of the mData.isi element with the same id is shown too. Objects whose first field
		/// neither parser accepts keep their state. The method returns true.
		/// </summary>
		internal bool ShowStructObjects()
		{
			ObjectEnumeratorSettings objectEnumeratorSettings = new ObjectEnumeratorSettings() { IncludeLights = false, IncludeGrips = false };

			string text = "";
			foreach (RhinoObject rhinoObject in RhinoDoc.ActiveDoc.Objects.GetObjectList(objectEnumeratorSettings))
			{
				text = rhinoObject.Attributes.GetUserString(mUserStringKey);
				if (text != null)
				{
					string text2 = text.Split(StringTable.Get(8298).ToCharArray())[0];
					j elem = j.Parse(text2, this);
					if (elem != null)
					{
						RhinoDoc.ActiveDoc.Objects.Show(rhinoObject, true);
						j existing = this.mData.isi[elem.mID];
						if (existing != null)
						{
							RhinoDoc.ActiveDoc.Objects.Show(existing.mUuid3d, true);
						}
					}
					else
					{
						ak node = ak.Parse(this, text2);
						if (node != null)
						{
							RhinoDoc.ActiveDoc.Objects.Show(rhinoObject, true);
						}
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Shows, hides or selects Rhino objects by list membership. searched holds node ids and
		/// searched2 holds element ids; the set matching the list type receives aList. aqs true
		/// takes explicit ids from the list's full name. Otherwise arg runs, and aqv true matches
		/// by keys and points; if aqv is false, keys alone are matched through are. With select,
		/// matching objects are selected and nothing is hidden. Without select, matches are shown
		/// and others hidden. The method returns true.
		/// </summary>
		internal bool ApplyList(StructList aList, bool select, bool allOrNothing, StructList.ListLibrary libraryList)
		{
			double pointTol = mOptions.pointTol;
			int qqn = this.mData.isn.qqn;
			int qqn2 = this.mData.isi.qqn;
			StructList.Searched searched;
			StructList.Searched searched2;
			int num;
			if (aList.aqg == StructListType.NODE)
			{
				searched = new StructList.Searched(aList, qqn);
				searched2 = new StructList.Searched(null, qqn2);
				num = qqn;
			}
			else
			{
				searched = new StructList.Searched(null, qqn);
				searched2 = new StructList.Searched(aList, qqn2);
				num = qqn2;
			}
			StructList.SEARCHLIST searchlist = StructList.SEARCHLIST.NOTFOUND;
			// The full list name, resolved against libraryList, is what arj splits into explicit
			// ids when aqs is true.
			string listName_full = aList.arc(libraryList);
			StructListType listType = aList.aqg;
			string text = "";
			ObjectEnumeratorSettings objectEnumeratorSettings = new ObjectEnumeratorSettings();
			objectEnumeratorSettings.IncludeLights = false;
			objectEnumeratorSettings.IncludeGrips = false;
			// With allOrNothing false, hidden objects are left out of every enumeration below, so
			// this call cannot show them.
			if (!allOrNothing)
			{
				objectEnumeratorSettings.HiddenObjects = false;
			}
			if (aList.aqs(this.mData.itm))
			{
				// Explicit ids go straight into the set. int.Parse throws on a non-numeric member.
				string[] array = StructList.arj(listName_full);
				int upperBound = array.GetUpperBound(0);
				if (listType == StructListType.NODE)
				{
					for (int i = 0; i <= upperBound; i++)
					{
						searched.asq(int.Parse(array[i]));
					}
					foreach (RhinoObject rhinoObject in RhinoDoc.ActiveDoc.Objects.GetObjectList(objectEnumeratorSettings))
					{
						text = rhinoObject.Attributes.GetUserString(mUserStringKey);
						if (text != null)
						{
							// Only the first field of the user string, up to the table separator,
							// identifies the object.
							text = text.Split(StringTable.Get(8298).ToCharArray())[0];
							searchlist = StructList.SEARCHLIST.NOTFOUND;
							ak node = ak.Parse(this, text);
							if (node != null)
							{
								searchlist = searched.ass(node.mID, new string[]
								{
									StringTable.Get(8305) + node.mID + StringTable.Get(8305)
								});
								if (searchlist == StructList.SEARCHLIST.INCLUDED)
								{
									if (select)
									{
										rhinoObject.Select(true);
									}
									else
									{
										RhinoDoc.ActiveDoc.Objects.Show(rhinoObject, true);
									}
								}
								else if (!select)
								{
									RhinoDoc.ActiveDoc.Objects.Hide(rhinoObject, true);
								}
							}
						}
					}
					// Second pass, for node lists without select. An element object and its 3D
					// object are shown when any of its afk nodes is in the set; otherwise both are
					// hidden. The element stored in mData.isi under the parsed id replaces the
					// parsed one when present.
					if (!select)
					{
						foreach (RhinoObject rhinoObject2 in RhinoDoc.ActiveDoc.Objects.GetObjectList(objectEnumeratorSettings))
						{
							text = rhinoObject2.Attributes.GetUserString(mUserStringKey);
							if (text != null)
							{
								text = text.Split(StringTable.Get(8298).ToCharArray())[0];
								j elem = j.Parse(text, this);
								searchlist = StructList.SEARCHLIST.NOTFOUND;
								if (elem != null)
								{
									j existing = this.mData.isi[elem.mID];
									if (existing != null)
									{
										elem = existing;
									}
									if (elem.afk != null)
									{
										int upperBound2 = elem.afk.GetUpperBound(0);
										for (int k = 0; k <= upperBound2; k++)
										{
											if (searched.ass(elem.afk[k], null) == StructList.SEARCHLIST.INCLUDED)
											{
												searchlist = StructList.SEARCHLIST.INCLUDED;
												RhinoDoc.ActiveDoc.Objects.Show(rhinoObject2, true);
												RhinoDoc.ActiveDoc.Objects.Show(elem.mUuid3d, true);
												break;
											}
										}
										if (searchlist != StructList.SEARCHLIST.INCLUDED)
										{
											RhinoDoc.ActiveDoc.Objects.Hide(rhinoObject2, true);
											RhinoDoc.ActiveDoc.Objects.Hide(elem.mUuid3d, true);
										}
									}
								}
							}
						}
					}
				}
				else if (listType == StructListType.ELEMENT)
				{
					for (int l = 0; l <= upperBound; l++)
					{
						searched2.asq(int.Parse(array[l]));
					}
					foreach (RhinoObject rhinoObject3 in RhinoDoc.ActiveDoc.Objects.GetObjectList(objectEnumeratorSettings))
					{
						text = rhinoObject3.Attributes.GetUserString(mUserStringKey);
						if (text != null)
						{
							text = text.Split(StringTable.Get(8298).ToCharArray())[0];
							StructElem structElem = j.Parse(text, this);
							if (structElem != null)
							{
								StructElem structElem2 = this.mData.isi[structElem.mID];
								if (structElem2 != null)
								{
									structElem = structElem2;
								}
								searchlist = searched2.ass(structElem.mID, new string[]
								{
									StringTable.Get(8305) + structElem.mID + StringTable.Get(8305)
								});
								// An included element adds all its afk node ids to searched, so
								// the node pass below shows the nodes of included elements and
								// hides the rest.
								if (searchlist == StructList.SEARCHLIST.INCLUDED)
								{
									int upperBound3 = structElem.afk.GetUpperBound(0);
									for (int m = 0; m <= upperBound3; m++)
									{
										searched.asq(structElem.afk[m]);
									}
									if (select)
									{
										rhinoObject3.Select(true);
									}
									else
									{
										RhinoDoc.ActiveDoc.Objects.Show(rhinoObject3, true);
										RhinoDoc.ActiveDoc.Objects.Show(structElem.mUuid3d, true);
									}
								}
								else if (!select)
								{
									RhinoDoc.ActiveDoc.Objects.Hide(rhinoObject3, true);
									RhinoDoc.ActiveDoc.Objects.Hide(structElem.mUuid3d, true);
								}
							}
						}
					}
					if (!select)
					{
						foreach (RhinoObject rhinoObject4 in RhinoDoc.ActiveDoc.Objects.GetObjectList(objectEnumeratorSettings))
						{
							text = rhinoObject4.Attributes.GetUserString(mUserStringKey);
							if (!string.IsNullOrEmpty(text))
							{
								text = text.Split(StringTable.Get(8298).ToCharArray())[0];
								ak node = ak.Parse(this, text);
								if (node != null)
								{
									if (searched.ass(node.mID, null) == StructList.SEARCHLIST.INCLUDED)
									{
										if (select)
										{
											RhinoDoc.ActiveDoc.Objects.Select(rhinoObject4.Id);
										}
										else
										{
											RhinoDoc.ActiveDoc.Objects.Show(rhinoObject4.Id, true);
										}
									}
									else if (!select)
									{
										RhinoDoc.ActiveDoc.Objects.Hide(rhinoObject4.Id, true);
									}
								}
							}
						}
					}
				}
			}
			else
			{
				// Without explicit ids, membership is decided by the list's content tests.
				aList.arg();
				if (aList.aqv(this.mData.itm))
				{
					if (listType == StructListType.NODE)
					{
						for (int n = 1; n <= num; n++)
						{
							StructNode node = this.mData.isn[n];
							if (node != null)
							{
								string[] keys = new string[] { StringTable.Get(8305) + n + StringTable.Get(8305) };
								// Each node is tested by its id key and its stored position qqj,
								// within pointTol.
								List<Point3d> points = new List<Point3d> { node.qqj };
								if (aList.arf(keys, points, pointTol) == StructList.SEARCHLIST.INCLUDED)
								{
									searched.asq(n);
								}
							}
						}
						foreach (RhinoObject rhinoObject5 in RhinoDoc.ActiveDoc.Objects.GetObjectList(objectEnumeratorSettings))
						{
							text = rhinoObject5.Attributes.GetUserString(mUserStringKey);
							if (text != null)
							{
								text = text.Split(StringTable.Get(8298).ToCharArray())[0];
								ak node = ak.Parse(this, text);
								if (node != null)
								{
									searchlist = StructList.SEARCHLIST.NOTFOUND;
									// For a point object, a set hit counts only if the point lies
									// within dNodeTol of the stored node. If there is no hit, or
									// the id is outside 1 to num, the list is tested again. That
									// retest uses the object's own location, brought back with
									// mXformFromCAD, for point objects, and the stored position
									// for other objects.
									PointObject pointObject = rhinoObject5 as PointObject;
									if (node.mID > 0 && node.mID <= num)
									{
										if (pointObject == null)
										{
											searchlist = searched.ass(node.mID, null);
										}
										else
										{
											Point3d location = pointObject.PointGeometry.Location;
											if (location.DistanceTo(this.mData.isn[node.mID].qqj) < mOptions.dNodeTol)
											{
												searchlist = searched.ass(node.mID, null);
											}
										}
									}
									if (searchlist == StructList.SEARCHLIST.NOTFOUND)
									{
										Point3d point = node.qqj;
										if (pointObject != null)
										{
											point = pointObject.PointGeometry.Location;
											point.Transform(GGRhino.GGRhino.mXformFromCAD);
										}
										string[] keys = new string[] { StringTable.Get(8305) + node.mID + StringTable.Get(8305) };
										List<Point3d> points = new List<Point3d> { point };
										searchlist = aList.arf(keys, points, mOptions.dNodeTol);
									}
									if (searchlist == StructList.SEARCHLIST.INCLUDED)
									{
										if (select)
										{
											rhinoObject5.Select(true);
										}
										else
										{
											RhinoDoc.ActiveDoc.Objects.Show(rhinoObject5, true);
										}
									}
									else if (!select)
									{
										RhinoDoc.ActiveDoc.Objects.Hide(rhinoObject5, true);
									}
								}
							}
						}
						if (!select)
						{
							foreach (RhinoObject rhinoObject6 in RhinoDoc.ActiveDoc.Objects.GetObjectList(objectEnumeratorSettings))
							{
								text = rhinoObject6.Attributes.GetUserString(mUserStringKey);
								if (!string.IsNullOrEmpty(text))
								{
									text = text.Split(StringTable.Get(8298).ToCharArray())[0];
									j elem = j.Parse(text, this);
									searchlist = StructList.SEARCHLIST.NOTFOUND;
									if (elem != null)
									{
										j existing = this.mData.isi[elem.mID];
										if (existing != null)
										{
											elem = existing;
										}
										int upperBound5 = elem.afk.GetUpperBound(0);
										for (int k = 0; k <= upperBound5; k++)
										{
											if (searched.ass(elem.afk[k], null) == StructList.SEARCHLIST.INCLUDED)
											{
												searchlist = StructList.SEARCHLIST.INCLUDED;
												RhinoDoc.ActiveDoc.Objects.Show(rhinoObject6.Id, true);
												RhinoObject rhinoObject7 = RhinoDoc.ActiveDoc.Objects.Find(elem.mUuid3d);
												if (rhinoObject7 != null)
												{
													RhinoDoc.ActiveDoc.Objects.Show(rhinoObject7.Id, true);
												}
												break;
											}
										}
										if (searchlist != StructList.SEARCHLIST.INCLUDED)
										{
											RhinoDoc.ActiveDoc.Objects.Hide(rhinoObject6.Id, true);
											RhinoObject rhinoObject8 = RhinoDoc.ActiveDoc.Objects.Find(elem.mUuid3d);
											if (rhinoObject8 != null)
											{
												RhinoDoc.ActiveDoc.Objects.Hide(rhinoObject8.Id, true);
											}
										}
									}
								}
							}
						}
					}
					else if (listType == StructListType.ELEMENT)
					{
						// Elements are tested with their getDataForListSearch keys and agr points,
						// within pointTol.
						for (int n = 1; n <= num; n++)
						{
							j elem = this.mData.isi[n];
							if (elem != null && aList.arf(elem.getDataForListSearch(), elem.agr(), pointTol) == StructList.SEARCHLIST.INCLUDED)
							{
								searched2.asq(elem.mID);
							}
						}
						foreach (RhinoObject rhinoObject9 in RhinoDoc.ActiveDoc.Objects.GetObjectList(objectEnumeratorSettings))
						{
							text = rhinoObject9.Attributes.GetUserString(mUserStringKey);
							if (text != null)
							{
								text = text.Split(StringTable.Get(8298).ToCharArray())[0];
								searchlist = StructList.SEARCHLIST.NOTFOUND;
								j elem = j.Parse(text, this);
								if (elem != null)
								{
									j existing = this.mData.isi[elem.mID];
									if (existing != null)
									{
										elem = existing;
									}
									searchlist = searched2.ass(elem.mID, null);
									if (searchlist == StructList.SEARCHLIST.INCLUDED)
									{
										int upperBound6 = elem.afk.GetUpperBound(0);
										for (int k = 0; k <= upperBound6; k++)
										{
											searched.asq(elem.afk[k]);
										}
										if (select)
										{
											rhinoObject9.Select(true);
										}
										else
										{
											RhinoDoc.ActiveDoc.Objects.Show(rhinoObject9, true);
											RhinoDoc.ActiveDoc.Objects.Show(elem.mUuid3d, true);
										}
									}
									else if (!select)
									{
										RhinoDoc.ActiveDoc.Objects.Hide(rhinoObject9, true);
										RhinoDoc.ActiveDoc.Objects.Hide(elem.mUuid3d, true);
									}
								}
							}
						}
						if (!select)
						{
							foreach (RhinoObject rhinoObject10 in RhinoDoc.ActiveDoc.Objects.GetObjectList(objectEnumeratorSettings))
							{
								text = rhinoObject10.Attributes.GetUserString(mUserStringKey);
								if (!string.IsNullOrEmpty(text))
								{
									text = text.Split(StringTable.Get(8298).ToCharArray())[0];
									ak node = ak.Parse(this, text);
									if (node != null)
									{
										if (searched.ass(node.mID, null) == StructList.SEARCHLIST.INCLUDED)
										{
											RhinoDoc.ActiveDoc.Objects.Show(rhinoObject10.Id, true);
										}
										else
										{
											RhinoDoc.ActiveDoc.Objects.Hide(rhinoObject10.Id, true);
										}
									}
								}
							}
						}
					}
				}
				else if (listType == StructListType.NODE)
				{
					for (int n = 1; n <= num; n++)
					{
						StructNode node = this.mData.isn[n];
						if (node != null)
						{
							string[] keys = new string[] { StringTable.Get(8305) + n + StringTable.Get(8305) };
							if (aList.are(keys) == StructList.SEARCHLIST.INCLUDED)
							{
								searched.asq(n);
							}
						}
					}
					foreach (RhinoObject rhinoObject11 in RhinoDoc.ActiveDoc.Objects.GetObjectList(objectEnumeratorSettings))
					{
						text = rhinoObject11.Attributes.GetUserString(mUserStringKey);
						if (!string.IsNullOrEmpty(text))
						{
							text = text.Split(StringTable.Get(8298).ToCharArray())[0];
							searchlist = StructList.SEARCHLIST.NOTFOUND;
							ak node = ak.Parse(this, text);
							if (node != null)
							{
								searchlist = searched.ass(node.mID, new string[]
								{
									StringTable.Get(8305) + node.mID + StringTable.Get(8305)
								});
								if (searchlist == StructList.SEARCHLIST.INCLUDED)
								{
									if (select)
									{
										rhinoObject11.Select(true);
									}
									else
									{
										RhinoDoc.ActiveDoc.Objects.Show(rhinoObject11, true);
									}
								}
								else if (!select)
								{
									RhinoDoc.ActiveDoc.Objects.Hide(rhinoObject11, true);
								}
							}
						}
					}
					if (!select)
					{
						foreach (RhinoObject rhinoObject12 in RhinoDoc.ActiveDoc.Objects.GetObjectList(objectEnumeratorSettings))
						{
							text = rhinoObject12.Attributes.GetUserString(mUserStringKey);
							if (!string.IsNullOrEmpty(text))
							{
								text = text.Split(StringTable.Get(8298).ToCharArray())[0];
								j elem = j.Parse(text, this);
								searchlist = StructList.SEARCHLIST.NOTFOUND;
								if (elem != null)
								{
									j existing = this.mData.isi[elem.mID];
									if (existing != null)
									{
										elem = existing;
									}
									int upperBound7 = elem.afk.GetUpperBound(0);
									for (int k = 0; k <= upperBound7; k++)
									{
										if (searched.ass(elem.afk[k], null) == StructList.SEARCHLIST.INCLUDED)
										{
											searchlist = StructList.SEARCHLIST.INCLUDED;
											RhinoDoc.ActiveDoc.Objects.Show(rhinoObject12.Id, true);
											RhinoObject elemObject = RhinoDoc.ActiveDoc.Objects.Find(elem.mUuid3d);
											if (elemObject != null)
											{
												RhinoDoc.ActiveDoc.Objects.Show(elemObject.Id, true);
											}
											break;
										}
									}
									if (searchlist != StructList.SEARCHLIST.INCLUDED)
									{
										RhinoDoc.ActiveDoc.Objects.Hide(rhinoObject12.Id, true);
										RhinoObject elemObject2 = RhinoDoc.ActiveDoc.Objects.Find(elem.mUuid3d);
										if (elemObject2 != null)
										{
											RhinoDoc.ActiveDoc.Objects.Hide(elemObject2.Id, true);
										}
									}
								}
							}
						}
					}
				}
				else if (listType == StructListType.ELEMENT)
				{
					// Key-only matching for elements: are is checked against getDataForListSearch,
					// and the nodes of each included element are added to searched for the node
					// pass.
					foreach (RhinoObject rhinoObject13 in RhinoDoc.ActiveDoc.Objects.GetObjectList(objectEnumeratorSettings))
					{
						text = rhinoObject13.Attributes.GetUserString(mUserStringKey);
						if (text != null)
						{
							text = text.Split(StringTable.Get(8298).ToCharArray())[0];
							searchlist = StructList.SEARCHLIST.NOTFOUND;
							j elem = j.Parse(text, this);
							if (elem != null)
							{
								j existing = this.mData.isi[elem.mID];
								if (existing != null)
								{
									elem = existing;
								}
								searchlist = aList.are(elem.getDataForListSearch());
								if (searchlist == StructList.SEARCHLIST.INCLUDED)
								{
									int upperBound8 = elem.afk.GetUpperBound(0);
									for (int k = 0; k <= upperBound8; k++)
									{
										searched.asq(elem.afk[k]);
									}
									if (select)
									{
										rhinoObject13.Select(true);
									}
									else
									{
										RhinoDoc.ActiveDoc.Objects.Show(rhinoObject13, true);
										RhinoDoc.ActiveDoc.Objects.Show(elem.mUuid3d, true);
									}
								}
								else if (!select)
								{
									RhinoDoc.ActiveDoc.Objects.Hide(rhinoObject13, true);
									RhinoDoc.ActiveDoc.Objects.Hide(elem.mUuid3d, true);
								}
							}
						}
					}
					if (!select)
					{
						foreach (RhinoObject rhinoObject14 in RhinoDoc.ActiveDoc.Objects.GetObjectList(objectEnumeratorSettings))
						{
							text = rhinoObject14.Attributes.GetUserString(mUserStringKey);
							if (text != null)
							{
								text = text.Split(StringTable.Get(8298).ToCharArray())[0];
								ak node = ak.Parse(this, text);
								if (node != null)
								{
									if (searched.ass(node.mID, null) == StructList.SEARCHLIST.INCLUDED)
									{
										RhinoDoc.ActiveDoc.Objects.Show(rhinoObject14.Id, true);
									}
									else
									{
										RhinoDoc.ActiveDoc.Objects.Hide(rhinoObject14.Id, true);
									}
								}
							}
						}
					}
				}
			}
			ggBasic.printMessage(StringTable.Get(10105));
			RhinoDoc.ActiveDoc.Views.Redraw();
			return true;
		}
		/// <summary>
		/// An empty listname opens a ListDlg over the sorted names of that type, with titles chosen
		/// by select, and any result other than OK is returned as is. The name is looked up
		/// case-insensitively. An unknown name builds a new StructList with id 0 and that name. The
		/// method returns OK when ApplyList returns true and Abort otherwise.
		/// </summary>
		internal DialogResult ApplyListByName(StructListType listType, bool select, bool alloNothing, string listname)
		{
			string listName = listname;
			string[] sortedListNames = this.mData.itm.arv(listType);
			if (listName == "")
			{
				ListDlg listDlg = new ListDlg(sortedListNames, select ? StringTable.Get(10150) : StringTable.Get(10140), StringTable.Get(10159), select ? StringTable.Get(10174) : StringTable.Get(10153), true);
				DialogResult dialogResult = listDlg.ShowDialog();
				if (dialogResult != DialogResult.OK)
				{
					return dialogResult;
				}
				listName = listDlg.nomList;
			}
			// num ends past upperBound only when no sorted name matches, and that case is tested
			// just below.
			int upperBound = sortedListNames.GetUpperBound(0);
			int num;
			for (num = 0; num <= upperBound; num++)
			{
				if (string.Compare(sortedListNames[num], listName, true) == 0)
				{
					break;
				}
			}
			StructList structList;
			if (num > upperBound)
			{
				structList = new StructList(0, StringTable.Get(10178), listType, listName);
			}
			else
			{
				structList = this.mData.itm.atf(listName);
			}
			structList.arg();
			if (this.ApplyList(structList, select, alloNothing, this.mData.itm))
			{
				return DialogResult.OK;
			}
			return DialogResult.Abort;
		}
		/// <summary>
		/// When preview is true, shows the InterpretOptions dialog and returns whether it closed
		/// with OK. Otherwise a command-line prompt offers five toggles bound to mOptions, and each
		/// toggle press writes its new value straight into mOptions before prompting again. Enter
		/// ends with true. Cancel or any other result ends with false, and values already written
		/// stay in place.
		/// </summary>
		internal bool GetDrawOptions(bool preview, bool allOrNothing)
		{
			if (preview)
			{
				InterpretOptions interpretOptions = new InterpretOptions(allOrNothing);
				interpretOptions.ShowDialog();
				return interpretOptions.DialogResult == DialogResult.OK;
			}
			GetOption getOption = new GetOption();
			getOption.SetCommandPrompt(StringTable.Get(10187));
			getOption.AcceptNothing(true);
			OptionToggle optionToggle = new OptionToggle(mOptions.optDrawNodes, StringTable.Get(8858), StringTable.Get(8871));
			OptionToggle optionToggle2 = new OptionToggle(mOptions.optDrawCL, StringTable.Get(8858), StringTable.Get(8871));
			OptionToggle optionToggle3 = new OptionToggle(mOptions.optDrawCLon3dLayer, StringTable.Get(8858), StringTable.Get(8871));
			OptionToggle optionToggle4 = new OptionToggle(mOptions.optDraw3D, StringTable.Get(8858), StringTable.Get(8871));
			OptionToggle optionToggle5 = new OptionToggle(mOptions.optDraw3DbyLayer, StringTable.Get(8858), StringTable.Get(8871));
			while (true)
			{
				// Options are cleared and added again on every round, so num to num5 hold the
				// current indexes before they are compared with the chosen option.
				getOption.ClearCommandOptions();
				int num = getOption.AddOptionToggle(StringTable.Get(10203), ref optionToggle);
				int num2 = getOption.AddOptionToggle(StringTable.Get(10209), ref optionToggle2);
				int num3 = getOption.AddOptionToggle(StringTable.Get(10218), ref optionToggle3);
				int num4 = getOption.AddOptionToggle(StringTable.Get(10236), ref optionToggle4);
				int num5 = getOption.AddOptionToggle(StringTable.Get(10245), ref optionToggle5);
				GetResult result = getOption.Get();
				if (result == GetResult.Nothing)
				{
					return true;
				}
				if (result == GetResult.Cancel)
				{
					return false;
				}
				if (result != GetResult.Option)
				{
					return false;
				}
				CommandLineOption commandLineOption = getOption.Option();
				int index = commandLineOption.Index;
				if (index == num)
				{
					mOptions.optDrawNodes = optionToggle.CurrentValue;
				}
				if (index == num2)
				{
					mOptions.optDrawCL = optionToggle2.CurrentValue;
				}
				if (index == num3)
				{
					mOptions.optDrawCLon3dLayer = optionToggle3.CurrentValue;
				}
				if (index == num4)
				{
					mOptions.optDraw3D = optionToggle4.CurrentValue;
				}
				if (index == num5)
				{
					mOptions.optDraw3DbyLayer = optionToggle5.CurrentValue;
				}
			}
		}
		/// <summary>
		/// Runs only when abm.ifg returns 1; otherwise it returns false. GetDrawOptions receives
		/// allOrNothing as its preview argument, so the dialog appears when allOrNothing is true
		/// and the command-line toggles appear otherwise. LoadModel then parses the list, and runs
		/// anp only when preview is false.
		/// </summary>
		internal bool ImportModel(bool preview, bool allOrNothing, string fileToOpen)
		{
			string text = "";
			abm.abn state = abm.ifg();
			if (state != (abm.abn)1)
			{
				return false;
			}
			ggBasic.printMessage(StringTable.Get(10263));
			List<string> list = new List<string>();
			// A file, the model's own or the one given, is read only for preview together with
			// allOrNothing. Otherwise the list stays empty.
			if (preview && allOrNothing)
			{
				if (fileToOpen == "")
				{
					// auj receives mDataFileName and returns the path through text. The path and
					// its base name go into mData.isg and isf, and a null list ends the import.
					list = mReader.auj(mDataFileName, out text);
				}
				else
				{
					text = fileToOpen;
					list = mReader.aui(fileToOpen);
				}
				this.mData.isg = text;
				this.mData.isf = Path.GetFileNameWithoutExtension(text);
				if (list == null)
				{
					return false;
				}
			}
			if (!this.GetDrawOptions(allOrNothing, preview))
			{
				return false;
			}
			return this.LoadModel(list, !preview, StructObj.STATUS.DOC);
		}

		/// <summary>
		/// Reads the file, stores its path in isg and its name without extension in isf, then loads
		/// without the anp step. ResetModel appends isf to the layer name in multiple-model mode.
		/// </summary>
		internal void ImportFile(string fileToOpen)
		{
			List<string> list = mReader.aui(fileToOpen);
			this.mData.isg = fileToOpen;
			this.mData.isf = Path.GetFileNameWithoutExtension(fileToOpen);
			this.LoadModel(list, false, StructObj.STATUS.DOC);
		}
		/// <summary>
		/// Loads an assembly from a path under Program Files built from table entries, and creates
		/// the cOAPI object by type name, replacing any previous mEtabs reference. With
		/// model3dOnly, a blank model is initialised in mUnits cast to eUnits. The window is shown
		/// in both cases. Load or creation failures propagate to the caller.
		/// </summary>
		internal void StartEtabs(bool model3dOnly)
		{
			ETABSv1.eUnits eunits = (ETABSv1.eUnits)this.mUnits;
			string text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), StringTable.Get(10274), StringTable.Get(10297), StringTable.Get(10318));
			Assembly assembly = Assembly.LoadFrom(text);
			mEtabs = (ETABSv1.cOAPI)assembly.CreateInstance(StringTable.Get(10324));
			mEtabs.ApplicationStart();
			if (model3dOnly)
			{
				mEtabs.SapModel.InitializeNewModel(eunits);
				mEtabs.SapModel.File.NewBlank();
			}
			mEtabs.Unhide();
		}
		/// <summary>
		/// Opens the file through OpenEtabsFile without preview. When this model is a SAPModel, it
		/// then calls anp with VIRTUALEXT, the status that RemoveExternalObjects removes, and the
		/// file name.
		/// </summary>
		internal void ReadEtabsFile(string nomeFile, int nomeClasse, int metodoEstrazione, int bottom, int top)
		{
			if (this.OpenEtabsFile(nomeFile, false, SAPModel.UNITS.N_m_C))
			{
				SAPModel sAPModel = this as SAPModel;
				if (sAPModel != null)
				{
					sAPModel.anp(StructObj.STATUS.VIRTUALEXT, nomeFile);
				}
			}
		}
		/// <summary>
		/// Removes objects with status VIRTUALEXT from seven collections. Sections are cleared by
		/// setting their slot to null. 2D properties, load cases and analysis cases go through atl;
		/// elements go through ius, SAP areas through iuq and nodes through iuh. Each of these
		/// calls receives false.
		/// </summary>
		internal void RemoveExternalObjects()
		{
			int num = this.mData.isd.Last + 1;
			for (int i = 1; i < num; i++)
			{
				ZenviNia.Structure.SAP.SAPSect sAPSect = this.mData.isd[i];
				if (sAPSect != null && sAPSect.mStatus == StructObj.STATUS.VIRTUALEXT)
				{
					this.mData.isd[sAPSect.mID] = null;
				}
			}
			num = this.mData.ise.qqn + 1;
			for (int i = 1; i < num; i++)
			{
				ZenviNia.Structure.Props.Struct2DProp struct2DProp = this.mData.ise[i];
				if (struct2DProp != null && struct2DProp.mStatus == StructObj.STATUS.VIRTUALEXT)
				{
					this.mData.ise.atl(struct2DProp.mID, false);
				}
			}
			num = this.mData.isi.qqn + 1;
			for (int i = 1; i < num; i++)
			{
				j elem = this.mData.isi[i];
				if (elem != null && elem.mStatus == StructObj.STATUS.VIRTUALEXT)
				{
					this.mData.ius(elem, false);
				}
			}
			num = this.mData.ith.qqn + 1;
			for (int i = 1; i < num; i++)
			{
				ZenviNia.Structure.SAP.SAPArea sAPArea = this.mData.ith[i];
				if (sAPArea != null && sAPArea.mStatus == StructObj.STATUS.VIRTUALEXT)
				{
					this.mData.iuq(sAPArea, false);
				}
			}
			num = this.mData.isn.qqn + 1;
			for (int i = 1; i < num; i++)
			{
				StructNode node = this.mData.isn[i];
				if (node != null && node.mStatus == StructObj.STATUS.VIRTUALEXT)
				{
					this.mData.iuh(node.mID, false);
				}
			}
			num = this.mData.isz.qqn + 1;
			for (int i = 1; i < num; i++)
			{
				ZenviNia.Structure.StructLoads.StructLoadCase structLoadCase = this.mData.isz[i];
				if (structLoadCase != null && structLoadCase.mStatus == StructObj.STATUS.VIRTUALEXT)
				{
					this.mData.isz.atl(structLoadCase.mID, false);
				}
			}
			num = this.mData.itc.qqn + 1;
			for (int i = 1; i < num; i++)
			{
				ZenviNia.Structure.StructLoads.StructAnalysisCase structAnalysisCase = this.mData.itc[i];
				if (structAnalysisCase != null && structAnalysisCase.mStatus == StructObj.STATUS.VIRTUALEXT)
				{
					this.mData.itc.atl(structAnalysisCase.mID, false);
				}
			}
		}
		/// <summary>
		/// An empty name opens a file dialog, and cancelling returns false. ETABS is started first
		/// when no session exists. OpenFile returns 0 on success; any other value prints a message
		/// with the path and returns false.
		/// </summary>
		internal bool OpenEtabsFile(string nomeFile, bool preview, SAPModel.UNITS eunits)
		{
			string text = nomeFile;
			if (string.IsNullOrEmpty(text))
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.CheckFileExists = true;
				openFileDialog.Filter = StringTable.Get(10346);
				if (openFileDialog.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
				text = openFileDialog.FileName;
			}
			ggBasic.warningsOLE(false);
			if (mEtabs == null)
			{
				this.StartEtabs(false);
			}
			if (mEtabs.SapModel.File.OpenFile(text) != 0)
			{
				ggBasic.printMessage(StringTable.Get(10383) + text);
				return false;
			}
			ggBasic.printMessage(text + StringTable.Get(10384));
			ggBasic.warningsOLE(true);
			return true;
		}
		/// <summary>
		/// Starts a new ETABS instance after a file is chosen, replacing mEtabs even when a session
		/// already exists, then opens the file and reports it.
		/// </summary>
		internal void BrowseEtabsFile(string modo)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.CheckFileExists = true;
			openFileDialog.Filter = StringTable.Get(10346);
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				ggBasic.warningsOLE(false);
				this.StartEtabs(false);
				mEtabs.SapModel.File.OpenFile(openFileDialog.FileName);
				ggBasic.printMessage(openFileDialog.FileName + StringTable.Get(10384));
				ggBasic.warningsOLE(true);
			}
		}
		/// <summary>
		/// Passes the length factor for mUnits to each non-null design's ipj, together with the
		/// ETABS model and the combo and line lists. A session must be running, since
		/// mEtabs.SapModel is read for each design.
		/// </summary>
		internal bool RunDesign(List<StructDesign> designs, List<string> createCombo, List<string> designCombo, List<ZenviNia.Structure.Elements.IStructBeam> designLines)
		{
			double lengthFactor = 1.0;
			double forceFactor = 1.0;
			GetUnitFactors((ETABSv1.eUnits)this.mUnits, out lengthFactor, out forceFactor);
			for (int i = 0; i < designs.Count; i++)
			{
				if (designs[i] != null)
				{
					designs[i].ipj(mEtabs.SapModel, lengthFactor, createCombo, designCombo, designLines);
				}
			}
			return true;
		}
		/// <summary>
		/// Needs a running session; without one it sets errorMessage and returns false. With no
		/// file name, the model is saved under a folder in the user's application data, and
		/// errorMessage holds a note with that path even though the run goes on. Only the listed
		/// cases run. A RunAnalysis result of 0 means success. When nomeFile ends with the table
		/// extension, the model is saved there again after the run.
		/// </summary>
		internal bool RunAnalysis(string nomeFile, List<ZenviNia.Structure.SAP.SAPLoadCase> cassiDaAnalizzare, StructNodeRestraint restraints, ZenviNia.Structure.SAP.SAPSolverOptions solverOptions, ref string errorMessage)
		{
			string text = nomeFile;
			ggBasic.warningsOLE(false);
			if (mEtabs == null)
			{
				errorMessage = StringTable.Get(10418);
				return false;
			}
			if (string.IsNullOrEmpty(text))
			{
				if (text == null || !text.EndsWith(StringTable.Get(10460), true, CultureInfo.CurrentCulture))
				{
					string text2 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringTable.Get(10471));
					if (!Directory.Exists(text2))
					{
						Directory.CreateDirectory(text2);
					}
					text = Path.Combine(text2, StringTable.Get(10475));
				}
				errorMessage = StringTable.Get(10495) + text + StringTable.Get(8303);
			}
			mEtabs.SapModel.File.Save(text);
			mEtabs.SapModel.Analyze.SetSolverOption_1((int)solverOptions.mNature, (int)solverOptions.mProcess, solverOptions.m32, solverOptions.mStiffnessCase);
			// Runs only when some restraint flag is set. Each active flag is the inverse of its
			// restraint, so restraining Z alone gives {true, true, false, true, true, true}.
			if (restraints.X || restraints.Y || restraints.Z || restraints.XX || restraints.YY || restraints.ZZ)
			{
				bool[] value = new bool[]
				{
					!restraints.X,
					!restraints.Y,
					!restraints.Z,
					!restraints.XX,
					!restraints.YY,
					!restraints.ZZ
				};
				mEtabs.SapModel.Analyze.SetActiveDOF(ref value);
			}
			// First switches every case off, then deletes the results of each requested case and
			// switches that case on.
			mEtabs.SapModel.Analyze.SetRunCaseFlag("", false, true);
			for (int i = 0; i < cassiDaAnalizzare.Count; i++)
			{
				mEtabs.SapModel.Analyze.DeleteResults(cassiDaAnalizzare[i].mName, false);
				mEtabs.SapModel.Analyze.SetRunCaseFlag(cassiDaAnalizzare[i].mName, true, false);
			}
			if (mEtabs.SapModel.Analyze.RunAnalysis() == 0)
			{
				ggBasic.printMessage(StringTable.Get(10522));
			}
			else
			{
				ggBasic.printMessage(StringTable.Get(10545));
				return false;
			}
			if (!string.IsNullOrEmpty(nomeFile) && nomeFile.EndsWith(StringTable.Get(10460), true, CultureInfo.CurrentCulture))
			{
				mEtabs.SapModel.File.Save(nomeFile);
			}
			ggBasic.warningsOLE(true);
			return true;
		}
		/// <summary>
		/// Picks length and force labels for mUnits, using one default pair for units not listed;
		/// N_cm_C and N_mm_C change only the length label. Each extractor is handled by its type. A
		/// 1D force extractor's rows are added one by one, a 2D principal stress extractor adds its
		/// list as a single item, and any other extractor adds its single extractResult.
		/// </summary>
		internal bool ExtractResults(List<ZenviNia.Structure.Results.ResultsExtract> extractResul, List<object> resultsForReport, ref string errorMessage)
		{
			ggBasic.warningsOLE(false);
			if (mEtabs == null)
			{
				errorMessage = StringTable.Get(10569);
				return false;
			}
			string lengthUnit = StringTable.Get(10611);
			string forceUnit = StringTable.Get(10609);
			switch (this.mUnits)
			{
			case SAPModel.UNITS.kgf_cm_C:
				lengthUnit = StringTable.Get(10623);
				forceUnit = StringTable.Get(10620);
				break;
			case SAPModel.UNITS.kgf_mm_C:
				lengthUnit = StringTable.Get(10616);
				forceUnit = StringTable.Get(10620);
				break;
			case SAPModel.UNITS.kip_ft_F:
				lengthUnit = StringTable.Get(10629);
				forceUnit = StringTable.Get(10627);
				break;
			case SAPModel.UNITS.kip_in_F:
				lengthUnit = StringTable.Get(10639);
				forceUnit = StringTable.Get(10627);
				break;
			case SAPModel.UNITS.kN_cm_C:
				lengthUnit = StringTable.Get(10623);
				forceUnit = StringTable.Get(10636);
				break;
			case SAPModel.UNITS.kN_mm_C:
				lengthUnit = StringTable.Get(10616);
				forceUnit = StringTable.Get(10636);
				break;
			case SAPModel.UNITS.lb_ft_F:
				lengthUnit = StringTable.Get(10633);
				forceUnit = StringTable.Get(10646);
				break;
			case SAPModel.UNITS.lb_in_F:
				lengthUnit = StringTable.Get(10639);
				forceUnit = StringTable.Get(10646);
				break;
			case SAPModel.UNITS.N_cm_C:
				lengthUnit = StringTable.Get(10623);
				break;
			case SAPModel.UNITS.N_mm_C:
				lengthUnit = StringTable.Get(10616);
				break;
			case SAPModel.UNITS.Ton_cm_C:
				lengthUnit = StringTable.Get(10623);
				forceUnit = StringTable.Get(10643);
				break;
			case SAPModel.UNITS.Ton_mm_C:
				lengthUnit = StringTable.Get(10616);
				forceUnit = StringTable.Get(10643);
				break;
			}
			for (int i = 0; i < extractResul.Count; i++)
			{
				ZenviNia.Structure.Results.Results1dForceExtract results1dForceExtract = extractResul[i] as ZenviNia.Structure.Results.Results1dForceExtract;
				if (results1dForceExtract != null)
				{
					List<ZenviNia.Structure.Results.ResultSet1dElements> list = results1dForceExtract.extractResultList(mEtabs.SapModel, forceUnit, lengthUnit);
					for (int k = 0; k < list.Count; k++)
					{
						resultsForReport.Add(list[k]);
					}
				}
				else
				{
					ZenviNia.Structure.Results.Results2dPrincipalStress results2dPrincipalStress = extractResul[i] as ZenviNia.Structure.Results.Results2dPrincipalStress;
					if (results2dPrincipalStress != null)
					{
						resultsForReport.Add(results2dPrincipalStress.extractResultList(mEtabs.SapModel));
					}
					else
					{
						resultsForReport.Add(extractResul[i].extractResult(mEtabs.SapModel));
					}
				}
			}
			ggBasic.warningsOLE(true);
			return true;
		}
		/// <summary>
		/// Reads the run of digits that starts at start and returns it as an int. Returns -1 when
		/// start is past the end, when the first character is not a digit, or when the digits
		/// overflow int. For example, ParseNumberAt("ab12c", 2) reads 12 and stops at c.
		/// </summary>
		internal static int ParseNumberAt(string codice, int start)
		{
			string text = "";
			if (codice.Length <= start)
			{
				return -1;
			}
			int index = start;
			char c = codice[index];
			while (char.IsDigit(c))
			{
				text += c;
				index++;
				if (index >= codice.Length)
				{
					break;
				}
				c = codice[index];
			}
			int result;
			if (int.TryParse(text, out result))
			{
				return result;
			}
			return -1;
		}
		/// <summary>
		/// Sets length and force multipliers relative to N_m_C, which keeps both at 1.0. cm units
		/// use 100 and mm units 1000 for length, and kN units use 0.001 for force. With kN_mm_C, a
		/// length of 2.5 is sent as 2500. Unlisted units print a message and return false, leaving
		/// both factors at 1.0.
		/// </summary>
		internal static bool GetUnitFactors(ETABSv1.eUnits unitaFino, out double eFactor, out double forceFactor)
		{
			eFactor = 1.0;
			forceFactor = 1.0;
			switch (unitaFino)
			{
			case ETABSv1.eUnits.kgf_cm_C:
				eFactor = 100.0;
				forceFactor = 0.10197162129779283;
				break;
			case ETABSv1.eUnits.kgf_mm_C:
				eFactor = 1000.0;
				forceFactor = 0.10197162129779283;
				break;
			case ETABSv1.eUnits.kgf_m_C:
				forceFactor = 0.10197162129779283;
				break;
			case ETABSv1.eUnits.kip_ft_F:
				eFactor = 3.28084;
				forceFactor = 0.000224809;
				break;
			case ETABSv1.eUnits.kip_in_F:
				eFactor = 39.37007874;
				forceFactor = 0.000224809;
				break;
			case ETABSv1.eUnits.kN_m_C:
				forceFactor = 0.001;
				break;
			case ETABSv1.eUnits.kN_cm_C:
				eFactor = 100.0;
				forceFactor = 0.001;
				break;
			case ETABSv1.eUnits.kN_mm_C:
				eFactor = 1000.0;
				forceFactor = 0.001;
				break;
			case ETABSv1.eUnits.lb_ft_F:
				eFactor = 3.28084;
				forceFactor = 0.22480894387;
				break;
			case ETABSv1.eUnits.lb_in_F:
				eFactor = 39.37007874;
				forceFactor = 0.22480894387;
				break;
			case ETABSv1.eUnits.N_cm_C:
				eFactor = 100.0;
				break;
			case ETABSv1.eUnits.N_mm_C:
				eFactor = 1000.0;
				break;
			case ETABSv1.eUnits.Ton_cm_C:
				eFactor = 100.0;
				forceFactor = 0.000101972;
				break;
			case ETABSv1.eUnits.Ton_mm_C:
				eFactor = 1000.0;
				forceFactor = 0.000101972;
				break;
			case ETABSv1.eUnits.Ton_m_C:
				forceFactor = 0.000101972;
				break;
			case ETABSv1.eUnits.N_m_C:
				break;
			default:
				ggBasic.printMessage(StringTable.Get(10655) + unitaFino.ToString() + StringTable.Get(10677));
				return false;
			}
			return true;
		}
		/// <summary>
		/// Fills the caller's typed lists with nodes, sections, 2D properties, elements, SAP areas,
		/// lists and load cases. With allAll set it takes every object; otherwise only those whose
		/// status is not DOC. It returns seven string lists of ToString output, in that order. A
		/// type with no matches still adds an empty list, so positions stay fixed. The casts throw
		/// when an object is not of the target type.
		/// </summary>
		internal List<List<string>> CollectModel(bool allAll, List<IStructNode> nodi, List<ZenviNia.Structure.Elements.IStructBeam> travi, List<ZenviNia.Structure.Elements.IStructFiniteElement> gusci, List<StructMaterial> materials, List<StructPropSec> sezioni, List<ZenviNia.Structure.Props.Struct2DProp> sezioni2d, List<StructList> strutturaListe, List<ZenviNia.Structure.SAP.SAPLoadCase> loadcase)
		{
			int qqn = this.mData.isn.qqn;
			List<List<string>> list = new List<List<string>>();
			List<string> list2 = new List<string>(qqn + 1);
			for (int i = 1; i <= qqn; i++)
			{
				ak node = this.mData.isn[i];
				if (node != null && (allAll || node.mStatus != StructObj.STATUS.DOC))
				{
					nodi.Add((IStructNode)node);
					list2.Add(node.ToString());
				}
			}
			list.Add(list2);
			qqn = this.mData.isd.Last;
			list2 = new List<string>(qqn + 1);
			for (int i = 1; i <= qqn; i++)
			{
				ZenviNia.Structure.SAP.SAPSect sAPSect = this.mData.isd[i];
				if (sAPSect != null && (allAll || sAPSect.mStatus != StructObj.STATUS.DOC))
				{
					sezioni.Add((StructPropSec)sAPSect);
					list2.Add(sAPSect.ToString());
				}
			}
			list.Add(list2);
			qqn = this.mData.ise.qqn;
			list2 = new List<string>(qqn + 1);
			for (int i = 1; i <= qqn; i++)
			{
				ZenviNia.Structure.SAP.SAPAreaProp sAPAreaProp = this.mData.ise[i];
				if (sAPAreaProp != null && (allAll || sAPAreaProp.mStatus != StructObj.STATUS.DOC))
				{
					sezioni2d.Add((ZenviNia.Structure.Props.Struct2DProp)sAPAreaProp);
					list2.Add(sAPAreaProp.ToString());
				}
			}
			list.Add(list2);
			qqn = this.mData.isi.qqn;
			list2 = new List<string>(qqn + 1);
			for (int i = 1; i <= qqn; i++)
			{
				j elem = this.mData.isi[i];
				if (elem != null && (allAll || elem.mStatus != StructObj.STATUS.DOC))
				{
					travi.Add((ZenviNia.Structure.Elements.IStructBeam)elem);
					list2.Add(elem.ToString());
				}
			}
			list.Add(list2);
			qqn = this.mData.ith.qqn + 1;
			list2 = new List<string>(qqn);
			for (int i = 1; i < qqn; i++)
			{
				ZenviNia.Structure.SAP.SAPArea sAPArea = this.mData.ith[i];
				if (sAPArea != null && (allAll || sAPArea.mStatus != StructObj.STATUS.DOC))
				{
					gusci.Add((ZenviNia.Structure.Elements.IStructFiniteElement)sAPArea);
					list2.Add(sAPArea.ToString());
				}
			}
			list.Add(list2);
			qqn = this.mData.itm.qqn;
			list2 = new List<string>(qqn + 1);
			for (int i = 1; i <= qqn; i++)
			{
				StructList structList = this.mData.itm[i];
				if (structList != null && (allAll || structList.mStatus != StructObj.STATUS.DOC))
				{
					strutturaListe.Add(structList);
					list2.Add(structList.ToString());
				}
			}
			list.Add(list2);
			qqn = this.mData.itc.qqn;
			list2 = new List<string>(qqn + 1);
			for (int i = 1; i <= qqn; i++)
			{
				ZenviNia.Structure.SAP.SAPLoadCase sAPLoadCase = this.mData.itc[i];
				if (sAPLoadCase != null && (allAll || sAPLoadCase.mStatus != StructObj.STATUS.DOC))
				{
					loadcase.Add(sAPLoadCase);
					list2.Add(sAPLoadCase.ToString());
				}
			}
			list.Add(list2);
			return list;
		}
		internal void CloseEtabs()
		{
			// Any exception from closing is ignored, and mEtabs then keeps its old reference. After
			// a clean exit it is cleared, so the next call starts a new instance.
			try
			{
				if (mEtabs != null)
				{
					mEtabs.ApplicationExit(false);
					mEtabs = null;
				}
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Starts ETABS with a blank model when no session exists, then hides its window.
		/// </summary>
		internal void HideEtabs()
		{
			if (mEtabs == null)
			{
				this.StartEtabs(true);
			}
			mEtabs.Hide();
		}
		/// <summary>
		/// Expects a running session; with mEtabs null the call throws.
		/// </summary>
		internal void ShowEtabs()
		{
			mEtabs.Unhide();
		}
		/// <summary>
		/// Sends the model to ETABS. A session that throws on Unhide is dropped, and a new blank
		/// one is started when none remains. If nomeFile opens, its results are kept; otherwise all
		/// results are deleted. Existing ETABS points, frames, links and areas are matched with
		/// model objects, and frames, links and areas with no model object are deleted. The Bake
		/// steps then write groups, materials, sections, stories, nodes, elements, loads and cases.
		/// Exceptions are printed, and warnings are switched back on in every case.
		/// </summary>
		internal void BakeToEtabs(string nomeFile, bool nativeCADORank)
		{
			// nativeCADORank becomes mAll, so each step sends every object rather than only
			// VIRTUALGH ones. mTemplate alone decides whether clipboard text is collected.
			BakeOptions ds = new BakeOptions(true, this.mWriteToClipboard, this.mTemplate, nativeCADORank);
			try
			{
				ggBasic.warningsOLE(false);
				ETABSv1.eUnits units = (ETABSv1.eUnits)this.mUnits;
				try
				{
					if (mEtabs != null)
					{
						mEtabs.Unhide();
					}
				}
				catch (Exception)
				{
					mEtabs = null;
				}
				if (mEtabs == null)
				{
					this.StartEtabs(true);
				}
				bool opened = false;
				if (!string.IsNullOrEmpty(nomeFile))
				{
					opened = (mEtabs.SapModel.File.OpenFile(nomeFile) == 0);
				}
				if (!opened)
				{
					mEtabs.SapModel.Analyze.DeleteResults("", true);
				}
				double num = 1.0;
				double num2 = 1.0;
				// Coordinates read back from ETABS are divided by the length factor, so with
				// kN_mm_C a point at 2500 comes back as 2.5.
				GetUnitFactors(units, out num, out num2);
				ds.mLengthFactor = num;
				ds.mForceFactor = num2;
				int num3 = 0;
				int num4 = 0;
				double num5 = 0.0;
				double num6 = 0.0;
				double num7 = 0.0;
				string[] value = new string[1];
				// GetNameList returns 0 on success. On failure the whole point scan is skipped,
				// and the Bake steps still run.
				if (mEtabs.SapModel.PointObj.GetNameList(ref num3, ref value) == 0)
				{
					for (int i = 0; i < num3; i++)
					{
						string text = value[i];
						if (aco.isb.mUsePrefixedNames)
						{
							// With prefixed names, the point number starts at character 5, and a
							// name without digits there gives -1 and is skipped. Each numbered
							// point goes into mNodeTree. A number with no model node becomes a new
							// StructNode in mNewNodes and is marked as a special point. An
							// existing node under another name stores the ETABS name in mOldName.
							num4 = ParseNumberAt(text, 5);
							if (num4 > 0)
							{
								mEtabs.SapModel.PointObj.GetCoordCartesian(text, ref num5, ref num6, ref num7, StringTable.Get(9916));
								Point3d point3d = new Point3d(num5 / num, num6 / num, num7 / num);
								ds.mNodeTree.__nb29a9fc739a4e8993db3a3bd(num4, point3d);
								StructNode existing = this.mData.isn[num4];
								if (existing == null)
								{
									StructNode structNode = new StructNode(num4, point3d);
									structNode.mName = text;
									ds.mNewNodes.atk(structNode);
									mEtabs.SapModel.PointObj.SetSpecialPoint(text, false, StructObj.mObjectItem);
								}
								else if (existing.mName != text)
								{
									existing.mOldName = text;
								}
							}
						}
						else
						{
							// Without prefixed names, points are matched by name through atf. Each
							// match is copied into mNewNodes and marked as a special point.
							ak node = this.mData.isn.atf(text);
							if (node != null)
							{
								StructNode structNode = new StructNode(node.ID, node.qqj);
								ds.mNewNodes.atk(structNode);
								mEtabs.SapModel.PointObj.SetSpecialPoint(text, false, StructObj.mObjectItem);
							}
						}
					}
				}
				value = new string[1];
				if (mEtabs.SapModel.FrameObj.GetNameList(ref num3, ref value) == 0)
				{
					for (int i = 0; i < num3; i++)
					{
						string text2 = value[i];
						if (aco.isb.mUsePrefixedNames)
						{
							// Frame numbers start at character 7, after the table prefix. A number
							// with no model element is deleted from ETABS, and a failed delete is
							// only reported. A matched element gets ahv set, and mOldName when the
							// names differ. Without prefixed names, the lookup goes by name
							// through atf.
							if (text2.StartsWith(StringTable.Get(9360), true, CultureInfo.CurrentCulture))
							{
								num4 = ParseNumberAt(text2, 7);
								if (num4 > 0)
								{
									ZenviNia.Structure.SAP.SAPElem structElem = this.mData.isi[num4];
									if (structElem == null)
									{
										if (mEtabs.SapModel.FrameObj.Delete(text2, StructObj.mObjectItem) != 0)
										{
											ggBasic.printMessage(StringTable.Get(10695) + text2);
										}
									}
									else
									{
										structElem.ahv = true;
										if (structElem.mName != text2)
										{
											structElem.mOldName = text2;
										}
									}
								}
							}
						}
						else
						{
							ZenviNia.Structure.SAP.SAPElem structElem2 = this.mData.isi.atf(text2);
							if (structElem2 != null)
							{
								structElem2.ahv = true;
							}
						}
					}
				}
				value = new string[1];
				if (mEtabs.SapModel.LinkObj.GetNameList(ref num3, ref value) == 0)
				{
					for (int i = 0; i < num3; i++)
					{
						string nome = value[i];
						if (aco.isb.mUsePrefixedNames)
						{
							// Link objects follow the same numbering, deletion and marking rules
							// as frames.
							if (nome.StartsWith(StringTable.Get(9360), true, CultureInfo.CurrentCulture))
							{
								num4 = ParseNumberAt(nome, 7);
								if (num4 > 0)
								{
									ZenviNia.Structure.SAP.SAPElem structElem3 = this.mData.isi[num4];
									if (structElem3 == null)
									{
										if (mEtabs.SapModel.LinkObj.Delete(nome, StructObj.mObjectItem) != 0)
										{
											ggBasic.printMessage(StringTable.Get(10695) + nome);
										}
									}
									else
									{
										structElem3.ahv = true;
										if (structElem3.mName != nome)
										{
											structElem3.mOldName = nome;
										}
									}
								}
							}
						}
						else
						{
							ZenviNia.Structure.SAP.SAPElem structElem4 = this.mData.isi.atf(nome);
							if (structElem4 != null)
							{
								structElem4.ahv = true;
							}
						}
					}
				}
				value = new string[1];
				if (mEtabs.SapModel.AreaObj.GetNameList(ref num3, ref value) == 0)
				{
					for (int i = 0; i < num3; i++)
					{
						string nome2 = value[i];
						// Area numbers start at character 5. An area with no entry in mData.ith is
						// deleted. Otherwise ahv is set on the isi entry with that number, when
						// one exists.
						if (nome2.StartsWith(StringTable.Get(9360), true, CultureInfo.CurrentCulture))
						{
							num4 = ParseNumberAt(nome2, 5);
							if (num4 > 0)
							{
								if (this.mData.ith[num4] == null)
								{
									mEtabs.SapModel.AreaObj.Delete(nome2, StructObj.mObjectItem);
								}
								else if (this.mData.isi[num4] != null)
								{
									this.mData.isi[num4].ahv = true;
								}
							}
						}
					}
				}
				// The Bake steps run in this order. BakeGroups handles group names before
				// BakeGroupAssignments calls aqp on the same lists, and BakeNodes receives the
				// mNodeTree and mNewNodes built by the point scan above.
				this.BakeGroups(ds);
				this.BakeMaterials(ds);
				this.BakeSections(ds);
				this.BakeStories(ds);
				this.BakeNodes(ds);
				this.BakeElements(ds);
				this.BakeLinesAndAreas(ds);
				this.BakeGrids(ds);
				this.BakeAreas(ds);
				this.BakeGroupAssignments(ds);
				this.BakeConstraints(ds);
				this.BakeLoads(ds);
				this.BakeLoadCases(ds);
				value = new string[1];
				// Clean-up pass: prefixed points that GetCommonTo reports as shared by no object
				// lose their restraints and their special-point flag.
				if (mEtabs.SapModel.PointObj.GetNameList(ref num3, ref value) == 0)
				{
					int num8 = value.Length;
					int num9 = 0;
					for (int i = 0; i < num8; i++)
					{
						string text3 = value[i];
						if (!string.IsNullOrEmpty(text3) && text3.StartsWith(StringTable.Get(9360), true, CultureInfo.CurrentCulture))
						{
							int num10 = mEtabs.SapModel.PointObj.GetCommonTo(text3, ref num9);
							if (num10 == 0 && num9 == 0)
							{
								mEtabs.SapModel.PointObj.DeleteRestraint(text3, StructObj.mObjectItem);
								mEtabs.SapModel.PointObj.DeleteSpecialPoint(text3, StructObj.mObjectItem);
							}
						}
					}
				}
				// The footer from GetClipboardFooter closes the clipboard text, which exists only
				// when mTemplate was set.
				if (ds.mClip != null)
				{
					ds.mClip.Append(aco.isb.GetClipboardFooter());
				}
				mEtabs.SapModel.View.RefreshView(0, false);
				ggBasic.warningsOLE(true);
				if (ds.mClip != null)
				{
					Clipboard.SetText(ds.mClip.ToString());
				}
				// The log is printed without its first two characters.
				ggBasic.printMessage(ds.mLog.ToString().Substring(2));
			}
			catch (Exception ex2)
			{
				ggBasic.printMessage(ex2.Message + StringTable.Get(8298));
			}
			ggBasic.warningsOLE(true);
		}
		/// <summary>
		/// Sends each material whose name is not already among the ETABS steel or concrete
		/// materials, compared case-sensitively, and whose text is not empty. Each material sent is
		/// counted and its text appended to the clipboard, and the count is logged even when it is
		/// zero. num2 first holds the name count for GetNameList and is then reset to count
		/// materials sent.
		/// </summary>
		private void BakeMaterials(BakeOptions bake)
		{
			int num2 = 0;
			int qqn = this.mData.isw.qqn + 1;
			string[] array2 = new string[0];
			HashSet<string> hashSet = new HashSet<string>();
			if (mEtabs.SapModel.PropMaterial.GetNameList(ref num2, ref array2, ETABSv1.eMatType.Steel) == 0)
			{
				foreach (string item in array2)
				{
					hashSet.Add(item);
				}
			}
			if (mEtabs.SapModel.PropMaterial.GetNameList(ref num2, ref array2, ETABSv1.eMatType.Concrete) == 0)
			{
				foreach (string item2 in array2)
				{
					hashSet.Add(item2);
				}
			}
			num2 = 0;
			for (int num = 1; num < qqn; num++)
			{
				StructMaterial structMaterial = this.mData.isw[num];
				if (structMaterial == null || hashSet.Contains(structMaterial.Name))
				{
					continue;
				}
				string text = structMaterial.ToString();
				if (text == "")
				{
					continue;
				}
				num2++;
				if (bake.mClip != null)
				{
					bake.mClip.Append(text + StringTable.Get(8303));
				}
				structMaterial.updateCOM(mEtabs.SapModel, bake.mLengthFactor, bake.mForceFactor);
			}
			bake.mLog.Append(StringTable.Get(10786) + num2);
		}
		/// <summary>
		/// A frame section is taken when mForce or mAll is set or its status is VIRTUALGH, and only
		/// if it is not dummy; initSection runs before ToString. A section with non-empty text is
		/// counted and clipped even when ETABS already has a frame property of that name, but
		/// updateCOM runs only for new names. Area properties follow the same rule without the
		/// dummy test. Counts are logged only when above zero.
		/// </summary>
		private void BakeSections(BakeOptions bake)
		{
			int count = 0;
			string[] names = new string[0];
			mEtabs.SapModel.PropFrame.GetNameList(ref count, ref names);
			// Existing names are compared case-sensitively through the HashSet default comparer.
			HashSet<string> frameNames = new HashSet<string>(names);
			mEtabs.SapModel.PropArea.GetNameList(ref count, ref names, 0);
			HashSet<string> areaNames = new HashSet<string>(names);
			int total = this.mData.isd.Last + 1;
			int baked = 0;
			for (int i = 1; i < total; i++)
			{
				ZenviNia.Structure.SAP.SAPSect sAPSect = this.mData.isd[i];
				if (sAPSect != null && (bake.mForce || bake.mAll || sAPSect.mStatus == StructObj.STATUS.VIRTUALGH) && !sAPSect.mDummy)
				{
					sAPSect.initSection(false);
					string text = sAPSect.ToString();
					if (text != "")
					{
						baked++;
						if (bake.mClip != null)
						{
							bake.mClip.Append(text + StringTable.Get(8303));
						}
						if (!frameNames.Contains(sAPSect.Name))
						{
							sAPSect.updateCOM(mEtabs.SapModel, bake.mLengthFactor, bake.mForceFactor);
						}
					}
				}
			}
			if (baked > 0)
			{
				bake.mLog.Append(StringTable.Get(10815) + baked);
			}
			baked = 0;
			total = this.mData.ise.qqn + 1;
			for (int i = 1; i < total; i++)
			{
				ZenviNia.Structure.SAP.SAPAreaProp sAPAreaProp = this.mData.ise[i];
				if (sAPAreaProp != null && (bake.mAll || bake.mForce || sAPAreaProp.mStatus == StructObj.STATUS.VIRTUALGH))
				{
					string text = sAPAreaProp.ToString();
					if (text != "")
					{
						baked++;
						if (bake.mClip != null)
						{
							bake.mClip.Append(text + StringTable.Get(8303));
						}
						if (!areaNames.Contains(sAPAreaProp.Name))
						{
							sAPAreaProp.updateCOM(mEtabs.SapModel, bake.mLengthFactor);
						}
					}
				}
			}
			if (baked > 0)
			{
				bake.mLog.Append(StringTable.Get(10837) + baked);
			}
		}
		/// <summary>
		/// Stories already in ETABS, matched case-insensitively, only get their elevation set when
		/// it differs from the scaled model value by more than 0.001. The remaining stories are
		/// kept in elevation order and sent in one SetStories call, only when there are at least
		/// two. The lowest of them becomes the base elevation. Axes are only counted and clipped.
		/// </summary>
		private void BakeStories(BakeOptions bake)
		{
			int count = this.mData.isl.qqn;
			int axes = 0;
			double factor = bake.mLengthFactor;
			int storyCount = 0;
			string[] storyNames = new string[0];
			string[] similarTo = new string[0];
			double[] elevations = new double[0];
			double[] heights = new double[0];
			double[] spliceHeights = new double[0];
			bool[] isMaster = new bool[0];
			bool[] spliceAbove = new bool[0];
			mEtabs.SapModel.Story.GetStories(ref storyCount, ref storyNames, ref elevations, ref heights, ref isMaster, ref similarTo, ref spliceAbove, ref spliceHeights);
			List<acy> newStories = new List<acy>();
			for (int i = 1; i <= count; i++)
			{
				acy story = this.mData.isl[i];
				if (story == null)
				{
					continue;
				}
				bool found = false;
				for (int k = 0; k < storyNames.Length; k++)
				{
					if (string.Compare(story.Name, storyNames[k], true) == 0)
					{
						found = true;
						if (Math.Abs(story.ixu * factor - elevations[k]) > 0.001)
						{
							mEtabs.SapModel.Story.SetElevation(story.Name, story.ixu * factor);
						}
						break;
					}
				}
				if (!found)
				{
					// Inserted before the first story with a higher ixu, so the order stays
					// ascending and equal elevations keep their input order. For example, [0, 7]
					// plus 3.5 gives [0, 3.5, 7].
					int index = 0;
					for (; index < newStories.Count; index++)
					{
						if (newStories[index].ixu > story.ixu)
						{
							break;
						}
					}
					newStories.Insert(index, story);
				}
			}
			if (newStories.Count > 1)
			{
				int n = newStories.Count;
				// Arrays for the stories above the base have n - 1 entries. Each height reaches to
				// the next story, and the top story uses 3.0. For example, elevations 0, 3.5 and 7
				// give heights 3.5 and 3.0. Elevations and heights are sent scaled by the length factor.
				string[] names = new string[n - 1];
				string[] similar = new string[n - 1];
				double[] storyElevations = new double[n];
				double[] storyHeights = new double[n - 1];
				double[] splice = new double[n - 1];
				bool[] master = new bool[n - 1];
				bool[] spliceFlags = new bool[n - 1];
				for (int i = 0; i < n; i++)
				{
					acy story = newStories[i];
					storyElevations[i] = story.ixu * factor;
					if (i > 0)
					{
						names[i - 1] = story.mName;
						storyHeights[i - 1] = ((i < n - 1) ? (newStories[i + 1].ixu - story.ixu) : 3.0) * factor;
						similar[i - 1] = "";
					}
				}
				if (mEtabs.SapModel.Story.SetStories(names, storyElevations, storyHeights, master, similar, spliceFlags, splice) != 0)
				{
					ggBasic.printMessage(StringTable.Get(10848));
				}
			}
			count = this.mData.ist.qqn;
			for (int i = 1; i <= count; i++)
			{
				StructAxis axis = this.mData.ist[i];
				if (axis != null && (axis.mStatus == StructObj.STATUS.VIRTUALGH || bake.mAll))
				{
					axes++;
					string text = axis.ToString();
					if (bake.mClip != null)
					{
						bake.mClip.Append(text + StringTable.Get(8303));
					}
				}
			}
			if (axes > 0)
			{
				bake.mLog.Append(StringTable.Get(10886) + axes);
			}
		}
		/// <summary>
		/// Each VIRTUALGH node, or every node with mAll, is clipped and sent through apj, which
		/// also receives mNodeTree and mNewNodes from the earlier point scan. The count is logged
		/// even when it is zero.
		/// </summary>
		private void BakeNodes(BakeOptions bake)
		{
			int qqn = this.mData.isn.qqn + 1;
			int num = 0;
			for (int i = 1; i < qqn; i++)
			{
				ak node = this.mData.isn[i];
				if (node == null || (node.mStatus != StructObj.STATUS.VIRTUALGH && !bake.mAll))
				{
					continue;
				}
				num++;
				string text = node.ToString();
				if (bake.mClip != null)
				{
					bake.mClip.Append(text + StringTable.Get(8303));
				}
				node.apj(mEtabs.SapModel, bake.mNodeTree, bake.mNewNodes, bake.mLengthFactor);
			}
			bake.mLog.Append(StringTable.Get(10903) + num);
		}
		/// <summary>
		/// Sends every constraint from 1 to qqn through updateCOM, whatever its status.
		/// </summary>
		private void BakeConstraints(BakeOptions bake)
		{
			int qqn = this.mData.itl.qqn + 1;
			for (int i = 1; i < qqn; i++)
			{
				ZenviNia.Structure.SAP.SAPConstraint sAPConstraint = this.mData.itl[i];
				sAPConstraint.updateCOM(mEtabs.SapModel);
			}
		}
		/// <summary>
		/// Each VIRTUALGH element, or every element with mAll, is clipped and sent with the length
		/// factor. The count is logged even when it is zero.
		/// </summary>
		private void BakeElements(BakeOptions bake)
		{
			int qqn = this.mData.isi.qqn + 1;
			int num = 0;
			for (int i = 1; i < qqn; i++)
			{
				StructElem structElem = this.mData.isi[i];
				if (structElem == null || (structElem.mStatus != StructObj.STATUS.VIRTUALGH && !bake.mAll))
				{
					continue;
				}
				num++;
				string text = structElem.ToString();
				if (bake.mClip != null)
				{
					bake.mClip.Append(text + StringTable.Get(8303));
				}
				structElem.updateCOM(mEtabs.SapModel, bake.mLengthFactor);
			}
			bake.mLog.Append(StringTable.Get(10904) + num);
		}
		/// <summary>
		/// Returns before logging when ith is empty. Otherwise VIRTUALGH areas, or all areas with
		/// mAll, are clipped, sent with the length factor and counted in the log.
		/// </summary>
		private void BakeAreas(BakeOptions bake)
		{
			int qqn = this.mData.ith.qqn + 1;
			int num2 = 0;
			if (qqn <= 1)
			{
				return;
			}
			for (int i = 1; i < qqn; i++)
			{
				ZenviNia.Structure.SAP.SAPArea sAPArea = this.mData.ith[i];
				if (sAPArea == null || (sAPArea.mStatus != StructObj.STATUS.VIRTUALGH && !bake.mAll))
				{
					continue;
				}
				num2++;
				if (bake.mClip != null)
				{
					bake.mClip.Append(sAPArea.ToString() + StringTable.Get(8303));
				}
				sAPArea.updateCOM(mEtabs.SapModel, bake.mLengthFactor);
			}
			bake.mLog.Append(StringTable.Get(10934) + num2);
		}
		private void BakeGrids(BakeOptions bake)
		{
		}
		/// <summary>
		/// Only counts and clips StructLine and StructArea objects; nothing is sent to ETABS here.
		/// Each count is logged only when above zero.
		/// </summary>
		private void BakeLinesAndAreas(BakeOptions bake)
		{
			int qqn = this.mData.iso.qqn + 1;
			int num = 0;
			for (int i = 1; i < qqn; i++)
			{
				StructLine structLine = this.mData.iso[i];
				if (structLine != null && (structLine.mStatus == StructObj.STATUS.VIRTUALGH || bake.mAll))
				{
					num++;
					string text = structLine.ToString();
					if (bake.mClip != null)
					{
						bake.mClip.Append(text + StringTable.Get(8303));
					}
				}
			}
			if (num > 0)
			{
				bake.mLog.Append(StringTable.Get(10946) + num);
			}
			num = 0;
			qqn = this.mData.isv.qqn + 1;
			for (int i = 1; i < qqn; i++)
			{
				StructArea structArea = this.mData.isv[i];
				if (structArea != null && (structArea.mStatus == StructObj.STATUS.VIRTUALGH || bake.mAll))
				{
					num++;
					string text2 = structArea.ToString();
					if (bake.mClip != null)
					{
						bake.mClip.Append(text2 + StringTable.Get(8303));
					}
				}
			}
			if (num > 0)
			{
				bake.mLog.Append(StringTable.Get(10963) + num);
			}
		}
		/// <summary>
		/// Calls aqo for each VIRTUALGH list, or for every list with mAll, whose name is not
		/// already an ETABS group, compared case-sensitively. A zero count leaves the set of
		/// existing names empty.
		/// </summary>
		private void BakeGroups(BakeOptions bake)
		{
			int count = 0;
			int qqn = this.mData.itm.qqn;
			string[] names = new string[0];
			mEtabs.SapModel.GroupDef.GetNameList(ref count, ref names);
			HashSet<string> existing = (count == 0) ? new HashSet<string>() : new HashSet<string>(names);
			for (int i = 1; i <= qqn; i++)
			{
				StructList structList = this.mData.itm[i];
				if (structList == null || (structList.mStatus != StructObj.STATUS.VIRTUALGH && !bake.mAll))
				{
					continue;
				}
				if (!existing.Contains(structList.Name))
				{
					structList.aqo(mEtabs.SapModel);
				}
			}
		}
		/// <summary>
		/// Each VIRTUALGH list, or every list with mAll, is clipped and passed to aqp. The count is
		/// logged only when above zero.
		/// </summary>
		private void BakeGroupAssignments(BakeOptions bake)
		{
			int qqn = this.mData.itm.qqn;
			int num = 0;
			for (int i = 1; i <= qqn; i++)
			{
				StructList structList = this.mData.itm[i];
				if (structList != null && (structList.mStatus == StructObj.STATUS.VIRTUALGH || bake.mAll))
				{
					num++;
					string text = structList.ToString();
					if (bake.mClip != null)
					{
						bake.mClip.Append(text + StringTable.Get(8303));
					}
					structList.aqp(mEtabs.SapModel);
				}
			}
			if (num > 0)
			{
				bake.mLog.Append(StringTable.Get(10980) + num);
			}
		}
		/// <summary>
		/// Sends every load case, and then every combination, whose text is not empty, whatever its
		/// status. Each count is logged only when above zero.
		/// </summary>
		private void BakeLoadCases(BakeOptions bake)
		{
			int num = 0;
			int qqn = this.mData.itc.qqn + 1;
			for (int i = 1; i < qqn; i++)
			{
				ZenviNia.Structure.SAP.SAPLoadCase sAPLoadCase = this.mData.itc[i];
				if (sAPLoadCase != null)
				{
					string text = sAPLoadCase.ToString();
					if (text != "")
					{
						if (bake.mClip != null)
						{
							bake.mClip.Append(text + StringTable.Get(8303));
						}
						sAPLoadCase.updateCOM(mEtabs.SapModel);
						num++;
					}
				}
			}
			if (num > 0)
			{
				bake.mLog.Append(StringTable.Get(10997) + num);
			}
			qqn = this.mData.itb.qqn + 1;
			num = 0;
			for (int i = 1; i < qqn; i++)
			{
				ZenviNia.Structure.StructLoads.StructLoadCaseCombination structLoadCaseCombination = this.mData.itb[i];
				if (structLoadCaseCombination != null)
				{
					string text2 = structLoadCaseCombination.ToString();
					if (text2 != "")
					{
						if (bake.mClip != null)
						{
							bake.mClip.Append(text2 + StringTable.Get(8303));
						}
						structLoadCaseCombination.updateCOM(mEtabs.SapModel);
						num++;
					}
				}
			}
			if (num > 0)
			{
				bake.mLog.Append(StringTable.Get(11010) + num);
			}
		}
		/// <summary>
		/// Load patterns that are not dummy and have text are counted and clipped, but updateCOM
		/// runs only for names ETABS lacks, compared case-insensitively. Loads use the
		/// VIRTUALGH-or-mAll rule and are sent with both factors.
		/// </summary>
		private void BakeLoads(BakeOptions bake)
		{
			int num = 0;
			int count = 0;
			string[] names = new string[0];
			mEtabs.SapModel.LoadPatterns.GetNameList(ref count, ref names);
			int qqn = this.mData.isz.qqn + 1;
			for (int i = 1; i < qqn; i++)
			{
				ZenviNia.Structure.SAP.SAPLoadPattern sAPLoadPattern = this.mData.isz[i];
				if (sAPLoadPattern == null || sAPLoadPattern.mDummy)
				{
					continue;
				}
				string text = sAPLoadPattern.ToString();
				if (text == "")
				{
					continue;
				}
				num++;
				if (bake.mClip != null)
				{
					bake.mClip.Append(text + StringTable.Get(8303));
				}
				bool exists = false;
				for (int k = 0; k < names.Length; k++)
				{
					if (string.Compare(sAPLoadPattern.Name, names[k], true) == 0)
					{
						exists = true;
						break;
					}
				}
				if (!exists)
				{
					sAPLoadPattern.updateCOM(mEtabs.SapModel);
				}
			}
			if (num > 0)
			{
				bake.mLog.Append(StringTable.Get(11032) + num);
			}
			num = 0;
			qqn = this.mData.ita.qqn + 1;
			for (int i = 1; i < qqn; i++)
			{
				ZenviNia.Structure.StructLoads.StructLoad structLoad = this.mData.ita[i];
				if (structLoad != null && (structLoad.mStatus == StructObj.STATUS.VIRTUALGH || bake.mAll))
				{
					string text2 = structLoad.ToString();
					if (bake.mClip != null)
					{
						bake.mClip.Append(text2 + StringTable.Get(8303));
					}
					structLoad.updateCOM(mEtabs.SapModel, bake.mLengthFactor, bake.mForceFactor);
					num++;
				}
			}
			if (num > 0)
			{
				bake.mLog.Append(StringTable.Get(11056) + num);
			}
		}
		/// <summary>
		/// Clears or keeps the current structure according to the options before parsing.
		/// Multiple-model mode resets aco.isb, keeping its counters, and with optDeleteExisting
		/// calls acs.ivm with the iuw layer index. Single-model mode with optDeleteExisting resets
		/// everything. Otherwise every Rhino object carrying the user string is selected. The lines
		/// are then parsed into this model, and aco.isb is drawn. The method returns true.
		/// </summary>
		internal bool LoadModel(List<string> datalines, bool doDraw, StructObj.STATUS status)
		{
			bool watcherWasOn = GGRhinoUtil.mEventWatcher.jmc;
			GGRhinoUtil.mEventWatcher.jmm();
			RhinoDoc.ActiveDoc.Objects.UnselectAll();
			if (mOptions.optMultipleModel)
			{
				aco.isb.ResetModel(true, false);
				if (mOptions.optDeleteExisting)
				{
					acs.ivm(aco.isb, mLayers.iuw.LayerIndex);
				}
			}
			else if (mOptions.optDeleteExisting)
			{
				aco.isb.ResetModel(true, true);
			}
			else
			{
				foreach (RhinoObject rhinoObject in RhinoDoc.ActiveDoc.Objects.GetObjectList(new ObjectEnumeratorSettings()))
				{
					string userString = rhinoObject.Attributes.GetUserString(mUserStringKey);
					if (!string.IsNullOrEmpty(userString))
					{
						RhinoDoc.ActiveDoc.Objects.Select(rhinoObject.Id);
					}
				}
			}
			ParseDataLines(datalines);
			if (doDraw)
			{
				((SAPModel)aco.isb).anp(status, "");
			}
			// ggBasic.ni becomes a clone of this culture's number format. DrawModel switches to
			// the dot format while it draws and restores this one afterwards.
			CultureInfo cultureInfo = new CultureInfo(StringTable.Get(11079));
			ggBasic.ni = (NumberFormatInfo)cultureInfo.NumberFormat.Clone();
			aco.isb.DrawModel();
			if (watcherWasOn)
			{
				GGRhinoUtil.mEventWatcher.jml(true);
			}
			aco.isb.mData.iuv();
			if (!mOptions.optDeleteExisting)
			{
				ggBasic.printMessage(StringTable.Get(11073));
			}
			ggBasic.printMessage(StringTable.Get(11179));
			return true;
		}
		/// <summary>
		/// Builds an IFC model: site, project in metres and building, then grids, storeys,
		/// materials, elements and SAP areas. With allPlusAnalysis it also builds an analysis model
		/// that carries nodes, load patterns, loads and combinations. The same lisut list is passed
		/// to most constructors and generators.
		/// </summary>
		internal ZenviNia.IFC.STPModelData ExportIfc(ZenviNia.IFC.Schema schema, bool ifcExportSapAnalysis, bool allPlusAnalysis, string entityMapFile, string typeMapFile)
		{
			mAttributesMapping.Clear();
			mEntitiesMapping.Clear();
			// Each map file line is trimmed, and lines starting with # are skipped. A line that
			// splits into exactly two fields gives a lower-cased, trimmed key and a trimmed value.
			// Reading stops at end of file or at the first empty line, and a repeated key makes
			// Dictionary.Add throw.
			if (!string.IsNullOrEmpty(entityMapFile) && File.Exists(entityMapFile))
			{
				StreamReader sr = new StreamReader(entityMapFile);
				string line = sr.ReadLine();
				while (!string.IsNullOrEmpty(line))
				{
					line = line.Trim();
					if (line.Length > 0 && line[0] != '#')
					{
						string[] strUser = line.Split(StringTable.Get(11195).ToCharArray());
						if (strUser.Length == 2)
						{
							mAttributesMapping.Add(strUser[0].ToLower().Trim(), strUser[1].Trim());
						}
					}
					line = sr.ReadLine();
				}
				sr.Close();
			}
			if (!string.IsNullOrEmpty(typeMapFile) && File.Exists(typeMapFile))
			{
				StreamReader sr = new StreamReader(typeMapFile);
				string line = sr.ReadLine();
				while (!string.IsNullOrEmpty(line))
				{
					line = line.Trim();
					if (line.Length > 0 && line[0] != '#')
					{
						string[] strUser = line.Split(StringTable.Get(11195).ToCharArray());
						if (strUser.Length == 2)
						{
							mEntitiesMapping.Add(strUser[0].ToLower().Trim(), strUser[1].Trim());
						}
					}
					line = sr.ReadLine();
				}
				sr.Close();
			}

			string clipText = "";
			ZenviNia.IFC.STPModelData modello = new ZenviNia.IFC.STPModelData(true, schema);
			string siteName = StringTable.Get(11192);
			string projectName = StringTable.Get(11217);
			string buildingName = StringTable.Get(11255);
			string textDescription = "";
			string ifcModelDescription = StringTable.Get(11276);

			List<int> lisut = new List<int>(800);
			ZenviNia.IFC.IfcSite localSite = new ZenviNia.IFC.IfcSite(modello, siteName, lisut) { Description = textDescription };
			new ZenviNia.IFC.IfcProject(localSite, projectName, Units.Length.m, lisut);
			ZenviNia.IFC.IfcBuilding localBuilding = new ZenviNia.IFC.IfcBuilding(localSite, buildingName, (ZenviNia.IFC.IfcRepresentationItem)null, lisut) { Description = ifcModelDescription };
			int qqn = mData.isk.qqn + 1;
			List<nm> newGridsU = new List<nm>();
			List<nm> newGridsV = new List<nm>();
			for (int i = 1; i < qqn; i++)
			{
				acz grid = mData.isk[i];
				if (grid != null)
				{
					nm gridAxis = grid.iyc(modello);
					if (gridAxis != null)
					{
						if (grid.Name.Any(char.IsDigit))
						{
							newGridsU.Add(gridAxis);
						}
						else
						{
							newGridsV.Add(gridAxis);
						}
					}
				}
			}
			// Grids whose name contains a digit went to the U list and all others to V; an IfcGrid
			// is made only when at least one axis exists.
			if (newGridsU.Count > 0 || newGridsV.Count > 0)
			{
				new ZenviNia.IFC.IfcGrid(localBuilding, newGridsU, newGridsV, (List<nm>)null, new List<int>());
			}
			int qqn2 = mData.isu.qqn + 1;
			List<ZenviNia.IFC.IfcBuildingStorey> arsStorey = new List<ZenviNia.IFC.IfcBuildingStorey>();
			for (int i = 1; i < qqn2; i++)
			{
				// Only levels with iys set become storeys, at elevation iym.
				adb level = mData.isu[i];
				if (level != null && level.iys)
				{
					arsStorey.Add(new ZenviNia.IFC.IfcBuildingStorey(localBuilding, level.Name, level.iym));
				}
			}
			int iMat = mData.isw.qqn + 1;
			for (int i = 1; i < iMat; i++)
			{
				StructMaterial structMaterial = mData.isw[i];
				if (structMaterial != null)
				{
					structMaterial.aqd(modello, lisut);
				}
			}

			// Stays null without allPlusAnalysis, and is passed as null to the element and area
			// exporters in that case.
			ZenviNia.IFC.IfcStructuralAnalysisModel localStructuralAnalysisModel = null;
			if (allPlusAnalysis)
			{
				localStructuralAnalysisModel = new ZenviNia.IFC.IfcStructuralAnalysisModel(localBuilding, "", ZenviNia.IFC.IfcAnalysisModelTypeEnum.LOADING_3D, lisut);
				qqn2 = mData.isn.qqn + 1;
				for (int i = 1; i < qqn2; i++)
				{
					StructNode node = mData.isn[i];
					if (node != null)
					{
						node.aor(modello, localStructuralAnalysisModel, lisut);
					}
				}
			}
			qqn2 = mData.isi.qqn + 1;
			if (abj.idt.bMergeAdjacent)
			{
				for (int i = 1; i < qqn2; i++)
				{
					StructElem structElem = mData.isi[i];
					if (structElem != null)
					{
						structElem.agt();
					}
				}
			}

			List<StructElem> list = new List<StructElem>();
			for (int i = 1; i < qqn2; i++)
			{
				StructElem structElem2 = mData.isi[i];
				if (structElem2 != null)
				{
					// agb is cleared on every element. Elements whose agp line is 0.002 long or
					// shorter are left out of the export, and their id and length are printed.
					structElem2.agb = null;
					Line cl = structElem2.agp();
					if (cl.Length > 0.002)
					{
						list.Add(structElem2);
					}
					else
					{
						ggBasic.printMessage(structElem2.mID.ToString() + cl.Length);
					}
				}
			}

			for (int i = 0; i < list.Count; i++)
			{
				list[i].ahm(modello, localBuilding, clipText, ifcExportSapAnalysis, localStructuralAnalysisModel, lisut);
			}
			qqn2 = mData.ith.qqn + 1;
			for (int i = 1; i < qqn2; i++)
			{
				ZenviNia.Structure.SAP.SAPArea sAPArea = mData.ith[i];
				if (sAPArea != null)
				{
					sAPArea.aip(modello, localBuilding, localStructuralAnalysisModel);
				}
			}
			if (allPlusAnalysis)
			{
				qqn2 = mData.isz.qqn + 1;
				for (int i = 1; i < qqn2; i++)
				{
					ZenviNia.Structure.SAP.SAPLoadPattern sAPLoadPattern = mData.isz[i];
					if (sAPLoadPattern != null)
					{
						sAPLoadPattern.genIFC(modello, localStructuralAnalysisModel, lisut);
					}
				}
				qqn2 = mData.ita.qqn + 1;
				for (int i = 1; i < qqn2; i++)
				{
					ZenviNia.Structure.StructLoads.StructLoad structLoad = mData.ita[i];
					if (structLoad != null)
					{
						// Patterns are generated before loads, and each load reads mIfcLoadCase
						// from the isz pattern at its mCaseId.
						structLoad.genIFC(localStructuralAnalysisModel, mData.isz[structLoad.mCaseId].mIfcLoadCase, lisut);
					}
				}
				qqn2 = mData.itb.qqn + 1;
				for (int i = 1; i < qqn2; i++)
				{
					ZenviNia.Structure.StructLoads.StructLoadCaseCombination structLoadCaseCombination = mData.itb[i];
					if (structLoadCaseCombination != null)
					{
						structLoadCaseCombination.genIFC(modello, localStructuralAnalysisModel, lisut);
					}
				}
			}
			return modello;
		}
		/// <summary>
		/// Turns curves into two-node elements. A negative tol sets the node tolerance to 2.1 times
		/// the model tolerance, for example 0.021 when the model tolerance is 0.01, and then no
		/// curve is short enough to skip. its finds or creates each end node within that tolerance
		/// and advances id. With roundCoordinates, a curve is skipped when
		/// startNode.aos(endNode.mID) is not null. Element ids restart at 1 on each call. The
		/// method returns true.
		/// </summary>
		internal bool CreateFromCurves(List<Curve> curveList, bool roundCoordinates, double tol)
		{
			double nodeTol = tol;
			if (nodeTol < 0.0)
			{
				nodeTol = RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * 2.1;
			}
			int count = curveList.Count;
			int id = 1;
			int elemId = 1;
			bool isNew;
			for (int i = 0; i < count; i++)
			{
				Curve curve = curveList[i];
				if (curve.GetLength() < tol)
				{
					continue;
				}
				Point3d pointAtStart = curve.PointAtStart;
				ak startNode = this.mData.its(pointAtStart, ref id, nodeTol, out isNew);
				pointAtStart = curve.PointAtEnd;
				ak endNode = this.mData.its(pointAtStart, ref id, nodeTol, out isNew);
				if (roundCoordinates && startNode.aos(endNode.mID) != null)
				{
					continue;
				}
				j elem = j.aig(elemId++);
				elem.afk = new int[]
				{
					startNode.mID,
					endNode.mID
				};
				elem.mCL = curve;
				this.mData.iud(elem);
			}
			return true;
		}
		/// <summary>
		/// Returns at once when abm.ifg returns 1; otherwise shows a message box built from table
		/// text and aeh.jlr.
		/// </summary>
		internal void ShowLicenseInfo()
		{
			abm.abn dollState = abm.ifg();
			if (dollState == (abm.abn)1)
			{
				return;
			}
			string message = StringTable.Get(11300);
			message = message + aeh.jlr + StringTable.Get(11388);
			MessageBox.Show(message, StringTable.Get(11420), MessageBoxButtons.OK);
		}
		/// <summary>
		/// Resets only when doDraw is set, clearing the data without resetting counters. Always
		/// returns Success.
		/// </summary>
		internal Result Reset(bool doDraw)
		{
			if (doDraw)
			{
				this.ResetModel(true, false);
			}
			return Result.Success;
		}
		/// <summary>
		/// Splits the line into fields, and an empty line or no fields gives null. Fields that
		/// ak.apg accepts also give null, so only a result of j.aii is ever returned.
		/// </summary>
		internal StructObj ParseObject(string residueLine)
		{
			if (residueLine == "")
			{
				return null;
			}
			string[] fields = mReader.__n7097acaff887f30a1ada2cdc(residueLine);
			if (fields.GetUpperBound(0) < 0)
			{
				return null;
			}
			ak node = ak.apg(this, fields);
			if (node != null)
			{
				return null;
			}
			j elem = j.aii(fields, this);
			if (elem != null)
			{
				return elem;
			}
			return null;
		}
		/// <summary>
		/// Offers each non-empty line, unless the reader's check skips it, to a chain of parsers in
		/// order: ak.api, j.aii, SAPArea.ain, SAPSect.ayv, SAPAreaProp.Parse, the scale factor and
		/// StructMaterial. The first parser that returns non-null takes the line. A positive
		/// ParseScaleFactor result becomes the scale that ak.api and SAPSect.ayv receive for later
		/// lines. Any exception prints its message and ends parsing, and true is still returned.
		/// </summary>
		internal bool ParseDataLines(List<string> datalines)
		{
			try
			{
				double num = 1.0;
				List<string[]> list = new List<string[]>();
				for (int i = 0; i < datalines.Count; i++)
				{
					string text = datalines[i];
					if (text == "")
					{
						continue;
					}
					if (mReader.__n9cc172b43c50670f45051a06(text))
					{
						continue;
					}
					string[] array = mReader.__n7097acaff887f30a1ada2cdc(text);
					if (array.GetUpperBound(0) < 0)
					{
						continue;
					}
					ak node = ak.api(this, array, num, 1.0);
					if (node != null)
					{
						continue;
					}
					j elem = j.aii(array, this);
					if (elem != null)
					{
						continue;
					}
					ZenviNia.Structure.SAP.SAPArea sAPArea = ZenviNia.Structure.SAP.SAPArea.ain(array, this, 1.0);
					if (sAPArea != null)
					{
						continue;
					}
					ZenviNia.Structure.SAP.SAPSect sAPSect = ZenviNia.Structure.SAP.SAPSect.ayv(this, array, num);
					if (sAPSect != null)
					{
						continue;
					}
					ZenviNia.Structure.SAP.SAPAreaProp sAPAreaProp = ZenviNia.Structure.SAP.SAPAreaProp.Parse(this, text);
					if (sAPAreaProp != null)
					{
						// Of the parsed objects, only 2D properties and materials are added to
						// mData here; the earlier parsers are handed this model.
						this.mData.ise.atk(sAPAreaProp);
					}
					else
					{
						// Tested only after every object parser before it has refused the line. In
						// this class the result is -1, so the scale stays 1.0.
						double num2 = aco.isb.ParseScaleFactor(datalines[i]);
						if (num2 > 0.0)
						{
							num = num2;
						}
						StructMaterial structMaterial = StructMaterial.parseFields(array);
						if (structMaterial != null)
						{
							this.mData.isw.atk(structMaterial);
						}
						else
						{
							list.Add(array);
						}
					}
				}
			}
			catch (Exception ex)
			{
				ggBasic.printMessage(ex.Message);
			}
			return true;
		}
		internal virtual bool ParseApplicationLines(List<string> atoToRead, StructObj.STATUS status)
		{
			return false;
		}
		internal virtual string GetInfoText()
		{
			// Passes a fixed table string as callingLib to the overload, which returns empty text
			// in this class.
			return GetInfoText(StringTable.Get(11437));
		}
		internal virtual string GetInfoText(string callingLib)
		{
			return "";
		}
		/// <summary>
		/// BakeToEtabs appends this to the clipboard text; it is empty in this class.
		/// </summary>
		internal virtual string GetClipboardFooter()
		{
			return "";
		}
		/// <summary>
		/// ParseDataLines takes only positive results, so -1 means the line has no scale factor.
		/// </summary>
		internal virtual double ParseScaleFactor(string lineText)
		{
			return -1.0;
		}
		internal virtual bool CheckApplicationLines(string[] currApplicationLines)
		{
			return false;
		}
		/// <summary>
		/// Carries one bake's settings and results: scope flags, unit factors, clipboard and log
		/// builders, and the node tree and new-node list filled by the ETABS point scan.
		/// </summary>
		internal class BakeOptions
		{
			internal bool mDisplaying;
			internal bool mClipboard;
			internal bool mAll;
			internal bool mForce;
			internal StringBuilder mClip;

			internal StringBuilder mLog = new StringBuilder();
			internal double mLengthFactor = 1.0;
			internal double mForceFactor = 1.0;
			internal al<StructNode> mNewNodes = new al<StructNode>(0);
			/// <summary>
			/// Its tolerance is the model tolerance scaled by mScaleFromCAD. Because it reads
			/// RhinoDoc.ActiveDoc, a document must be open whenever a BakeOptions is created.
			/// </summary>
			internal ZenviNia.Geometry.NodeOctTree mNodeTree = new ZenviNia.Geometry.NodeOctTree(RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * GGRhino.GGRhino.mScaleFromCAD);
			internal BakeOptions(bool displayingStructureCAD, bool writeToClipoard, bool CVTemplate, bool eraseAnalytical)
			{
				this.mDisplaying = displayingStructureCAD;
				this.mClipboard = writeToClipoard;
				// mAll comes from eraseAnalytical. mClip exists only for CVTemplate, and each Bake
				// step checks it for null before appending.
				this.mAll = eraseAnalytical;
				if (CVTemplate)
				{
					this.mClip = new StringBuilder();
				}
				this.mLog = new StringBuilder();
			}
		}
		internal enum Elements
		{
			ALL,
			NOTBRACES,
			BRACEONLY
		}
	}
}
