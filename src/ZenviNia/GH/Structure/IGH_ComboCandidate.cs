/*
 * Sets a contract that exposes a read-only integer ID for combination candidates.
 */
namespace ZenviNia.GH.Structure
{
    public interface IGH_ComboCandidate { public int ID { get; } }
}
