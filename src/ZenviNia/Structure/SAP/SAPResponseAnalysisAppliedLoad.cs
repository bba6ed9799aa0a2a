namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Kinds and directions of the loads applied to modal and response-spectrum cases.
    /// </summary>
    public static class SAPResponseAnalysisAppliedLoad
    {
        /// <summary>
        /// The names are the load types the case tables take.
        /// </summary>
        public enum SAPAPPLIEDLOADTYPE { Accel, Load, Link }

        /// <summary>
        /// Accelerations along (U) and about (R) the local axes 1, 2, 3.
        /// </summary>
        public enum DIRECTION { U1, U2, U3, R1, R2, R3 }

        /// <summary>
        /// The direction with its axis named X, Y, Z instead of 1, 2, 3 (U1 gives UX).
        /// </summary>
        public static string SwitchAxisNotation(DIRECTION dir)
        {
            return dir.ToString().Replace('1', 'X').Replace('2', 'Y').Replace('3', 'Z');
        }
    }
}
