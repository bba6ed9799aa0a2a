/*
 * Exercises writing a structural model into the analysis program and reading it back. Two tests
 * check that the licence-checked entries BakeModel and ImportAndDraw return false and leave
 * StructureAnalysisModel.EtabsApi null, so the program is never started. The other tests call each
 * object's writer directly with a BakeOptions and a BakeFactory, as BakeModel would, then query
 * the program through cSapModel to see what landed there. Since the model works in N and m and the
 * program is opened in kN and m, forceScale 0.001 links the two, and the read-back values show
 * that conversion. The rest analyse, save and re-import a written model, parse a frame's text
 * record, read an .e2k text file, and export to IFC.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using ETABSv1;
using Rhino.Geometry;
using Xunit;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Tests
{
    /// <summary>
    /// Writing the model into the analysis program (J: bake). The licence-checked entry refuses;
    /// the tests behind it call each object's writer through BakeFactory, as BakeModel does, and
    /// read each object back from the program.
    /// </summary>
    [Collection("host")]
    public class BakeTests
    {
        [Fact]
        public void BakeModelRefusesWithoutALicenceBeforeStartingTheProgram()
        {
            // A fresh document, so nothing is left over from another test in the "host"
            // collection.
            Rhino.RhinoDoc.Create();
            // Clearing the API first makes the later null assertion meaningful: a non-null value
            // would mean BakeModel started the program before refusing.
            StructureAnalysisModel.EtabsApi = null;
            string path = "";
            // Default BakeOptions and an empty path are enough, because the refusal must come
            // before either is used.
            Assert.False(new StructureAnalysisModel().BakeModel(new StructureAnalysisModel.BakeOptions(), ref path));
            Assert.Null(StructureAnalysisModel.EtabsApi);
        }

        [Fact]
        public void ImportAndDrawRefusesWithoutALicenceBeforeReadingTheFile()
        {
            Rhino.RhinoDoc doc = Rhino.RhinoDoc.Create();
            StructureAnalysisModel.EtabsApi = null;
            StructureAnalysisModel model = new StructureAnalysisModel();
            // The file name only needs the save extension to look like a model file. It is never
            // created, so a refusal that came after reading would fail on the file instead.
            Assert.False(model.ImportAndDraw(doc, true, false, "model" + StructureAnalysisModel.SaveFileExtension));
            Assert.Null(StructureAnalysisModel.EtabsApi);
            // The registry stays empty: no node was drawn from the file.
            Assert.Equal(0, model.ModelRegistry.Nodes.Count);
        }

        [Fact]
        public void EachObjectKindIsWrittenThroughTheFactoryAndReadsBackInProgramUnits()
        {
            Rhino.RhinoDoc.Create();
            // The program is made from the COM-style helper by a program id taken from
            // StringTable, then started. Every read-back below goes through this instance's
            // SapModel.
            cOAPI app = new Helper().CreateObjectProgID(StringTable.Lookup(32319));
            app.ApplicationStart();
            cSapModel sm = app.SapModel;
            // kN_m_C is what makes forceScale 0.001 correct: a model value in N times 0.001 gives
            // kN.
            sm.InitializeNewModel(eUnits.kN_m_C);
            sm.File.NewBlank();
            StructureAnalysisModel model = new StructureAnalysisModel();
            ModelData reg = model.ModelRegistry;
            // Model units are N and m; the program works in kN and m.
            StructureAnalysisModel.BakeOptions o = new StructureAnalysisModel.BakeOptions(model, true, true, false, true) { lengthScale = 1, forceScale = 0.001 };
            StructureAnalysisModel.BakeFactory f = new StructureAnalysisModel.BakeFactory(sm);

            SapMaterial mat = new SapMaterial(1, "C30", 30e9, 0.2, 12.5e9, 25000, 1e-5, 0.05);
            reg.Materials.Add(mat);
            // E of 30e9 Pa (N/m²) times forceScale 0.001 is written as 30e6 kN/m², the value
            // asserted just below. Poisson's ratio has no unit and passes through unchanged.
            mat.BakeToModel(sm, o.lengthScale, o.forceScale, f);
            double e = 0, u = 0, a = 0, g = 0;
            Assert.Equal(0, sm.PropMaterial.GetMPIsotropic("C30", ref e, ref u, ref a, ref g));
            Assert.Equal(30e6, e, 3);
            Assert.Equal(0.2, u, 9);

            // The rectangle is given as 0.5 by 0.3 m. The program returns its two sizes as t3 =
            // 0.5 and t2 = 0.3, and the section must name the material baked just above.
            SAPSect sec = new SAPSect(1, "COL", "C30", "", Color.Empty) { mSectProps = new StructRectProperties("COL", 0.5, 0.3), mParseDef = false };
            reg.Sections.Add(sec);
            Assert.True(sec.ApplyToModel(sm, o, f));
            string file = "", secMat = "", notes = "", guid = "";
            double t3 = 0, t2 = 0;
            int colour = 0;
            Assert.Equal(0, sm.PropFrame.GetRectangle("COL", ref file, ref secMat, ref t3, ref t2, ref colour, ref notes, ref guid));
            Assert.Equal("C30", secMat);
            Assert.Equal(0.5, t3, 9);
            Assert.Equal(0.3, t2, 9);

            Point3d[] pts = { new Point3d(0, 0, 0), new Point3d(4, 0, 0), new Point3d(4, 3, 0), new Point3d(0, 3, 0) };
            FrameSection[] n = new FrameSection[4];
            int id = 1;
            for (int i = 0; i < 4; i++)
                n[i] = reg.findStructNode(pts[i], ref id, 0.001, out bool found);
            // Only node 0 is restrained, with its three translations fixed and its rotations free.
            // The program reports this back as six booleans in the same order.
            n[0].Restraint = new StructNodeRestraint(true, true, true, false, false, false);
            foreach (FrameSection node in n)
                Assert.True(node.ApplyToModel(sm, o.nodeOctree, o.nodes, o.lengthScale, o.forceScale));
            double x = 0, y = 0, z = 0;
            Assert.Equal(0, sm.PointObj.GetCoordCartesian(n[2].Name, ref x, ref y, ref z));
            Assert.Equal(new Point3d(4, 3, 0), new Point3d(x, y, z));
            bool[] fix = new bool[6];
            sm.PointObj.GetRestraint(n[0].Name, ref fix);
            Assert.Equal(new[] { true, true, true, false, false, false }, fix);
            // A node written again keeps its point: the program holds no second one.
            Assert.True(n[2].ApplyToModel(sm, o.nodeOctree, o.nodes, o.lengthScale, o.forceScale));
            int count = 0;
            string[] names = new string[0];
            sm.PointObj.GetNameList(ref count, ref names);
            Assert.Equal(4, count);

            // The beam rests on a line spring; each bake assigns it to the frame without a complaint.
            SAPFrame beam = new SAPFrame(reg.Elements2.maxIndex(1), sec.ID, n[0].ID, n[1].ID) { Name = "B1", LineSpring = new SAPLineSpring("LS", 0, 0, 1000, 0, SAPSpring.SIMPLESPRINGTYPE.TENSION_COMPRESSION, SAPSpring.SIMPLESPRINGTYPE.TENSION_COMPRESSION, "") };
            reg.addElement(beam);
            TextWriter console = Console.Out;
            StringWriter said = new StringWriter();
            // Console output is redirected around both frame bakes so that any warning printed
            // while assigning the spring is captured. The buffer is checked to be empty further
            // down.
            Console.SetOut(said);
            Assert.True(beam.BakeToModel(sm, o, f));
            string pi = "", pj = "", prop = "", auto = "";
            Assert.Equal(0, sm.FrameObj.GetPoints(beam.Name, ref pi, ref pj));
            // The program names the frame ends after the nodes' Name values, so the ends match
            // n[0] and n[1] in order.
            Assert.Equal(new[] { n[0].Name, n[1].Name }, new[] { pi, pj });
            sm.FrameObj.GetSection(beam.Name, ref prop, ref auto);
            Assert.Equal("COL", prop);
            // The frame, already in the program, is written again after its end moved: it stands
            // on its new points alone.
            beam.Flagged = true;
            beam.mNodes[1] = n[2].ID;
            Assert.True(beam.BakeToModel(sm, o, f));
            Assert.Equal(0, sm.FrameObj.GetPoints(beam.Name, ref pi, ref pj));
            Assert.Equal(new[] { n[0].Name, n[2].Name }, new[] { pi, pj });
            // Standard output is restored before the assertion, so a failing check still reports
            // through the normal console.
            Console.SetOut(console);
            Assert.Equal("", said.ToString());
            sm.FrameObj.GetNameList(ref count, ref names);
            // One frame name only: the rewrite did not leave a second object behind.
            Assert.Equal(new[] { beam.Name }, names);

            SAPArea slab = new SAPArea(reg.Areas.maxIndex(1), 0, new[] { n[0].ID, n[1].ID, n[2].ID, n[3].ID }) { Name = "S1" };
            reg.addArea(slab);
            Assert.True(slab.BakeToModel(sm, o, f));
            int np = 0;
            string[] corners = new string[0];
            // Areas are looked up in the program by UniqueName, not by Name. The four corner
            // points come back in the order they were given.
            Assert.Equal(0, sm.AreaObj.GetPoints(slab.UniqueName, ref np, ref corners));
            Assert.Equal(new[] { n[0].Name, n[1].Name, n[2].Name, n[3].Name }, corners);

            SAPLoadPattern live = new SAPLoadPattern(1, "LIVE", SAPLoadPattern.LOADTYPE.LIVE, 0);
            reg.LoadPatterns.Add(live);
            // A load pattern has no force scale, only the length scale. The LIVE type is read back
            // as eLoadPatternType.Live.
            live.AddToModel(sm, o.lengthScale);
            eLoadPatternType type = eLoadPatternType.Dead;
            Assert.Equal(0, sm.LoadPatterns.GetLoadType("LIVE", ref type));
            Assert.Equal(eLoadPatternType.Live, type);

            SAPLoadCaseStatic lc = new SAPLoadCaseStatic("ULS", new List<SAPLoadPattern> { live }, new List<double> { 1.5 });
            reg.LoadCases.Add(lc);
            // The static case built from LIVE with factor 1.5 is written as a LinearStatic case.
            lc.AddToModel(sm, o.lengthScale);
            eLoadCaseType caseType = eLoadCaseType.Modal;
            int sub = 0;
            Assert.Equal(0, sm.LoadCases.GetTypeOAPI("ULS", ref caseType, ref sub));
            Assert.Equal(eLoadCaseType.LinearStatic, caseType);
        }

        /// <summary>
        /// Behind the bake: a column written into the program is analysed for the listed case only,
        /// saved, and read back from the file into a new model.
        /// </summary>
        [Fact]
        public void WrittenModelIsAnalysedSavedAndReadBack()
        {
            Rhino.RhinoDoc.Create();
            // With the API cleared, InitializeModel has to start the program itself. The SapModel
            // used below is taken from the instance it stores in EtabsApi.
            StructureAnalysisModel.EtabsApi = null;
            StructureAnalysisModel model = new StructureAnalysisModel();
            string message = "";
            // NOTDEFINED is passed as the licence level, and InitializeModel is expected to return
            // true.
            Assert.True(model.InitializeModel(LicenseLevel.NOTDEFINED, true, false, ref message));
            cSapModel sm = StructureAnalysisModel.EtabsApi.SapModel;
            ModelData reg = model.ModelRegistry;
            StructureAnalysisModel.BakeOptions o = new StructureAnalysisModel.BakeOptions(model, true, true, false, true) { lengthScale = 1, forceScale = 0.001 };
            StructureAnalysisModel.BakeFactory f = new StructureAnalysisModel.BakeFactory(sm);
            SapMaterial mat = new SapMaterial(1, "C30", 30e9, 0.2, 12.5e9, 25000, 1e-5, 0.05);
            reg.Materials.Add(mat);
            mat.BakeToModel(sm, o.lengthScale, o.forceScale, f);
            SAPSect sec = new SAPSect(1, "COL", "C30", "", Color.Empty) { mSectProps = new StructRectProperties("COL", 0.5, 0.3), mParseDef = false };
            reg.Sections.Add(sec);
            sec.ApplyToModel(sm, o, f);
            // This overload finds or makes each node by its point alone. The column therefore runs
            // 3 m up from the origin.
            FrameSection a = reg.findStructNode(new Point3d(0, 0, 0)), b = reg.findStructNode(new Point3d(0, 0, 3));
            // The base is fixed in all six directions. Its ZZ flag is checked again after the file
            // is read back.
            a.Restraint = new StructNodeRestraint(true, true, true, true, true, true);
            a.ApplyToModel(sm, o.nodeOctree, o.nodes, o.lengthScale, o.forceScale);
            b.ApplyToModel(sm, o.nodeOctree, o.nodes, o.lengthScale, o.forceScale);
            SAPFrame col = new SAPFrame(1, sec.ID, a.ID, b.ID) { Name = "C1" };
            // Only the start end releases its fifth component. That comes back as yy true and zz
            // false on mReleases[0].
            col.mReleases = new[] { new Structure.Elements.StructElementRelease(false, false, false, false, true, false), new Structure.Elements.StructElementRelease(false, false, false, false, false, false) };
            reg.addElement(col);
            col.BakeToModel(sm, o, f);
            // DEAD carries a self-weight multiplier of 1, and LIVE one of 0.
            SAPLoadPattern dead = new SAPLoadPattern(1, "DEAD", SAPLoadPattern.LOADTYPE.DEAD, 1), live = new SAPLoadPattern(2, "LIVE", SAPLoadPattern.LOADTYPE.LIVE, 0);
            SAPLoadCaseStatic dl = new SAPLoadCaseStatic("DL", new List<SAPLoadPattern> { dead }, new List<double> { 1 }), ll = new SAPLoadCaseStatic("LL", new List<SAPLoadPattern> { live }, new List<double> { 1 });
            foreach (SAPLoadPattern p in new[] { dead, live })
            {
                reg.LoadPatterns.Add(p);
                p.AddToModel(sm, o.lengthScale);
            }
            foreach (SAPLoadCaseStatic c in new[] { dl, ll })
            {
                reg.LoadCases.Add(c);
                c.AddToModel(sm, o.lengthScale);
            }
            // A point load held by the program in its units (kN, kN m), in the group of all objects,
            // whose name is a hidden string.
            double[] load = { 0, 0, -1, 0, 0, 2 };
            sm.PointObj.SetLoadForce(b.Name, "DEAD", ref load);
            sm.GroupDef.SetGroup(StringTable.Lookup(22697));
            sm.PointObj.SetGroupAssign(b.Name, StringTable.Lookup(22697));
            // A projected gravity point load (type 11) of 4 kN on the column, in the group of all frames.
            sm.GroupDef.SetGroup(StringTable.Lookup(22693));
            sm.FrameObj.SetGroupAssign(col.Name, StringTable.Lookup(22693), false, StructObj.DefaultItemType);
            sm.FrameObj.SetLoadPoint(col.Name, "DEAD", 1, 11, 1.5, 4, "Global", false, false, StructObj.DefaultItemType);

            string path = Path.Combine(Path.GetTempPath(), "bake" + Guid.NewGuid().ToString("N") + StructureAnalysisModel.SaveFileExtension);
            // Only DL is listed in the solve options. The run flags therefore show DL set and LL
            // cleared, and the model is saved at the temporary path.
            Assert.True(model.RunAnalysis(path, true, new SolveOptions(new List<SAPLoadCase> { dl }, null, new SAPSolverOptions()), ref message));
            int n = 0;
            string[] cases = null;
            bool[] run = null;
            // GetRunCaseFlag returns parallel arrays, so each case's flag is found at that case's
            // index in cases.
            sm.Analyze.GetRunCaseFlag(ref n, ref cases, ref run);
            Assert.Equal(new[] { true, false }, new[] { run[Array.IndexOf(cases, "DL")], run[Array.IndexOf(cases, "LL")] });
            Assert.True(File.Exists(path));

            // The program holds another model when the file is read back.
            sm.File.NewBlank();
            StructureAnalysisModel back = new StructureAnalysisModel();
            List<string> warnings = new List<string>();
            // The import reads the saved file into a new StructureAnalysisModel. The warnings list
            // collects messages, and it is not checked here.
            Assert.True(back.ImportModel(StructObj.STATUS.EXTERNAL, path, new ImportOptions(), warnings));
            ModelData r = back.ModelRegistry;
            SAPFrame c1 = r.Elements2.getByName("C1") as SAPFrame;
            // Nodes keep the names they had in the program, so the re-imported frame's ends map
            // back to a and b.
            Assert.Equal(new[] { a.Name, b.Name }, new[] { r.Nodes[c1.mNodes[0]].Name, r.Nodes[c1.mNodes[1]].Name });
            Assert.True(r.Nodes[c1.mNodes[0]].Restraint.ZZ);
            Assert.Equal(new[] { true, false }, new[] { c1.mReleases[0].yy, c1.mReleases[0].zz });
            StructLoadNode topBack = r.Loads.OfType<StructLoadNode>().Single();
            // The 4 kN gravity point load comes back in N as -4000, with its sign following the
            // downward direction.
            Assert.Equal(-4000, r.Loads.OfType<StructLoadBeamPoint>().Single().mLoad);
            Assert.Equal(new Vector3d(0, 0, 2000), topBack.mvMoment);
            Assert.Equal(new Point3d(0, 0, 3), r.Nodes[c1.mNodes[1]].mModelPt);
            SAPSect s1 = r.Sections[c1.mPropID];
            Assert.Equal("COL", s1.Name);
            // The section's stored definition string must equal what the rectangle properties
            // print, so the size comes back without any loss.
            Assert.Equal(new StructRectProperties("COL", 0.5, 0.3).ToString(), s1.mDef);
            Assert.Equal(r.Materials.getByName("C30").ID, s1.mMaterialID);
            // E comes back in Pa (30e9) after the 30e6 kN/m² was written, so the read path undoes
            // forceScale.
            Assert.Equal(30e9, r.Materials.getByName("C30").E, 0);
            Assert.Equal(SAPLoadPattern.LOADTYPE.LIVE, r.LoadPatterns.getByName("LIVE").mLoadType);
            Assert.NotNull(r.LoadCases.getByName("DL"));
            // The temporary model file is removed only when every assertion above has passed.
            File.Delete(path);
        }

        [Fact]
        public void AFrameRecordReadsBackItsEndsSectionAndAngle()
        {
            Rhino.RhinoDoc.Create();
            StructureAnalysisModel model = new StructureAnalysisModel();
            ModelData reg = model.ModelRegistry;
            reg.Sections.Add(new SAPSect(1, "B1", "C30", "", Color.Empty) { mSectProps = new StructRectProperties("B1", 0.5, 0.3), mParseDef = false });
            FrameSection a = reg.findStructNode(new Point3d(0, 0, 0)), b = reg.findStructNode(new Point3d(4, 0, 0));
            // Names of the form "N" + ID are given to the nodes so the frame's text record can
            // refer to them.
            a.Name = "N" + a.ID;
            b.Name = "N" + b.ID;
            SAPFrame f = new SAPFrame(1, 1, a.ID, b.ID) { OrientAngle = 30.5 };
            reg.addElement(f);
            // The record's first seven characters are replaced by "Frame=2" before parsing. The
            // ends, the section id and the orientation angle must still come back from the rest of
            // the text.
            SAPFrame back = SAPFrame.Parse("Frame=2" + f.ToString().Substring(7), model);
            Assert.Equal(new[] { a.ID, b.ID, 1 }, new[] { back.mNodes[0], back.mNodes[1], back.mPropID });
            Assert.Equal(30.5, back.OrientAngle);
            // A section named as a path separated by " / " is written into the frame record by its
            // last part only. AnalysisSection keeps the full name.
            reg.Sections.Add(new SAPSect(2, "SectionMember / Section / B2", "C30", "", Color.Empty));
            SAPFrame g = new SAPFrame(3, 2, a.ID, b.ID);
            reg.addElement(g);
            Assert.Contains(" SECTION=B2 ", g.ToString());
            Assert.Equal("SectionMember / Section / B2", g.AnalysisSection);
        }

        /// <summary>
        /// A text model file (.e2k) gives materials, load patterns and load cases with their
        /// patterns and factors; values are read in the units the file names.
        /// </summary>
        [Fact]
        public void TextModelFileGivesMaterialsPatternsAndCases()
        {
            // The reader's keywords are hidden strings: the file is written with them.
            Func<int, string> k = StringTable.Lookup;
            // A GUID in the file name keeps concurrent or repeated runs from sharing a file.
            string path = Path.Combine(Path.GetTempPath(), "model" + Guid.NewGuid().ToString("N") + ".e2k");
            // The header sets the file units to tonf, m and C. Materials, load patterns and load
            // cases follow, each as its own block closed by an empty line.
            File.WriteAllLines(path, new[]
            {
                k(18677) + " \"tonf\" \"m\" \"C\"", "",
                k(18703), "  " + k(19685) + " \"C30\"  " + k(19708) + " \"Concrete\"  " + k(19703) + " 3000000  " + k(19719) + " 2.5  " + k(19742) + " 0.2", "",
                k(19755), "  " + k(19766) + " \"DEAD\"  T  \"Dead\"  S  1", "  " + k(19766) + " \"WIND\"  T  \"Unknown\"  S  0", "",
                // ULS goes on over a second row with its name, which ends on a bare pattern name.
                k(20034), "  " + k(38661) + " \"ULS\"  T  \"" + k(38695) + "\"  " + k(35231) + "  \"DEAD\"  " + k(35223) + "  1.35",
                "  " + k(38661) + " \"ULS\"  " + k(35231) + "  \"WIND\"  " + k(35223) + "  1.5  " + k(35231) + "  \"DEAD\"",
                "  " + k(38661) + " \"Modal\"  T  \"" + k(38711) + "\"", ""
            });
            StructureAnalysisModel model = new StructureAnalysisModel();
            // ImportModelFile fills this model's registry straight from the text file, with no
            // program or document involved.
            model.ImportModelFile(path);
            File.Delete(path);
            ModelData r = model.ModelRegistry;
            StructMaterial c30 = r.Materials.getByName("C30");
            Assert.Equal(StructMaterial.MaterialTypes.CONCRETE, c30.mType);
            // Tonne-force per cubic metre read as N per cubic metre, and per square metre as Pa.
            Assert.Equal(2.5 * 9806.65, c30.ρ, 6);
            // 3000000 tonf/m² becomes 3e6 × 9806.65 ≈ 2.94e10 Pa.
            Assert.Equal(3e6 * 9806.65, c30.E, 3);
            Assert.Equal(0.2, c30.ν, 9);
            // The trailing "S 1" on the DEAD line gives its self-weight multiplier of 1.
            Assert.Equal(1, r.LoadPatterns.getByName("DEAD").mSelfWeightMltpr);
            // A pattern type the reader does not recognise, "Unknown" here, is read as OTHER.
            Assert.Equal(SAPLoadPattern.LOADTYPE.OTHER, r.LoadPatterns.getByName("WIND").mLoadType);
            SAPLoadCase uls = r.LoadCases.getByName("ULS");
            Assert.IsType<SAPLoadCaseStatic>(uls);
            // The two ULS rows are joined into one case: DEAD, WIND, DEAD in file order. The bare
            // DEAD at the end takes factor 1, which is why 1 is the third factor below.
            Assert.Equal(new[] { r.LoadPatterns.getByName("DEAD").ID, r.LoadPatterns.getByName("WIND").ID, r.LoadPatterns.getByName("DEAD").ID }, uls.ConditionsAndFactors.ConvertAll(p => p.Pattern));
            Assert.Equal(new[] { 1.35, 1.5, 1 }, uls.ConditionsAndFactors.ConvertAll(p => p.mScaleFactor));
            // The row for "Modal" has a different type keyword, and it is read as a modal eigen
            // case rather than a static one.
            Assert.IsType<SAPLoadCaseModalEigen>(r.LoadCases.getByName("Modal"));
        }

        /// <summary>
        /// J03: a column under a beam and a slab, with a grid line and a storey, become structural
        /// members on point connections and the matching building elements in the IFC file.
        /// </summary>
        [Fact]
        public void ModelConvertsToIfcMembersAndBuildingElements()
        {
            Rhino.RhinoDoc.Create();
            StructureAnalysisModel model = new StructureAnalysisModel();
            ModelData reg = model.ModelRegistry;
            // The material, section and shell property are added to the registry without writing
            // anything to a program. The IFC conversion reads only the registry.
            reg.Materials.Add(new SapMaterial(1, "C30", 30e9, 0.2, 12.5e9, 25000, 1e-5, 0.05));
            SAPSect sec = new SAPSect(1, "COL", "C30", "", Color.Empty) { mSectProps = new StructRectProperties("COL", 0.5, 0.3), mParseDef = false };
            reg.Sections.Add(sec);
            reg.Props2D.Add(new SAPShell(1, "SLAB", ShellType.ShellThin, false, "C30", 0, 0.2, 0.2) { mMaterialID = 1 });
            // Four nodes at 3 m form the slab corners, and the fifth is the column base at the
            // origin.
            List<FrameSection> n = new List<Point3d> { new Point3d(0, 0, 3), new Point3d(4, 0, 3), new Point3d(4, 3, 3), new Point3d(0, 3, 3), new Point3d(0, 0, 0) }.ConvertAll(p => reg.findStructNode(p));
            n[4].Restraint = new StructNodeRestraint(true, true, true, true, true, true);
            reg.addElement(new SAPFrame(1, sec.ID, n[4].ID, n[0].ID) { Name = "C1" });
            reg.addElement(new SAPFrame(2, sec.ID, n[0].ID, n[1].ID) { Name = "B1" });
            reg.addArea(new SAPArea(1, 1, new[] { n[0].ID, n[1].ID, n[2].ID, n[3].ID }) { Name = "S1" });
            reg.GridLines.Add(new StructGridLine(1, "A", new LineCurve(new Point3d(0, -1, 0), new Point3d(0, 4, 0))));
            reg.Levels.Add(new BuildingStory(1, "L1", 3));
            string path = Path.Combine(Path.GetTempPath(), "model" + Guid.NewGuid().ToString("N") + ".ifc");
            // The model is converted and written as IFC4. The file is then read back, so the
            // counts reflect what was serialised, not the in-memory objects.
            model.ConvertToIfc(ZenviNia.Ifc.ModelView.Ifc4NotAssigned, new StructureAnalysisModel.ConvertToIfcOptions()).WriteFile(path);
            var read = ZenviNia.Ifc.DatabaseIfc.ReadFile(path).Entities.ToList();
            File.Delete(path);
            // Entities are counted by runtime type name, compared without regard to case.
            Func<string, int> count = k => read.Count(e => e.GetType().Name.Equals(k, StringComparison.OrdinalIgnoreCase));
            // One point connection per node (5), one curve member each for the column and the beam
            // (2), and one surface member for the slab.
            Assert.Equal(new[] { 5, 2, 1 }, new[] { count("IFCSTRUCTURALPOINTCONNECTION"), count("IFCSTRUCTURALCURVEMEMBER"), count("IFCSTRUCTURALSURFACEMEMBER") });
            Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { count("IFCCOLUMN"), count("IFCBEAM"), count("IFCSLAB"), count("IFCGRIDAXIS"), count("IFCBUILDINGSTOREY") });
            // Only the presence of at least one material and some profile definition is checked,
            // not how many there are.
            Assert.True(count("IFCMATERIAL") >= 1 && read.Any(e => e.GetType().Name.EndsWith("ProfileDef")));
        }
    }
}
