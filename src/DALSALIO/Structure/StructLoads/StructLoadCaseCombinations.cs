using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// The load combinations of a model.
    /// </summary>
    public class StructLoadCaseCombinations : StructureArray<StructLoadCaseCombination>
    {
        internal StructLoadCaseCombinations(StructureModel model) : base(model) { }

        /// <summary>
        /// Renumbers the combinations so that each comes after those it names (keeping the order
        /// otherwise, and of those naming each other in a loop), updating the references; writing
        /// them in id order then meets every named combination first.
        /// </summary>
        internal void adjustCombos()
        {
            List<StructLoadCaseCombination> left = this.ToList(), order = new List<StructLoadCaseCombination>();
            while (left.Count > 0)
            {
                StructLoadCaseCombination next = left.FirstOrDefault(c => c.mCombos.All(id => this[id] == null || order.Contains(this[id]))) ?? left[0];
                left.Remove(next);
                order.Add(next);
            }
            Dictionary<int, int> ids = new Dictionary<int, int>();
            for (int i = 0; i < order.Count; i++)
                ids[order[i].ID] = i + 1;
            foreach (StructLoadCaseCombination c in order)
            {
                c.mCombos = c.mCombos.ConvertAll(id => ids.TryGetValue(id, out int n) ? n : id);
                Remove(c.ID, false);
            }
            for (int i = 0; i < order.Count; i++)
                this[i + 1] = order[i];
        }
    }
}
