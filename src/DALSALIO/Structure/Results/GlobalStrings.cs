namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Messages and labels of the older result extractors; the two selection messages are those
    /// of the newer extractors.
    /// </summary>
    internal static class GlobalStrings
    {
        internal static readonly string Error_could_not_select_combo = StringTable.Get(120037), Error_could_not_select_case = StringTable.Get(12957);
        internal const string Error_in_call_to_JointReact_for_node = "JointReact failed for node ", Error_Could_not_get_results_for = "Could not get results for ", Base_Reaction = "Base Reaction";
    }
}
