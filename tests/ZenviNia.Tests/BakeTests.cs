using System.Collections.Generic;
using System.Drawing;
using ETABSv1;
using Rhino.Geometry;
using Xunit;
using ZenviNia.Structure;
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
            Rhino.RhinoDoc.Create();
            StructureAnalysisModel.EtabsApi = null;
            string path = "";
            Assert.False(new StructureAnalysisModel().BakeModel(new StructureAnalysisModel.BakeOptions(), ref path));
            Assert.Null(StructureAnalysisModel.EtabsApi);
        }

        [Fact]
        public void EachObjectKindIsWrittenThroughTheFactoryAndReadsBackInProgramUnits()
        {
            Rhino.RhinoDoc.Create();
            cOAPI app = new Helper().CreateObjectProgID("CSI.ETABS.API.ETABSObject");
            app.ApplicationStart();
            cSapModel sm = app.SapModel;
            sm.InitializeNewModel(eUnits.kN_m_C);
            sm.File.NewBlank();
            StructureAnalysisModel model = new StructureAnalysisModel();
            ModelData reg = model.ModelRegistry;
            // Model units are N and m; the program works in kN and m.
            StructureAnalysisModel.BakeOptions o = new StructureAnalysisModel.BakeOptions(model, true, true, false, true) { lengthScale = 1, forceScale = 0.001 };
            StructureAnalysisModel.BakeFactory f = new StructureAnalysisModel.BakeFactory(sm);

            SapMaterial mat = new SapMaterial(1, "C30", 30e9, 0.2, 12.5e9, 25000, 1e-5, 0.05);
            reg.Materials.Add(mat);
            mat.ApplyToModel(sm, o.lengthScale, o.forceScale, f);
            double e = 0, u = 0, a = 0, g = 0;
            Assert.Equal(0, sm.PropMaterial.GetMPIsotropic("C30", ref e, ref u, ref a, ref g));
            Assert.Equal(30e6, e, 3);
            Assert.Equal(0.2, u, 9);

            SAPSect sec = new SAPSect(1, "COL", "C30", "STD R 500 300", Color.Empty);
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

            SAPFrame beam = new SAPFrame(reg.Elements2.maxIndex(1), sec.ID, n[0].ID, n[1].ID) { Name = "B1" };
            reg.addElement(beam);
            Assert.True(beam.BakeToModel(sm, o, f));
            string pi = "", pj = "", prop = "", auto = "";
            Assert.Equal(0, sm.FrameObj.GetPoints(beam.Name, ref pi, ref pj));
            Assert.Equal(new[] { n[0].Name, n[1].Name }, new[] { pi, pj });
            sm.FrameObj.GetSection(beam.Name, ref prop, ref auto);
            Assert.Equal("COL", prop);

            SAPArea slab = new SAPArea(reg.Areas.maxIndex(1), 0, new[] { n[0].ID, n[1].ID, n[2].ID, n[3].ID }) { Name = "S1" };
            reg.addArea(slab);
            Assert.True(slab.BakeToModel(sm, o, f));
            int np = 0;
            string[] corners = new string[0];
            Assert.Equal(0, sm.AreaObj.GetPoints(slab.UniqueName, ref np, ref corners));
            Assert.Equal(new[] { n[0].Name, n[1].Name, n[2].Name, n[3].Name }, corners);

            SAPLoadPattern live = new SAPLoadPattern(1, "LIVE", SAPLoadPattern.LOADTYPE.LIVE, 0);
            reg.LoadPatterns.Add(live);
            live.AddToModel(sm, o.lengthScale);
            eLoadPatternType type = eLoadPatternType.Dead;
            Assert.Equal(0, sm.LoadPatterns.GetLoadType("LIVE", ref type));
            Assert.Equal(eLoadPatternType.Live, type);

            StructLoadNode load = new StructLoadNode(n[2].ID, live.ID, 0, new Vector3d(0, 0, -10000), Vector3d.Zero);
            reg.Loads.Add(load);
            Assert.True(load.AddToModel(sm, o.lengthScale, o.forceScale));
            int items = 0;
            string[] points = null, pats = null, csys = null;
            int[] steps = null;
            double[] f1 = null, f2 = null, f3 = null, m1 = null, m2 = null, m3 = null;
            Assert.Equal(0, sm.PointObj.GetLoadForce(n[2].Name, ref items, ref points, ref pats, ref steps, ref csys, ref f1, ref f2, ref f3, ref m1, ref m2, ref m3));
            Assert.Equal(1, items);
            Assert.Equal("LIVE", pats[0]);
            Assert.Equal(-10.0, f3[0], 9);

            SAPLoadCaseStatic lc = new SAPLoadCaseStatic("ULS", new List<SAPLoadPattern> { live }, new List<double> { 1.5 });
            reg.LoadCases.Add(lc);
            lc.AddToModel(sm, o.lengthScale);
            eLoadCaseType caseType = eLoadCaseType.Modal;
            int sub = 0;
            Assert.Equal(0, sm.LoadCases.GetTypeOAPI("ULS", ref caseType, ref sub));
            Assert.Equal(eLoadCaseType.LinearStatic, caseType);
        }
    }
}
