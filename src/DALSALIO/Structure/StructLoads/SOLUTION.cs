namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// How a task is solved: static, nonlinear static, modal or Ritz, each also with P-Delta.
    /// </summary>
    public enum SOLUTION { STATIC, STATIC_PD, STATIC_NL, STATIC_NL_PD, MODAL, MODAL_PD, RITZ, RITZ_PD }
}
