/*
 * Goo for a SAPShearStudProp shear stud property, exchanged between components as ShearStudProp;
 * Duplicate builds a second wrapper from the current Value.
 */
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ShearStudProp : GH_GG_Goo<ZenviNia.Structure.SAP.SAPShearStudProp>
    {
        public GH_ShearStudProp() { }
        public GH_ShearStudProp(ZenviNia.Structure.SAP.SAPShearStudProp a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_ShearStudProp(Value); }
        public override string TypeName { get { return "ShearStudProp"; } }
        public override string TypeDescription { get { return "Shear Stud Property"; } }
    }
}
