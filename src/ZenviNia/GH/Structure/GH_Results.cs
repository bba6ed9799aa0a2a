/*
 * Wraps structural result objects in Grasshopper goo types so they can travel through canvas
 * parameters, and turns lists of mixed result objects into typed goo. Every wrapper repeats one
 * pattern on top of GH_GG_Goo: a parameterless constructor that seeds a default value, a
 * constructor taking the raw value, a copy constructor that passes the other wrapper's Value to
 * the base, a Duplicate that calls that copy constructor, and fixed TypeDescription and TypeName
 * strings. GH_ResultsExtract.convert takes a list of lists, sends each inner list to the flat
 * convert overload, and files the output under branch {i}. The flat overload picks a wrapper by
 * the first matching type test and otherwise tries a numeric conversion.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// One wrapper serves every frame utilisation summary subtype, so consumers must inspect
    /// Value's runtime type to tell steel from cold-formed.
    /// </summary>
    public class GH_ResultSetFrameUtilisationSummary : GH_GG_Goo<SAPResultsSetFramUtilisationSummary>
    {
        /// <summary>
        /// The parameterless form starts from a steel summary. This compiles only because that type
        /// is assignable to SAPResultsSetFramUtilisationSummary. The converter below also routes
        /// cold-formed summaries into this same wrapper.
        /// </summary>
        public GH_ResultSetFrameUtilisationSummary() : base(new SAPResultsSetSteelUtilisationSummary()) { }
        /// <summary>
        /// Passes a straight to the base with no check here. In convert,
        /// SAPResultsSetSteelUtilisationSummary items come through this constructor upcast to
        /// SAPResultsSetFramUtilisationSummary, and so do the cold-formed items.
        /// </summary>
        public GH_ResultSetFrameUtilisationSummary(SAPResultsSetFramUtilisationSummary a) : base(a) { }
        /// <summary>
        /// Reads a.Value before the base constructor runs, so a null a throws
        /// NullReferenceException here rather than in the base. Every copy constructor in this file
        /// has this shape.
        /// </summary>
        public GH_ResultSetFrameUtilisationSummary(GH_ResultSetFrameUtilisationSummary a) : base(a.Value) { }
        /// <summary>
        /// Duplicate goes through the copy constructor, so it receives whatever a.Value holds; it
        /// does not build a fresh default result.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_ResultSetFrameUtilisationSummary(this); }
        /// <summary>
        /// Grasshopper shows TypeDescription and TypeName in its user interface. They are fixed
        /// strings, so they stay the same whether Value holds a steel or a cold-formed summary.
        /// </summary>
        public override string TypeDescription
        { get { return "StructuralResultSetFrameUtilisationSummary"; } }
        public override string TypeName { get { return "StrResultSetFrameUtilisationSummary" ; } }
    }
    /// <summary>
    /// convert tests SAPResultsSetConcBeamUtilisationSummary after the steel summary and before the
    /// concrete column summary, and wraps matches here.
    /// </summary>
    public class GH_ResultSetConcBeamUtilisationSummary : GH_GG_Goo<SAPResultsSetConcBeamUtilisationSummary>
    {
        public GH_ResultSetConcBeamUtilisationSummary() : base(new SAPResultsSetConcBeamUtilisationSummary()) { }
        public GH_ResultSetConcBeamUtilisationSummary(SAPResultsSetConcBeamUtilisationSummary a) : base(a) { }
        public GH_ResultSetConcBeamUtilisationSummary(GH_ResultSetConcBeamUtilisationSummary a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSetConcBeamUtilisationSummary(this); }
        public override string TypeDescription
        { get { return "StructuralResultSetConcBeamUtilisationSummary"; } }
        public override string TypeName { get { return "StrResultSetConcBeamUtilisationSummary"; } }
    }
    /// <summary>
    /// Concrete column counterpart of the beam wrapper above. convert sends
    /// SAPResultsSetConcColumnUtilisationSummary items here.
    /// </summary>
    public class GH_ResultSetConcColumnUtilisationSummary : GH_GG_Goo<SAPResultsSetConcColumnUtilisationSummary>
    {
        public GH_ResultSetConcColumnUtilisationSummary() : base(new SAPResultsSetConcColumnUtilisationSummary()) { }
        public GH_ResultSetConcColumnUtilisationSummary(SAPResultsSetConcColumnUtilisationSummary a) : base(a) { }
        public GH_ResultSetConcColumnUtilisationSummary(GH_ResultSetConcColumnUtilisationSummary a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSetConcColumnUtilisationSummary(this); }
        public override string TypeDescription
        { get { return "StructuralResultSetConcColumnUtilisationSummary"; } }
        public override string TypeName { get { return "StrResultSetConcColumnUtilisationSummary"; } }
    }
    /// <summary>
    /// Wraps a database table result. The converter produces this type from SAPDatabaseTableResult
    /// items.
    /// </summary>
    public class GH_ResultSetDatabaseTable : GH_GG_Goo<SAPDatabaseTableResult>
    {
        /// <summary>
        /// Starts from a SAPDatabaseTableResult built with its parameterless constructor, so a
        /// fresh instance of this wrapper holds an object rather than nothing.
        /// </summary>
        public GH_ResultSetDatabaseTable() : base(new SAPDatabaseTableResult()) { }
        public GH_ResultSetDatabaseTable(SAPDatabaseTableResult a) : base(a) { }
        public GH_ResultSetDatabaseTable(GH_ResultSetDatabaseTable a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSetDatabaseTable(this); }
        public override string TypeDescription
        { get { return "SAPDatabaseTableResult"; } }
        /// <summary>
        /// Unlike every other wrapper in this file, whose TypeName starts with Str, this one starts
        /// with SAPDB.
        /// </summary>
        public override string TypeName { get { return "SAPDBTableResult" ; } }
    }
    /// <summary>
    /// The class name says Summary, but Value is a SAPResultSetShearWallDesignPierResult. convert
    /// wraps items that pass that type test here.
    /// </summary>
    public class GH_ResultSetShearWallDesignSummary : GH_GG_Goo<SAPResultSetShearWallDesignPierResult>
    {
        public GH_ResultSetShearWallDesignSummary() : base(new SAPResultSetShearWallDesignPierResult()) { }
        public GH_ResultSetShearWallDesignSummary(SAPResultSetShearWallDesignPierResult a) : base(a) { }
        public GH_ResultSetShearWallDesignSummary(GH_ResultSetShearWallDesignSummary a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSetShearWallDesignSummary(this); }
        public override string TypeDescription
        { get { return "StructuralResultSetShearWallDesignSummary"; } }
        public override string TypeName { get { return "StrResultSetShearWallDesignSummary" ; } }
    }
    /// <summary>
    /// convert has no branch naming SAPResultsSetPierSummaryDesign, so this wrapper is filled only
    /// by calling one of its constructors directly.
    /// </summary>
    public class GH_ResultSetPierStoryDesignSummary : GH_GG_Goo<SAPResultsSetPierSummaryDesign>
    {
        public GH_ResultSetPierStoryDesignSummary() : base(new SAPResultsSetPierSummaryDesign()) { }
        public GH_ResultSetPierStoryDesignSummary(SAPResultsSetPierSummaryDesign a) : base(a) { }
        public GH_ResultSetPierStoryDesignSummary(GH_ResultSetPierStoryDesignSummary a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSetPierStoryDesignSummary(this); }
        public override string TypeDescription
        { get { return "StructuralResultSetPierStoryDesignSummary"; } }
        public override string TypeName { get { return "StrResultSetPierStoryDesignSummary" ; } }
    }
    /// <summary>
    /// Its TypeDescription and TypeName are the same strings as
    /// GH_ResultSetPierStoryDesignSummary's, so the displayed names alone do not tell the two
    /// wrappers apart.
    /// </summary>
    public class GH_ResultSetPierStoryDesignReoSummary : GH_GG_Goo<SAPResultsSetPierSummaryReo>
    {
        public GH_ResultSetPierStoryDesignReoSummary() : base(new SAPResultsSetPierSummaryReo()) { }
        public GH_ResultSetPierStoryDesignReoSummary(SAPResultsSetPierSummaryReo a) : base(a) { }
        public GH_ResultSetPierStoryDesignReoSummary(GH_ResultSetPierStoryDesignReoSummary a) : base(a.Value) { }
        /// <summary>
        /// Duplicate goes through the copy constructor, so the always-true IsValid below holds for
        /// the duplicate as well.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_ResultSetPierStoryDesignReoSummary(this); }
        /// <summary>
        /// Reports valid whatever Value holds, unlike its siblings, which keep the base class's
        /// check.
        /// </summary>
        public override bool IsValid { get { return true ; } }
        public override string TypeDescription
        { get { return "StructuralResultSetPierStoryDesignSummary"; } }
        public override string TypeName { get { return "StrResultSetPierStoryDesignSummary"; } }
    }
    /// <summary>
    /// convert tests SAPResultsSetCompositeBeamUtilisationSummary before the storey, diaphragm,
    /// shear wall and frame summary branches.
    /// </summary>
    public class GH_ResultSetCompositeBeamUtilisationSummary : GH_GG_Goo<SAPResultsSetCompositeBeamUtilisationSummary>
    {
        public GH_ResultSetCompositeBeamUtilisationSummary() : base(new SAPResultsSetCompositeBeamUtilisationSummary()) { }
        public GH_ResultSetCompositeBeamUtilisationSummary(SAPResultsSetCompositeBeamUtilisationSummary a) : base(a) { }
        public GH_ResultSetCompositeBeamUtilisationSummary(GH_ResultSetCompositeBeamUtilisationSummary a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSetCompositeBeamUtilisationSummary(this); }
        public override string TypeDescription
        { get { return "StructuralResultSetCompositeBeamUtilisationSummary"; } }
        public override string TypeName { get { return "StrResultSetCompositeBeamUtilisationSummary" ; } }
    }
    /// <summary>
    /// Default instance wraps an empty storey result set so the canvas always has a value to
    /// display.
    /// </summary>
    public class GH_ResultSetStorey : GH_GG_Goo<ResultSetStorey>
    {
        public GH_ResultSetStorey() : base(new ResultSetStorey()) { }
        public GH_ResultSetStorey(ResultSetStorey a) : base(a) { }
        public GH_ResultSetStorey(GH_ResultSetStorey a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSetStorey(this); }
        public override string TypeDescription
        { get { return "StructuralResultSetStorey"; } }
        public override string TypeName { get { return "StrResultSetStorey" ; } }
    }
    /// <summary>
    /// convert tests the three material-list types in this order: by object, by section, by story.
    /// Each of them wraps one SAPResultsSetMaterialListBy type.
    /// </summary>
    public class GH_ResultSetMaterialListObject : GH_GG_Goo<SAPResultsSetMaterialListByObject>
    {
        public GH_ResultSetMaterialListObject() : base(new SAPResultsSetMaterialListByObject()) { }
        public GH_ResultSetMaterialListObject(SAPResultsSetMaterialListByObject a) : base(a) { }
        public GH_ResultSetMaterialListObject(GH_ResultSetMaterialListObject a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSetMaterialListObject(this); }
        public override string TypeDescription
        { get { return "StructuralResultMaterialListObject"; } }
        public override string TypeName { get { return "StrResultSetMaterialListObject" ; } }
    }
    public class GH_ResultSetMaterialListBySection : GH_GG_Goo<SAPResultsSetMaterialListBySection>
    {
        public GH_ResultSetMaterialListBySection() : base(new SAPResultsSetMaterialListBySection()) { }
        public GH_ResultSetMaterialListBySection(SAPResultsSetMaterialListBySection a) : base(a) { }
        public GH_ResultSetMaterialListBySection(GH_ResultSetMaterialListBySection a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSetMaterialListBySection(this); }
        public override string TypeDescription
        { get { return "StructuralResultMaterialListBySection"; } }
        public override string TypeName { get { return "StrResultSetMaterialListBySection" ; } }
    }
    public class GH_ResultSetMaterialListByStory : GH_GG_Goo<SAPResultsSetMaterialListByStory>
    {
        public GH_ResultSetMaterialListByStory() : base(new SAPResultsSetMaterialListByStory()) { }
        public GH_ResultSetMaterialListByStory(SAPResultsSetMaterialListByStory a) : base(a) { }
        public GH_ResultSetMaterialListByStory(GH_ResultSetMaterialListByStory a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSetMaterialListByStory(this); }
        public override string TypeDescription
        { get { return "StructuralResultMaterialListByStory"; } }
        public override string TypeName { get { return "StrResultSetMaterialListByStory" ; } }
    }
    /// <summary>
    /// convert matches diaphragm results right after storey results and wraps them here.
    /// </summary>
    public class GH_ResultSetDiaphragm : GH_GG_Goo<ResultSetDiaphragm>
    {
        public GH_ResultSetDiaphragm() : base(new ResultSetDiaphragm()) { }
        public GH_ResultSetDiaphragm(ResultSetDiaphragm a) : base(a) { }
        public GH_ResultSetDiaphragm(GH_ResultSetDiaphragm a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSetDiaphragm(this); }
        public override string TypeDescription
        { get { return "StructuralResultSetDiaphragm"; } }
        public override string TypeName { get { return "StrResultSetDiaphragm" ; } }
    }
    /// <summary>
    /// Wraps an options object rather than a result set. convert has no branch for Results2DOption.
    /// </summary>
    public class GH_Results2dOptions : GH_GG_Goo<Results2DOption>
    {
        public GH_Results2dOptions() : base(new Results2DOption()) { }
        public GH_Results2dOptions(Results2DOption a) : base(a) { }
        public GH_Results2dOptions(GH_Results2dOptions a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_Results2dOptions(this); }
        public override string TypeDescription
        { get { return "Structural Result2dOptions"; } }
        public override string TypeName { get { return "StrResult2dOptions"; } }
    }
    /// <summary>
    /// No branch in convert names ResultSetBucklingFactors, so instances come only from direct
    /// construction.
    /// </summary>
    public class GH_ResultSetBucklingFactors : GH_GG_Goo<ResultSetBucklingFactors>
    {
        public GH_ResultSetBucklingFactors() : base(new ResultSetBucklingFactors()) { }
        public GH_ResultSetBucklingFactors(ResultSetBucklingFactors a) : base(a) { }
        public GH_ResultSetBucklingFactors(GH_ResultSetBucklingFactors a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSetBucklingFactors(this); }
        public override string TypeDescription
        { get { return "Structural Result Set Buckling Load Factors"; } }
        public override string TypeName { get { return "StrResultSetBucklingLoadFactors"; } }
    }
    /// <summary>
    /// convert sends ResultSetModalFreq items here. The class name is plural, while the wrapped
    /// type is singular.
    /// </summary>
    public class GH_ResultSetModalFreqs : GH_GG_Goo<ResultSetModalFreq>
    {
        public GH_ResultSetModalFreqs() : base(new ResultSetModalFreq()) { }
        public GH_ResultSetModalFreqs(ResultSetModalFreq a) : base(a) { }
        public GH_ResultSetModalFreqs(GH_ResultSetModalFreqs a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSetModalFreqs(this); }
        public override string TypeDescription
        { get { return "Structural ResultSetModalFrequencies"; } }
        public override string TypeName { get { return "StrResultSetModalFrequencies"; } }
    }
    /// <summary>
    /// TypeName has a space before Summary. No other TypeName in this file contains a space.
    /// </summary>
    public class GH_ResultSetFootfallSummary : GH_GG_Goo<ResultSetFootfallSummary>
    {
        public GH_ResultSetFootfallSummary() : base(new ResultSetFootfallSummary()) { }
        public GH_ResultSetFootfallSummary(ResultSetFootfallSummary a) : base(a) { }
        public GH_ResultSetFootfallSummary(GH_ResultSetFootfallSummary a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSetFootfallSummary(this); }
        public override string TypeDescription
        { get { return "Structural Result Set Footfall Summary"; } }
        public override string TypeName { get { return "StrResultSetFootfall Summary"; } }
    }
    /// <summary>
    /// Its displayed names say NodeDisp. convert tests ResultSetNode after ResultSet2dElements and
    /// before the principal stress set.
    /// </summary>
    public class GH_ResultSetNode : GH_GG_Goo<ResultSetNode>
    {
        public GH_ResultSetNode() : base(new ResultSetNode()) { }
        public GH_ResultSetNode(ResultSetNode a) : base(a) { }
        public GH_ResultSetNode(GH_ResultSetNode a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSetNode(this); }
        public override string TypeDescription
        { get { return "Structural ResultSetNodeDisp"; } }
        public override string TypeName { get { return "StrResultSetNodeDisp"; } }
    }
    /// <summary>
    /// Default mass result is built with explicit constructor arguments because ResultNodeMass is
    /// created with arguments here rather than a parameterless constructor.
    /// </summary>
    public class GH_ResultNodeMass : GH_GG_Goo<ResultNodeMass>
    {
        public GH_ResultNodeMass() : base(new ResultNodeMass(0,"")) { }
        public GH_ResultNodeMass(ResultNodeMass a) : base(a) { }
        public GH_ResultNodeMass(GH_ResultNodeMass a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultNodeMass(this); }
        public override string TypeDescription
        { get { return "Structural ResultNodeMass"; } }
        public override string TypeName { get { return "StrResultNodeMass"; } }
    }
    /// <summary>
    /// convert tests ResultSet2dElements second, right after meshes and ahead of
    /// ResultSet2dElementsPrincipalStress.
    /// </summary>
    public class GH_ResultSet2dElements : GH_GG_Goo<ResultSet2dElements>
    {
        public GH_ResultSet2dElements() : base(new ResultSet2dElements()) { }
        public GH_ResultSet2dElements(ResultSet2dElements a) : base(a) { }
        public GH_ResultSet2dElements(GH_ResultSet2dElements a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSet2dElements(this); }
        public override string TypeDescription
        { get { return "Structural ResultSet2dElements"; } }
        public override string TypeName { get { return "StrResultSet2dElements"; } }
    }
    public class GH_ResultSetPrincipalStress : GH_GG_Goo<ResultSet2dElementsPrincipalStress>
    {
        public GH_ResultSetPrincipalStress() : base(new ResultSet2dElementsPrincipalStress()) { }
        public GH_ResultSetPrincipalStress(ResultSet2dElementsPrincipalStress a) : base(a) { }
        public GH_ResultSetPrincipalStress(GH_ResultSetPrincipalStress a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSetPrincipalStress(this); }
        public override string TypeDescription
        { get { return "Structural ResultSetPrincipalStress"; } }
        public override string TypeName { get { return "StrResultSetPrincipalStress"; } }
    }
    /// <summary>
    /// TypeName mentions Modal, though the class and TypeDescription do not. convert has no branch
    /// for ResultSetUtilization.
    /// </summary>
    public class GH_ResultSetUtilizations : GH_GG_Goo<ResultSetUtilization>
    {
        public GH_ResultSetUtilizations() : base(new ResultSetUtilization()) { }
        public GH_ResultSetUtilizations(ResultSetUtilization a) : base(a) { }
        public GH_ResultSetUtilizations(GH_ResultSetUtilizations a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultSetUtilizations(this); }
        public override string TypeDescription
        { get { return "Structural ResultSetUtilizations"; } }
        public override string TypeName { get { return "StrResultSetModalUtilizations"; } }
    }
    public class GH_ResultsExtract : GH_GG_Goo<ResultsExtract>
    {
        /// <summary>
        /// Builds a tree with one branch per inner list. Branch {i} holds the wrapped items of
        /// results[i], so branch indices match outer list positions even when some items are
        /// dropped.
        /// </summary>
        public static GH_Structure<IGH_Goo> convert(List<List<object>> results)
        {
            // results must be non-null, because results.Count is read with no check and a null
            // outer list throws NullReferenceException. An empty outer list yields an empty
            // structure.
            GH_Structure<IGH_Goo> ls = new GH_Structure<IGH_Goo>();
            for (int i = 0; i < results.Count; i++)
            {
                // A null inner list is not converted; null is passed on to AppendRange for path
                // {i}.
                List<IGH_Goo> lst = results[i] == null ? null : convert(results[i]);
                ls.AppendRange(lst, new GH_Path(i));
            }
            return ls;
        }
        /// <summary>
        /// Wraps each mixed result object in its canvas type. Meshes become GH_Mesh, and the known
        /// result sets become their typed wrappers.
        /// </summary>
        internal static List<IGH_Goo> convert(List<object> results)
        {
            // Builds a new list on each call and only reads the input. A null results throws
            // NullReferenceException in the foreach. The tree overload avoids that by checking
            // each inner list first.
            List<IGH_Goo> lst = new List<IGH_Goo>();
            // Output order follows input order, but items that match no case and are not numeric
            // are dropped, so the output can be shorter than the input and its indices need not
            // line up.
            foreach (object o in results)
            {
                // Tests run top to bottom and the first match wins, so a type that derives from
                // another listed type must be tested before its base, or it gets the base's
                // wrapper.
                if(o is Rhino.Geometry.Mesh ma)
                    lst.Add(new GH_Mesh(ma));
                else if (o is ResultSet2dElements rsR2d)
                    lst.Add(new GH_ResultSet2dElements(rsR2d));
                else if (o is ResultSetNode rsN)
                    lst.Add(new GH_ResultSetNode(rsN));
                else if (o is ResultSet2dElementsPrincipalStress rsP)
                    lst.Add(new GH_ResultSetPrincipalStress(rsP));
                else if (o is ResultSet1dElements rsR1)
                    lst.Add(new GH_ResultSet1dElements(rsR1));
                else if (o is ResultSet1dElementForces rsF)
                    lst.Add(new GH_ResultSet1dElementForces(rsF));
                else if (o is ResultSetModalFreq rsM)
                    lst.Add(new GH_ResultSetModalFreqs(rsM));
                else if (o is SAPDatabaseTableResult rsT)
                    lst.Add(new GH_ResultSetDatabaseTable(rsT));
                else if (o is SAPResultsSetMaterialListByObject rsO)
                    lst.Add(new GH_ResultSetMaterialListObject(rsO));
                else if (o is SAPResultsSetMaterialListBySection rsSec)
                    lst.Add(new GH_ResultSetMaterialListBySection(rsSec));
                else if (o is SAPResultsSetMaterialListByStory rsSty)
                    lst.Add(new GH_ResultSetMaterialListByStory(rsSty));
                else if (o is SAPResultsSetCompositeBeamUtilisationSummary rsCBU)
                    lst.Add(new GH_ResultSetCompositeBeamUtilisationSummary(rsCBU));
                else if (o is ResultSetStorey rsSto)
                    lst.Add(new GH_ResultSetStorey(rsSto));
                else if (o is ResultSetDiaphragm rsDia)
                    lst.Add(new GH_ResultSetDiaphragm(rsDia));
                else if (o is SAPResultSetShearWallDesignPierResult rsSW)
                    lst.Add(new GH_ResultSetShearWallDesignSummary(rsSW));
                else if (o is ResultBaseReaction rsR)
                    lst.Add(new GH_ResultBaseReaction(rsR));
                else if (o is SAPResultsSetSteelUtilisationSummary rsUStl)
                    lst.Add(new GH_ResultSetFrameUtilisationSummary(rsUStl));
                else if (o is SAPResultsSetConcBeamUtilisationSummary rsUCnB)
                    lst.Add(new GH_ResultSetConcBeamUtilisationSummary(rsUCnB));
                else if (o is SAPResultsSetConcColumnUtilisationSummary rsUCnC)
                    lst.Add(new GH_ResultSetConcColumnUtilisationSummary(rsUCnC));
                else if (o is SAPResultsSetColdFormedUtilisationSummary rsUCF)
                    lst.Add(new GH_ResultSetFrameUtilisationSummary(rsUCF));
                else
                {
                    try
                    {
                        // For example, an int 3 becomes 3.0, and a string "2.5" becomes 2.5 under
                        // a culture whose decimal mark is a period.
                        double v = Convert.ToDouble(o);
                        // Reached only when the conversion succeeded. An InvalidCastException from
                        // an object that is not IConvertible, or a FormatException from text such
                        // as "abc", goes to the empty catch, and the item is dropped without any
                        // message.
                        lst.Add(new GH_Number(v));
                    }
                    catch(Exception)
                    {
                    }
                }
            }
            // The count equals results.Count minus the dropped items. For example, [mesh, null,
            // "x"] gives two entries, GH_Mesh and GH_Number 0.0.
            return lst;
        }
        /// <summary>
        /// Unlike the other wrappers, the parameterless form passes no initial value to the base.
        /// </summary>
        public GH_ResultsExtract() { }
        /// <summary>
        /// Stores a with no check. convert never produces this wrapper, since it has no branch for
        /// ResultsExtract.
        /// </summary>
        public GH_ResultsExtract(ResultsExtract a) : base(a) { }
        public GH_ResultsExtract(GH_ResultsExtract a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultsExtract(this); }
        /// <summary>
        /// The displayed strings name 2D derived stress, not extraction, so canvas labels for this
        /// wrapper do not contain the word Extract.
        /// </summary>
        public override string TypeDescription
        { get { return "Structural Result2dDerivedStress"; } }
        public override string TypeName { get { return "StrResult2dDerivedStress"; } }
    }
    /// <summary>
    /// Wraps the whole stored result object from StructLoads, not a single result set.
    /// </summary>
    public class GH_ResultsStore : GH_GG_Goo<ZenviNia.Structure.StructLoads.Result>
    {
        /// <summary>
        /// The default holds a new StructLoads.Result, so this wrapper starts with an object,
        /// unlike the parameterless form of GH_ResultsExtract.
        /// </summary>
        public GH_ResultsStore() : base(new ZenviNia.Structure.StructLoads.Result()) { }
        public GH_ResultsStore(ZenviNia.Structure.StructLoads.Result a) : base(a) { }
        public GH_ResultsStore(GH_ResultsStore a) : base(a.Value) { }
        public override IGH_Goo Duplicate() { return new GH_ResultsStore(this); }
        public override string TypeDescription
        { get { return "Structural Results"; } }
        public override string TypeName { get { return "StrResults"; } }
    }
}
