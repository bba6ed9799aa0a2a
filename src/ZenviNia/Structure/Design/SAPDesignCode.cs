/*
 * Defines the abstract base for design-code settings that are written into a model through the
 * ETABSv1 API, plus the shared record of design groups and load combinations those settings act
 * on. A derived class fixes its material in its constructor and implements ApplyToModel. The steel
 * code classes call baseInit first, which registers the inputs with the design module picked by
 * DesignMaterial, before they set their own preferences.
 */
using System.Collections.Generic;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using ETABSv1;

namespace ZenviNia.Structure.Design
{
    public abstract class SAPDesignCode
    {
        /// <summary>
        /// Each list is created once and exposed by reference with no setter, so callers fill it in
        /// place with Add. baseInit reads only each item's Name.
        /// </summary>
        public class SAPDesignInputs
        {
            private readonly List<StructList> _DesignGroups = new List<StructList>();
            public List<StructList> DesignGroups { get { return _DesignGroups; } }
            private readonly List<StructLoadCaseCombination> _DeflectionCombinations = new List<StructLoadCaseCombination>();
            public List<StructLoadCaseCombination> DeflectionCombinations { get { return _DeflectionCombinations; } }
            private readonly List<StructLoadCaseCombination> _StrengthCombinations = new List<StructLoadCaseCombination>();
            public List<StructLoadCaseCombination> StrengthCombinations { get { return _StrengthCombinations; } }
        }

        public enum Material
        {
            Steel,
            ConcreteFrame,
            CompositeBeam,
            CompositeColumn,
            ConcreteSlab,
            ConcreteShearWall,
            ColdFormed,
            ConcreteShell
        }

        /// <summary>
        /// Picks the branch baseInit takes. In this document it is set only by the constructor.
        /// </summary>
        internal Material DesignMaterial;
        /// <summary>
        /// Derived classes implement this to push their settings into the model, normally after
        /// calling baseInit with the same inputs.
        /// </summary>
        internal abstract void ApplyToModel(cSapModel model, SAPDesignInputs inputs);
        internal SAPDesignCode(Material a)
        {
            DesignMaterial = a;
        }

        protected void baseInit(cSapModel model, SAPDesignInputs inputs)
        {
            // CompositeColumn, ConcreteSlab, ConcreteShearWall and ColdFormed reach default and
            // register nothing.
            switch (DesignMaterial)
            {
                // Steel registers every design group, deflection combination and strength
                // combination by name with steel design.
                case Material.Steel:
                    foreach (StructList group in inputs.DesignGroups)
                        model.DesignSteel.SetGroup(group.Name, true);
                    foreach (StructLoadCaseCombination combo in inputs.DeflectionCombinations)
                        model.DesignSteel.SetComboDeflection(combo.Name, true);
                    foreach (StructLoadCaseCombination combo in inputs.StrengthCombinations)
                        model.DesignSteel.SetComboStrength(combo.Name, true);
                    break;
                // Concrete frame sets the deflection and strength flag of each combination through
                // a database table, not through SetComboDeflection.
                case Material.ConcreteFrame:
                    {
                        string unts = "";
                        double u = StructureAnalysisModel.ParseVersion(model, out unts);
                        BasicLoadTable procr = new BasicLoadTable(model);
                        // Existing rows are loaded from the database only when ensureUnits(u)
                        // returns true.
                        if (procr.ensureUnits(u))
                            procr.LoadRowsFromDatabase();
                        // Strength combinations are marked "No" first and deflection combinations
                        // "Yes" second, so a combination in both lists ends up "Yes".
                        foreach(StructLoadCaseCombination combo in inputs.StrengthCombinations)
                            procr.FindOrAddRow("Design Concrete 2 - PMM Rebar,Column", combo.Name)[StringTable.Lookup(26580)] = "No";
                        foreach (StructLoadCaseCombination combo in inputs.DeflectionCombinations)
                            procr.FindOrAddRow("Design Concrete 2 - PMM Rebar,Column", combo.Name)[StringTable.Lookup(26580)] = "Yes";
                        // The table is written before the strength combinations are registered
                        // with concrete design.
                        procr.WriteToDatabase(true);
                        foreach (StructLoadCaseCombination combo in inputs.StrengthCombinations)
                            model.DesignConcrete.SetComboStrength(combo.Name, true);
                    }
                    break;
                // Concrete shell registers only strength combinations. Groups and deflection
                // combinations are ignored.
                case Material.ConcreteShell:
                    foreach (StructLoadCaseCombination combo in inputs.StrengthCombinations)
                        model.DesignConcrete.SetComboStrength(combo.Name, true);
                    break;

                // Composite beam follows the same three steps as steel, against the composite beam
                // design module.
                case Material.CompositeBeam:
                    foreach (StructList group in inputs.DesignGroups)
                        model.DesignCompositeBeam.SetGroup(group.Name, true);
                    foreach (StructLoadCaseCombination combo in inputs.DeflectionCombinations)
                        model.DesignCompositeBeam.SetComboDeflection(combo.Name, true);
                    foreach (StructLoadCaseCombination combo in inputs.StrengthCombinations)
                        model.DesignCompositeBeam.SetComboStrength(combo.Name, true);
                    break;
                default:
                    break;

            }
        }
    }
}
