namespace ZenviNia.Structure
{
    /// <summary>
    /// Licence level the analysis program is started with; NOTDEFINED leaves its own choice.
    /// </summary>
    public enum LicenseLevel { NOTDEFINED }
}
