/*
 * Enum members take the implicit values zero to four in declared order.
 */
using System.Runtime.CompilerServices;
namespace ZenviNia
{
    internal enum KarambaReference
    {
        Latest,
        Penultimate,
        Antepenultimate,
        Preantepenultimate,
        None
    }
}
