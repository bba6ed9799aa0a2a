/*
 * Unit tests for frame section, shell and material code. They cover section constants, parsing and
 * comparing definition strings, looking up the shipped catalogues, reading frame-section records,
 * converting to IFC profiles and materials, and writing to an analysis model through the ETABSv1
 * API. xUnit builds a new instance for each test, so the constructor gives every test a fresh
 * Rhino document and scales. Tests that change process-wide state (thread culture,
 * IfcSettings.ScaleSI) restore it in a finally block, and the "host" collection stops them from
 * running in parallel with other tests in that collection.
 */
using System;
using System.IO;
using ETABSv1;
using Xunit;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.SAP.LibrarySection;

namespace ZenviNia.Tests
{
    /// <summary>
    /// Frame sections, shell properties and materials (jobs J18, J19, J21): section constants,
    /// definitions and records, the shipped catalogues (catalogues/ beside the plug-in) and the
    /// writes to the analysis program.
    /// </summary>
    [Collection("host")]
    public class SectionTests
    {
        /// <summary>
        /// The catalogue folder is found next to the assembly that defines StructPropSec, so the
        /// catalogues/ directory must be deployed beside it for the catalogue tests to find their
        /// files.
        /// </summary>
        static readonly string Catalogues = Path.Combine(Path.GetDirectoryName(typeof(StructPropSec).Assembly.Location), "catalogues");

        public SectionTests()
        {
            Rhino.RhinoDoc.Create();
            GGRhino.GGRhino.setScales();
        }

        /// <summary>
        /// Checks that actual lies within a relative band around expected. For example, expected
        /// 0.08 with rel 1e-12 accepts 0.08 ± 8e-14. An expected value of 0 accepts only exactly 0.
        /// </summary>
        static void Near(double expected, double actual, double rel) { Assert.InRange(actual, expected * (1 - rel), expected * (1 + rel)); }

        [Fact]
        public void RectangleConstants()
        {
            // The expected values show that the second argument (0.4) is the depth about the y
            // axis: Iyy = 0.2·0.4³/12 and Izz = 0.4·0.2³/12.
            var r = new StructRectProperties("", 0.4, 0.2);
            r.computeAttributes();
            Near(0.08, r.A, 1e-12);
            Near(0.2 * 0.064 / 12, r.Iyy, 1e-12);
            Near(0.4 * 0.008 / 12, r.Izz, 1e-12);
            // The torsion constant is checked against a fixed value with a looser tolerance than
            // the closed-form constants.
            Near(0.000732416666, r.It, 1e-6);
        }

        [Fact]
        public void ISectionFromItsDefinitionMatchesThePublishedIPE200()
        {
            // Definition strings are a shape prefix followed by dimensions in metres joined by
            // "x". The published catalogue values are converted from cm² and cm⁴ by 1e-4 and 1e-8,
            // and they are matched within 0.5%.
            StructBaseProperties p = StructBaseProperties.Parse("I0.2x0.1x0.0056x0.0085x0.012");
            p.computeAttributes();
            Assert.IsType<StructIProperties>(p);
            Near(28.48e-4, p.A, 0.005);
            Near(1943e-8, p.Iyy, 0.005);
            Near(142.4e-8, p.Izz, 0.005);
        }

        [Fact]
        public void ALoopInsideTheOutlineIsAVoidAndASecondAngleIsSolid()
        {
            StructBaseProperties box = StructBaseProperties.Parse("RHS0.2x0.1x0.01x0.01"), one = StructBaseProperties.Parse("L0.1x0.1x0.01x0.01"), two = StructBaseProperties.Parse("DL0.1x0.1x0.01x0.01x0.01");
            box.computeAttributes(); one.computeAttributes(); two.computeAttributes();
            // The inner loop is subtracted from the outline. 0.2·0.1 − 0.18·0.08 = 0.02 − 0.0144 =
            // 0.0056.
            Near(0.2 * 0.1 - 0.18 * 0.08, box.A, 1e-9);
            // The second angle is added as solid area rather than cut out, so the double angle has
            // twice the area of the single angle.
            Near(2 * one.A, two.A, 1e-9);
        }

