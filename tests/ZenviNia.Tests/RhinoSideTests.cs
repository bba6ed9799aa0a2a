/*
 * Rhino-side behaviour is checked here: model records drawn as document objects, edits to those
 * objects read back into the model, text export, record round trips, script calls and document
 * settings. Each test begins with `Start`, which reloads the plug-in, clears queued prompt answers
 * and creates a fresh model and document, so no model state carries over between tests. Prompts
 * inside commands are answered by queuing into `GetBaseClass.Answers` before the command runs.
 * Moves, copies and deletes of document objects reach the model only when
 * `GGRhinoUtil.mEventWatcher.ProcessEvents` is called, which each editing test does before
 * asserting.
 */
using System.Linq;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.PlugIns;
using Xunit;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

namespace ZenviNia.Tests
{
    /// <summary>
    /// Shares the "host" collection with the result tests; xUnit does not run tests of one
    /// collection in parallel, and both classes use the static `DocModel.Current` and Rhino
    /// documents.
    /// </summary>
    [Collection("host")]
    public class RhinoSideTests
    {
        /// <summary>
        /// The host's part: the Rhino plug-in loaded (start-up: event watcher on), a new empty
        /// document and model, no queued answers.
        /// </summary>
        static RhinoDoc Start()
        {
            // Unloading first makes the load below run the plug-in's start-up again, so each test
            // begins with the event watcher on.
            PlugIn.UnloadPlugIns();
            PlugIn.LoadPlugIns(typeof(SSIPlugin).Assembly);
            // Answers left over from an earlier test would otherwise be taken by this test's
            // prompts.
            GetBaseClass.Answers.Clear();
            DocModel.Current = new StructureAnalysisModel();
            return RhinoDoc.Create();
        }

        /// <summary>
        /// Two nodes added through the script interface and drawn: each is a point object carrying
        /// its node record.
        /// </summary>
        static RhinoDoc StartWithTwoDrawnNodes(SSIScript script)
        {
            RhinoDoc doc = Start();
            // Nodes get IDs in the order they are added: (0,0,0) is node 1 and (2,0,0) is node 2.
            script.addNode(new double[] { 0, 0, 0 });
            script.addNode(new double[] { 2, 0, 0 });
            Assert.True(script.drawModel());
            return doc;
        }

        static RhinoObject Drawn(RhinoDoc doc, int nodeId)
        {
            // Nodes are indexed by ID; the drawn object is found through the Guid stored on the
            // node record.
            return doc.Objects.Find(DocModel.Current.ModelRegistry.Nodes[nodeId].Guid);
        }

        [Fact]
        public void ElementsAreGeneratedFromThePickedCurvesAndPoints()
        {
            RhinoDoc doc = Start();
            var line = doc.Objects.AddCurve(new LineCurve(new Point3d(0, 0, 0), new Point3d(4, 0, 0)));
            var point = doc.Objects.AddPoint(new Point3d(0, 3, 0));
            // One answer holds both picks, the curve and the point, for the single selection
            // prompt.
            GetBaseClass.Answers.Enqueue(new[] { line, point });

            // A return of 0 means the generation succeeded.
            Assert.Equal(0, GGRhinoUtil.generateElemsFromCurvesAndPoints());
            ModelData data = DocModel.Current.ModelRegistry;
            Assert.Equal(1, data.Elements2.Count);
            // Three nodes: the two ends of the line plus the picked point; only the line produces
            // an element.
            Assert.Equal(3, data.Nodes.Count);
            Assert.Equal(4.0, data.Elements2.First().getLine().Length, 9);
            // The node from the picked point is also drawn into the document.
            Assert.NotNull(doc.Objects.Find(data.Nodes.Single(n => n.mModelPt == new Point3d(0, 3, 0)).Guid));
        }

