using System.Collections.Generic;
using ZenviNia.Structure.Results;

namespace ZenviNia
{
    /// <summary>
    /// The result requests of the query components: each builds an extractor on the active model;
    /// the analysis program is asked only when a solve passes the requests on. Ids are model ids
    /// of the objects (storeys, frames, areas, diaphragms); combo tells that the case id is a
    /// combination's.
    /// </summary>
    public partial class valroLixUtil
    {
        public static ResultsExtract createResultStoreyForces(List<int> storeys, int resultcase, bool combo) { return new SAPResultsExtractStoreyForces(storeys, resultcase, combo, mModel); }
        public static ResultsExtract createResultStoreyMoments(List<int> storeys, int resultcase, bool combo) { return new SAPResultsExtractStoreyMoments(storeys, resultcase, combo, mModel); }
        public static ResultsExtract createResultStoreyDrifts(List<int> storeys, int resultcase, bool combo) { return new SAPResultsExtractStoreyDrifts(storeys, resultcase, combo, mModel); }
        public static ResultsExtract createResultStoreyMass(List<int> storeys) { return new SAPResultsExtractStoryMass(storeys, mModel); }
        public static ResultsExtract createResultDiaphragmMass(List<int> diaphragms) { return new SAPResultsExtractDiaphragmMass(diaphragms, mModel); }
        public static ResultsExtract createResultCompositeBeamUtilisationSummary(List<int> frames) { return new SAPResultsExtractCompositeBeamUtilisationSummarySet(frames, mModel); }
        public static ResultsExtract createResultConcColumnUtilisationSummary(List<int> frames) { return new SAPResultsExtractConcColumnUtilisationSummarySet(frames, mModel); }

        /// <summary>
        /// The shear wall design summary of a pier label over the storeys given (all when none).
        /// </summary>
        public static ResultsExtract createResultShearWallDesignPierSummary(string pier, List<int> storeys) { return new SAPResultsExtractShearWallDesignSummarySet(pier, storeys, mModel); }

        /// <summary>
        /// A database table by its key, for the cases named (all when none; combos marks the
        /// combinations), filtered by the group of that name when given.
        /// </summary>
        public static ResultsExtract createResultDatabaseTable(string tableKey, List<string> cases, List<bool> combos, string group)
        {
            return new SAPResultsExtractDatabaseTable(tableKey, cases, combos, mModel) { UseCaseSelection = cases.Count > 0, FilterValue = group };
        }

        /// <summary>
        /// Material take-off by object type, section or storey, for the names given (all when
        /// none).
        /// </summary>
        public static ResultsExtract createResultMaterialListObject(List<string> types) { return new SAPResultsExtractMaterialListByObject(types, mModel); }
        public static ResultsExtract createResultMaterialListBySection(List<string> sections) { return new SAPResultsExtractMaterialListBySection(sections, mModel); }
        public static ResultsExtract createResultMaterialListByStory(List<string> storeys) { return new SAPResultsExtractMaterialListByStory(storeys, mModel); }

        /// <summary>
        /// Area strains, projected on the option's axes: the maximum, minimum, maximum shear and
        /// von Mises values asked for, averaged at the nodes when averageNode.
        /// </summary>
        public static ResultsExtract createResult2dProjectStrain(List<int> areas, int resultcase, bool max, bool min, bool maxShear, bool vonMises, bool averageNode, Results2DOption opt, bool combo)
        {
            return new Results2dProjectedStrain(areas, resultcase, max, min, maxShear, vonMises, averageNode, opt, combo, mModel);
        }

        /// <summary>
        /// Area strains derived from the element results: the values asked for, as above.
        /// </summary>
        public static ResultsExtract createResult2dDerivedStrain(List<int> areas, int resultcase, bool max, bool min, bool maxShear, bool vonMises, Results2DOption opt, bool combo)
        {
            return new Results2dDerivedStrain(areas, resultcase, max, min, maxShear, vonMises, opt, combo, mModel);
        }
    }
}
