namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// How hinges unload in a nonlinear case; the program's code is the value plus one.
    /// </summary>
    public enum SAPHingeUnloading { UnloadEntireStructure, ApplyLocalRedistribution, RestartUsingSecantStiffness }
}