        [Fact]
        public void DrawingPutsEachNodeInTheDocumentWithItsRecord()
        {
            var script = new SSIScript();
            RhinoDoc doc = StartWithTwoDrawnNodes(script);

            RhinoObject drawn = Drawn(doc, 2);
            Assert.Equal(new Point3d(2, 0, 0), ((PointObject)drawn).PointGeometry.Location);
            // The object's user string under `mUserStringKey` is the node's record; parsing it
            // back gives node 2.
            Assert.Equal(2, StructNode.Parse(DocModel.Current, drawn.Attributes.GetUserString(StructureModel.mUserStringKey)).ID);
            // A volume element with a zero in its fourth slot is the tetrahedron on nodes 1, 2, 3 and 4.
            script.addNode(new double[] { 0, 2, 0 });
            script.addNode(new double[] { 0, 0, 2 });
            var solid = new StructElem(1, 1, new[] { 1, 2, 3, 0, 4 }) { mElemType = StructElem.ELEMTYPE.VOLUME };
            DocModel.Current.ModelRegistry.addElement(solid);
            Assert.True(solid.rhCLDraw(0));
            // A solid orientation other than `None` means the tetrahedron was drawn as a closed
            // solid.
            Assert.NotEqual(BrepSolidOrientation.None, ((Brep)doc.Objects.Find(solid.Guid).Geometry).SolidOrientation);
        }

        /// <summary>
        /// Two pieces in line, 0.2 and 0.4 square, taper into one lofted solid; its extended ends
        /// go on with the taper (0.6 square, half a metre past the end of a 2 m piece).
        /// </summary>
        [Fact]
        public void ATaperedRunIsLoftedOnToItsExtendedEnds()
        {
            var script = new SSIScript();
            RhinoDoc doc = StartWithTwoDrawnNodes(script);
            script.addNode(new double[] { 4, 0, 0 });
            ModelData reg = DocModel.Current.ModelRegistry;
            var a = new ZenviNia.Structure.SAP.SAPSect(1, "A", "", "", System.Drawing.Color.Empty) { mSectProps = new ZenviNia.Structure.Props.StructRectProperties("A", 0.2, 0.2), mParseDef = false };
            var b = new ZenviNia.Structure.SAP.SAPSect(2, "B", "", "", System.Drawing.Color.Empty) { mSectProps = new ZenviNia.Structure.Props.StructRectProperties("B", 0.4, 0.4), mParseDef = false };
            a.mSectOptions.mTaper = b.mSectOptions.mTaper = true;
            a.mSectOptions.mExtendStart = 0.5;
            b.mSectOptions.mExtendEnd = 1;
            reg.Sections.Add(a);
            reg.Sections.Add(b);
            // Both elements are created with status `OK`.
            StructElem first = new StructElem(1, 1, 1, 2) { Status = StructObj.STATUS.OK }, second = new StructElem(2, 2, 2, 3) { Status = StructObj.STATUS.OK };
            reg.addElement(first);
            reg.addElement(second);
            Assert.True(script.drawModel());
            // The assertion expects a return of 2 from drawing the first element's 3D solid.
            Assert.Equal(2, first.rhDraw3d());
            BoundingBox box = doc.Objects.Find(first.mUuid3d).Geometry.GetBoundingBox(true);
            // X runs from 0 − 0.5 (A's start extension) to 4 + 1 (B's end extension); Y of ±0.3 is
            // half of the 0.6 width at the extended end.
            Assert.Equal(new[] { -0.5, -0.3, 5, 0.3 }, new[] { box.Min.X, box.Min.Y, box.Max.X, box.Max.Y }.Select(v => System.Math.Round(v, 6)));
        }

        [Fact]
        public void TheModelIsExtractedAsTextOneRecordALine()
        {
            var script = new SSIScript();
            StartWithTwoDrawnNodes(script);
            var frame = ZenviNia.Structure.SAP.SAPFrame.CreateDefault(1);
            frame.mNodes = new[] { 1, 2 };
            DocModel.Current.ModelRegistry.addElement(frame);

            // The export is split on the program's own line separator, so each record can be
            // compared against a node or frame `ToString`.
            string[] lines = script.exportModel().Split(new[] { StringTable.Get(8298) }, System.StringSplitOptions.None);
            Assert.Contains(DocModel.Current.ModelRegistry.Nodes[1].ToString(), lines);
            Assert.Contains(DocModel.Current.ModelRegistry.Nodes[2].ToString(), lines);
            // The frame's record appears exactly once in the export.
            Assert.Single(lines, frame.ToString());
        }

