/*
 * Holds a prescribed displacement and rotation for the nodes in the list, with a load value of
 * zero.
 */
namespace ZenviNia.Structure.StructLoads
{
    using ZenviNia.Structure;
    using Rhino.Geometry;
    using System.Runtime.CompilerServices;

    public class StructLoadNodeDisp : StructLoad
    {
        internal Vector3d mvDisp;
        internal Vector3d mvRotation;

        public StructLoadNodeDisp(string list, int caseID, Vector3d disp, Vector3d rotation) : base(list, caseID, 0.0)
        {
            // Each loop runs at most once and acts as an if: an invalid vector leaves the field at
            // its zero default.
            while (disp.IsValid)
            {
                this.mvDisp = disp;
                break;
            }
            while (rotation.IsValid)
            {
                this.mvRotation = rotation;
                break;
            }
        }
    }
}