        [Fact]
        public void DefinitionsReadBackAndCompareBySize()
        {
            var c = new StructChannelProperties("", 0.2, 0.075, 0.0085, 0.0115, 0.0115, 0);
            // ToString produces a definition string that Parse turns back into the same section
            // type.
            StructBaseProperties back = StructBaseProperties.Parse(c.ToString());
            Assert.IsType<StructChannelProperties>(back);
            Assert.True(c.compareProfile(back, 1e-6));
            // Only the fourth dimension differs here (0.012 against 0.0115), which is beyond the
            // 1e-6 tolerance, so the comparison fails.
            Assert.False(c.compareProfile(StructBaseProperties.Parse("CH0.2x0.075x0.0085x0.012x0.0115x0"), 1e-6));
            // The dimensions are identical but the shape differs, so the comparison also checks
            // the section type.
            Assert.False(c.compareProfile(StructBaseProperties.Parse("I0.2x0.075x0.0085x0.0115x0.0115"), 1e-6));
            // A string with an unknown prefix returns null rather than throwing.
            Assert.Null(StructBaseProperties.Parse("Q0.2x0.1"));
        }

        [Fact]
        public void CatalogueSectionFoundByNameCarriesItsPublishedValues()
        {
            var lib = new SAPLibrarySections(Path.Combine(Catalogues, "Sections", "Euro.xml"));
            // The lookup name contains spaces, but the section's ToString gives the compact
            // "HE200A".
            StructBaseProperties he = lib.Find("HE", "HE 200 A");
            Assert.IsType<StructIProperties>(he);
            Assert.True(he.mIsCatalogue);
            Assert.Equal("HE200A", he.ToString());
            Near(53.83e-4, he.A, 1e-9);
            Near(3692e-8, he.Iyy, 1e-9);
            Near(0.19, he.getDepth(), 1e-9);
            // A name missing from the catalogue returns null.
            Assert.Null(lib.Find("IPE", "IPE999"));
        }

        [Fact]
        public void LibraryMaterialReadFromTheShippedLibrary()
        {
            var lib = new SapMaterialCatalogue(Path.Combine(Catalogues, "Material"));
            // The shipped library is grouped by region. Values are in SI units: E is 31e9 Pa and
            // fck is 25e6 Pa.
            SAPMaterialLibrary c25 = lib.NestedCollections["Europe"].Find("C25/30");
            Assert.Equal(SAPMaterialType.MATERIAL_CONCRETE, c25.mSAPMaterialType);
            Assert.Equal("EN 1992-1-1 per EN 206-1", c25.Standard);
            Near(31e9, c25.E, 1e-12);
            Near(25e6, ((SapMaterialParamsConcrete)c25.mMaterialParameters).CompressiveStrength, 1e-12);
            // The top-level Find matches the lowercase "s355" against grade S355.
            Assert.Equal("S355", lib.Find("s355").Grade);
            Assert.Null(lib.Find("C99/105"));
        }

