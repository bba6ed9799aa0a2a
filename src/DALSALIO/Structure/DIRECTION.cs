namespace ZenviNia.Structure
{
    /// <summary>
    /// Direction of a load or displacement: the three translations, the three rotations, and
    /// gravity (GZ, global Z downwards).
    /// </summary>
    public enum DIRECTION { X, Y, Z, XX, YY, ZZ, GZ }
}
