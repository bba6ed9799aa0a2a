namespace ZenviNia.Structure
{
    /// <summary>
    /// A storey of the building at an elevation (model units). The lowest storey of a model is
    /// its base: the analysis program takes it as the level the storeys stand on.
    /// </summary>
    public class BuildingStory : StructObj
    {
        internal double mElevation;

        public BuildingStory() { }

        internal BuildingStory(int id, string name, double elevation) : base(id, name)
        {
            mElevation = elevation;
        }

        static BuildingStory Lowest(StructureModel model, bool highest)
        {
            BuildingStory found = null;
            foreach (BuildingStory s in model.ModelRegistry.Levels)
                if (found == null || (highest ? s.mElevation > found.mElevation : s.mElevation < found.mElevation))
                    found = s;
            return found;
        }

        /// <summary>True when id is the model's lowest storey.</summary>
        internal static bool IsBaseStory(StructureModel model, int id)
        {
            BuildingStory s = Lowest(model, false);
            return s != null && s.ID == id;
        }

        /// <summary>The name of the model's highest storey, "" when it has none.</summary>
        internal static string GetTopStoryName(StructureModel model)
        {
            BuildingStory s = Lowest(model, true);
            return s == null ? "" : s.Name;
        }

        public override string ToString()
        {
            return ToBaseString() + "," + mElevation.ToString(ggBasic.niDOT);
        }
    }
}
