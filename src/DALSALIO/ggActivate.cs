namespace ZenviNia
{
    /// <summary>
    /// Licence activation of the Rhino plug-in. Licensing refuses: no activation
    /// is ever found, no user id is issued and no licence update succeeds.
    /// </summary>
    internal static class ggActivate
    {
        internal enum ACTIVATION_TYPE { NONE, EVALUATION, PROFESSIONAL }

        /// <summary>
        /// The activation found; message tells why it is not a full one.
        /// </summary>
        internal static ACTIVATION_TYPE checkActivation(ref string message)
        {
            message = "No licence is activated.";
            return getActivationType();
        }

        internal static ACTIVATION_TYPE getActivationType()
        {
            return ACTIVATION_TYPE.NONE;
        }

        /// <summary>
        /// The user id the licence of the product is issued to; empty when none is.
        /// </summary>
        internal static string getuserID2(string productName, string friendlyName)
        {
            return "";
        }

        /// <summary>
        /// Updates the licence; false when it was not updated.
        /// </summary>
        internal static bool update2License()
        {
            return false;
        }
    }
}
