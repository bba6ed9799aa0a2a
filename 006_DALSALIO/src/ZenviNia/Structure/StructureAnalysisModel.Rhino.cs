using System;
using System.Collections.Generic;
using Rhino;
using Rhino.DocObjects;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;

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
