/*
 * Runs the load components against a live instance of the analysis program and checks what the
 * program reports back through its API. Each test builds a fresh registry and a blank program
 * model through Model. It then registers lists, patterns, loads, cases or combinations in the
 * registry and writes each one with its AddToModel. Finally it reads the result back with the
 * program's Get calls and asserts on names, factors, coordinate systems and directions. Patterns
 * are written before the loads and cases that name them, and cases before the combinations that
 * name them.
 */
using System.Collections.Generic;
using ETABSv1;
using Rhino.Geometry;
using Xunit;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Tests
{
    /// <summary>
    /// Lists and groups, load patterns and loads, load cases, combinations and stages: each made as
    /// the components make them and written into the analysis program as the bake does.
    /// </summary>
    [Collection("host")]
    public class LoadTests
    {
        /// <summary>
        /// A model with nodes 1 (0,0,0) and 2 (4,0,0) and eight frames between them, frames 1-4 of
        /// section 1 and 5-8 of section 2; the program holds the two points and the frames.
        /// </summary>
        static ModelData Model(out cSapModel sm)
        {
            // Creates a Rhino document, then starts the analysis program from a ProgID taken from
            // the string table.
            Rhino.RhinoDoc.Create();
            cOAPI app = new Helper().CreateObjectProgID(StringTable.Lookup(32319));
            app.ApplicationStart();
            sm = app.SapModel;
            // The program model is set to kN, metre and Celsius units and started blank, so it
            // holds only what this helper adds next.
            sm.InitializeNewModel(eUnits.kN_m_C);
            sm.File.NewBlank();
            ModelData reg = new StructureAnalysisModel().ModelRegistry;
            // id goes by reference to both lookups, so the second node continues numbering from
            // where the first left it; the 0.001 tolerance keeps the two points, 4 apart,
            // distinct.
            int id = 1;
            FrameSection a = reg.findStructNode(new Point3d(0, 0, 0), ref id, 0.001, out bool found);
            FrameSection b = reg.findStructNode(new Point3d(4, 0, 0), ref id, 0.001, out found);
            // Registry names match the names given to the program points below, so what the
            // components write lines up with the points the program holds.
            a.Name = "N1"; b.Name = "N2";
            string p = "";
            sm.PointObj.AddCartesian(0, 0, 0, ref p, "N1");
            sm.PointObj.AddCartesian(4, 0, 0, ref p, "N2");
            for (int i = 1; i <= 8; i++)
            {
                // Each frame is registered between the two node IDs and named F1 to F8, the same
                // names the next line gives the program frames; in the program all eight use the
                // Default section.
                reg.addElement(new SAPFrame(i, i <= 4 ? 1 : 2, a.ID, b.ID) { Name = "F" + i });
                string f = "";
                sm.FrameObj.AddByPoint("N1", "N2", ref f, "Default", "F" + i);
            }
            return reg;
        }

        [Fact]
        public void AGroupIsWrittenWithItsNodesAndFramesAndDecomposesToThem()
        {
            ModelData reg = Model(out cSapModel sm);
            // Node list {1} and frame list {2, 3, 99}; frame 99 is not in the registry, and the
            // program's assignments show only N1, F2 and F3, so an unknown id is left out.
            StructList group = new StructList(1, "G", new List<int> { 1 }, new List<int> { 2, 3, 99 }, new List<int>());
            reg.Lists.Add(group);
            Assert.True(group.AddToModel(sm));
            int n = 0;
            int[] types = null;
            string[] names = null;
            // GetAssignments returns 0 on success and gives the names in the order written, the
            // node before the frames.
            Assert.Equal(0, sm.GroupDef.GetAssignments("G", ref n, ref types, ref names));
            Assert.Equal(new[] { "N1", "F2", "F3" }, names);
            List<StructNode> nodes = new List<StructNode>();
            List<SAPFrame> frames = new List<SAPFrame>();
            // Decomposition fills the caller's lists; frame 99 again yields nothing, so only F2
            // and F3 come back.
            group.GetObjects(nodes, frames, new List<Structure.Elements.IStructFiniteElement>());
            Assert.Equal(new[] { "F2", "F3" }, frames.ConvertAll(f => f.Name));
            // A typed list made from ids puts them in the frame ids when parsed.
            StructList typed = new StructList(2, "T", StructListType.ELEMENT, new List<int> { 5, 6 });
            reg.Lists.Add(typed);
            Assert.True(typed.parse());
            Assert.Equal(new List<int> { 5, 6 }, typed.mFrameIds);
        }

        /// <summary>
        /// The loads name their frames by list text, whose grammar (separators and keywords) is
        /// made of hidden strings; each is written for the frames its text gives, and the pattern
        /// lists them.
        /// </summary>
        [Fact]
        public void FrameLoadsAreWrittenThroughTheirPatternAndListedByIt()
        {
            ModelData reg = Model(out cSapModel sm);
            SAPLoadPattern live = new SAPLoadPattern(1, "LIVE", SAPLoadPattern.LOADTYPE.LIVE, 0);
            reg.LoadPatterns.Add(live);
            // The pattern is written before the loads, which refer to it by live.ID.
            Assert.True(live.AddToModel(sm, 1));
            // A point load on frame 1 in global Z and a uniform load on frame 2 in local Y, both
            // in pattern LIVE.
            StructLoadBeamPoint point = new StructLoadBeamPoint(live.ID, 1, AxisReference.GLOBAL, false, DIRECTION.Z, -0.25, -5000);
            StructLoadBeamUDL udl = new StructLoadBeamUDL(live.ID, 2, AxisReference.LOCAL, false, DIRECTION.Y, 2000);
            foreach (StructLoad l in new StructLoad[] { point, udl })
            {
                reg.Loads.Add(l);
                // Each load is put in the registry before it is written, and each write must
                // report success.
                Assert.True(l.AddToModel(sm, 1000, 0.001));
            }
            // getLoads gives one entry for each load of this pattern, here the point load and the
            // uniform load.
            Assert.Equal(2, live.getLoads(new List<string>()).Count);
        }

        [Fact]
        public void AnAreaLoadIsWrittenInTheSystemOfItsAxisReference()
        {
            ModelData reg = Model(out cSapModel sm);
            string p = "";
            // A third point at (4,3,0) closes a triangle with N1 and N2 for area A1.
            sm.PointObj.AddCartesian(4, 3, 0, ref p, "N3");
            // Called without id or tolerance; the node it returns is named N3 to match the program
            // point.
            FrameSection c = reg.findStructNode(new Point3d(4, 3, 0));
            c.Name = "N3";
            reg.addArea(new SAPArea(1, 1, new[] { 1, 2, c.ID }) { Name = "A1" });
            string[] points = { "N1", "N2", "N3" };
            sm.AreaObj.AddByPoint(3, ref points, ref p, "Default", "A1");
            SAPLoadPattern live = new SAPLoadPattern(1, "LIVE", SAPLoadPattern.LOADTYPE.LIVE, 0);
            reg.LoadPatterns.Add(live);
            Assert.True(live.AddToModel(sm, 1));
            // The same uniform load of -2000 is written once for each axis reference, so the
            // program ends up holding two uniform loads on A1.
            foreach (AxisReference axes in new[] { AxisReference.LOCAL, AxisReference.GLOBAL })
            {
                StructLoad l = new SAPLoadAreaUniform(1, live.ID, -2000, axes, false, AXIS.Z);
                reg.Loads.Add(l);
                Assert.True(l.AddToModel(sm, 1, 1));
            }
            int n = 0;
            string[] areas = null, patterns = null, systems = null;
            int[] dirs = null;
            double[] values = null;
            Assert.Equal(0, sm.AreaObj.GetLoadUniform("A1", ref n, ref areas, ref patterns, ref systems, ref dirs, ref values));
            Assert.Equal(new[] { "Local", "Global" }, systems);
            // The program reports the local load in direction 3 and the global one in direction 6,
            // which is how each axis reference writes its Z.
            Assert.Equal(new[] { 3, 6 }, dirs);
        }

        [Fact]
        public void AStaticCaseAppliesItsPatternsWithFactorsThatDefaultToOne()
        {
            ModelData reg = Model(out cSapModel sm);
            SAPLoadPattern dead = new SAPLoadPattern(1, "DEAD", SAPLoadPattern.LOADTYPE.DEAD, 1);
            SAPLoadPattern live = new SAPLoadPattern(2, "LIVE", SAPLoadPattern.LOADTYPE.LIVE, 0);
            reg.LoadPatterns.Add(dead);
            reg.LoadPatterns.Add(live);
            dead.AddToModel(sm, 1);
            live.AddToModel(sm, 1);
            // Two patterns but one factor: DEAD takes 1.35, and LIVE, with no factor of its own,
            // gets 1.0.
            SAPLoadCaseStatic uls = new SAPLoadCaseStatic("ULS", new List<SAPLoadPattern> { dead, live }, new List<double> { 1.35 });
            reg.LoadCases.Add(uls);
            Assert.True(uls.AddToModel(sm, 1));
            int n = 0;
            string[] types = null, names = null;
            double[] sf = null;
            Assert.Equal(0, sm.LoadCases.StaticLinear.GetLoads("ULS", ref n, ref types, ref names, ref sf));
            Assert.Equal(new[] { "DEAD", "LIVE" }, names);
            Assert.Equal(new[] { 1.35, 1.0 }, sf);
        }

        [Fact]
        public void AStagedCaseLoadsThePatternsItsStageOperationsName()
        {
            ModelData reg = Model(out cSapModel sm);
            SAPLoadPattern dead = new SAPLoadPattern(1, "DEAD", SAPLoadPattern.LOADTYPE.DEAD, 1);
            reg.LoadPatterns.Add(dead);
            dead.AddToModel(sm, 1);
            List<SAPStageOperation> ops = new List<SAPStageOperation>
            {
                new SAPStageOperation(SAPStageOperationType.ADD, SAPStageOperation.ObjectType.GROUP, "ALL", 7),
                new SAPStageOperation(SAPStageOperationType.LOAD, SAPStageOperation.ObjectType.GROUP, "ALL", SAPStageOperation.LoadType.LOAD, dead, 1.2)
            };
            // One stage holds both operations: the ADD of group ALL and the LOAD of DEAD on that
            // group.
            SAPStage stage = new SAPStage(1, "Erect", ops, 30, "", true);
            SAPLoadCaseStagedConstruction staged = new SAPLoadCaseStagedConstruction("Stages", SAPGeometricNonLinearity.None, null, null, null,
                SAPHingeUnloading.UnloadEntireStructure, null, new List<SAPStage> { stage }, SAPLoadCaseStagedConstruction.ResultsSaved.End_of_each_stage, false);
            reg.LoadCases.Add(staged);
            Assert.True(staged.AddToModel(sm, 1));
            int n = 0;
            string[] types = null, names = null;
            double[] sf = null;
            // Only the LOAD operation gives the case a load, DEAD with its 1.2 factor; the ADD
            // operation contributes none.
            Assert.Equal(0, sm.LoadCases.StaticNonlinearStaged.GetLoads("Stages", ref n, ref types, ref names, ref sf));
            Assert.Equal(new[] { "DEAD" }, names);
            Assert.Equal(new[] { 1.2 }, sf);
        }

        [Fact]
        public void CombinationsAreRenumberedAfterThoseTheyNameAndWrittenWithTheirMembers()
        {
            ModelData reg = Model(out cSapModel sm);
            SAPLoadPattern dead = new SAPLoadPattern(1, "DEAD", SAPLoadPattern.LOADTYPE.DEAD, 1);
            reg.LoadPatterns.Add(dead);
            dead.AddToModel(sm, 1);
            SAPLoadCase lc = new SAPLoadCaseStatic("DL", new List<SAPLoadPattern> { dead }, null);
            reg.LoadCases.Add(lc);
            lc.AddToModel(sm, 1);
            // ENV is established before ULS, even though ENV names ULS.
            StructLoadCaseCombination env = reg.LoadCombinations.establishByName("ENV");
            StructLoadCaseCombination uls = reg.LoadCombinations.establishByName("ULS");
            uls.mCases.Add(lc.ID);
            uls.mFactorsCases.Add(1.35);
            // ENV refers to ULS by the ID ULS has before renumbering.
            env.mCombos.Add(uls.ID);
            env.mFactorsCombos.Add(1);
            // adjustCombos reorders the combinations so each comes after those it names: ULS
            // becomes 1, ENV becomes 2, and ENV's reference is rewritten to 1, ULS's new number.
            reg.LoadCombinations.adjustCombos();
            Assert.Same(uls, reg.LoadCombinations[1]);
            Assert.Same(env, reg.LoadCombinations[2]);
            Assert.Equal(new List<int> { 1 }, env.mCombos);
            // Written in the renumbered order, ULS reaches the program before ENV, which names it.
            foreach (StructLoadCaseCombination c in reg.LoadCombinations)
                Assert.True(c.AddToModel(sm));
            // One the program holds already is not taken.
            Assert.False(uls.AddToModel(sm));
            int n = 0;
            eCNameType[] types = null;
            string[] names = null;
            double[] sf = null;
            // ENV's single member is reported as a load combination named ULS, not as a load case.
            Assert.Equal(0, sm.RespCombo.GetCaseList("ENV", ref n, ref types, ref names, ref sf));
            Assert.Equal(new[] { eCNameType.LoadCombo }, types);
            Assert.Equal(new[] { "ULS" }, names);
        }
    }
}
