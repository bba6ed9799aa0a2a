using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A node of the analysis model, as the model's node store holds it.
    /// </summary>
    public class FrameSection : StructNode
    {
        public FrameSection() { }

        internal FrameSection(int id, Point3d pt) : base(id, pt) { }
    }
}
