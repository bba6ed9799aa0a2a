/*
 * Holds a spring on a solid face: the face number, whether the spring acts outward, and how local
 * axis 1 is taken. The defaults are face 1, outward, and normal to the face. Direction is fixed to
 * positive X with Replace true.
 */
using ETABSv1;

namespace ZenviNia.Structure.SAP
{
    public class SAPSolidSpring : SAPSpring
    {
        public enum SPRINGLOCALONETYPE { PARALLEL_SOLID_LOCAL_AXIS = 0, NORMAL_SOLID_FACE = 1, USER_SPECIFIED_VECTOR = 2 }
        internal SPRINGLOCALONETYPE LocalAxisType = SPRINGLOCALONETYPE.NORMAL_SOLID_FACE;
        internal int Face = 1;
        internal bool Outward = true;
        public SAPSolidSpring() { }
        public SAPSolidSpring(double stifness, SIMPLESPRINGTYPE springType, int face, bool outward): 
            base(stifness, springType, AXIS.X, false, true)
        {
            Face = face;
            Outward = outward;
        }

    }
}
