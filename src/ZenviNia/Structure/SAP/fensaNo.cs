namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Words of the frame and link records and of their analysis-program calls.
    /// </summary>
    internal static class fensaNo
    {
        /// <summary>Parts of the qualified section names ("SectionMember / Section / NAME") that are cut off when a record is written.</summary>
        internal const string SAP_SECTION = "Section", SAP_MEMBER = "Member", SAP_LINK = "Link";
        /// <summary>Coordinate system field closing an assignment record.</summary>
        internal const string STRING_GLOBAL = "\tCSYS=GLOBAL";
        /// <summary>Coordinate system of the end offsets given with the insertion point: the model's axes.</summary>
        internal const string DEGREES_FREE = "Global";
        /// <summary>Type name of a link as a user-defined structural curve member.</summary>
        internal const string SYMBOLIC_LINK = "LINK";
    }
}
