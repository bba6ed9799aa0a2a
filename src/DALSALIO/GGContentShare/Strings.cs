namespace GGContentShare
{
    /// <summary>
    /// The message and name strings valroLixUtil takes from the shared content resource
    /// (GGContentShare.Strings). The resource itself was not in the first commit; each value is
    /// worked out from its use. String_Quote wraps a list name inside a list definition, so it
    /// is the double quote StructList.tokenize looks for. String_Auto_Named is the name prefix of
    /// objects made in Grasshopper; it is the generated-name prefix BakeToEtabs looks for
    /// (the hidden string 9360).
    /// </summary>
    internal static class Strings
    {
        internal static string String_Quote => "\"";
        internal static string String_Auto_Named => StringTable.Get(9360);
        internal static string String_ParenthesisGlue => " ";
        internal static string String_Separator => "\n";
        internal static string String_Grid => "Grid";
        internal static string String_List => "List";
        internal static string String_Hyphen => "_";

        internal static string message_LicenceWarning => "This copy of the plug-in has no valid licence, so its functions are not available.";
        internal static string message_LicenceWarningEnd => " Until a licence is activated, each function reports this when it is used.";
        internal static string message_ForAssistanceContact => " For assistance, contact the plug-in's support.";
        internal static string message_ContactDeveloper => " Please contact the developer to obtain a licence.";
        internal static string message_LicenceNotValid => " The licence is not valid.";
        internal static string message_SorryYourLicenceHasExpired => "Sorry, your licence has expired.";
        internal static string message_bakingVirtualContents => "Baking the Grasshopper contents into the model...";
        internal static string message_failedWhenBakingContents => "Baking the Grasshopper contents failed: ";
        internal static string message_nodenumbersareidenticaltoeachother => "The start and end node numbers are identical to each other: ";
        internal static string message_existingmatch => "A section with this name already exists (id ";
        internal static string message_differenttopropertynameinpit => ") with a different profile or material from the input: ";
        internal static string message_NoTiedLines => "No tied lines were found.\n";
        internal static string message_SingleTiedLine => "One group of tied lines was found.\n";
        internal static string message_TiedLinesCount => "Groups of tied lines: ";
        internal static string message_TiedLinesFound => " found (group, nodes, elements).\n";
    }
}
