using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure
{
    public partial class StructureAnalysisModel : StructureModel
    {
        /// <summary>
        /// Clears the baked marks of the nodes, so that after a bake they tell which nodes this
        /// bake wrote (the points of the target model left unmarked are cleaned up).
        /// </summary>
        private void PrepareModel(BakeOptions options)
        {
            foreach (FrameSection node in ModelRegistry.Nodes)
                node.IsBaked = false;
        }

        /// <summary>
        /// Reads the storeys (the program's base level included, as the lowest) and then the grid
        /// systems, which refer to the storeys by name. Elevations are converted by sf.
        /// </summary>
        private bool LoadBuildingData(ScaleFactors sf, StructObj.STATUS status)
        {
            int n = 0;
            string[] names = new string[0], similar = new string[0];
            double[] elevations = new double[0], heights = new double[0], splice = new double[0];
            bool[] master = new bool[0], spliceAbove = new bool[0];
            if (EtabsApi.SapModel.Story.GetStories(ref n, ref names, ref elevations, ref heights, ref master, ref similar, ref spliceAbove, ref splice) == 0)
                for (int i = 0; i < n; i++)
                {
                    BuildingStory bs = new BuildingStory(ModelRegistry.Levels.maxIndex(1), names[i], elevations[i] * sf.LengthFactor);
                    bs.Status = status;
                    ModelRegistry.Levels.Add(bs);
                }
            return LoadGridSystems(sf, status);
        }

        private bool LoadPierLabels(ScaleFactors sf, StructObj.STATUS status)
        {
            int n = 0;
            string[] names = new string[0];
            if (EtabsApi.SapModel.PierLabel.GetNameList(ref n, ref names) != 0)
                return false;
            for (int i = 0; i < n; i++)
                ModelRegistry.PierLabels.Add(new PierLabel() { Name = names[i], Status = status });
            return true;
        }

        private bool LoadSpandrelLabels(ScaleFactors sf, StructObj.STATUS status)
        {
            int n = 0;
            string[] names = new string[0];
            bool[] multiStory = new bool[0];
            if (EtabsApi.SapModel.SpandrelLabel.GetNameList(ref n, ref names, ref multiStory) != 0)
                return false;
            for (int i = 0; i < n; i++)
                ModelRegistry.SpandrelLabels.Add(new SpandrelLabel() { Name = names[i], Status = status });
            return true;
        }
    }
}
