/*
 * Result extractors are checked against an ETABS model built in the constructor and a registry `m`
 * built alongside it, so that each registry ID (storeys 1-2, nodes 1-4, frames 1-3, case 1,
 * combination 1) resolves to a named ETABS object. Some tests first load table rows into the model
 * with `ComponentTests.Hold`, then read them back through an extractor. Others read the solved
 * analysis directly. The model-level path `m.ExtractResults` needs
 * `StructureAnalysisModel.EtabsApi` set to `api` for the call and cleared afterwards. Decomposer
 * tests pass result sets through Grasshopper components with `ComponentTests.Solve` and read the
 * outputs by index.
 */
using System.Collections.Generic;
using System.Linq;
using ETABSv1;
using Rhino.Geometry;
using Xunit;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Tests
{
    /// <summary>
    /// The result extractors against the ETABS stand-in holding a small frame in kN and m: columns
    /// F1 (N1-N2) and F2 (N2-N3) up the Z axis to storeys L1 (3) and L2 (6), beam F3 (N3-N4) 5 m
    /// along X at L2, section 0.4 x 0.4 of a steel-typed material of 25 kN/m3 (4 kN/m), N1
    /// fixed; case DEAD is self weight, combination COMB has no items. The analysis model holds
    /// the same objects: storeys 1-2, nodes 1-4, frames 1-3, case 1 DEAD, combination 1 COMB.
    /// </summary>
    [Collection("host")]
    public class ResultTests
    {
        /// <summary>
        /// Every setup and extraction call goes through this object's `SapModel`; xUnit builds a
        /// new class instance for each test, so each test gets a freshly built and analysed model.
        /// </summary>
        readonly cOAPI api = new cOAPI();
        readonly cSapModel s;
        /// <summary>
        /// Registry side of the same frame: the extractors take its IDs and look up the ETABS names
        /// through it.
        /// </summary>
        readonly StructureAnalysisModel m = new StructureAnalysisModel(0.001);
        /// <summary>
        /// Extractors take ID lists, and the order given is kept, so `Ids(1, 3, 2)` yields
        /// per-storey results in the order L1, L3, L2.
        /// </summary>
        static List<int> Ids(params int[] i) => i.ToList();

        public ResultTests()
        {
            Rhino.RhinoDoc.Create();
            s = api.SapModel;
            // The units are set to kN and m, matching the "kN", "m" passed to the extractors and
            // the values the assertions expect.
            s.InitializeNewModel(eUnits.kN_m_C);
            // Three elevations for two storeys: 0 is the base, and L1 and L2 sit at 3 and 6; the
            // remaining per-storey settings are passed as empty arrays.
            s.Story.SetStories(new[] { "L1", "L2" }, new[] { 0.0, 3, 6 }, new double[0], new bool[0], new string[0], new bool[0], new double[0]);
            s.PropMaterial.SetMaterial("S", eMatType.Steel);
            // Option 1 gives weight per volume, 25 kN/m3; over the 0.16 m2 section that is 4 kN/m,
            // so each 3 m column weighs 12 kN, the 5 m beam 20 kN, and the total is 44 kN.
            s.PropMaterial.SetWeightAndMass("S", 1, 25);
            // The first value, 250000 kN/m2, is the yield stress that the steel design ratio
            // further down divides by.
            s.PropMaterial.SetOSteel_1("S", 250000, 400000, 250000, 400000, 1, 1, 0.02, 0.1, 0.2, -0.1);
            s.PropFrame.SetRectangle("R", "S", 0.4, 0.4);
            Point3d[] pts = { new Point3d(0, 0, 0), new Point3d(0, 0, 3), new Point3d(0, 0, 6), new Point3d(5, 0, 6) };
            string name = "";
            for (int i = 0; i < 4; i++)
            {
                // `name` is only a ref output and is overwritten on each call; the last argument
                // names the point N1..N4 so that it matches the registry node's `Name`.
                s.PointObj.AddCartesian(pts[i].X, pts[i].Y, pts[i].Z, ref name, "N" + (i + 1));
                m.ModelRegistry.Nodes.Add(new FrameSection(i + 1, pts[i]) { Name = "N" + (i + 1) });
            }
            for (int i = 1; i <= 3; i++)
            {
                // Each frame joins consecutive points, so F1 and F2 are the columns and F3, from
                // N3 to N4, is the beam.
                s.FrameObj.AddByPoint("N" + i, "N" + (i + 1), ref name, "R", "F" + i);
                m.ModelRegistry.Elements2.Add(new SAPFrame(i, 1, i, i + 1) { Name = "F" + i });
            }
            bool[] fix = { true, true, true, true, true, true };
            // All six degrees of freedom are restrained at N1, the only support, so every reaction
            // lands there.
            s.PointObj.SetRestraint("N1", ref fix);
            // A self-weight multiplier of 1 makes DEAD carry the structure's own weight.
            s.LoadPatterns.Add("DEAD", eLoadPatternType.Dead, 1);
            // No cases are added to COMB, so its results are zero (the base reaction RZ of 0
            // further down).
            s.RespCombo.Add("COMB", 0);
            // The analysis is run here, so every test reads solved results.
            s.Analyze.RunAnalysis();
            m.ModelRegistry.Levels.Add(new BuildingStory(1, "L1", 3));
            m.ModelRegistry.Levels.Add(new BuildingStory(2, "L2", 6));
            // Position 1 in `LoadCases` is DEAD and position 1 in `LoadCombinations` is COMB; an
            // extractor's case index picks from one of these lists, depending on its combo flag.
            m.ModelRegistry.LoadCases.Add(new SAPLoadCase { Name = "DEAD" });
            m.ModelRegistry.LoadCombinations.Add(new StructLoadCaseCombination { Name = "COMB" });
        }

        /// <summary>
        /// Looks up the program's own string for an ID, so held column headers and values match
        /// what the extractor searches for.
        /// </summary>
        static string K(int id) => StringTable.Lookup(id);

        [Fact]
        public void TheModelDispatchesStoreyForcesFrameForcesAndBaseReaction()
        {
            // The storey force rows, as the program gives them (case, storey, case type, location, P).
            ComponentTests.Hold(s, 32411, new[] { 32454, 31950, 31939, 31983, 31974, 31989, 32173 },
                "DEAD", "L1", "DEAD", "Up", "32", "0", "0", "DEAD", "L1", "DEAD", "Down", "44", "0", "0",
                "DEAD", "L2", "DEAD", "Up", "20", "0", "0", "DEAD", "L2", "DEAD", "Down", "20", "0", "0");
            // The model-level extraction reaches ETABS through this static; it is set back to null
            // after the call so later tests in the collection do not see it.
            StructureAnalysisModel.EtabsApi = api;
            var rows = new List<List<object>>();
            string error = "";
            // Storey L3 has no rows: it keeps its place with empty lists.
            m.ModelRegistry.Levels.Add(new BuildingStory(3, "L3", 9));
            var extractors = new List<ResultsExtract>
            {
                new SAPResultsExtractStoreyForces(Ids(1, 3, 2), 1, false, m),
                new Results1dForceExtract(Ids(3), 1, false, true, false, false, false, true, new Results1DOption(false, false), false, m),
                new ResultsExtractBaseReaction(1, false, m),
            };
            // The extractors fill `rows` with one list per extractor, in the order they were
            // listed, which is what the `rows[0]`, `rows[1]` and `rows[2]` assertions below rely
            // on.
            bool done = m.ExtractResults(LicenseLevel.NOTDEFINED, true, extractors, rows, ref error);
            StructureAnalysisModel.EtabsApi = null;
            Assert.True(done);
            // One set for the case: P is the Z of each storey's vectors, in the rows' order.
            var storeys = (ResultSetStorey)Assert.Single(rows[0]);
            Assert.Equal(new[] { "Up", "Down" }, storeys.mLocations[0]);
            // The held rows agree with the frame's weights: 32 at the top of L1 is the 20 kN beam
            // plus one 12 kN column, and 44 at its bottom adds the second column.
            Assert.Equal(32, storeys.mResults[0][0].Z, 6);
            Assert.Empty(storeys.mResults[1]);
            Assert.Equal(20, storeys.mResults[2][0].Z, 6);
            // The maximum and minimum are taken over every storey's vectors: 44 comes from L1 Down
            // and 20 from L2.
            Assert.Equal(44, storeys.mMax.Z, 6);
            Assert.Equal(20, storeys.mMin.Z, 6);
            Assert.Equal("DEAD", storeys.mCase);
            // Beam F3: V2 is -10 and 10 at its ends, M3 zero there; one set per chosen component.
            Assert.Equal(2, rows[1].Count);
            var v2 = (ResultSet1dElements)rows[1][0];
            // The beam's 20 kN splits into 10 kN at each end, with opposite signs at the two ends.
            Assert.Equal(new[] { -10.0, 10.0 }, v2.mResults[0].Select(v => System.Math.Round(v, 6)));
            // The base reaction is the full self weight: 12 + 12 + 20 = 44 kN.
            Assert.Equal(44, ((ResultBaseReaction)rows[2][0]).RZ, 6);
        }

        [Fact]
        public void JointReactionsGiveForceAndMomentAtTheSupport()
        {
            // Forces and moments come from two separate extractors; each returns one node set for
            // the IDs asked for, here N1, the support.
            var f = (ResultSetNode)new ResultsExtractNodeReactionF(Ids(1), 1, false, m).ExtractResults(s, "kN", "m");
            var mo = (ResultSetNode)new ResultsExtractNodeReactionM(Ids(1), 1, false, m).ExtractResults(s, "kN", "m");
            Assert.Equal(new[] { 1 }, f.mIDs);
            // The support carries the whole 44 kN weight vertically.
            Assert.Equal(44, f.mResults[0].Z, 6);
            // The beam's 20 kN at 2.5 m from the column is held by -50 kNm about Y.
            Assert.Equal(-50, mo.mResults[0].Y, 6);
        }

        [Fact]
        public void TheCaseIndexNamesACombinationWhenIsComboIsSet()
        {
            // With the combo flag set, index 1 is looked up in `LoadCombinations` (COMB) rather
            // than in `LoadCases`; COMB has no cases, so RZ is 0.
            var combo = (ResultBaseReaction)new ResultsExtractBaseReaction(1, true, m).ExtractResults(s, "kN", "m");
            Assert.Equal("COMB", combo.mCase);
            Assert.Equal(0, combo.RZ);
            m.ModelRegistry.LoadCombinations.Add(new StructLoadCaseCombination { Name = "UNKNOWN" });
            // Combination 2 exists in the registry but not in ETABS, so the extractor returns null
            // rather than an empty set.
            Assert.Null(new ResultsExtractBaseReaction(2, true, m).ExtractResults(s, "kN", "m"));
            // Case index 5 is past the single registered case, which also gives null.
            Assert.Null(new ResultsExtractBaseReaction(5, false, m).ExtractResults(s, "kN", "m"));
        }

        [Fact]
        public void AbsoluteValuesKeepMagnitudesAndTheRangeStartsAtZero()
        {
            // The first option flag asks for absolute values, and only the V2 component is chosen,
            // so a single set comes back.
            var sets = new Results1dForceExtract(Ids(3), 1, false, true, false, false, false, false, new Results1DOption(true, false), false, m).Extract1dForces(s, "kN", "m");
            var v2 = (ResultSet1dElements)Assert.Single(sets);
            Assert.Equal(new[] { 10.0, 10.0 }, v2.mResults[0].Select(v => System.Math.Round(v, 6)));
            // With absolute values the minimum is 0, not the smallest magnitude of 10.
            Assert.Equal(0, v2.mMin);
            Assert.Equal(10, v2.mMax, 6);
        }

        [Fact]
        public void IntermediateStationsAddTheInteriorValuesAndPositions()
        {
            // The second option flag adds interior stations; only M3 is chosen.
            var sets = new Results1dForceExtract(Ids(3), 1, false, false, false, false, false, true, new Results1DOption(false, true), false, m).Extract1dForces(s, "kN", "m");
            var m3 = (ResultSet1dElements)Assert.Single(sets);
            // Three values: the two ends and one interior station.
            Assert.Equal(3, m3.mResults[0].Count);
            // The mid-span moment of a 4 kN/m load over 5 m is 4 × 25 / 8 = 12.5 kNm, at 2.5 m
            // from the start.
            Assert.Equal(12.5, m3.mResults[0][1], 6);
            Assert.Equal(2.5, m3.mPos[0][1], 6);
        }

        [Fact]
        public void StoreyMassReadsOneVectorPerStoreyRow()
        {
            // L2 has two rows, both in its own list.
            ComponentTests.Hold(s, 1950, new[] { 30784, 21235, 21232, 21485 }, "L2", "2", "2", "0", "L1", "2.5", "2.5", "0", "L2", "1", "1", "0");
            // Rows are grouped by storey name, whatever order they arrive in: ID 1 (L1) gets its
            // one row and ID 2 (L2) gets both of its rows.
            var r = (ResultSetStorey)new SAPResultsExtractStoryMass(Ids(1, 2), m).ExtractResults(s, "", "");
            Assert.Equal(2.5, r.mResults[0][0].X, 6);
            Assert.Equal(new[] { 2.0, 1 }, r.mResults[1].Select(v => v.Y));
            // The maximum is taken across all storeys: L1's 2.5 beats L2's 2 and 1.
            Assert.Equal(2.5, r.mMax.X, 6);
        }

        [Fact]
        public void DiaphragmMassGivesTheCentreOfMassAtTheStorey()
        {
            // D1 becomes constraint 1, which the `Ids(1)` below refers to.
            m.ModelRegistry.Constraints.Add(new SAPConstraintDiaphragm("D1"));
            // The row of another diaphragm is left out.
            ComponentTests.Hold(s, 31255, new[] { 31418, 31652, 31678, 31672, 31739, 31735, 31732 },
                "D2", "L1", "1", "1", "1", "0", "0", "D1", "L2", "10", "10", "10", "2.5", "2");
            // The last argument is passed as 1 and is asserted on only through the single L2 row
            // picked out.
            var r = (ResultSetDiaphragm)new SAPResultsExtractDiaphragmMass(Ids(1), m).ExtractDiaphragmMass(s, "kN", "m", 1);
            Assert.Equal("L2", Assert.Single(r.mStories[0]));
            // X carries the row's first mass value, 10.
            Assert.Equal(10, r.mResults[0][0].X, 6);
            // Plan coordinates are divided by 1000, the elevation is the storey's.
            Assert.Equal(new Point3d(0.0025, 0.002, 6), r.mLocations[0][0]);
        }

        [Fact]
        public void ADatabaseTableGivesItsRowsByField()
        {
            ComponentTests.Hold(s, "Reactions", new[] { "Case", "Value" }, "DEAD", "44");
            // A table is found by its name; each row comes back as a dictionary from field name to
            // value.
            var r = (SAPDatabaseTableResult)new SAPResultsExtractDatabaseTable("Reactions", new List<string> { "DEAD" }, new List<bool> { false }, m).ExtractResults(s, "", "");
            Assert.Equal("Reactions", r.mResult);
            var row = Assert.Single(r.mRows).FieldValues;
            Assert.Equal(new[] { "DEAD", "44" }, new[] { row["Case"], row["Value"] });
            // A table name the model does not hold gives null.
            Assert.Null(new SAPResultsExtractDatabaseTable("Unknown", new List<string>(), new List<bool>(), m).ExtractResults(s, "", ""));
        }

        [Fact]
        public void MaterialListByStoryGroupsRowsAndSkipsTheTotal()
        {
            // The summary row (its first field the hidden string 16397) is skipped.
            ComponentTests.Hold(s, "1", new[] { K(29812), K(29849), K(29870), K(29906), K(29835) },
                "L1", "Column", "S", "24", "0", "L2", "Beam", "S", "20", "20", K(16397), "", "S", "44", "20");
            // The empty list passed in yields a result holding both storeys.
            var r = (SAPResultsSetMaterialListByStory)new SAPResultsExtractMaterialListByStory(new List<string>(), m).ExtractResults(s, "kN", "m");
            // The order of the storeys is not asserted, so the test sorts them here and finds L2
            // by index below.
            Assert.Equal(new[] { "L1", "L2" }, r.BuildingStories.OrderBy(x => x));
            int l2 = r.BuildingStories.IndexOf("L2");
            // Both numeric fields of the L2 row are 20, so the area check does not depend on which
            // one is read.
            Assert.Equal(20, r.StoryAreas[l2]);
            Assert.Equal("Beam", Assert.Single(r.MaterialListResults[l2].MaterialListResults).ObjectType);
            // Decomposed, each storey's branch holds its own list.
            var d = ComponentTests.Solve(new ZenviNia.GH.Structure.fensaNoMaterialListByStoryDecompose(), new ZenviNia.GH.Structure.GH_ResultSetMaterialListByStory(r));
            // Output 2 of the decomposer has one branch per storey, in `BuildingStories` order,
            // each holding that storey's single object type.
            Assert.Equal(r.BuildingStories.Select(st => st == "L2" ? "Beam" : "Column"),
                ComponentTests.Out(d, 2).Select(x => ((ZenviNia.GH.Structure.GH_ResultSetMaterialListObject)x).Value.MaterialListResults.Single().ObjectType));
        }

        [Fact]
        public void StoreyMomentsGiveEachStoreyTheRowsOfTheCase()
        {
            // The moment rows (group, storey, name, case type, location, the three values).
            ComponentTests.Hold(s, 21499, new[] { 21518, 28735, 28748, 21375, 21415, 21438, 21441, 21470 },
                "DEAD", "L1", "DEAD", "DEAD", "Top", "1", "2", "3", "DEAD", "L2", "DEAD", "DEAD", "Top", "4", "5", "6");
            m.ModelRegistry.Levels.Add(new BuildingStory(3, "L3", 9));
            // Storeys are again asked as 1, 3, 2; the one case gives a single set.
            var r = (ResultSetStorey)Assert.Single(new SAPResultsExtractStoreyMoments(Ids(1, 3, 2), 1, false, m).CollectStoreyMoments(s, "kN", "m"));
            Assert.Empty(r.mResults[1]);
            // The row's three values 4, 5 and 6 land in the vector rotated, as Y, Z and X, giving
            // (5, 6, 4).
            Assert.Equal(new Vector3d(5, 6, 4), r.mResults[2].Single());
        }

        /// <summary>Each per-leg field of the set, one leg of one station, a value of its own.</summary>
        static T OneLeg<T>(T set) where T : ResultSet
        {
            // `k` counts across all matching fields, so each field gets a different number
            // (strings get "#" plus the number), and a swapped output would fail the comparison.
            int k = 0;
            foreach (var f in typeof(T).GetFields())
                if (f.FieldType == typeof(List<List<double>>))
                    f.SetValue(set, new List<List<double>> { new List<double> { ++k } });
                else if (f.FieldType == typeof(List<List<string>>))
                    f.SetValue(set, new List<List<string>> { new List<string> { "#" + ++k } });
            // The leg list is a plain `List<string>`, which the loop does not match, so it is set
            // separately to one leg.
            typeof(T).GetField("mPierLegs").SetValue(set, new List<string> { "Leg 1" });
            return set;
        }

        [Fact]
        public void PierStoreyDecomposersGiveEachFieldItsOwnOutput()
        {
            var d = OneLeg(new SAPResultsSetPierSummaryDesign());
            var dc = ComponentTests.Solve(new ZenviNia.GH.Structure.ggResultSetPierStoryDesignSummaryDecompose(), new ZenviNia.GH.Structure.GH_ResultSetPierStoryDesignSummary(d));
            var fields = new[] { d.mDCRatio, d.mStressCompLeft, d.mStressCompRight, d.mStressLimitLeft, d.mStressLimitRight, d.mCDepthLeft, d.mCLimitLeft,
                d.mCDepthRight, d.mCLimitRight, d.mInelasticRotDemand, d.mInelasticRotCapacity, d.mNormCompStress, d.mNormCompStressLimit, d.mBZoneL, d.mBZoneR, d.mBZoneLength };
            // Outputs 4 to 19, sixteen in all, each hold the single value of the field at the same
            // position in `fields`.
            Assert.Equal(fields.Select(x => x[0][0]), Enumerable.Range(4, 16).Select(i => ((Grasshopper.Kernel.Types.GH_Number)ComponentTests.Out(dc, i).Single()).Value));
            // Edge and end bars are bar size labels.
            var r = OneLeg(new SAPResultsSetPierSummaryReo());
            var rc = ComponentTests.Solve(new ZenviNia.GH.Structure.ggResultSetPierStoryDesignReoSummaryDecompose(), new ZenviNia.GH.Structure.GH_ResultSetPierStoryDesignReoSummary(r));
            // The reinforcement decomposer gives the edge and end bar labels on outputs 4 and 5.
            Assert.Equal(new[] { r.mEdgeBar[0][0], r.mEndBar[0][0] }, new[] { 4, 5 }.Select(i => ComponentTests.Out(rc, i).Single().ToString()));
        }

        [Fact]
        public void SteelDesignSummaryKeepsTheRatioItsTypeAndSection()
        {
            // Design must be run before the summary has ratios to read; the material is
            // steel-typed, so steel design covers the frames.
            s.DesignSteel.StartDesign();
            var r = (SAPResultsSetSteelUtilisationSummary)new SAPResultsExtractSteelUtilisationSummarySet(Ids(3), m).ExtractResults(s, "", "");
            // M3 of 12.5 kNm at mid-span over S33 (0.4 x 0.4² / 6) x Fy.
            double ratio = 12.5 / (0.4 * 0.16 / 6 * 250000);
            Assert.Equal(new[] { 3 }, r.mIDs);
            // Compared to nine places because the expected value is computed in floating point,
            // not typed in.
            Assert.Equal(ratio, r.mRatio[0], 9);
            Assert.Equal("PMM", r.mRatioType[0]);
            Assert.Equal("R", r.mDesignSections[0]);
            // With only F3 asked for, the maximum is its own ratio.
            Assert.Equal(ratio, r.mMax, 9);
        }
    }
}
