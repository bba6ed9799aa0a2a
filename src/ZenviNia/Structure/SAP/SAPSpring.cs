/*
 * Base record for the area, line and solid spring types. SpringKind tells whether it is a simple
 * spring or a link-property spring. A simple spring is defined by stiffness, tension/compression
 * behaviour, direction and sign. A link-property spring is named by LinkName.
 */
using ETABSv1;
using Rhino.Geometry;

namespace ZenviNia.Structure.SAP
{
    public class SAPSpring: ZenviNia.Structure.StructObj
    {
        public enum SIMPLESPRINGTYPE { TENSION_COMPRESSION = 0, COMPRESSION_ONLY = 1, TENSION_ONLY = 2 }
        public enum SPRINGTYPE { SIMPLE_SPRING = 1, LINK_PROP = 2 }
        internal SPRINGTYPE SpringKind = SPRINGTYPE.SIMPLE_SPRING;
        internal string LinkName = "";
        internal SIMPLESPRINGTYPE SpringType;
        internal double Stiffness;
        internal AXIS Direction;
        internal bool DirectionNegative;
        internal double Angle;
        internal string Tag = "Global";
        internal bool Replace = true;
        internal bool SiScale;
        public SAPSpring() { }
        public SAPSpring(double stifness, SIMPLESPRINGTYPE springType, AXIS direction, bool dirNegative, bool replace)
        {
            // Kind, link name, tag and Replace are reset to simple-spring defaults before the
            // arguments are copied, so the later replace argument overrides the earlier true.
            // Angle and SiScale are not set here and stay 0 and false.
            SpringKind = SPRINGTYPE.SIMPLE_SPRING;
            LinkName = "";
            Tag = "Global";
            Replace = true;
            SpringKind = SPRINGTYPE.SIMPLE_SPRING;
            SpringType = springType;
            Stiffness = stifness;
            Direction = direction;
            DirectionNegative = dirNegative;
            Replace = replace;
        }
   }
}
