using Rhino.Geometry;
using Xunit;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

namespace ZenviNia.Tests
{
    [Collection("host")]
    public class ModelDataTests
    {
        [Fact]
        public void NodesAndAFrameBetweenThemGoIntoTheCurrentModelsStore()
        {
            Rhino.RhinoDoc.Create();
            ModelData store = DocModel.Current.ModelRegistry;
            int id = store.Nodes.maxIndex(1), first = id;
            bool found;
            FrameSection a = store.findStructNode(new Point3d(0, 0, 0), ref id, 0.001, out found);
            Assert.False(found);
            FrameSection b = store.findStructNode(new Point3d(3, 4, 0), ref id, 0.001, out found);
            FrameSection c = store.findStructNode(new Point3d(0, 0, 5), ref id, 0.001, out found);

            // A point within tolerance of a node finds that node instead of adding one.
            Assert.Same(b, store.findStructNode(new Point3d(3.0004, 4, 0), ref id, 0.001, out found));
            Assert.True(found);
            Assert.Equal(new[] { first, first + 1, first + 2 }, new[] { a.ID, b.ID, c.ID });
            Assert.Equal(new Point3d(3, 4, 0), store.Nodes[b.ID].mModelPt);

            StructElem frame = new StructElem(store.Elements2.maxIndex(1), 1, a.ID, b.ID);
            store.addElement(frame);
            Assert.Same(frame, store.Elements2[frame.ID]);
            Assert.Equal(new[] { a.ID, b.ID }, new[] { frame.NodeA, frame.NodeB });
            Assert.Equal(5.0, store.Elements2[frame.ID].getLine().Length, 9);
            Assert.Contains(frame.ID, b.mRefElems);
        }
    }
}