        [Fact]
        public void RectangleTeeAndISectionRecordsReadAsTheirShapes()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma. Parsing "0.5" correctly shows that the
            // record reader does not depend on the thread culture. The culture is restored in the
            // finally block so it does not leak into later tests on this thread.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            SAPSect sect;
            // A record starts with a header holding the quoted name, followed by KEY=value lines.
            // Here T3 and T2 give A = 0.5·0.3 = 0.15.
            try { sect = SAPSect.Parse(new StructureAnalysisModel(), new[] { "FRAMESECTION\"R1\"", "SHAPE=Rectangular", "T3=0.5", "T2=0.3" }); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
            var r = Assert.IsType<StructRectProperties>(sect.mSectProps);
            r.computeAttributes();
            Near(0.15, r.A, 1e-12);
            sect = SAPSect.Parse(new StructureAnalysisModel(), new[] { "FRAMESECTION\"T1\"", "SHAPE=Tee", "T3=0.5", "T2=0.3", "TF=0.05", "TW=0.02" });
            Assert.IsType<StructTapTeeProperties>(sect.mSectProps);
            sect = SAPSect.Parse(new StructureAnalysisModel(), new[] { "FRAMESECTION\"I1\"", "SHAPE=I/Wide Flange", "T3=0.5", "T2=0.3", "TF=0.02", "TW=0.01", "TFB=0.2", "TFT=0.03" });
            // In the expected array, T3 and T2 come first, then TFB (0.2), TW twice (0.01), then
            // TF (0.02) and TFT (0.03).
            Assert.Equal(new[] { 0.5, 0.3, 0.2, 0.01, 0.01, 0.02, 0.03 }, Assert.IsType<StructTapIProperties>(sect.mSectProps).dims);
        }

        /// <summary>
        /// Profile sizes are in model units (here millimetres, ScaleSI 0.001); outlines come back in them.
        /// </summary>
        [Fact]
        public void IfcProfilesAreInModelUnitsAndAHollowInnerCornerFitsTheWall()
        {
            double si = IFC.IfcSettings.ScaleSI;
            IFC.IfcSettings.ScaleSI = 0.001;
            try
            {
                var m = new IFC.STPModelData(false, IFC.Schema.IFC4);
                // The outline stays in model units: a 200 × 100 rectangle has a bounding diagonal
                // of √50000 ≈ 223.6, not a value scaled to metres.
                Near(Math.Sqrt(200 * 200 + 100 * 100), new IFC.IfcRectangleProfileDef(m, "R", 200, 100, null).getOuterProfileCurve(false).GetBoundingBox(true).Diagonal.Length, 1e-6);
                // A radius of 50 gives a 100 × 100 bounding box, so the diagonal is √2·100 ≈
                // 141.4.
                Near(Math.Sqrt(2) * 100, new IFC.IfcCircleProfileDef(m, "C", 50, null).getProfileCurves(false)[0].GetBoundingBox(true).Diagonal.Length, 1e-6);
                // A hollow rectangle's inner corner is its outer corner less the wall.
                var box = (IFC.IfcRectangleHollowProfileDef)IFC.IfcProfileDef.fromProfile(m, "B", new StructRHSProperties("B", 200, 100, 10, 10, 25, 15), null, 1);
                // The outer radius of 25 less the wall of 10 gives the expected inner fillet of
                // 15.
                Assert.Equal(15, box.mInnerFilletRadius, 9);
            }
            finally { IFC.IfcSettings.ScaleSI = si; }
        }

        [Fact]
        public void AMaterialRecordReadsBackItsNameAndSid()
        {
            var mat = new StructMaterialElasticIso(1, "C30", 30e9, 0.2, 12.5e9, 2500, 1e-5, 0.05) { mSID = "S7" };
            StructMaterialElasticIso back = StructMaterialElasticIso.Parse(mat.ToString());
            // The ToString/Parse round trip keeps both the name and the mSID set through the
            // initializer.
            Assert.Equal(new[] { "C30", "S7" }, new[] { back.Name, back.mSID });
        }

        [Fact]
        public void FrameSectionIsWrittenInModelUnits()
        {
            cSapModel m = new cOAPI().SapModel;
            // The material is defined first so that the section written below can refer to it.
            m.PropMaterial.SetMaterial("S275", eMatType.Steel);
            // Written from its description alone: the writer reads it first.
            var s = new SAPSect(1, "B1", "S275", "I0.2x0.1x0.0056x0.0085x0.012", System.Drawing.Color.Empty);
            // A length scale of 1000 turns metres into millimetres. The 0.2 depth reads back as
            // 200 and the 0.0056 web as 5.6. The API getter returns 0 on success.
            Assert.True(s.ApplyToModel(m, new StructureAnalysisModel.BakeOptions { lengthScale = 1000, forceScale = 1 }, null));
            string file = "", mat = "", notes = "", guid = "";
            double t3 = 0, t2 = 0, tf = 0, tw = 0, t2b = 0, tfb = 0;
            int col = 0;
            Assert.Equal(0, m.PropFrame.GetISection("B1", ref file, ref mat, ref t3, ref t2, ref tf, ref tw, ref t2b, ref tfb, ref col, ref notes, ref guid));
            Near(200, t3, 1e-9);
            Near(5.6, tw, 1e-9);
        }