        [Fact]
        public void AMovedNodePointMovesTheNodeAtCommandEnd()
        {
            RhinoDoc doc = StartWithTwoDrawnNodes(new SSIScript());
            ModelData data = DocModel.Current.ModelRegistry;
            data.addElement(new StructElem(1, 1, 1, 2));
            RhinoObject drawn = Drawn(doc, 2);

            // Passing `true` replaces the point rather than adding a copy; the asserts below show
            // the node keeps the same object Id.
            doc.Objects.Transform(drawn.Id, Transform.Translation(0, 5, 0), true);
            GGRhinoUtil.mEventWatcher.ProcessEvents();

            Assert.Equal(new Point3d(2, 5, 0), data.Nodes[2].mModelPt);
            Assert.Equal(drawn.Id, data.Nodes[2].Guid);
            // A move updates node 2 in place; no new node is added.
            Assert.Equal(2, data.Nodes.Count);
            // The re-read node still knows the element built on it.
            Assert.Equal(new[] { 1 }, data.Nodes[2].mRefElems);
        }

        [Fact]
        public void ACopiedNodePointBecomesANewNodeAndTheOriginalStays()
        {
            RhinoDoc doc = StartWithTwoDrawnNodes(new SSIScript());
            RhinoObject original = Drawn(doc, 1);

            // The copy carries the original's attributes, including node 1's record in its user
            // string.
            var copy = doc.Objects.AddPoint(new Point3d(0, 7, 0), original.Attributes);
            GGRhinoUtil.mEventWatcher.ProcessEvents();

            ModelData data = DocModel.Current.ModelRegistry;
            Assert.Equal(new Point3d(0, 0, 0), data.Nodes[1].mModelPt);
            // The copy is recognised as new and becomes node 3; node 1 keeps its point and its
            // object.
            Assert.Equal(copy, data.Nodes[3].Guid);
            Assert.Equal(new Point3d(0, 7, 0), data.Nodes[3].mModelPt);
            // The copy's user string is rewritten to node 3's own record.
            Assert.Equal(data.Nodes[3].ToString(), doc.Objects.Find(copy).Attributes.GetUserString(StructureModel.mUserStringKey));
        }

        [Fact]
        public void ACopiedAreaBecomesANewAreaAndTheOriginalKeepsItsObject()
        {
            var script = new SSIScript();
            RhinoDoc doc = StartWithTwoDrawnNodes(script);
            script.addNode(new double[] { 2, 2, 0 });
            ModelData data = DocModel.Current.ModelRegistry;
            // The area is built on nodes 1, 2 and 3.
            data.Areas.Add(new ZenviNia.Structure.SAP.SAPArea(1, 1, new[] { 1, 2, 3 }));
            Assert.True(script.drawModel());
            RhinoObject original = doc.Objects.Find(data.Areas[1].Guid);

            var copy = doc.Objects.AddMesh((Mesh)original.Geometry, original.Attributes);
            GGRhinoUtil.mEventWatcher.ProcessEvents();

            Assert.Equal(original.Id, data.Areas[1].Guid);
            // As with points, a copied mesh carrying the original's attributes becomes area 2, and
            // area 1 keeps its object.
            Assert.Equal(copy, data.Areas[2].Guid);
        }

        [Fact]
        public void AnElementRecordReadsBackAsWritten()
        {
            var e = new StructElem(1, 1, 1, 2) { mReleases = new[] { new StructElementRelease(false, false, false, false, true, true), new StructElementRelease() } };
            // One release set with the last two flags true and one default release set must
            // survive writing and parsing unchanged.
            Assert.Equal(e.ToString(), StructElem.Parse(e.ToString(), DocModel.Current).ToString());
        }

        [Fact]
        public void TheScriptGivesABeamItsEndReleases()
        {
            Start();
            var script = new SSIScript();
            script.addNodeName("A", new double[] { 0, 0, 0 });
            script.addNodeName("B", new double[] { 4, 0, 0 });
            double[] none = { 0, 0, 0 };
            // The two release strings are given as the start and end of beam B1 from A to B; the
            // returned ID indexes `Elements2`.
            int id = script.addBeamEccOrientNodeRelease("B1", "R", none, none, new double[] { 0, 0, 1 }, "A", "B", "FFFRRR", "FFFFFF");
            Assert.Equal(new[] { "FFFRRR", "FFFFFF" }, DocModel.Current.ModelRegistry.Elements2[id].mReleases.Select(r => r.ToString()));
        }

