/*
 * Holds an area spring record: a name, three values U1, U2 and U3, and a nonlinear option for
 * direction 3. The full constructor sets all of them, and the empty one leaves them at their
 * defaults.
 */
using ETABSv1;

namespace ZenviNia.Structure.SAP
{
    public class SAPAreaSpring : SAPSpring
    {
        public enum NonLinearOption3 { Linear = 0, Compression_ONLY = 1, Tension_ONLY = 2 }
        public double U1;
        public double U2;
        public double U3;
        public NonLinearOption3 NonlinearOptionDir3;

        public SAPAreaSpring(string name, double u1, double u2, double u3, NonLinearOption3 linearOption3)
        {
            Name = name;
            U1 = u1;
            U2 = u2;
            U3 = u3;
            NonlinearOptionDir3 = linearOption3;
        }
        public SAPAreaSpring()
        {

        }
 
    }
}
