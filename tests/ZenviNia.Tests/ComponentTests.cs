using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Tests
{
    /// <summary>
    /// The model-building jobs (J04-J17) through their components, solved on a Grasshopper
    /// document of their own (so on a model of their own). Allocations behind a licence check
    /// refuse; the objects those would make are put into the model directly for the components
    /// that read them.
    /// </summary>
    [Collection("host")]
    public class ComponentTests
    {
        static ModelData Model => valroLixUtil.mModel.ModelRegistry;

        // The host has a Rhino document and makes the assembly's loader (and its document event
        // handler) before any component.
        static ComponentTests() { Rhino.RhinoDoc.Create(); new ZenviNia.GH.valroLixAssembly(); }

        /// <summary>
        /// Solves comp on a new document, with the given input values (null leaves an input as it is).
        /// </summary>
        static T Solve<T>(T comp, params object[] inputs) where T : GH_Component
        {
            Rhino.RhinoDoc.Create();
            valroLixUtil.LicenseSuppression = true;
            var doc = new GH_Document();
            valroLixUtil.changeDatabase(doc.RuntimeID);
            doc.AddObject(comp);
            return Run(comp, inputs);
        }

        /// <summary>
        /// Solves comp on the model of the last document, with the given input values.
        /// </summary>
        static T Run<T>(T comp, params object[] inputs) where T : GH_Component
        {
            if (comp.OnPingDocument() == null)
                new GH_Document().AddObject(comp);
            for (int i = 0; i < inputs.Length; i++)
                if (inputs[i] != null)
                    comp.Params.Input[i].SetPersistentData(inputs[i]);
            comp.Solve();
            return comp;
        }

        static List<IGH_Goo> Out(GH_Component c, int i) { return c.Params.Output[i].VolatileData.AllData(true).ToList(); }

        static string Errors(GH_Component c) { return string.Join(" ", c.RuntimeMessages(GH_RuntimeMessageLevel.Error)); }

        [Fact]
        public void J04_CreatingANodeIsRefusedAndTheNodeBehindTheCheckTakesItsAttributesUntilReleased()
        {
            var c = Solve(new ggCreateOrFindNodeAttsSS_OBSOLETE(), new Point3d(1, 2, 3), "110001");
            Assert.Contains(LicenseMessage(), Errors(c));
            Assert.Empty(Model.Nodes);
            // Behind the check, as allocateNode does: the node at the point takes the attributes;
            // the component's re-solve releases it.
            int id = 1;
            FrameSection n = Model.findStructNode(new Point3d(1, 2, 3), ref id, 0.001, out bool found);
            ++n.mRefCount;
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
            c.Solve();
            var spring = Model.PointSprings.Single();
            Assert.Same(spring, ((GH_NodeSpringSupport)Out(c, 0).Single()).Value);
            Assert.Equal("S1", spring.Name);
            Assert.Equal(1000, spring.mStiffX);
            Assert.Equal(5000, spring.mStiffZ);
            var m = ((GH_PointMass)Out(Solve(new fensaNoPointMass(), 10.0, null, 2.0), 0).Single()).Value;
            Assert.Equal(new[] { 10.0, 10.0, 2.0 }, new[] { m.MassTranslation1, m.MassTranslation2, m.MassTranslation3 });
        }

        [Fact]
        public void J07_CreatingAFrameIsRefusedAndTheFrameBehindTheCheckIsReleasedWithItsNodes()
        {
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
            var c = Solve(new fensaNoFrameAtts(), null, null, null, null, null, null, null, null, null, 100.0, null, null, null, null, (int)Units.Force.kN);
            var atts = ((GH_BeamAtts)Out(c, 0).Single()).Value;
            Assert.Equal(100 / Units.getForceUnitFactor(Units.Force.kN), atts.CompressionLimit, 6);
        }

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
            Solve(new ggPointAtts());
            var c = Run(new ggDecomposeFrame(), new GH_Beam(AddFrame()));
            Assert.Same(Model.Nodes[1], ((GH_Node)Out(c, 2).Single()).Value);
            Assert.Same(Model.Nodes[2], ((GH_Node)Out(c, 3).Single()).Value);
            Assert.Equal("C1", ((GH_String)Out(c, 5).Single()).Value);
        }

        [Fact]
        public void J10_CreatingAnAreaIsRefusedAndTheAreaBehindTheCheckIsReleasedWithItsNodes()
        {
            var c = Solve(new fensaNoCreateArea(), null, new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(1, 1, 0), new Point3d(0, 0, 0) }));
            Assert.Contains("Invalid perimeter!", Errors(c));
            Assert.Empty(Model.Areas);
            // Behind the check, as allocateArea does: the area over its corner nodes, oriented; then released.
            int id = 1;
            int[] corners = new[] { new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(1, 1, 0) }.Select(p => Model.findStructNode(p, ref id, 0.001, out bool f).ID).ToArray();
            var a = new SAPArea(Model.Areas.maxIndex(1), 0, corners);
            Model.addArea(a);
            Assert.True(a.setOrientationVector(new Vector3d(0, 1, 0), 0));
            valroLixUtil.releaseFE(a.ID);
            Assert.Empty(Model.Areas);
            Assert.Empty(Model.Nodes);
        }

        [Fact]
        public void J11_WallAttributesKeepTheLabelIds()
        {
            var pier = (GH_PierLabel)Out(Solve(new ggCreatePierLabel(), "P1"), 0).Single();
            var c = Run(new ggWallAtts(), null, null, null, null, null, null, pier);
            Assert.Equal(pier.Value.ID, ((GH_SAPAreaAtts)Out(c, 0).Single()).Value.mPierLabel);
        }

        [Fact]
        public void J12_LabelsAreStoredOnceAcrossResolves()
        {
            var c = Solve(new ggCreateSpandrelLabel(), "S1", true);
            c.Solve();
            var s = Model.SpandrelLabels.Single();
            Assert.Equal("S1", s.Name);
            Assert.True(s.mMultiStory);
        }

        [Fact]
        public void J13_DecomposingAnAreaGivesItsPerimeterAndId()
        {
            Solve(new ggPointAtts());
            for (int i = 1; i <= 3; i++)
                Model.addNode(new FrameSection(i, new Point3d(i == 2 ? 1 : 0, i == 3 ? 1 : 0, 0)));
            var a = new SAPArea(4, 0, new[] { 1, 2, 3 }) { Name = "F4" };
            Model.addArea(a);
            var c = Run(new fensaNoDecomposeArea(), new GH_SAPArea(a));
            Assert.Equal("F4", ((GH_String)Out(c, 3).Single()).Value);
            Assert.Equal("4", ((GH_String)Out(c, 4).Single()).Value);
            Assert.Single(Out(c, 1));
        }

        [Fact]
        public void J14_DeconstructingAPointGivesItsLocationAndRestraint()
        {
            var n = new FrameSection(1, new Point3d(1, 2, 3)) { Restraint = new StructNodeRestraint(true, false, true, false, false, true) };
            var c = Solve(new ggDeconstructPoint(), new GH_Node(n));
            var r = (GH_NodeRestraint)Out(c, 1).Single();
            var d = Solve(new ggDeconstructRestraint(), r);
            Assert.Equal(new[] { true, false, true, false, false, true }, Enumerable.Range(0, 6).Select(i => ((GH_Boolean)Out(d, i).Single()).Value));
        }

        [Fact]
        public void J15_GridSystemKeepsItsLinesAndDecomposesBackIntoThem()
        {
            var c = Solve(new ggCreateGridSystem(), "G1", Plane.WorldXY);
            c.Params.Input[4].SetPersistentData("A", "B");
            c.Params.Input[5].SetPersistentData(0.0, 6000.0);
            c.Solve();
            Assert.Equal(2, Model.GridLines.Count);
            var d = Run(new ggDecomposeGridSystem(), Out(c, 0).Single());
            Assert.Equal(new[] { "A", "B" }, Out(d, 4).Select(g => ((GH_String)g).Value));
            Run(new ggCreateReferencePlane(), 3000.0);
            Assert.Equal(3000 * GGRhino.GGRhino.mScaleFromCAD, Model.GridPlanes.Single().mElevation, 9);
        }

        [Fact]
        public void J16_DiaphragmOverAGroupOfPointsIsStored()
        {
            var pts = new StructList(1, "Floor", new List<int> { 1, 2 }, new List<int>(), new List<int>());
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
            var g = new StructList(1, "G", new List<int> { 1 }, new List<int> { 1 }, new List<int>()) { ProjectContext = valroLixUtil.mModel };
            Model.Lists.Add(g);
            var c = Run(new ggDecomposeGroup(), new GH_List(g));
            Assert.Equal("G", Out(c, 0).Single().ToString());
            Assert.Same(Model.Nodes[1], ((GH_Node)Out(c, 1).Single()).Value);
            Assert.Same(Model.Elements2[1], ((GH_Beam)Out(c, 2).Single()).Value);
            var o = ((GH_GroupOptions)Out(Solve(new ggGroupOptions()), 0).Single()).Value;
            Assert.NotNull(o);
        }

        [Fact]
        public void J01_ImportingATextModelFileGivesItsMaterialsAndPatterns()
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "J01.e2k");
            System.IO.File.WriteAllLines(file, new[] { "UNITS kN m C", "", "$ MATERIAL PROPERTIES", "MATERIAL \"C30\" TYPE \"Concrete\" WEIGHTPERVOLUME 24", "",
                "$ LOAD PATTERNS", "LOADPATTERN \"Dead\" TYPE \"Dead\" SELFWEIGHT 1", "" });
            var c = Solve(new fensaNoImportData(), file, false, true);
            Assert.Equal("C30", ((GH_StructMaterial)Out(c, 4).Single()).Value.Name);
            Assert.Equal("Dead", ((GH_LoadCase)Out(c, 7).Single()).Value.Name);
            Assert.Empty(Model.Materials);
        }

        [Fact]
        public void J02_DecomposingWithoutAConnectionReportsItAndGivesTheModelsOwnParts()
        {
            var c = Solve(new ggPointAtts());
            Model.addNode(new FrameSection(1, new Point3d(1, 0, 0)));
            StructureAnalysisModel.EtabsApi = null;
            var d = Run(new fensaNoDecomposeModel(), new GH_StructModel(new StructModelContainer(false, new StructureAnalysisModel.BakeOptions())), true);
            Assert.Contains(StringTable.Lookup(7442), Errors(d));
            Assert.Same(Model.Nodes[1], ((GH_Node)Out(d, 1).Single()).Value);
        }

        [Fact]
        public void J26_UniformLoadSetKeepsItsPressureInPascal()
        {
            Solve(new ggShellUniformLoadSet(), "Office", new GH_LoadCase(new SAPLoadPattern(2, "Live", SAPLoadPattern.LOADTYPE.LIVE, 0)), 3.0, (int)Units.Stress.kPa);
            var v = Model.UniformLoadSets.Single().PatternValues.Single();
            Assert.Equal(3 / Units.GetPressureUnitFactor(Units.Stress.kPa), v.LoadValue, 6);
            Assert.Equal(2, v.LoadPatternIndex);
        }

        [Fact]
        public void J28_MassSourceIsStoredOnceAcrossResolves()
        {
            var c = Solve(new ggMassSource(), "MS1", null, null, null, null, null, null, null, null, new GH_LoadCase(new SAPLoadPattern(1, "Dead", SAPLoadPattern.LOADTYPE.DEAD, 1)), 1.0);
            c.Solve();
            Assert.Equal("MS1", Model.MassSources.Single().Name);
        }

        [Fact]
        public void J33_StageTakesTheFirstFreeIdFromItsOwn()
        {
            Solve(new ggCreateStage(), "S1", 2);
            Run(new ggCreateStage(), "S2", 2);
            Assert.Equal(new[] { 2, 3 }, Model.Stages.Select(st => st.ID));
        }

        [Fact]
        public void J35_StoreyForceQueryIsARequestOnTheModelsStoreys()
        {
            var c = Solve(new fensaNoQueryStoreyForces(), new GH_Storey(new BuildingStory(4, "L1", 3)), new GH_LoadCase(new SAPLoadPattern(2, "Dead", SAPLoadPattern.LOADTYPE.DEAD, 1)));
            var q = (Structure.Results.SAPResultsExtractStoreyForces)((GH_ResultsExtract)Out(c, 0).Single()).Value;
            Assert.Equal(new[] { 4 }, q.ObjectIds);
            Assert.Same(valroLixUtil.mModel, q.Model);
        }
    }
}
