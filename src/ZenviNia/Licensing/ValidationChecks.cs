// Licensing stand-in: every check refuses. There is no key, setting or bypass;
// code guarded by these checks is reached only by calling it directly (as the tests do).
namespace ZenviNia.Structure
{
    /// <summary>
    /// The licence gate of the analysis model (drawing limits, bake, import). Always NOTVALID.
    /// </summary>
    internal class ValidationChecks
    {
        internal enum VALIDATE { VALID, NOTVALID }

        internal static readonly ValidationChecks Instance = new ValidationChecks(), LicenseChecker = Instance;

        internal VALIDATE Check() { return VALIDATE.NOTVALID; }

        internal VALIDATE Validate() { return Check(); }

        /// <summary>Refuses and says why in message.</summary>
        internal VALIDATE Validate(ref string message)
        {
            message = "No valid licence: the command is refused.";
            return Check();
        }

        internal VALIDATE CheckKey(ref string message) { return Validate(ref message); }
    }
}
