/*
 * Drives the plug-in's Grasshopper components one at a time, each solved on a Grasshopper document
 * of its own. valroLixUtil.changeDatabase switches valroLixUtil.mModel to that document, and the
 * Model property reads that registry. Solve opens a new document and model, while Run reuses
 * whichever model is current, so a test chains components and direct registry edits within one
 * model. Where a component stops at the licence check, the test builds the object the allocation
 * would have made, puts it in the model, and writes it to a fresh cOAPI program. The test then
 * reads the program's tables or API back, using Hold and Table for database tables and Extract for
 * result queries.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ETABSv1;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Tests
{
    /// <summary>
    /// The jobs through their components, solved on a Grasshopper document of their own (so on a
    /// model of their own). Allocations behind a licence check refuse; the objects those would
    /// make are put into the model directly for the components that read them, and written into
    /// the analysis program (the stand-in) as the bake writes them. Queries are extracted as the
    /// model extracts them for the (missing) solve component.
    /// </summary>
    [Collection("host")]
    public class ComponentTests
    {
        /// <summary>
        /// This always reads the model of whichever document was last passed to changeDatabase, so
        /// its contents change with every Solve.
        /// </summary>
        static ModelData Model => valroLixUtil.mModel.ModelRegistry;

        // The host has a Rhino document and makes the assembly's loader (and its document event
        // handler) before any component.
        static ComponentTests() { Rhino.RhinoDoc.Create(); new ZenviNia.GH.valroLixAssembly(); }

        /// <summary>
        /// Solves comp on a new document, with the given input values (null leaves an input as it is).
        /// </summary>
        internal static T Solve<T>(T comp, params object[] inputs) where T : GH_Component
        {
            // Each solve starts from a new Rhino document, and licence suppression is switched on
            // before the component runs.
            Rhino.RhinoDoc.Create();
            valroLixUtil.LicenseSuppression = true;
            var doc = new GH_Document();
            // The new document's runtime id switches valroLixUtil.mModel, so the component and the
            // Model property both see an empty model.
            valroLixUtil.changeDatabase(doc.RuntimeID);
            doc.AddObject(comp);
            return Run(comp, inputs);
        }

        /// <summary>
        /// Solves comp on the model of the last document, with the given input values.
        /// </summary>
        static T Run<T>(T comp, params object[] inputs) where T : GH_Component
        {
            // A component needs a document to solve in. A fresh one is attached only when it has
            // none, and changeDatabase is not called, so the current model stays in use.
            if (comp.OnPingDocument() == null)
                new GH_Document().AddObject(comp);
            // Inputs are matched by position. A null keeps that input's default or earlier data,
            // so callers pass nulls to reach a later index.
            for (int i = 0; i < inputs.Length; i++)
                if (inputs[i] != null)
                    comp.Params.Input[i].SetPersistentData(inputs[i]);
            comp.Solve();
            return comp;
        }

        /// <summary>
        /// AllData(true) skips null items, so Single() fails when an output holds nothing or more
        /// than one item.
        /// </summary>
        internal static List<IGH_Goo> Out(GH_Component c, int i) { return c.Params.Output[i].VolatileData.AllData(true).ToList(); }

        /// <summary>
        /// All error-level runtime messages are joined by spaces into one string, so a single
        /// Contains check can look for any one of them.
        /// </summary>
        static string Errors(GH_Component c) { return string.Join(" ", c.RuntimeMessages(GH_RuntimeMessageLevel.Error)); }

        [Fact]
        public void J04_CreatingANodeIsRefusedAndTheNodeBehindTheCheckTakesItsAttributesUntilReleased()
        {
            var c = Solve(new ggCreateOrFindNodeAttsSS_OBSOLETE(), new Point3d(1, 2, 3), new GH_NodeRestraint(new StructNodeRestraint(true, true, false, false, false, true)));
            // The component reports the same text that LicenseCheck.Check produces, and it leaves
            // the model without a node.
            Assert.Contains(LicenseMessage(), Errors(c));
            Assert.Empty(Model.Nodes);
            // Behind the check, as allocateNode does: the node at the point takes the attributes;
            // the component's re-solve releases it.
            int id = 1;
            FrameSection n = Model.findStructNode(new Point3d(1, 2, 3), ref id, 0.001, out bool found);
            // The reference count is raised as an allocation would raise it. The release below
            // then takes it back to zero, and the node leaves the model.
            ++n.mRefCount;
            // The name is given with surrounding quotes, which updateAtts strips, so the node ends
            // up named A.
            n.updateAtts(new StructNodeAttributes { Name = "\"A\"", Restraint = ((GH_NodeRestraint)c.Params.Input[1].VolatileData.AllData(true).Single()).Value });
            Assert.Equal("A", n.Name);
            Assert.Equal(new[] { true, true, false, false, false, true }, new[] { n.Restraint.X, n.Restraint.Y, n.Restraint.Z, n.Restraint.XX, n.Restraint.YY, n.Restraint.ZZ });
            valroLixUtil.releaseNode(n.ID);
            Assert.Empty(Model.Nodes);
        }

        static string LicenseMessage() { string m = ""; LicenseCheck.Check(ref m); return m; }

        [Fact]
        public void J05_PointAttributesCarryWhatWasGiven()
        {
            // Input 0 is the name, input 2 the restraint and input 6 the low id (5). The other
            // inputs keep their defaults.
            var c = Solve(new ggPointAtts(), "A", null, new GH_NodeRestraint(new StructNodeRestraint(true, true, true, false, false, false)), null, null, null, 5);
            var atts = ((GH_NodeAtts)Out(c, 0).Single()).Value;
            Assert.Equal("A", atts.Name);
            Assert.True(atts.Restraint.Z);
            Assert.False(atts.Restraint.XX);
            Assert.Equal(5, atts.mLowID);
        }

        [Fact]
        public void J06_SpringPropertyIsStoredOnceAcrossResolvesAndMassDefaultsToItsFirstValue()
        {
            var c = Solve(new ggNodeSpringSupport(), "S1", 1000.0, null, 5000.0);
            // A second solve must reuse the stored spring, so the model holds exactly one and the
            // output is that same object.
            c.Solve();
            var spring = Model.PointSprings.Single();
            Assert.Same(spring, ((GH_NodeSpringSupport)Out(c, 0).Single()).Value);
            Assert.Equal("S1", spring.Name);
            Assert.Equal(1000, spring.mStiffX);
            Assert.Equal(5000, spring.mStiffZ);
            // With the second mass left unconnected, it takes the first value (10). The third is
            // given as 2.
            var m = ((GH_PointMass)Out(Solve(new fensaNoPointMass(), 10.0, null, 2.0), 0).Single()).Value;
            Assert.Equal(new[] { 10.0, 10.0, 2.0 }, new[] { m.MassTranslation1, m.MassTranslation2, m.MassTranslation3 });
            // A line spring's rotational stiffness is given in the force of its unit: kip for kip per foot.
            var ls = ((GH_LineSupport)Out(Solve(new ggLineSpring(), "LS", null, null, null, 1.0, null, null, (int)Units.ForcePerLength.KipPerFoot), 0).Single()).Value;
            Assert.Equal(1 / Units.getForceUnitFactor(Units.Force.kip), ls.Rotation1, 6);
        }

        [Fact]
        public void J07_CreatingAFrameIsRefusedAndTheFrameBehindTheCheckIsReleasedWithItsNodes()
        {
            // The line runs 3000 units up from the origin, and the component refuses at the
            // licence check before any frame is added.
            var c = Solve(new ggCreateFrame(), 1, new Line(new Point3d(0, 0, 0), new Point3d(0, 0, 3000)));
            Assert.Contains(LicenseMessage(), Errors(c));
            Assert.Empty(Model.Elements2);
            // Behind the check: the frame between its two nodes, as the component's re-solve releases it.
            valroLixUtil.releaseElement(AddFrame().ID);
            Assert.Empty(Model.Elements2);
            Assert.Empty(Model.Nodes);
        }

        [Fact]
        public void J08_FrameAttributesTakeTheirLimitsInTheChosenForceUnit()
        {
            // Input 9 is the compression limit (100) and input 14 the force unit. The stored limit
            // is 100 divided by the kN factor.
            var c = Solve(new fensaNoFrameAtts(), null, null, null, null, null, null, null, null, null, 100.0, null, null, null, null, (int)Units.Force.kN);
            var atts = ((GH_BeamAtts)Out(c, 0).Single()).Value;
            Assert.Equal(100 / Units.getForceUnitFactor(Units.Force.kN), atts.CompressionLimit, 6);
        }

        /// <summary>
        /// This uses fixed ids: nodes 1 and 2 at 0 and 3 m, and frame 1 with section 0. It assumes
        /// an empty model, which is why the callers first solve a component to get a new one.
        /// </summary>
        static SAPFrame AddFrame()
        {
            Model.addNode(new FrameSection(1, new Point3d(0, 0, 0)));
            Model.addNode(new FrameSection(2, new Point3d(0, 0, 3)));
            var f = new SAPFrame(1, 0, 1, 2) { Name = "C1" };
            Model.addElement(f);
            return f;
        }

        [Fact]
        public void J09_DecomposingAFrameGivesItsNodesAndName()
        {
            // The component is solved only to open a new document and model for AddFrame.
            Solve(new ggPointAtts());
            // Outputs 2 and 3 are the same node objects held by the model, not copies, and output
            // 5 is the frame's name.
            var c = Run(new ggDecomposeFrame(), new GH_Beam(AddFrame()));
            Assert.Same(Model.Nodes[1], ((GH_Node)Out(c, 2).Single()).Value);
            Assert.Same(Model.Nodes[2], ((GH_Node)Out(c, 3).Single()).Value);
            Assert.Equal("C1", ((GH_String)Out(c, 5).Single()).Value);
        }

        [Fact]
        public void J10_CreatingAnAreaIsRefusedAndTheAreaBehindTheCheckIsReleasedWithItsNodes()
        {
            // The closed outline has three distinct corners, and the component reports it as an
            // invalid perimeter without adding an area.
            var c = Solve(new fensaNoCreateArea(), null, new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(1, 1, 0), new Point3d(0, 0, 0) }));
            Assert.Contains("Invalid perimeter!", Errors(c));
            Assert.Empty(Model.Areas);
            // Behind the check, as allocateArea does: the area over its corner nodes, oriented; then released.
            int id = 1;
            // The three corners are found or made as nodes, and their ids become the area's corner
            // list.
            int[] corners = new[] { new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(1, 1, 0) }.Select(p => Model.findStructNode(p, ref id, 0.001, out bool f).ID).ToArray();
            var a = new SAPArea(Model.Areas.maxIndex(1), 0, corners);
            Model.addArea(a);
            // setOrientationVector is expected to succeed for a vector in the area's plane, with
            // angle 0.
            Assert.True(a.setOrientationVector(new Vector3d(0, 1, 0), 0));
            // releaseFE removes the area and, with it, the corner nodes it held.
            valroLixUtil.releaseFE(a.ID);
            Assert.Empty(Model.Areas);
            Assert.Empty(Model.Nodes);
        }

        [Fact]
        public void J11_WallAttributesKeepTheLabelIds()
        {
            var pier = (GH_PierLabel)Out(Solve(new ggCreatePierLabel(), "P1"), 0).Single();
            var c = Run(new ggWallAtts(), null, null, null, null, null, null, pier);
            // The pier label's id is copied into the wall attributes from the seventh input.
            Assert.Equal(pier.Value.ID, ((GH_SAPAreaAtts)Out(c, 0).Single()).Value.mPierLabel);
        }

        [Fact]
        public void J12_LabelsAreStoredOnceAcrossResolves()
        {
            var c = Solve(new ggCreateSpandrelLabel(), "S1", true);
            // Re-solving must not store the label a second time, and the multi-storey flag from
            // input 1 is kept.
            c.Solve();
            var s = Model.SpandrelLabels.Single();
            Assert.Equal("S1", s.Name);
            Assert.True(s.mMultiStory);
        }

        [Fact]
        public void J13_DecomposingAnAreaGivesItsPerimeterAndId()
        {
            Solve(new ggPointAtts());
            // These are the nodes (0,0,0), (1,0,0) and (0,1,0) with ids 1, 2 and 3: i == 2 moves
            // along x and i == 3 along y.
            for (int i = 1; i <= 3; i++)
                Model.addNode(new FrameSection(i, new Point3d(i == 2 ? 1 : 0, i == 3 ? 1 : 0, 0)));
            var a = new SAPArea(4, 0, new[] { 1, 2, 3 }) { Name = "F4" };
            Model.addArea(a);
            var c = Run(new fensaNoDecomposeArea(), new GH_SAPArea(a));
            Assert.Equal("F4", ((GH_String)Out(c, 3).Single()).Value);
            // Output 4 is the area's id as text, so id 4 gives "4". Output 1 holds a single
            // perimeter curve.
            Assert.Equal("4", ((GH_String)Out(c, 4).Single()).Value);
            Assert.Single(Out(c, 1));
        }

        [Fact]
        public void J14_DeconstructingAPointGivesItsLocationAndRestraint()
        {
            var n = new FrameSection(1, new Point3d(1, 2, 3)) { Restraint = new StructNodeRestraint(true, false, true, false, false, true) };
            var c = Solve(new ggDeconstructPoint(), new GH_Node(n));
            var r = (GH_NodeRestraint)Out(c, 1).Single();
            // The restraint from the first component feeds the second, whose six boolean outputs
            // follow the given flags in order.
            var d = Solve(new ggDeconstructRestraint(), r);
            Assert.Equal(new[] { true, false, true, false, false, true }, Enumerable.Range(0, 6).Select(i => ((GH_Boolean)Out(d, i).Single()).Value));
        }

        [Fact]
        public void J15_GridSystemKeepsItsLinesAndDecomposesBackIntoThem()
        {
            var c = Solve(new ggCreateGridSystem(), "G1", Plane.WorldXY);
            // Two lines, A at 0 and B at 6000, are given to the grid component before it is solved
            // again.
            c.Params.Input[4].SetPersistentData("A", "B");
            c.Params.Input[5].SetPersistentData(0.0, 6000.0);
            c.Solve();
            Assert.Equal(2, Model.GridLines.Count);
            var d = Run(new ggDecomposeGridSystem(), Out(c, 0).Single());
            Assert.Equal(new[] { "A", "B" }, Out(d, 4).Select(g => ((GH_String)g).Value));
            // The reference plane's 3000 is in document units and is stored scaled by
            // mScaleFromCAD.
            Run(new ggCreateReferencePlane(), 3000.0);
            Assert.Equal(3000 * GGRhino.GGRhino.mScaleFromCAD, Model.GridPlanes.Single().mElevation, 9);
            // Each storey goes where it is wired in.
            var lower = new BuildingStory(1, "L1", 3); var upper = new BuildingStory(2, "L2", 6);
            // The lower and upper storeys are wired as inputs 2 and 3 and stored by reference on
            // the axis.
            var axis = (SAPGridAxis)((GH_StructAxis)Out(Solve(new ggCreateGridSystem(), "G2", Plane.WorldXY, new GH_Storey(lower), new GH_Storey(upper)), 0).Single()).Value;
            Assert.Same(lower, axis.mLowerStory);
            Assert.Same(upper, axis.mUpperStory);
        }

        [Fact]
        public void J16_DiaphragmOverAGroupOfPointsIsStored()
        {
            var pts = new StructList(1, "Floor", new List<int> { 1, 2 }, new List<int>(), new List<int>());
            // The diaphragm is tied to the group by its id (1), and input 3 makes it semi-rigid.
            var c = Solve(new ggCreateDiaphragmConstraint(), "D1", new GH_List(pts), null, true);
            var d = (SAPConstraintDiaphragm)Model.Constraints.Single();
            Assert.Equal("D1", d.Name);
            Assert.True(d.SemiRigid);
            Assert.Equal(1, d.ListId);
        }

        [Fact]
        public void J17_GroupDecomposesIntoItsPointsAndFrames()
        {
            Solve(new ggPointAtts());
            AddFrame();
            // The group resolves its point and frame ids through ProjectContext, so it is pointed
            // at the current model.
            var g = new StructList(1, "G", new List<int> { 1 }, new List<int> { 1 }, new List<int>()) { ProjectContext = valroLixUtil.mModel };
            Model.Lists.Add(g);
            var c = Run(new ggDecomposeGroup(), new GH_List(g));
            Assert.Equal("G", Out(c, 0).Single().ToString());
            Assert.Same(Model.Nodes[1], ((GH_Node)Out(c, 1).Single()).Value);
            Assert.Same(Model.Elements2[1], ((GH_Beam)Out(c, 2).Single()).Value);
            // The group options component runs on defaults and must still give an options object.
            var o = ((GH_GroupOptions)Out(Solve(new ggGroupOptions()), 0).Single()).Value;
            Assert.NotNull(o);
        }

        [Fact]
        public void J01_ImportingATextModelFileGivesItsMaterialsAndPatterns()
        {
            // The reader's keywords are hidden strings: the file is written with them.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "J01.e2k");
            // The header sets kN, m and C. The material has a weight of 24, and the pattern is
            // DEAD with a self-weight multiplier of 1.
            System.IO.File.WriteAllLines(file, new[] { K(18677) + " kN m C", "", K(18703), K(19685) + " \"C30\" " + K(19708) + " \"Concrete\" " + K(19719) + " 24", "",
                K(19755), K(19766) + " \"Dead\" " + K(19708) + " \"Dead\" SELFWEIGHT 1", "" });
            // The file path is input 0, with two boolean options. The file is read into the
            // component's outputs only.
            var c = Solve(new fensaNoImportData(), file, false, true);
            Assert.Equal("C30", ((GH_StructMaterial)Out(c, 4).Single()).Value.Name);
            Assert.Equal("Dead", ((GH_LoadCase)Out(c, 7).Single()).Value.Name);
            // The imported material is output but not added to the document's model.
            Assert.Empty(Model.Materials);
        }

        [Fact]
        public void J02_DecomposingWithoutAConnectionReportsItAndGivesTheModelsOwnParts()
        {
            // The component is solved only to start a new model, and one node is then added to
            // that model directly.
            var c = Solve(new ggPointAtts());
            Model.addNode(new FrameSection(1, new Point3d(1, 0, 0)));
            StructureAnalysisModel.EtabsApi = null;
            // EtabsApi is cleared so that no program connection exists. The decomposition reports
            // an error from StringTable but still outputs the model's own node.
            var d = Run(new fensaNoDecomposeModel(), new GH_StructModel(new StructModelContainer(false, new StructureAnalysisModel.BakeOptions())), true);
            Assert.Contains(StringTable.Lookup(7442), Errors(d));
            Assert.Same(Model.Nodes[1], ((GH_Node)Out(d, 1).Single()).Value);
        }

        [Fact]
        public void J26_UniformLoadSetKeepsItsPressureInPascal()
        {
            // 3 kPa is stored as 3 divided by the kPa factor, under pattern index 2.
            Solve(new ggShellUniformLoadSet(), "Office", new GH_LoadCase(new SAPLoadPattern(2, "Live", SAPLoadPattern.LOADTYPE.LIVE, 0)), 3.0, (int)Units.Stress.kPa);
            var v = Model.UniformLoadSets.Single().PatternValues.Single();
            Assert.Equal(3 / Units.GetPressureUnitFactor(Units.Stress.kPa), v.LoadValue, 6);
            Assert.Equal(2, v.LoadPatternIndex);
        }

        [Fact]
        public void J28_MassSourceIsStoredOnceAcrossResolves()
        {
            var c = Solve(new ggMassSource(), "MS1", null, null, null, null, null, null, null, null, new GH_LoadCase(new SAPLoadPattern(1, "Dead", SAPLoadPattern.LOADTYPE.DEAD, 1)), 1.0);
            // A re-solve keeps a single mass source named MS1.
            c.Solve();
            Assert.Equal("MS1", Model.MassSources.Single().Name);
            // The pattern and factor lists may be left unconnected.
            Solve(new ggMassSource(), "MS2");
            Assert.Equal("MS2", Model.MassSources.Single().Name);
            // Mass from loads with no pattern listed is still written, as one row of its settings.
            var table = new DatabaseTableBase(new cOAPI().SapModel, "MassSource");
            // Self mass is on, and the pattern and factor lists are empty. A single row must still
            // come out with SelfMassIncluded set to Yes.
            new SAPMassSource("MS3", true, false, true, true, new List<SAPLoadPattern>(), new List<double>()).WriteMassSourceTable(table, 1, 1);
            Assert.Equal(new[] { "MS3", "Yes" }, new[] { table.Rows.Single()["Name"], table.Rows.Single()["SelfMassIncluded"] });
        }

        [Fact]
        public void J33_StageTakesTheFirstFreeIdFromItsOwn()
        {
            Solve(new ggCreateStage(), "S1", 2);
            // Both stages ask for id 2 in the same model. The second takes the next free id, 3.
            Run(new ggCreateStage(), "S2", 2);
            Assert.Equal(new[] { 2, 3 }, Model.Stages.Select(st => st.ID));
        }

        [Fact]
        public void J35_StoreyForceQueryIsARequestOnTheModelsStoreys()
        {
            var c = Solve(new fensaNoQueryStoreyForces(), new GH_Storey(new BuildingStory(4, "L1", 3)), new GH_LoadCase(new SAPLoadPattern(2, "Dead", SAPLoadPattern.LOADTYPE.DEAD, 1)));
            var q = (Structure.Results.SAPResultsExtractStoreyForces)((GH_ResultsExtract)Out(c, 0).Single()).Value;
            // The query lists the storey's id (4) and is bound to the current model, which it will
            // later extract from.
            Assert.Equal(new[] { 4 }, q.ObjectIds);
            Assert.Same(valroLixUtil.mModel, q.Model);
        }

        /// <summary>
        /// This is shorthand for the StringTable lookups that supply table and field names.
        /// </summary>
        internal static string K(int id) => StringTable.Lookup(id);

        /// <summary>
        /// The program holds the table the plug-in names by the hidden string key, with the fields
        /// named by the hidden strings fields, and the rows in data (row by row), as it holds its own tables.
        /// </summary>
        internal static void Hold(cSapModel sm, int key, int[] fields, params string[] data) => Hold(sm, K(key), fields.Select(K).ToArray(), data);

        /// <summary>The program holds the table under key, with these fields and rows.</summary>
        internal static void Hold(cSapModel sm, string key, string[] fields, params string[] data)
        {
            // Version 1 and the row count data.Length / fields.Length go to
            // SetTableForEditingArray. Called with no data, this holds an empty table that has
            // only its fields.
            int v = 1, n = 0;
            string log = "";
            // The data array is flat and row-major, so its length must be a whole multiple of the
            // field count.
            sm.DatabaseTables.SetTableForEditingArray(key, ref v, ref fields, data.Length / fields.Length, ref data);
            // The edits are applied with the first argument false, and the counts and log returned
            // are not checked.
            sm.DatabaseTables.ApplyEditedTables(false, ref n, ref n, ref n, ref n, ref log);
        }

        /// <summary>The rows of a database table the program holds, field to value.</summary>
        static List<Dictionary<string, string>> Table(cSapModel sm, string key)
        {
            // The table is read back as a flat array plus its field names.
            int v = 0, n = 0;
            string[] f = null, d = null;
            sm.DatabaseTables.GetTableForEditingArray(key, "", ref v, ref f, ref n, ref d);
            var rows = new List<Dictionary<string, string>>();
            for (int i = 0; i < n; i++)
                rows.Add(Enumerable.Range(0, f.Length).ToDictionary(j => f[j], j => d[i * f.Length + j]));
            return rows;
        }

        /// <summary>
        /// Table values are text, and the invariant culture keeps a decimal point readable whatever
        /// the machine's locale.
        /// </summary>
        static double Num(string s) { return double.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>
        /// What the missing solve component does with a query: the model extracts it from the
        /// program, and the result sets are wrapped as the canvas takes them.
        /// </summary>
        static List<IGH_Goo> Extract(cOAPI api, IGH_Goo query)
        {
            // The API is set only for the extraction and cleared afterwards, so later tests still
            // start without a connection.
            StructureAnalysisModel.EtabsApi = api;
            var rows = new List<List<object>>();
            string e = "";
            // One query gives one list of result sets, which Single() below takes and wraps for
            // the canvas.
            valroLixUtil.mModel.ExtractResults(LicenseLevel.NOTDEFINED, true, new List<ResultsExtract> { ((GH_ResultsExtract)query).Value }, rows, ref e);
            StructureAnalysisModel.EtabsApi = null;
            return GH_ResultsExtract.convert(rows.Single());
        }

        [Fact]
        public void J20_FramePropertyParametersGoWithTheSectionIntoTheProgram()
        {
            const string guid = "0f8fad5b-d9cb-469f-a165-70867728950e";
            // Input 0 is the colour (pure blue), input 5 the notes and input 6 the GUID. The
            // parameters travel with the section into the program.
            var c = Solve(new ggFramePropertyParameters(), System.Drawing.Color.FromArgb(0, 0, 255), null, null, null, null, "Edge beam", guid);
            // Behind allocateSection's check: the section made with the parameters, then written.
            var c30 = new SapMaterial(1, "C30", 30e9, 0.2, 12.5e9, 25000, 1e-5, 0.05);
            Model.Materials.Add(c30);
            // The rectangle is parsed from "R0.5x0.3", and the section keeps the parameter object
            // from the component.
            var s = new SAPSect(1, "B1", c30, ((GH_StructPropSecParams)Out(c, 0).Single()).Value) { mSectProps = StructBaseProperties.Parse("R0.5x0.3"), mParseDef = false };
            Model.Sections.Add(s);
            cSapModel sm = new cOAPI().SapModel;
            // The material is created in the program first, since the rectangle refers to it by
            // name.
            sm.PropMaterial.SetMaterial("C30", eMatType.Concrete);
            // Both scales are 1, and no factory is passed, since the material already exists in
            // the program.
            Assert.True(s.ApplyToModel(sm, new StructureAnalysisModel.BakeOptions { lengthScale = 1, forceScale = 1 }, null));
            string file = "", mat = "", notes = "", g = "";
            double t3 = 0, t2 = 0;
            int colour = 0;
            Assert.Equal(0, sm.PropFrame.GetRectangle("B1", ref file, ref mat, ref t3, ref t2, ref colour, ref notes, ref g));
            // Blue 255 comes back in the program's colour integer shifted into the third byte: 255
            // << 16 = 16711680.
            Assert.Equal(new object[] { 255 << 16, "Edge beam", guid }, new object[] { colour, notes, g });
            // The older variant's insert point input keeps the enum value it shows.
            var old = Solve(new ggFramePropertyParametersSS_OBSOLETE());
            // With the insert point left at its default, the older variant gives CENTROID.
            Assert.Equal(SAPSect.Cardinal.CENTROID, ((GH_StructPropSecParams)Out(old, 0).Single()).Value.mCardinal);
        }

        [Fact]
        public void J21_AShellLayerKeepsItsShellType()
        {
            // The shell type input is the enum's integer, and it is read back as Membrane.
            var c = Solve(new ggCreateShellPropLayer(), "L1", 0.0, 200.0, (int)SapShellMaterialLayer.ShellType.Membrane, null, "C30");
            Assert.Equal(SapShellMaterialLayer.ShellType.Membrane, ((GH_ShellMaterialLayer)Out(c, 0).Single()).Value.Type);
        }

        [Fact]
        public void J23_SeismicPatternIsRefusedAndBehindTheCheckWritesItsCoefficientAndOverride()
        {
            var l2 = new BuildingStory(2, "L2", 6);
            var d1 = new SAPConstraintDiaphragm("D1") { ID = 1 };
            var o = Solve(new fensaNoAutoSeismicEccOverwrite(), new GH_Storey(l2), new GH_Diaphragm(d1), 0.5);
            // The user coefficient 0.08 is input 7, and the eccentricity override from the first
            // component is input 12.
            var c = Run(new ggLoadPatternAutoSeismicUserCoeff(), "EQX", null, null, null, null, null, null, 0.08, null, null, null, null, Out(o, 0).Single());
            Assert.Contains(LicenseMessage(), Errors(c));
            // A UBC pattern is made with the period and near source left to the code.
            Assert.Single(Out(Run(new ggLoadPatternAutoSeismicUBC(), "EQY"), 0));
            // Behind allocateLoadCase's check: the pattern in the model of its storeys and
            // diaphragm, written as the bake writes it (model in metres, program in millimetres).
            SAPLoadPattern p = ((GH_LoadCase)Out(c, 0).Single()).Value;
            Model.Levels.Add(new BuildingStory(1, "L1", 3));
            Model.Levels.Add(l2);
            Model.Constraints.Add(d1);
            Model.LoadPatterns.Add(p);
            cSapModel sm = new cOAPI().SapModel;
            // The table is held with its fields and no rows, so the row read back is the one the
            // pattern adds.
            Hold(sm, 16744, new[] { 18481, 18498, 18520, 36202, 36188, 36179, 36192 });
            // The length scale is 1000, so lengths in metres are written as millimetres.
            Assert.True(p.AddToModel(sm, 1000));
            var r = Table(sm, K(16744)).Single();
            Assert.Equal(new[] { "EQX", "L2", "D1", "L2", "Base" }, new[] { r[K(18481)], r[K(18498)], r[K(18520)], r[K(36188)], r[K(36179)] });
            // The coefficient is written unchanged. The override 0.5 is scaled into model units by
            // mScaleFromCAD and then by 1000.
            Assert.Equal(new[] { 0.08, 0.5 * GGRhino.GGRhino.mScaleFromCAD * 1000 }, new[] { Num(r[K(36192)]), Num(r[K(36202)]) });
        }

        [Fact]
        public void J24_WindPatternIsRefusedAndBehindTheCheckWritesItsSpeedExposureAndStoreys()
        {
            // The speed 115 is input 8 and the exposure input 9. The row read back carries the
            // speed as "115" and the storeys from L2 to Base.
            var c = Solve(new ggLoadPatternAutoWindASCE_7_16(), "WX", null, null, null, null, null, null, null, 115.0, 1);
            Assert.Contains(LicenseMessage(), Errors(c));
            SAPLoadPattern p = ((GH_LoadCase)Out(c, 0).Single()).Value;
            Model.Levels.Add(new BuildingStory(1, "L1", 3));
            Model.Levels.Add(new BuildingStory(2, "L2", 6));
            Model.LoadPatterns.Add(p);
            cSapModel sm = new cOAPI().SapModel;
            Hold(sm, 16954, new[] { 21575, 44822, 44844, 44784, 45519, 44764 });
            Assert.True(p.AddToModel(sm, 1));
            var r = Table(sm, K(16954)).Single();
            Assert.Equal(new[] { "WX", "115", "C", "All", "L2", "Base" }, new[] { r[K(21575)], r[K(44822)], r[K(44844)], r[K(44784)], r[K(45519)], r[K(44764)] });
        }

        [Fact]
        public void J27_APatternDecomposesIntoItsFrameLoadAndTheLoadIntoItsValueInTheChosenUnit()
        {
            Solve(new ggPointAtts());
            SAPFrame f = AddFrame();
            var live = new SAPLoadPattern(1, "LIVE", SAPLoadPattern.LOADTYPE.LIVE, 0);
            Model.LoadPatterns.Add(live);
            // A uniform load of 2000 N/m in local Y on the frame, under LIVE.
            Model.Loads.Add(new StructLoadBeamUDL(live.ID, f.ID, AxisReference.LOCAL, false, DIRECTION.Y, 2000));
            var d = Run(new ggDecomposeLoadPattern(), new GH_LoadCase(live));
            Assert.Equal("FRAMELOAD", Out(d, 3).Single().ToString());
            // The decomposed load is asked for in kN/m, so 2000 N/m comes out as 2.0.
            var u = Run(new ggDecomposeLoadFrameUniform(), Out(d, 2).Single(), (int)Units.ForcePerLength.KiloNewtonPerMetre);
            Assert.Same(live, ((GH_LoadCase)Out(u, 0).Single()).Value);
            Assert.Same(f, ((GH_Beam)Out(u, 1).Single()).Value);
            Assert.Equal(2.0, ((GH_Number)Out(u, 2).Single()).Value, 9);
        }

        [Fact]
        public void J30_ModalCaseIsRefusedAndBehindTheCheckIsWrittenWithItsAppliedLoad()
        {
            var al = Solve(new ggAppliedLoadModal(), null, new GH_LoadCase(new SAPLoadPattern(1, "DEAD", SAPLoadPattern.LOADTYPE.DEAD, 1)), null, null, true, 95.0);
            // The modal case takes the applied load from the first component, with 6 as input 3.
            // Both values appear as text in the written row.
            var c = Run(new fensaNoAnalysisModalEigen(), "Modal", null, Out(al, 0).Single(), 6);
            Assert.Contains(LicenseMessage(), Errors(c));
            // Behind allocateAnalysisCase's check: the bake writes modal cases through their table.
            cSapModel sm = new cOAPI().SapModel;
            // The modal case table is held empty with its seven fields before the case is added to
            // it.
            Hold(sm, 47853, new[] { 48476, 48471, 48494, 48485, 48505, 48553, 48542 });
            var t = new EigenLoadCaseTable(sm);
            t.WriteEigenLoadCase((SAPLoadCaseModalEigen)((GH_AnalysisCase)Out(c, 0).Single()).Value, DatabaseTableBase.EditMode.Add);
            // The edited rows are committed to the program's database, and the commit must report
            // success.
            Assert.True(t.WriteToDatabase(true));
            var r = Table(sm, K(47853)).Single();
            Assert.Equal(new[] { "Modal", "Load", "DEAD", "95", K(48525), "6", K(48420) }, new[] { r[K(48476)], r[K(48471)], r[K(48494)], r[K(48485)], r[K(48505)], r[K(48553)], r[K(48542)] });
        }

        [Fact]
        public void J31_SpectrumCaseIsRefusedAndBehindTheCheckAppliesItsFunctionScaledToTheProgram()
        {
            // The spectrum runs from period 0 to 1 with values 0.5 and 0.2, and its last argument
            // is 5.
            var fn = new SAPResponseSpectrumUserDefined(1, "RS1", new List<double> { 0, 1 }, new List<double> { 0.5, 0.2 }, 5);
            var al = Solve(new ggAppliedLoadResponseSpectrum(), new GH_ResponseSpectra(fn), 0, 9.81);
            var c = Run(new fensaNoAnalysisResponseSpectrum(), "RSX", new GH_AnalysisCase(new SAPLoadCaseModalEigen("Modal")), Out(al, 0).Single(), null, 0.03);
            Assert.Contains(LicenseMessage(), Errors(c));
            cSapModel sm = new cOAPI().SapModel;
            // The case is added with length scale 1000, which also scales the spectrum's factor.
            Assert.True(((GH_AnalysisCase)Out(c, 0).Single()).Value.AddToModel(sm, 1000));
            int n = 0;
            string[] dir = null, func = null, csys = null;
            double[] sf = null, ang = null;
            double damp = 0;
            Assert.Equal(0, sm.LoadCases.ResponseSpectrum.GetLoads("RSX", ref n, ref dir, ref func, ref sf, ref csys, ref ang));
            Assert.Equal(new[] { "U1", "RS1" }, new[] { dir[0], func[0] });
            // The scale factor 9.81 becomes 9.81 × mScaleFromCAD × 1000 in the program.
            Assert.Equal(9.81 * GGRhino.GGRhino.mScaleFromCAD * 1000, sf[0], 9);
            sm.LoadCases.ResponseSpectrum.GetDampConstant("RSX", ref damp);
            // Damping input 0.03 is read back unchanged.
            Assert.Equal(0.03, damp);
        }

        [Fact]
        public void J32_NonlinearOptionsReachTheProgramThroughTheCaseTheyControl()
        {
            // The solution options component is given 300 as its first input.
            var sol = ((GH_NonLinearSolutionOptions)Out(Solve(new fensaNoNonLinearSolOptions(), 300), 0).Single()).Value;
            // The target force options take 20 and 0.005, which come back as the iteration count
            // and the force tolerance.
            var tf = ((GH_TargetForceOptions)Out(Run(new fensaNoTargetForceOptions(), 20, 0.005), 0).Single()).Value;
            // Displacement control at node N2 with 50. The node's name, not its id, is what
            // reaches the program.
            var dc = ((GH_FullLoadApplicationControl)Out(Run(new ssiDisplacementLoadApplicationControl(), false, 50.0, new GH_Node(new FrameSection(2, Point3d.Origin) { Name = "N2" })), 0).Single()).Value;
            // The nonlinear case component is not in this code base: the case as it takes them,
            // written as the bake writes it.
            var nl = new SAPLoadCaseNonLinear("NL", SAPGeometricNonLinearity.PDelta, null, dc, sol, tf, SAPHingeUnloading.UnloadEntireStructure, new List<SAPLoadPattern>(), null);
            cSapModel sm = new cOAPI().SapModel;
            // Length scale 1 leaves the displacement of 50 unchanged.
            Assert.True(nl.AddToModel(sm, 1));
            var s = sm.LoadCases.StaticNonlinear;
            int steps = 0, zero = 0, cs = 0, nr = 0, ls = 0, iter = 0, control = 0, type = 0, monitor = 0, dof = 0;
            double tol = 0, ev = 0, lst = 0, lsf = 0, tolF = 0, acc = 0, displ = 0;
            bool events = false, noStop = false;
            string point = "", g = "";
            s.GetSolControlParameters("NL", ref steps, ref zero, ref cs, ref nr, ref tol, ref events, ref ev, ref ls, ref lst, ref lsf);
            s.GetTargetForceParameters("NL", ref tolF, ref iter, ref acc, ref noStop);
            s.GetLoadApplication("NL", ref control, ref type, ref displ, ref monitor, ref dof, ref point, ref g);
            // The expected values are steps 300, zero-step value 50, 20 iterations, and control
            // and type codes of 2 each.
            Assert.Equal(new[] { 300, 50, 20, 2, 2 }, new[] { steps, zero, iter, control, type });
            Assert.Equal(new[] { 0.005, 50 }, new[] { tolF, displ });
            Assert.Equal("N2", point);
        }

        [Fact]
        public void J34_ModelOptionsAreWrittenInProgramUnitsAsTheBakeWritesThem()
        {
            // The P-delta options take 2 as their first input, with DEAD scaled by 1.2.
            var pd = Solve(new fensaNoModelPDeltaOptions(), 2, new GH_LoadCase(new SAPLoadPattern(1, "DEAD", SAPLoadPattern.LOADTYPE.DEAD, 1)), 1.2);
            // Mesh sizes are given in document units, millimetres here.
            Rhino.RhinoDoc.ActiveDoc.ModelUnitSystem = Rhino.UnitSystem.Millimeters;
            // setScales must follow each change of the document unit, because mScaleFromCAD is
            // read from the document.
            GGRhino.GGRhino.setScales();
            var am = Run(new fensaNoModelAutoMeshOptions(), null, null, null, 1500.0);
            // The unit is switched back to metres right away, so the options below and later tests
            // see metre scales.
            Rhino.RhinoDoc.ActiveDoc.ModelUnitSystem = Rhino.UnitSystem.Meters;
            GGRhino.GGRhino.setScales();
            var o = ((GH_ModelOptions)Out(Run(new fensaNoModelOptions(), Out(pd, 0).Single(), Out(am, 0).Single()), 0).Single()).Value;
            // Behind BakeModel's check: the file options' tables, the program in metres.
            cSapModel sm = new cOAPI().SapModel;
            // Both option tables are held empty with their fields, so one row each is written.
            Hold(sm, 40810, new[] { 37130, 37417 });
            Hold(sm, 47985, new[] { 41264, 41411, 41431 });
            var mesh = new AutoMeshOptionsTable(sm);
            // Rows are loaded before writing so the edits go onto the table the program holds.
            mesh.LoadRowsFromDatabase();
            mesh.WriteAutoMeshOptions(o.mAutoMeshOptions, 1);
            mesh.WriteTables();
            var p = new PDeltaOptionsTable(sm);
            p.LoadRowsFromDatabase();
            p.WritePDeltaOptions(o.mPDeltaOptions, 1);
            p.WriteTables();
            // Both tables' edits are committed in one call, and the commit must succeed.
            Assert.True(DatabaseTableBase.CommitEditedTables(sm));
            var m = Table(sm, K(40810)).Single();
            Assert.Equal("Rectangular", m[K(37130)]);
            // The mesh size of 1500 mm, given in document units, is written as 1.5 m.
            Assert.Equal(1.5, Num(m[K(37417)]), 9);
            var d = Table(sm, K(47985)).Single();
            Assert.Equal(new[] { K(41441), "DEAD", "1.2" }, new[] { d[K(41264)], d[K(41411)], d[K(41431)] });
        }

        [Fact]
        public void J36_DriftQueryOnACombinationIsOneRequestForTheStoreys()
        {
            var c = Solve(new fensaNoQueryStoryDrifts(), null, new GH_LoadCaseCombo(new StructLoadCaseCombination { Name = "ENV", ID = 3 }));
            // Two storeys are set on input 0 after the first solve, and the component is solved
            // again.
            c.Params.Input[0].SetPersistentData(new GH_Storey(new BuildingStory(1, "L1", 3)), new GH_Storey(new BuildingStory(2, "L2", 6)));
            c.Solve();
            var q = (SAPResultsExtractStoreyDrifts)((GH_ResultsExtract)Out(c, 0).Single()).Value;
            Assert.Equal(new[] { 1, 2 }, q.ObjectIds);
            Assert.True(q.IsCombo);
            // The combination's id (3) is kept as the result case, and IsCombo marks it as a
            // combination.
            Assert.Equal(3, q.ResultCaseIndex);
        }

        [Fact]
        public void J38_StrainQueryGivesOneSetPerStrainAskedForInTheCase()
        {
            Solve(new ggPointAtts());
            for (int i = 1; i <= 3; i++)
                Model.addNode(new FrameSection(i, new Point3d(i == 2 ? 1 : 0, i == 3 ? 1 : 0, 0)));
            var a = new SAPArea(1, 0, new[] { 1, 2, 3 }) { Name = "A1" };
            Model.addArea(a);
            var dead = new SAPLoadCase { Name = "DEAD" };
            Model.LoadCases.Add(dead);
            // Inputs 2 and 4 are set true, and the query asks for two strains. Each strain gives
            // its own result set.
            var q = Out(Run(new fensaNoResult2dProjectedStrains(), new GH_SAPArea(a), new GH_AnalysisCase(dead), true, null, true), 0).Single();
            var api = new cOAPI();
            // DEAD must exist in the program as a pattern for the extraction to find the case.
            api.SapModel.LoadPatterns.Add("DEAD", eLoadPatternType.Dead, 1);
            var sets = Extract(api, q).ConvertAll(x => ((GH_ResultSet2dElements)x).Value);
            Assert.Equal(new[] { "E11", "G12" }, sets.Select(x => x.mResult));
            Assert.All(sets, x => Assert.Equal("DEAD", x.mCase));
        }

        [Fact]
        public void J41_ColumnDesignQueryLeavesOutAFrameWithoutDesignResults()
        {
            Solve(new ggPointAtts());
            var q = Out(Run(new ggQueryConcColumnUtilisationSummary(), new GH_Beam(AddFrame())), 0).Single();
            // The query names frame 1. A fresh program has no design results, so the result set
            // names no frames.
            Assert.Equal(new[] { 1 }, ((GH_ResultsExtract)q).Value.ObjectIds);
            var set = ((GH_ResultSetConcColumnUtilisationSummary)Extract(new cOAPI(), q).Single()).Value;
            Assert.Equal("Concrete Column Design", set.mResult);
            Assert.Empty(set.mIDs);
        }

        [Fact]
        public void J42_CompositeBeamQueryLeavesOutABeamWithoutDesignResults()
        {
            Solve(new ggPointAtts());
            var q = Out(Run(new ggQueryCompositeBeamUtilisationSummary(), new GH_Beam(AddFrame())), 0).Single();
            Assert.Equal(new[] { 1 }, ((GH_ResultsExtract)q).Value.ObjectIds);
            var set = ((GH_ResultSetCompositeBeamUtilisationSummary)Extract(new cOAPI(), q).Single()).Value;
            Assert.Empty(set.mIDs);
        }

        [Fact]
        public void J43_PierQueryDecomposesIntoThePierAndItsStoreys()
        {
            var pier = Out(Solve(new ggCreatePierLabel(), "P1"), 0).Single();
            Model.Levels.Add(new BuildingStory(1, "L1", 3));
            // The storey added above is wired in by its key in Levels. The pier summary then
            // decomposes into the pier's name and the storey's id.
            var q = Out(Run(new ggQueryShearWallDesignPierSummary(), pier, new GH_Storey(Model.Levels[1])), 0).Single();
            var d = Run(new ggResultSetShearWallDesignPierSummaryDecompose(), Extract(new cOAPI(), q).Single());
            Assert.Equal("P1", Out(d, 0).Single().ToString());
            Assert.Equal("1", Out(d, 1).Single().ToString());
        }
    }
}
