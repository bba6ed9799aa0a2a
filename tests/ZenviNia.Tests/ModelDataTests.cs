/*
 * Builds small models in the current model's store and checks how nodes are matched or added, how
 * an added frame links to its end nodes, and when a frame counts as nested. A node within
 * tolerance of an existing one is reused, and each new node gets the next id. A frame is nested
 * when it runs straight on from the previous frame of the same section, and not after a turn or a
 * section change. Both tests change static host state, and the "host" collection keeps them from
 * running in parallel.
 */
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
            // A model of its own: without the Rhino plug-in's event watcher a new document keeps the last model.
            DocModel.Current = new StructureAnalysisModel();
            ModelData store = DocModel.Current.ModelRegistry;
            // id is the id the next new node gets, and each new node moves it on by one, so a, b
            // and c get first, first + 1 and first + 2.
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
            // From (0,0,0) to (3,4,0) the length is sqrt(9 + 16) = 5, compared to nine decimal
            // places.
            Assert.Equal(5.0, store.Elements2[frame.ID].getLine().Length, 9);
            Assert.Contains(frame.ID, b.mRefElems);
        }

        [Fact]
        public void AFrameGoingOnInLineWithTheFrameBeforeItOfTheSameSectionIsNestedInIt()
        {
            Rhino.RhinoDoc.Create();
            ModelData store = DocModel.Current.ModelRegistry;
            // No new model is set here, so the store may still hold an earlier test's nodes and
            // frames, and the new ids start past them.
            int id = store.Nodes.maxIndex(1), e = store.Elements2.Last + 1;
            bool found;
            int[] n = new int[4];
            Point3d[] p = { new Point3d(0, 0, 0), new Point3d(2, 0, 0), new Point3d(5, 0, 0), new Point3d(5, 3, 0) };
            for (int i = 0; i < 4; i++)
                n[i] = store.findStructNode(p[i], ref id, 0.001, out found).ID;
            StructElem a = new StructElem(e, 1, n[0], n[1]), b = new StructElem(e + 1, 1, n[1], n[2]), c = new StructElem(e + 2, 1, n[2], n[3]);
            foreach (StructElem x in new[] { a, b, c })
                store.addElement(x);
            Assert.False(a.isNested);
            Assert.True(b.isNested);
            // A turn at the shared node ends the run, and so does another section.
            Assert.False(c.isNested);
            // Changing the section after the frames were added changes the answer, so isNested is
            // worked out when it is read.
            b.mPropID = 2;
            Assert.False(b.isNested);
        }
    }
}
