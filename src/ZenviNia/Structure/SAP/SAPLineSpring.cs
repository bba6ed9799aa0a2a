/*
 * Describes a spring on a line object in one of three forms, chosen by constructor. The first
 * holds per-direction values with notes. The second is a link-property spring that records the
 * link name. The third is a simple spring built through the SAPSpring constructor plus an SiScale
 * flag.
 */
using ETABSv1;
using Rhino.Geometry;

namespace ZenviNia.Structure.SAP
{
    public class SAPLineSpring : SAPSpring
    {
        public enum SPRINGLOCALONETYPE { PARALLEL_FRAME_LOCAL_AXIS = 0, FRAME_23_PLANE = 1, USER_SPECIFIED_VECTOR = 2 }
        internal SPRINGLOCALONETYPE LocalOneType;
        internal double Damping;
        internal double Translation1;
        internal double Translation2;
        internal double Translation3;
        internal double Rotation1;
        internal SIMPLESPRINGTYPE Nonlinear2Type;
        internal SIMPLESPRINGTYPE Nonlinear3Type;
        /// <summary>
        /// Vector3d.Unset marks that no user vector is given; no constructor here sets it.
        /// </summary>
        internal Vector3d LocalVector = Vector3d.Unset;
        internal string LineName = "";
        internal string Notes = "";
        public SAPLineSpring(string name, double u1, double u2, double u3, double r1, SIMPLESPRINGTYPE nonLinear2, SIMPLESPRINGTYPE nonLinear3, string notes)
        {
            // This constructor stores name in LineName, not the inherited Name. It sets none of
            // the base spring fields, so SpringKind stays SIMPLE_SPRING.
            LineName = name;
            Translation1 = u1;
            Translation2 = u2;
            Translation3 = u3;
            Rotation1 = r1;
            Nonlinear2Type = nonLinear2;
            Nonlinear3Type = nonLinear3;
            Notes = notes;
        }
        public SAPLineSpring() { }
        public SAPLineSpring(SAPSectLink link, AXIS direction, bool dirNegative, double angle, bool replace)
        {
            // This form sets LinkName in place of Stiffness and SpringType, which keep their
            // defaults. A null link throws when link.Name is read.
            SpringKind = SPRINGTYPE.LINK_PROP;
            LinkName = link.Name;
            Direction = direction;
            DirectionNegative = dirNegative;
            Angle = angle;
            Replace = replace;
        }
        public SAPLineSpring(double stifness, SIMPLESPRINGTYPE springType, AXIS direction, bool dirNegative, bool replace, bool siScale): 
            base(stifness, springType, direction, dirNegative, replace)
        {
            SiScale = siScale;
        }

    }
}
