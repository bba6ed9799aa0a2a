namespace ZenviNia.Structure.GSA
{
    /// <summary>
    /// GSA mesh-generation setting.
    /// </summary>
    public enum LINETIEDINT { NO }
}
