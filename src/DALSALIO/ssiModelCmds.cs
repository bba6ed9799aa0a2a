using System.Collections.Generic;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using ZenviNia.Structure; using ZenviNia.Structure.Elements;

namespace ZenviNia
{
    /// <summary>
    /// Model commands of the Rhino plug-in: the node records printed, a summary of the model, the
    /// elements whose centre lines are not straight selected or straightened, and the elements'
    /// orientation frames.
    /// </summary>
    internal static class ssiModelCmds
    {
        /// <summary>
        /// Prints the record of each node; 0.
        /// </summary>
        internal static int extractNodes(StructureAnalysisModel model)
        {
            foreach (FrameSection node in model.ModelRegistry.Nodes)
                ggBasic.printMessage(node.ToString());
            return 0;
        }

        /// <summary>
        /// Prints how many nodes, elements, areas, sections and materials the model holds.
        /// </summary>
        internal static Result getSummary(StructureAnalysisModel model)
        {
            ModelData d = model.ModelRegistry;
            ggBasic.printMessage("Nodes: " + d.Nodes.Count + ", elements: " + d.Elements2.Count + ", areas: " + d.Areas.Count + ", sections: " + d.Sections.Count + ", materials: " + d.Materials.Count);
            return Result.Success;
        }

        /// <summary>
        /// Selects the drawn centre lines of the elements whose centre line is curved (beyond the
        /// node tolerance); Nothing when every element is straight.
        /// </summary>
        internal static Result filterNonStraightElements()
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            doc.Objects.UnselectAll();
            List<StructElem> curved = nonStraight(DocModel.Current);
            foreach (StructElem e in curved)
                doc.Objects.Select(e.Guid);
            ggBasic.printMessage(curved.Count + " elements are not straight.");
            doc.Views.Redraw();
            return curved.Count > 0 ? Result.Success : Result.Nothing;
        }

        /// <summary>
        /// Replaces each curved centre line by the line between its ends and redraws it when it
        /// was drawn; Nothing when every element is straight.
        /// </summary>
        internal static Result straightenElements()
        {
            StructureAnalysisModel model = DocModel.Current;
            List<StructElem> curved = nonStraight(model);
            foreach (StructElem e in curved)
            {
                e.mCL = new LineCurve(e.mCL.PointAtStart, e.mCL.PointAtEnd);
                if (RhinoDoc.ActiveDoc.Objects.Find(e.Guid) != null)
                    e.rhCLDraw(model.layers.m_cl_2d.LayerIndex);
            }
            ggBasic.printMessage(curved.Count + " elements straightened.");
            RhinoDoc.ActiveDoc.Views.Redraw();
            return curved.Count > 0 ? Result.Success : Result.Nothing;
        }

        static List<StructElem> nonStraight(StructureAnalysisModel model)
        {
            List<StructElem> list = new List<StructElem>();
            foreach (StructElem e in model.ModelRegistry.Elements2)
                if (e.mCL != null && !e.mCL.IsLinear(model.ModelRegistry.mdTol))
                    list.Add(e);
            return list;
        }

        /// <summary>
        /// Fills frames with the orientation frame of each element of the current model.
        /// </summary>
        internal static void updateElemOrients(List<Plane> frames)
        {
            frames.Clear();
            foreach (StructElem e in DocModel.Current.ModelRegistry.Elements2)
                frames.Add(e.getOrientation());
        }
    }
}
