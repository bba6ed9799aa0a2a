using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Seismic load pattern of user loads given story by story in loadsets.
    /// </summary>
    public class SAPLoadPatternAutoSeismicUser : SAPLoadPattern
    {
        List<SAPAutoSeismicUserLoadset> mLoadsets = new List<SAPAutoSeismicUserLoadset>();

        public SAPLoadPatternAutoSeismicUser(int id, string name, List<SAPAutoSeismicUserLoadset> loadsets) : base(id, name, LOADTYPE.QUAKE, 0)
        {
            mLoadsets = loadsets;
        }

        /// <summary>
        /// Adds the pattern, then one row per story of each loadset as the wind user loads do:
        /// forces scale by fc, the moment by fc and SF, positions by SF; a story at elevation zero
        /// is "Base". The set's eccentricity ratio goes on its first row, the loadset count on the
        /// first row of all.
        /// </summary>
        internal bool ExportLoadsets(DatabaseTableBase table, double SF, double fc)
        {
            AddToModel(table.SapModel, SF);
            ModelData d = ProjectContext.ModelRegistry;
            for (int j = 0; j < mLoadsets.Count; j++)
            {
                SAPAutoSeismicUserLoadset ls = mLoadsets[j];
                for (int i = 0; i < ls.Stories.Count; i++)
                {
                    BuildingStory story = d.Levels.getByID(ls.Stories[i]);
                    TableRow row = table.AddRow();
                    row[StringTable.Lookup(55899)] = Name;
                    row[StringTable.Lookup(50188)] = (i + 1).ToString();
                    row[StringTable.Lookup(50178)] = story.mElevation == 0 ? "Base" : story.Name;
                    row[StringTable.Lookup(50236)] = d.Constraints.getByID(ls.Diaphragms[i]).Name;
                    row[StringTable.Lookup(50253)] = ls.ForceX.Count < 1 ? "0" : (ls.ForceX[i] * fc).ToString(ggBasic.niDOT);
                    row[StringTable.Lookup(50248)] = ls.ForceY.Count < 1 ? "0" : (ls.ForceY[i] * fc).ToString(ggBasic.niDOT);
                    row[StringTable.Lookup(50245)] = ls.MomentZ.Count < 1 ? "0" : (ls.MomentZ[i] * fc * SF).ToString(ggBasic.niDOT);
                    row[StringTable.Lookup(50242)] = ls.XPositions.Count < 1 ? "" : (ls.XPositions[i] * SF).ToString(ggBasic.niDOT);
                    row[StringTable.Lookup(50240)] = ls.YPositions.Count < 1 ? "" : (ls.YPositions[i] * SF).ToString(ggBasic.niDOT);
                    if (i == 0)
                        row["EccRatio"] = ls.EccentricityRatio.ToString(ggBasic.niDOT);
                    if (j == 0 && i == 0)
                        row[StringTable.Lookup(50287)] = mLoadsets.Count.ToString();
                }
            }
            return true;
        }
    }
}