        [Fact]
        public void AnElementDrawnForARunLinksTheOtherElementsOfTheRun()
        {
            RhinoDoc doc = Start();
            var script = new SSIScript();
            script.addNodeName("A", new double[] { 0, 0, 0 });
            script.addNodeName("B", new double[] { 2, 0, 0 });
            script.addNodeName("C", new double[] { 4, 0, 0 });
            StructElem first = DocModel.Current.ModelRegistry.Elements2[script.addBeamNodeNames("B1", "R", "A", "B", "")];
            int last = script.addBeamNodeNames("B2", "R", "B", "C", "");
            // The run's solid is drawn with the first element's attributes, linked up to the last.
            first.mUuid3d = doc.Objects.AddPoint(Point3d.Origin, first.createAttributes(last));
            Assert.Equal(new[] { last }, first.getLinkedIDs());
        }

        [Fact]
        public void ADeletedNodePointTakesTheNodeOutOfTheModel()
        {
            RhinoDoc doc = StartWithTwoDrawnNodes(new SSIScript());

            doc.Objects.Delete(Drawn(doc, 1), true);
            GGRhinoUtil.mEventWatcher.ProcessEvents();

            // After the delete is processed, the indexer gives null for node 1, while node 2 stays
            // in the model.
            Assert.Null(DocModel.Current.ModelRegistry.Nodes[1]);
            Assert.NotNull(DocModel.Current.ModelRegistry.Nodes[2]);
        }

        [Fact]
        public void ObjectsAddedWhileCaptureIsOffAreNotIdentified()
        {
            RhinoDoc doc = StartWithTwoDrawnNodes(new SSIScript());
            // The first call returns 0 and a repeat returns 3, so capture is off when the copy
            // below is made.
            Assert.Equal(0, GGRhinoUtil.disableEventWatcher());
            Assert.Equal(3, GGRhinoUtil.disableEventWatcher());

            doc.Objects.AddPoint(new Point3d(0, 7, 0), Drawn(doc, 1).Attributes);
            GGRhinoUtil.mEventWatcher.ProcessEvents();

            // The copy made while capture was off adds no node, even though it carries node 1's
            // record.
            Assert.Equal(2, DocModel.Current.ModelRegistry.Nodes.Count);
        }

        [Fact]
        public void LicenceRequestUpdateAndOpeningAModelAreRefused()
        {
            Start();
            // Requesting a licence, updating one and opening a model all report failure.
            Assert.Equal(Result.Failure, GGRhinoUtil.requestLicense());
            Assert.Equal(3, GGRhinoUtil.updateLicense());
            Assert.False(GGRhinoUtil.openModel("model.e2k", false));
        }

        [Fact]
        public void EnterFlipsNodeLabelVisibility()
        {
            StartWithTwoDrawnNodes(new SSIScript());
            Assert.False(StructureModel.DesignModel.bVisNodeLabels);
            // An empty answer, as from pressing Enter, is queued for the command's prompt.
            GetBaseClass.Answers.Enqueue(GetResult.Nothing);

            Assert.Equal(0, GGRhinoUtil.visNodes());
            Assert.True(StructureModel.DesignModel.bVisNodeLabels);
            // With labels turned on, the view lists the labels of nodes 1 and 2.
            Assert.Equal(new[] { 1, 2 }, DocModel.Current.mModelPointsModelView.mNodeLabels);
        }

        [Fact]
        public void DocumentSettingsReadBackAndAZeroToleranceBecomesTheDefault()
        {
            Start();
            StructureModel.DesignModel.bVisElemLabels = true;
            StructureModel.DesignModel.pointTol = 0;
            // `writeDoc` gives the options as a string, and the string is read back into fresh
            // default options.
            string saved = GGRhinoUtil.writeDoc();
            StructureModel.DesignModel = new StructDocOptions();

            // `ReadDocument` returns false for this input, yet the saved settings are still
            // applied, as the next asserts show.
            Assert.False(GGRhinoUtil.ReadDocument(saved));
            Assert.True(StructureModel.DesignModel.bVisElemLabels);
            // A saved tolerance of 0 comes back as 0.001, and the same value is passed on to the
            // registry's `mdTol`.
            Assert.Equal(0.001, StructureModel.DesignModel.pointTol);
            Assert.Equal(0.001, DocModel.Current.ModelRegistry.mdTol);

            // A string that is not saved options leaves `bVisElemLabels` false; the `true` read in
            // just before does not survive.
            GGRhinoUtil.ReadDocument("not the options");
            Assert.False(StructureModel.DesignModel.bVisElemLabels);
        }
    }
}
