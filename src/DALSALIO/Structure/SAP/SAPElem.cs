using System;
using System.Collections.Generic;
using ZenviNia.Structure.Elements;
using ZenviNia.IFC;
using Rhino.Geometry;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Derived from StructElem to store SAP2000-specific attributes for import/export functionality.
    /// </summary>
    public class SAPElem : StructElem {

        //##############################################################

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SAPElem() : base()
        {       
        }

        /// <summary>
        /// Copy constructor for generic elements.
        /// </summary>
        /// <param name="e"></param>
        internal SAPElem(IStructElement e) : base(e) { }

        /// <summary>
        /// Contructor with range assignment for 
        /// SAP to/from GSA converter.
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="group"></param>
        /// <param name="nodes"></param>
        internal SAPElem(int groupID, int group, int[] nodes) : base(groupID, group, nodes) {}

        //##############################################################
        
        /// <summary>
        /// Importer for SAP *.s2k text file.
        /// </summary>
        /// <param name="strDef"></param>
        /// <returns></returns>
        internal static SAPElem Parse(string strDef) {
            // The text is split into fields by the shared model text tools before the field parser
            // runs.
            string[] strs = StructModelBase.TextTools.splitFields(strDef);

            return parseFields(strs);
        }

        /// <summary>
        /// Importer for SAP *.s2k text file.
        /// </summary>
        /// <param name="strDef"></param>
        /// <returns></returns>
        internal static SAPElem parseFields(string[] strDef) {
            // At least two fields are needed before anything is parsed; fewer yields null.
            if (strDef.GetUpperBound(0) >= 1) {
                    // This calls the same method with the same array, so any input with two or
                    // more fields recurses without end.
                    SAPElem strCobj = parseFields(strDef);
                    if(strCobj != null) return strCobj;
            }
            return null;
        }
        internal bool mSilent = false;
    }

    /// <summary>
    /// SAPArea class mirrors the parts related to the area object
    /// in the SAP2000 API model.
    /// </summary>
    public class SAPArea : SAPElem, IStructFiniteElement
    {
        //##############################################################
        /// <summary>
        /// Copy constructor for generic surfaces.
        /// </summary>
        /// <param name="s"></param>
        internal SAPArea(IStructFiniteElement s) : base(s) {
            elemType = ELEMTYPE.AREA;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SAPArea() : base() {
            elemType = ELEMTYPE.AREA;
            // Four slots allow a quad surface to be built on its own; the parser can replace the
            // array when a hole count is given.
            mNodes = new int[4];  // allow stand-alone building of surface elements
        }

        /// <summary>
        /// Contructor with range assignment for 
        /// SAP to/from GSA converter.
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="group"></param>
        /// <param name="nodes"></param>
        internal SAPArea(int groupID, int group, int[] nodes)
            : base(groupID, group, nodes) {
                elemType = ELEMTYPE.AREA;
                // The node count is taken from the array passed in, so a triangle built here
                // reports three nodes.
                mElemnodes = nodes.Length;

        }   // end of constructor for range assignment

        //##############################################################

        /// <summary>
        /// Importer for SAP *.s2k text file.
        /// </summary>
        /// <param name="strDef"></param>
        /// <returns></returns>
        internal static SAPArea Parse(string strDef, StructModelBase mb, double scale) {

            string[] strs = StructModelBase.TextTools.splitFields(strDef);

            return parseFields(strs, mb, scale);
        } // end of Parse method for static instanciation

        /// <summary>
        /// Importer for SAP *.s2k text file.
        /// </summary>
        /// <param name="strDef"></param>
        /// <returns></returns>
        internal static SAPArea parseFields(string[] strDef, StructModelBase mb, double scale) {

            // The loop body always returns on its first pass, so f is only ever the upper bound;
            // with fewer than two fields the result is null.
            for (int f = strDef.GetUpperBound(0); f >= 1; f--) {

                // The key is matched case-insensitively under the current culture; a line without
                // the area key is not an area.
                if (!strDef[0].StartsWith(KeyArea, true, System.Globalization.CultureInfo.CurrentCulture)) return null;

                // The ID is read from the characters after the five-character key, e.g. "Area=12"
                // gives 12.
                int SAP_id = int.Parse( strDef[0].Substring(5));
                SAPArea surf = new SAPArea(SAP_id, -1, new int[4]);

                // An element with the same ID already in the model is reused and its nodes
                // overwritten, so repeated lines update one element.
                surf = (SAPArea) mb.Components.Elements.getOrAdd(SAP_id, surf);

                // Fields run from 1 up to but excluding f, so the last field is never read as a
                // joint.
                for (int n = 1; n < f; n++) {
                    // 1st field is ID.
                    if (strDef[n].StartsWith(" AllowHole", true, System.Globalization.CultureInfo.CurrentCulture)) {
                        int numN = int.Parse(strDef[n].Substring(11));
                        // The hole count resizes the node array before any joint field is read, so
                        // it must come first on the line.
                        surf.mNodes = new int[numN]; // can be more than 4
                        n++;
                        // Each matched field advances n, so several consecutive fields are
                        // consumed in one pass in the fixed order hole count, Joint1 to Joint4.
                        if (n > f) break;
                    }
                    if (strDef[n].StartsWith(" Joint1=", true, System.Globalization.CultureInfo.CurrentCulture)) {
                        // The substring starts at index 8, directly after the "=" of the
                        // eight-character " Joint1=" prefix; int.Parse throws on a bad number.
                        surf.mNodes[0] = int.Parse(strDef[n].Substring(8));
                        n++;
                        if (n > f) break;
                    }
                    if (strDef[n].StartsWith(" Joint2=", true, System.Globalization.CultureInfo.CurrentCulture)) {
                        surf.mNodes[1] = int.Parse(strDef[n].Substring(8));
                        n++;
                        if (n > f) break;
                    }
                    if (strDef[n].StartsWith(" Joint3=", true, System.Globalization.CultureInfo.CurrentCulture)) {
                        surf.mNodes[2] = int.Parse(strDef[n].Substring(8));
                        n++;
                        if (n > f) break;
                    }
                    if (strDef[n].StartsWith(" Joint4=", true, System.Globalization.CultureInfo.CurrentCulture)) {
                        surf.mNodes[3] = int.Parse(strDef[n].Substring(8));
                        n++;
                        if (n > f) break;
                    }
                }
                return surf;
            }
            return null;
        }

        /// <summary>
        /// Explicit exporter to text.
        /// </summary>
        /// <returns></returns>
        public override string ToString() {

            // GetUpperBound plus one equals the array length, e.g. 4 for a quad.
            int lineNumMax = mNodes.GetUpperBound(0) + 1;
            string strOut = KeyArea + mID + " AllowHole=" + lineNumMax;

            for (int iLine = 1; iLine <= lineNumMax; iLine++)
            {
                // Joints are numbered from 1 in the text while the array is indexed from 0.
                strOut += " Joint" + iLine + "=" + mNodes[iLine - 1];
            }
            return strOut;
        }

        /// <summary>
        /// populator for a SAP2000 model
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        internal override bool updateCOM(ETABSv1.cSapModel model, double scaleFac) {

            SAPAreaProp prop = mModel.Components.AreaProps[mPropID];
            // Property name "1" is used when no property is found under mPropID.
            string propName = "1";
            if (prop != null) propName = prop.mName;

            int numNodes = mNodes.Length;
            string[] nodeNames = new string[numNodes];
            for (int nn = 0; nn < numNodes; nn++) {
                StructNode node = mModel.Components.Nodes[mNodes[nn]];
                // Node names are gathered in the same order as mNodes, which gives the corner
                // order passed to the API.
                nodeNames.SetValue(node.mName, nn);
            }

            int sap = 0;
            // Both branches make the same call, so mSilent has no effect here.
            if (mSilent) sap = model.AreaObj.AddByPoint(numNodes, ref nodeNames, ref mName, propName, mName);
            else sap = model.AreaObj.AddByPoint(numNodes, ref nodeNames, ref mName, propName, mName);

            // A nonzero API result is only reported; the method still returns true.
            if (sap!=0) {    // if surface property assignment failed
                ZenviNia.ggBasic.printMessage("SAP2K error occured in surface " 
                    + mName);
            }
            return true;
        }


        /// <summary>
        /// Assigns the area element to a "SAP2000 group"
        /// </summary>
        /// <param name="model"></param>
        /// <param name="groupSAP">assigning ETABS/SAP2K group</param>
        /// <returns></returns>
        internal bool setGroup(ETABSv1.cSapModel model, string groupSAP) {

            // A zero result from the API means success.
            int n = model.AreaObj.SetGroupAssign(mName, groupSAP, false, StructObj.mObjectItem);
            if (n == 0) return true;
            // In silent mode a failed assignment is reported as success and prints nothing.
            if (mSilent) return true;
            ZenviNia.ggBasic.printMessage("Assigning " + groupSAP + " failed for " + mName);
            return false;
        }

        /// <summary>
        /// Returns the third corner node of an area element.
        /// </summary>
        public int NodeC { get { return mNodes[2]; } }
        /// <summary>
        /// Returns the fourth corner node of an area element. Zero if a triangle.
        /// </summary>
        public int NodeD { get { return mNodes.Length <= 3 ? 0 : mNodes[3]; } }

        /// <summary>
        /// 3DM output. 
        /// </summary>
        public virtual Brep Brep {
            get {            
                Point3d vertA = mModel.Components.Nodes[NodeA].Location;
                Point3d vertB = mModel.Components.Nodes[NodeB].Location;
                Point3d vertC = mModel.Components.Nodes[NodeC].Location;
                // Rhino's absolute tolerance is scaled into model units by the CAD scale factor.
                double tol = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
                // A three-node element becomes a triangular face; any other count uses only the
                // first four nodes.
                if (this.mNodes.Length == 3)
                    return Brep.CreateFromCornerPoints(vertA, vertB, vertC, tol);

                Point3d vertD = mModel.Components.Nodes[NodeD].Location;
                return Brep.CreateFromCornerPoints(vertA, vertB, vertC, vertD, tol);
            }
        }

        /// <summary>
        /// Produces IFC file output. Surface.
        /// </summary>
        internal IfcStructuralSurfaceMember genIFC(IFC.STPModelData f, IfcProduct s, IfcStructuralAnalysisModel m)
        {
            // The same empty list is passed to both the face and the member constructors.
            List<int> data = new List<int>();
            List<IfcVertexPoint> verts = new List<IfcVertexPoint>();

            for (int f4 = 0; f4 < mNodes.Length; f4++)
            {
                verts.Add(mModel.Components.Nodes[mNodes[f4]].mIfcPoint.toVertexPoint());
            }
            IfcFace face = new IfcFace(verts, data);
            SAPAreaProp prop = mModel.Components.AreaProps[mPropID];
            // Without an area property no member is produced and null is returned, although the
            // face has already been built.
            if (prop == null) return null;
            // A positive material ID takes precedence; otherwise the material is looked up by the
            // property's material name.
            StructMaterial mat = prop.mMaterialID > 0 ?
                    mModel.Components.Materials[prop.mMaterialID] : mModel.Components.Materials.findByName(prop.Material);
            IfcMaterial mcls = mat.mIfcMaterial;
            IfcStructuralSurfaceMember member = new IfcStructuralSurfaceMember(
                m,
                face,
                IfcStructuralSurfaceTypeEnum.SHELL,
                this.mThickness,
                mcls, mID, data);
            member.Guid = mGlobalID;
            member.Name = mName;
            // The member is kept on the element so that later references can reuse it.
            this.mIfcObject = member;
            return member;
        }
        /// <summary>
        /// Key word of an area definition.
        /// </summary>
        internal static string KeyArea = "Area=";
    } // end of Surface class

    public class SAPMassSource {
        /// <summary>
        /// Element self-mass acc. to GH.
        /// </summary>
        internal bool mSelfMass = true;
        /// <summary>
        /// Other referenced load patterns acc. to GH table.
        /// </summary>
        internal System.Collections.Generic.List<string> mLoadPatterns = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Multipliers for each load pattern acc. to GH table.
        /// </summary>
        internal System.Collections.Generic.List<double> mPatternFactors = new System.Collections.Generic.List<double>();
        public SAPMassSource()
        {
        }
        /// <summary>
        /// Full constructor.
        /// </summary>
        /// <param name="selfMass"></param>
        /// <param name="patterns"></param>
        /// <param name="patternFactors"></param>
        public SAPMassSource(bool selfMass, System.Collections.Generic.List<SAPLoadPattern> patterns, 
            System.Collections.Generic.List<double> patternFactors)
        {
            // With an empty pattern list nothing is copied and mSelfMass keeps its default of
            // true, whatever selfMass says.
            if (patterns.Count > 0)
            {
                this.mSelfMass = selfMass;
                for (int i = 0; i < patterns.Count; i++)
                {
                    this.mLoadPatterns.Add(patterns[i].Name);
                    // Patterns without a matching factor get 1.0, so a short factor list is
                    // allowed.
                    this.mPatternFactors.Add((i < patternFactors.Count) ? patternFactors[i] : 1.0);
                }
            }
        }
        /// <summary>
        /// Populator for a SAP2000 model.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        internal bool updateCOM(ETABSv1.cSapModel model)
        {
            // Always returns false; nothing is written to the model.
            return false;
        }
    }
}
