/*
 * Sets a contract for types that supply a ModifyModel through GetModification.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public interface IGH_StructureModification
    {
        public ZenviNia.Structure.ModifyModel GetModification();
    }
}
