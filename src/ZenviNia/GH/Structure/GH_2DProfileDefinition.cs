/*
 * Carries a SAPDeckProfile between components as goo, with casting and text from GH_GG_Goo and the
 * name DeckProfile shown to users.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_2DProfileDefinition : GH_GG_Goo<ZenviNia.Structure.SAP.SAPDeckProfile>
    {
        public GH_2DProfileDefinition() { }
        public GH_2DProfileDefinition(ZenviNia.Structure.SAP.SAPDeckProfile a) : base(a) { }
        /// <summary>
        /// Duplicate builds a new goo of this type around the current Value.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_2DProfileDefinition(Value); }
        public override string TypeName { get { return "DeckProfile"; } }
        public override string TypeDescription { get { return "Deck Profile Definition"; } }
    }
}