        [Fact]
        public void IfcMaterialIsMadeOncePerDatabaseUnderItsMappedName()
        {
            var model = new StructureAnalysisModel();
            // The mapping key is lowercase while the material is named "S355". The IFC material
            // still takes the mapped name, so the key matches it.
            model.mAttributesMapping["s355"] = "Steel S355";
            var mat = new SapMaterial(1, "S355", 2.1e11, 0.3, 0, 7850, 1.2e-5, 0);
            model.ModelRegistry.Materials.Add(mat);
            var db = new ZenviNia.Ifc.DatabaseIfc(ZenviNia.Ifc.ModelView.Ifc4NotAssigned);
            ZenviNia.Ifc.IfcMaterial a = mat.getMaterial(db, new ZenviNia.Ifc.IfcConversionCache());
            Assert.Equal("Steel S355", a.Name);
            // A fresh conversion cache still returns the same instance for the same database, so
            // the reuse does not depend on the cache passed in.
            Assert.Same(a, mat.getMaterial(db, new ZenviNia.Ifc.IfcConversionCache()));
            // A different database gets its own material, and a null cache is accepted.
            Assert.NotSame(a, mat.getMaterial(new ZenviNia.Ifc.DatabaseIfc(ZenviNia.Ifc.ModelView.Ifc4NotAssigned), null));
        }

        [Fact]
        public void SlabPropertyIsWrittenAndAPlateTypeBecomesAShell()
        {
            cSapModel m = new cOAPI().SapModel;
            m.PropMaterial.SetMaterial("C25/30", eMatType.Concrete);
            // The thick plate type is written as a slab and reads back as a thick shell. Its 0.2
            // thickness, scaled by 1000, reads back as 200.
            var p = new SAPShell(1, "S1", ShellType.PlateThick, false, "C25/30", 0, 0.2, 0.2) { mAreaType = SAPShell.AreaType.Slab };
            Assert.True(p.ApplyToModel(m, 1000, 1));
            eSlabType st = 0; eShellType sh = 0; string mat = "", notes = "", guid = ""; double t = 0; int col = 0;
            Assert.Equal(0, m.PropArea.GetSlab("S1", ref st, ref sh, ref mat, ref t, ref col, ref notes, ref guid));
            Assert.Equal(eShellType.ShellThick, sh);
            Near(200, t, 1e-9);
        }

        [Fact]
        public void MaterialIsWrittenWithItsDesignTypeAndScaledModulus()
        {
            cSapModel m = new cOAPI().SapModel;
            var mat = new SapMaterial(1, "M", 2.1e11, 0.3, 0, 7850, 1.2e-5, 0, new SapMaterialParamsSteel(275e6));
            // The modulus is scaled by 0.001, so 2.1e11 is written as 2.1e8.
            Assert.True(mat.BakeToModel(m, 1, 0.001, null));
            double e = 0, u = 0, a = 0, g = 0;
            Assert.Equal(0, m.PropMaterial.GetMPIsotropic("M", ref e, ref u, ref a, ref g));
            Near(2.1e8, e, 1e-12);
            int n = 0; string[] names = new string[0];
            // The material appears in the steel name list because it was built with steel
            // parameters.
            m.PropMaterial.GetNameList(ref n, ref names, eMatType.Steel);
            Assert.Contains("M", names);
        }
    }
}
