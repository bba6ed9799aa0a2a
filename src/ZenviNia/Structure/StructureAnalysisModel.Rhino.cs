using System;
using System.Collections.Generic;
using Rhino;
using Rhino.DocObjects;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure
{
    public partial class StructureAnalysisModel : StructureModel
    {
        /// <summary>
        /// Names of the data the model holds but does not draw; the document keeps them.
        /// </summary>
        internal List<string> mDataNotDrawn = new List<string>();

        /// <summary>
        /// Takes the nodes, elements and areas of these names out of the store: the document
        /// listed them as held but not drawn.
        /// </summary>
        internal void eraseReadData(List<string> names)
        {
            ModelData d = ModelRegistry;
            foreach (string n in names)
            {
                FrameSection node = d.Nodes.getByName(n);
                if (node != null)
                    d.RemoveNode(node.ID, false);
                StructElem e = d.Elements2.getByName(n);
                if (e != null)
                    d.RemoveFrame(e, false);
                SAPArea a = d.Areas.getByName(n);
                if (a != null)
                    d.RemoveArea(a, false);
            }
        }

        /// <summary>
        /// The list last applied (applyListParse), which applyListContinue applies again.
        /// </summary>
        StructList mAppliedList;
        bool mAppliedSelect;

        /// <summary>
        /// Applies the list definition listDef of that type to the drawing: the nodes and elements
        /// it takes in (the elements on its nodes, or the nodes of its elements) are selected, or
        /// with select unset shown and all others hidden. reset first clears the selection (or
        /// shows every object).
        /// </summary>
        internal void applyListParse(StructListType type, bool select, bool reset, string listDef)
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            if (reset && doc != null)
            {
                doc.Objects.UnselectAll();
                foreach (RhinoObject o in doc.Objects.GetObjectList(new ObjectEnumeratorSettings { HiddenObjects = true }))
                    doc.Objects.Show(o, true);
            }
            mAppliedList = new StructList(0, "", type, listDef);
            mAppliedSelect = select;
            applyListContinue();
        }

        /// <summary>
        /// Applies the last list again (after objects were added or changed); false when there is
        /// none or no document.
        /// </summary>
        internal bool applyListContinue()
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            if (mAppliedList == null || doc == null)
                return false;
            HashSet<int> ids = new HashSet<int>(mAppliedList.getIDs(ModelRegistry.Lists)), nodes = new HashSet<int>();
            bool byNode = mAppliedList.mListType == StructListType.NODE;
            List<KeyValuePair<Guid, bool>> marks = new List<KeyValuePair<Guid, bool>>();
            foreach (StructElem e in ModelRegistry.Elements2)
            {
                bool inList = byNode ? Array.Exists(e.mNodes, ids.Contains) : ids.Contains(e.ID);
                if (inList && !byNode)
                    nodes.UnionWith(e.mNodes);
                marks.Add(new KeyValuePair<Guid, bool>(e.Guid, inList));
                marks.Add(new KeyValuePair<Guid, bool>(e.mUuid3d, inList));
            }
            foreach (FrameSection n in ModelRegistry.Nodes)
                marks.Add(new KeyValuePair<Guid, bool>(n.Guid, (byNode ? ids : nodes).Contains(n.ID)));
            foreach (KeyValuePair<Guid, bool> m in marks)
            {
                if (m.Key == Guid.Empty)
                    continue;
                if (mAppliedSelect && m.Value)
                    doc.Objects.Select(m.Key);
                else if (!mAppliedSelect)
                    if (m.Value)
                        doc.Objects.Show(m.Key, true);
                    else
                        doc.Objects.Hide(m.Key, true);
            }
            doc.Views.Redraw();
            return true;
        }

        /// <summary>
        /// Redraws what is joined to the nodes in list: elements (elems gains those on the nodes,
        /// those of a section in checkLines and those an element's drawing names as its run) and
        /// areas (areas gains those on the nodes); construction lines through the nodes or listed
        /// in notLines are drawn again. The event watcher is off meanwhile.
        /// </summary>
        internal bool RedrawConnected(List<StructNode> list, List<int> elems, List<int> areas, List<int> notLines, List<int> loadAreas, List<int> loadNotAreas, List<int> checkLines)
        {
            bool watcherWasOn = GGRhinoUtil.mEventWatcher.mEventEnabled;
            GGRhinoUtil.mEventWatcher.EventCaptureEnabled();
            List<int> sectionIds = checkLines ?? new List<int>();
            List<int> nodeIds = list.ConvertAll(n => n.ID);
            foreach (int id in nodeIds)
            {
                FrameSection node = ModelRegistry.Nodes[id];
                if (node == null)
                    continue;
                foreach (List<int> refs in new[] { node.mRefElems, node.mRefCrossSects })
                    foreach (int k in refs)
                        if (!elems.Contains(k))
                            elems.Add(k);
                foreach (int k in node.mRefOthers)
                    if (!areas.Contains(k))
                        areas.Add(k);
            }
            int last = ModelRegistry.Elements2.Last;
            for (int i = 0; i <= last; i++)
            {
                StructElem e = ModelRegistry.Elements2[i];
                if (e != null && e.mElemType == StructElem.ELEMTYPE.CURVE && sectionIds.Contains(e.mPropID) && !elems.Contains(e.ID))
                    elems.Add(e.ID);
            }
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            if (elems.Count > 0 || areas.Count > 0)
            {
                if (!layers.modificationAutoCommit)
                    layers.initialiseSubLayers(doc, this, true, false);
                int layer = layers.m_cl_2d.LayerIndex;
                // The count is taken first: ids the loop adds are drawn in 3D below, not here.
                for (int i = 0, n = elems.Count; i < n; i++)
                {
                    StructElem e = ModelRegistry.Elements2[elems[i]];
                    if (e == null)
                        continue;
                    Guid old = e.Guid;
                    if (DesignModel.optDrawCL && e.rhCLDraw(layer))
                        doc.Objects.Delete(old, true);
                    // The 3D drawing records fields 1 and 2 as the first and last id of its run.
                    string run = doc.Objects.Find(e.mUuid3d)?.Attributes.GetUserString(mUserStringKey);
                    string[] f = run == null ? new string[0] : run.Split(StringTable.Get(8327).ToCharArray());
                    if (f.Length >= 3)
                        for (int k = int.Parse(f[1]), end = int.Parse(f[2]); k <= end; k++)
                            if (!elems.Contains(k))
                                elems.Add(k);
                }
                foreach (int id in areas)
                {
                    SAPArea a = ModelRegistry.Areas[id];
                    Guid old = a == null ? Guid.Empty : a.Guid;
                    if (a != null && DesignModel.optDrawCL && a.rhCLDraw(layer))
                        doc.Objects.Delete(old, true);
                }
            }
            if (DesignModel.optDrawLines && ModelRegistry.Lines.Last > 0)
            {
                if (!layers.modificationAutoCommit)
                    layers.initialiseSubLayers(doc, this, true, false);
                for (int i = 1, n = ModelRegistry.Lines.Last; i <= n; i++)
                {
                    StructLine l = ModelRegistry.Lines[i];
                    if (l == null)
                        continue;
                    if (notLines.Contains(i))
                    {
                        l.addCentLine();
                        notLines.Add(i);
                    }
                    else if (l.mNodeIDs != null)
                        foreach (int id in l.mNodeIDs)
                            if (nodeIds.Contains(id))
                            {
                                l.addCentLine();
                                notLines.Add(i);
                            }
                }
            }
            if (DesignModel.optDraw3D)
            {
                // rhDraw3d returns the last id of the run it drew, so the loop goes on after it.
                for (int i = 0; i <= last; i++)
                {
                    StructElem e = ModelRegistry.Elements2[i];
                    if (e != null && elems.Contains(i))
                        i = e.rhDraw3d();
                }
                if (DesignModel.optExtrude2d)
                    foreach (int id in areas)
                        ModelRegistry.Areas[id]?.rhDraw3d();
            }
            if (watcherWasOn)
                GGRhinoUtil.mEventWatcher.EnableWatcher(true);
            return true;
        }
    }
}
