// Licensing stand-in: every check refuses. There is no key, setting or bypass.
namespace ZenviNia
{
    /// <summary>
    /// The licence checks of the Grasshopper utilities (basic, advanced, with or without a
    /// message). Always Invalid.
    /// </summary>
    internal static class LicenseCheck
    {
        internal enum Result { Valid, Invalid }

        internal static Result CheckBasic() { return Result.Invalid; }

        internal static Result CheckAdvanced() { return Result.Invalid; }

        internal static Result Check(ref string message)
        {
            message = "No valid licence: the command is refused.";
            return Result.Invalid;
        }

        /// <summary>As Check, for callers that print no message.</summary>
        internal static Result CheckSuppressed(ref string message) { return Check(ref message); }
    }
}
