/*
 * Enumerations for a yes/no answer and for the X, Y and Z axes.
 */
namespace ZenviNia
{
    public enum ACCEPT
    {
        YES = 0,
        NO = 1,
    }

    public enum AXIS
    {
        X = 0,
        Y = 1,
        Z = 2,
    }
}
