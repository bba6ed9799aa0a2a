/*
 * Sets a contract that exposes a material's Name as a read-only string.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public interface IGH_StructMaterial { public string Name { get; } }
}
