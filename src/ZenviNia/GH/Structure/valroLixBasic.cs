using System.Linq;
using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Helpers for integer inputs that stand for an enumeration: value i is names[i].
    /// </summary>
    internal static class valroLixBasic
    {
        /// <summary>
        /// Offers each name as a named value of the input.
        /// </summary>
        internal static void setIntParameterWithEnum(Param_Integer param, string[] names)
        {
            for (int i = 0; i < names.Length; i++)
                param.AddNamedValue(names[i], i);
        }

        /// <summary>
        /// The values for an input description, one a line ("\n0: Membrane\n1: Plate...").
        /// </summary>
        internal static string summarizeEnum(string[] names)
        {
            return string.Concat(names.Select((n, i) => "\n" + i + ": " + n));
        }

        internal static string NotImplementedMsg()
        {
            return " (not implemented yet)";
        }
    }
}
