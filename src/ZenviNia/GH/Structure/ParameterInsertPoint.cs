using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Integer input choosing a section insertion (cardinal) point.
    /// </summary>
    public class ParameterInsertPoint : Param_Integer { }
}
