using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Integer input choosing a pressure unit (an index into Units.Stress).
    /// </summary>
    public class ParameterPressure : Param_Integer { }
}
