using DALSALIO.Structure.StructLists;
using DALSALIO.Structure.Preprocessing;

using GGL.IO;
using GGL;
namespace DALSALIO.Structure
{
    /// <summary>
    /// Base type for constraints; it has no members of its own beyond those of StructObj.
    /// </summary>
    public class StructConstraint : StructObj
    {
        public StructConstraint()
        {
        }
        /// <summary>
        /// Every constraint built with a name gets ID 0.
        /// </summary>
        protected StructConstraint(string name)
            : base(0, name)
        {
        }
    }
}
