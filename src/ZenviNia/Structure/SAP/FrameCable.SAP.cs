/*
 * Models a structural line element (SAPFrame) and a link variant (SAPLink): end nodes, section,
 * orientation and analysis assignments, which it reads from and writes to space-separated
 * definition strings and pushes into an ETABSv1 cSapModel. Parse and ParseParts build or reuse a
 * registered frame from "Key=value" tokens, and ToString writes a similar token string back.
 * BakeToModel first makes sure both end points exist in the model, then adds or replaces the frame
 * object, then applies local axes, releases, limits, offsets, insertion point, GUID, spring,
 * design procedure, output stations and modifiers in that order. A static section name and id pair
 * is shared by every instance as a one-entry lookup cache.
 */
using ETABSv1;
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino;
using Rhino.Geometry;
using Rhino.Display;
using Rhino.Render;
using ZenviNia.Ifc;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;


namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// An analysis frame between two registry nodes (mNodes[0] and mNodes[1]). It carries optional
    /// assignments; a null or NaN value means that assignment is not sent to the model during
    /// BakeToModel.
    /// </summary>
    public class SAPFrame : SAPElem, IStructBeam
    {
        /// <summary>
        /// Holds auto-mesh settings that setAtts copies from the element attributes; ToString gives
        /// a one-line text form.
        /// </summary>
        public class AutoMesh
        {
            public bool Active = true;
            internal bool MeshAtPoints = true;
            internal bool MeshAtLines = true;
            internal int SegmentCount = 3;
            internal double MaxLength;

            public AutoMesh()
            {

            }
            /// <summary>
            /// Sets every setting except Active, which keeps its default of true.
            /// </summary>
            public AutoMesh(bool atPoints, bool atLines, int numSegs, double maxLength)
            {
                this.MeshAtPoints = atPoints;
                this.MeshAtLines = atLines;
                this.SegmentCount = numSegs;
                this.MaxLength = maxLength;
            }
            public override string ToString()
            {
                // Booleans print as True or False, and MaxLength is formatted with ggBasic.niDOT.
                return "AUTOMESH Active " + Active.ToString() + " atPoints " + MeshAtPoints.ToString() + " atLines " + MeshAtLines.ToString() +
                    " numSegs " + SegmentCount.ToString() + " maxLength " + MaxLength.ToString(ggBasic.niDOT);
            }
        }
        /// <summary>
        /// Static value computed once when the type is initialised.
        /// </summary>
        internal static double CosOneDegree = Math.Cos(0.017453292519943295);
        internal static string DefaultFrameLabel = "3D Truss";
        internal static string DefaultLoadCase = "Space Truss";
        internal static string DefaultStorey = "CABLE";
        /// <summary>
        /// This name and the id below form a one-entry cache shared by all frames and links. Parse,
        /// ToString and ResolveSectionName always update the two together, so the name belongs to
        /// the id.
        /// </summary>
        private static string cachedSectionName = "";
        private static int cachedSectionId = 0;
        public AutoMesh mAutoMesh = null;
        internal bool TransformFrameStiff = false;
        internal DESIGNPROCEDURE DesignProcedure = DESIGNPROCEDURE.Default;
        internal StationsFrame FrameStations = null;
        internal ZenviNia.Structure.Props.StructPropSec.Section_Analysis PropertyModifiers = null;
        internal SAPFrameEndLengthOffsets EndOffsets = null;
        internal SAPLineSpring LineSpring = null;
        /// <summary>
        /// ToString only writes whether this point is valid, never its coordinates.
        /// </summary>
        internal Point3d InsertionPoint = Point3d.Unset;
        public string Label = "";
        public string Storey = "";
        internal List<SAPHingeAssign> HingeAssignments = new List<SAPHingeAssign>();
        /// <summary>
        /// NaN means no limit. BakeToModel sends each limit only when it is defined, and scales it
        /// by forceScale.
        /// </summary>
        internal double TensionLimit = double.NaN, CompressionLimit = double.NaN;
        internal List<SAPFrameLateralBracing> LateralBracings = new List<SAPFrameLateralBracing>();
        /// <summary>
        /// Element-based constructors fold any orientation node into OrientAngle straight away.
        /// </summary>
        internal SAPFrame(IStructElement sb) : base(sb)
        {
            AdjustRotation();
        }
        internal SAPFrame(IStructBeam sb) : base(sb)
        {
            AdjustRotation();
        }
        /// <summary>
        /// Unlike the other constructors, this one does not call AdjustRotation.
        /// </summary>
        public SAPFrame() : base()
        {
        }
        internal SAPFrame(int ID, int matID, int nodeA, int nodeB) : base(ID, matID, new int[] { nodeA, nodeB })
        {
            AdjustRotation();
        }
        /// <summary>
        /// Within 5 degrees of vertical, either way up (the IFC export's rule for columns).
        /// </summary>
        internal bool isColumn()
        {
            // A missing centreline counts as not a column. IsParallelTo returns 1 or -1 for either
            // direction along Z and 0 otherwise, so any nonzero result passes.
            Curve c = getCentLine();
            return c != null && (c.PointAtEnd - c.PointAtStart).IsParallelTo(Vector3d.ZAxis, 0.08726646259971647) != 0;
        }
        internal static SAPFrame CreateDefault(int id)
        {
            // Uses the same material and node arguments that ParseParts starts from before it
            // reads tokens.
            return new SAPFrame(id, -1, -2, -3);
        }
        private void AdjustRotation()
        {
            // mOrientNode is folded into OrientAngle as an angle in degrees and then cleared, so a second call
            // does nothing.
            int count = mOrientNode;
            // Only a positive mOrientNode is converted. Zero or negative values leave OrientAngle
            // as it is.
            if (count > 0)
            {
                // ss has no mOrientNode value and se carries the current one. The angle between their
                // orientation planes is the rotation that mOrientNode adds.
                SAPFrame ss = new SAPFrame(0, 0, NodeA, NodeB), se = new SAPFrame(0, 0, NodeA, NodeB) { mOrientNode = mOrientNode };
                Plane plan = ss.OrientationPlane(), plane = se.OrientationPlane();
                // The angle is converted with RADIANS_TO_DEGREES and added to the existing
                // OrientAngle, so a rotation that was set earlier is kept.
                double dAngle = ZenviNia.Geometry.BasicOpenNurbs.calcAngleBetweenVectors(plane.XAxis, plan.YAxis, plane.YAxis);
                OrientAngle += dAngle * ggBasic.RADIANS_TO_DEGREES;
                mOrientNode = 0;
            }
        }
    
        internal static SAPFrame Parse(string strDef, StructureAnalysisModel sm)
        {
            // Splits the definition on spaces and hands the tokens to ParseParts.
            return ParseParts(DefinitionTokenizer.cns(strDef, ' '), sm);
        }
        internal static SAPFrame ParseParts(List<string> list, StructureAnalysisModel sm)
        {
            int count = list.Count, count2 = list.Count, i = 1;
            // An empty token list, or a first token without the case-insensitive "Frame=" prefix,
            // yields null.
            if (count2 < 1)
                return null;
            string s1 = "Frame=";
            bool bStartWithFrame = list[0].StartsWith(s1, true, System.Globalization.CultureInfo.CurrentCulture);
            if (!bStartWithFrame)
                return null;
            int frameID;
            // Substring(6) drops "Frame=". For example, "Frame=12" gives ID 12 and Name "12".
            // "Frame=B3" keeps Name "B3" and takes its ID from Elements2.maxIndex(1).
            if (!int.TryParse(list[0].Substring(6), out frameID))
                frameID = sm.ModelRegistry.Elements2.maxIndex(1);
            SAPFrame SAP_Frame = new SAPFrame(frameID, -1, -2, -3);
            SAP_Frame.Name = list[0].Substring(6);
            // If establishByID returns an existing SAPFrame, that instance is filled in and the
            // new one, with its Name, is discarded. Otherwise the new frame is added to the
            // registry.
            SAPElem ss = sm.ModelRegistry.Elements2.establishByID(frameID, SAP_Frame) as SAPElem;
            if (ss is SAPFrame)
                SAP_Frame = (SAPFrame)ss;
            else
                sm.ModelRegistry.addElement(SAP_Frame);
            string line;
            int nodeIDA;
            i = 1;
            // In one pass the prefixes are tested in the fixed order FrameSect, JointA, Section,
            // ANG. A match advances i so the next test sees the following token. The increment at
            // the end of the pass steps past the last token examined. Unknown tokens, such as
            // Label, are passed over.
            while (i < count)
            {
                if (list[i].StartsWith("FrameSect=", true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    line = list[i].Substring(10);
                    FrameSection nodeA = null;
                    // A numeric value is accepted only if the node with that index has a name
                    // ending in the same digits. For example, "FrameSect=7" keeps node 7 named
                    // "N7" but not one named "N8". Otherwise the value is resolved by name.
                    if (int.TryParse(line, out nodeIDA))
                    {
                        nodeA = sm.ModelRegistry.Nodes[nodeIDA];
                        if (!nodeA.Name.EndsWith(nodeIDA.ToString()))
                            nodeA = null;
                    }
                    if (nodeA == null)
                        nodeA = sm.ModelRegistry.Nodes.establishByName(line);
                    // If no node is resolved, mNodes[0] keeps its earlier value.
                    if (nodeA != null)
                        SAP_Frame.mNodes[0] = nodeA.ID;
                    i++;
                    // Returning here stops the next prefix test from indexing past the last token.
                    if (i >= count)
                        return SAP_Frame;
                }
                if (list[i].StartsWith("JointA=", true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    line = list[i].Substring(7);
                    FrameSection nodeB = null;
                    if (int.TryParse(line, out nodeIDA))
                    {
                        nodeB = sm.ModelRegistry.Nodes[nodeIDA];
                        if (!nodeB.Name.EndsWith(nodeIDA.ToString()))
                            nodeB = null;
                    }
                    if (nodeB == null)
                        nodeB = sm.ModelRegistry.Nodes.establishByName(line);
                    if (nodeB != null)
                        SAP_Frame.mNodes[1] = nodeB.ID;
                    i++;
                    if (i >= count)
                        return SAP_Frame;
                }
                if (list[i].StartsWith("Section=", true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    string sectionName = list[i].Substring(8);
                    // The comparison ignores case. A hit reuses the cached id without a registry
                    // lookup.
                    if (string.Compare(sectionName, cachedSectionName, true) == 0)
                        SAP_Frame.mPropID = cachedSectionId;
                    else
                    {
                        ZenviNia.Structure.Props.StructPropSec ss1 = sm.ModelRegistry.Sections.getByName(sectionName);
                        // On a miss, a section that is found refreshes the cache. One that is not
                        // found only prints a message, and mPropID stays unchanged.
                        if (ss1 != null)
                        {
                            SAP_Frame.mPropID = ss1.ID;
                            cachedSectionId = ss1.ID;
                            cachedSectionName = ss1.Name;
                        }
                        else
                            ggBasic.printMessage("Failed to identify Section " + sectionName + " for Frame " + SAP_Frame.ID.ToString());
                    }
                    i++;
                    if (i >= count)
                        return SAP_Frame;
                }
                if (list[i].StartsWith("ANG=", true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    // double.Parse throws on text it cannot read as a number, and that exception
                    // is not caught here.
                    SAP_Frame.OrientAngle = double.Parse(list[i].Substring(4), ggBasic.ni);
                }
                i++;
            }
            return SAP_Frame;
        }
        public override string ToString()
        {
            // Both "FrameSect" and "JointA" are written from mNodes, which BakeToModel uses as the
            // two end nodes. The "SECTION=" key differs in case from the "Section=" prefix that
            // parsing compares, though that comparison ignores case.
            string strDef = "Frame=" + ID.ToString() + " FrameSect=" + mNodes[0].ToString() + " JointA=" + mNodes[1].ToString() + 
                " OrientationPlane=" + (InsertionPoint.IsValid ? "VALID" : " UNSET") + " ANG=" + OrientAngle.ToString(ggBasic.niDOT);
            // A frame with no section (mPropID <= 0) writes no SECTION token.
            if (mPropID > 0)
            {
                // A hit on the cached id reuses the stored full name, with the prefix stripped
                // here as for a name looked up.
                if (mPropID == cachedSectionId)
                    strDef += " SECTION=" + cachedSectionName.Replace(fensaNo.SAP_SECTION + fensaNo.SAP_MEMBER + " / " + fensaNo.SAP_SECTION + " / ", "");
                else if (ProjectContext.ModelRegistry.Sections[mPropID] is ZenviNia.Structure.Props.StructPropSec ss)
                {
                    strDef += " SECTION=" + ss.Name.Replace(fensaNo.SAP_SECTION + fensaNo.SAP_MEMBER + " / " + fensaNo.SAP_SECTION + " / ", "");
                    // The cache keeps the full name, as ResolveSectionName and Parse store it.
                    cachedSectionName = ss.Name;
                    cachedSectionId = mPropID;
                }
            }
            // ParseParts has no Label or OrientationPlane branch, so these tokens are not read
            // back.
            strDef += " Label=" + UniqueName;
            return strDef;
        }

        internal string ToIdentityString()
        {
            // Writes a tab-separated ASSIGN line, with PROPSTART and PROPEND taken from the two
            // node ids.
            return "ASSIGN\tFRAME_WEB_TAPER\tFRAME=" + ID.ToString() + "\tPROPSTART=" + mNodes[0].ToString() + "\tPROPEND=" + mNodes[1].ToString() + fensaNo.STRING_GLOBAL;
        }
        internal string GetRotationString()
        {
            // Only an angle of exactly zero gives an empty string. The angle here is formatted
            // with ggBasic.ni, while ToString uses niDOT.
            if (OrientAngle != 0)
                return "ASSIGN\tFRAME_LOCAL_AXES\tFRAME=" + ID.ToString() + "\tANG=" + OrientAngle.ToString(ggBasic.ni);
            return "";
        }
        internal string GetSectionDescription()
        {
            // mPropID <= 0 means no section is assigned, and null is returned instead of a line.
            if (mPropID > 0)
            {
                string ss = "ASSIGN\tFRAME_SECTION\tFRAME=" + ID.ToString();
                string sectionName = ResolveSectionName();
                // If the name resolves empty, the line is returned without a PROP field.
                if (!string.IsNullOrEmpty(sectionName))
                    ss += "\tPROP=" + sectionName + fensaNo.STRING_GLOBAL;
                return ss;
            }
            return null;
        }
        internal string ResolveSectionName()
        {
            // Returns the full registry name, without the prefix stripping that ToString applies.
            if (mPropID == cachedSectionId)
                return cachedSectionName;
            ZenviNia.Structure.Props.StructPropSec ss = ProjectContext.ModelRegistry.Sections[mPropID];
            if (ss != null)
            {
                cachedSectionName = ss.Name;
                cachedSectionId = mPropID;
                return ss.Name;
            }
            return "";
        }
        internal virtual bool AssignToGroup(cSapModel model, string group)
        {
            // Flagged frames report success even when the group call returns nonzero.
            int ret = model.FrameObj.SetGroupAssign(Name, group, false, StructObj.DefaultItemType);
            if (ret == 0 || Flagged)
                return true;
            ggBasic.printMessage("Failed to add Frame " + group + " to group " + Name);
            return false;
        }

        internal override bool BakeToModel(cSapModel model, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factor)
        {
            cFrameObj fo = model.FrameObj;
            // Lengths are multiplied by lengthScale and forces by forceScale. For example, an end
            // offset of 0.2 with lengthScale 1000 is sent as 200.
            double scaleLength = options.lengthScale, scaleForce = options.forceScale;
            string name = Name, nodeAID = "", nodeBID = "";
            ZenviNia.Structure.Props.StructPropSec sec = ProjectContext.ModelRegistry.Sections[mPropID];
            // If the model has no section for mPropID, the frame uses SAPSect.DefaultSection.
            string sectScale = SAPSect.DefaultSection;
            if (sec != null)
                sectScale = sec.Name;
            FrameSection nodeA = ProjectContext.ModelRegistry.Nodes[mNodes[0]], nodeB = ProjectContext.ModelRegistry.Nodes[mNodes[1]];
            bool bByGUID = true;
            // A nonzero return from GetSpecialPoint makes the node write itself into the model
            // first, so that AddByPoint can refer to it by name.
            if (model.PointObj.GetSpecialPoint(nodeA.Name, ref bByGUID) != 0)
                nodeA.ApplyToModel(model, null, null, scaleLength, scaleForce);
            if (model.PointObj.GetSpecialPoint(nodeB.Name, ref bByGUID) != 0)
                nodeB.ApplyToModel(model, null, null, scaleLength, scaleForce);
            // A Flagged frame already exists in the model. It is renamed from mOldName if that value is
            // set, and it is re-added only when its end points no longer match.
            if (Flagged)
            {
                if (!string.IsNullOrEmpty(mOldName))
                    fo.ChangeName(mOldName, Name);
                // If the points cannot be read, the bake stops with false before any other
                // assignment is made.
                if (fo.GetPoints(Name, ref nodeAID, ref nodeBID) != 0)
                {
                    ggBasic.printMessage("Failed to return points for Frame " + name);
                    return false;
                }
                if (string.Compare(nodeAID, nodeA.Name, true) != 0 || string.Compare(nodeBID, nodeB.Name, true) != 0)
                {
                    // The old frame gives way to one on the points named in the comparison above.
                    fo.Delete(Name, StructObj.DefaultItemType);
                    // AddByPoint may return a different name through the ref argument, and that
                    // name is used from here on.
                    if (fo.AddByPoint(nodeA.Name, nodeB.Name, ref name, sectScale, name) != 0)
                    {
                        ggBasic.printMessage("Failed to add new Frame " + name);
                        return false;
                    }
                }
                // The section is set again on every Flagged bake, even when the end points are
                // unchanged.
                fo.SetSection(name, sectScale, StructObj.DefaultItemType);
            }
            else
            {
                if (fo.AddByPoint(nodeA.Name, nodeB.Name, ref name, sectScale, name) != 0)
                {
                    ggBasic.printMessage("Failed to add new Frame " + name);
                    return false;
                }     
            }
            // Later calls use either name or Name; after this line both hold the model's name.
            Name = name;
            // Local axes are set when mOrientVector is valid or when the angle exceeds 0.01 degrees, so tiny
            // rotations are ignored.
            if (mOrientVector.IsValid || Math.Abs(OrientAngle) > 0.01)
                fo.SetLocalAxes(name, OrientAngle, StructObj.DefaultItemType);
            // Releases are written only when the model's current pattern differs from this
            // frame's, and only if that pattern could be read.
            if (mReleases != null)
            {
                StructElementRelease releaseA = mReleases[0], releaseB = mReleases[1];
                bool[] Ip = new bool[] { false, false, false, false, false, false }, Jp = new bool[] { false, false, false, false, false, false },
                        I = new bool[] { releaseA.x, releaseA.y, releaseA.z, releaseA.xx, releaseA.yy, releaseA.zz },
                        J = new bool[] { releaseB.x, releaseB.y, releaseB.z, releaseB.xx, releaseB.yy, releaseB.zz };
                double[] Is = new double[6], Js = new double[6];
                if (fo.GetReleases(Name, ref Ip, ref Jp, ref Is, ref Js) == 0)
                {
                    if (Ip[0] != I[0] || Ip[1] != I[1] || Ip[2] != I[2] || Ip[3] != I[3] || Ip[4] != I[4] || Ip[5] != I[5]
                        || Jp[0] != J[0] || Jp[1] != J[1] || Jp[2] != J[2] || Jp[3] != J[3] || Jp[4] != J[4] || Jp[5] != J[5])
                    {
                        bool bFixed = !releaseA.x && !releaseB.x && releaseA.y && releaseB.y && releaseA.z && releaseB.z && releaseA.xx && releaseB.xx && releaseA.yy && releaseB.yy && releaseA.zz && releaseB.zz;
                        if (bFixed)
                        {
                            I = new bool[] { false, false, false, true, true, true };
                            J = new bool[] { false, false, false, false, true, true };
                        }
                        // Release stiffnesses are taken from getStiffness and are not scaled.
                        Is = releaseA.getStiffness();
                        Js = releaseB.getStiffness();
                        if (fo.SetReleases(Name, ref I, ref J, ref Is, ref Js, StructObj.DefaultItemType) != 0)
                            ggBasic.printMessage("Failed to set Releases for Frame " + Name);
                    }
                }
            }
            bool bMinIsDefined = !double.IsNaN(TensionLimit), bMaxIsDefined = !double.IsNaN(CompressionLimit);
            if (bMinIsDefined || bMaxIsDefined)
                fo.SetTCLimits(Name, bMinIsDefined, TensionLimit * scaleForce, bMaxIsDefined, CompressionLimit * scaleForce, StructObj.DefaultItemType);
            // Each end offset stays zero unless its vector has nonzero length. For example,
            // mOffsets[0] = (0, 0, 0.2) with lengthScale 1000 gives {0, 0, 200}.
            double[] @is = new double[3], js = new double[3];
            if (mOffsets != null)
            {
                if (mOffsets[0].Length > 0)
                    @is = new double[] { mOffsets[0].X * scaleLength, mOffsets[0].Y * scaleLength, mOffsets[0].Z * scaleLength };
                if (mOffsets[1].Length > 0)
                    js = new double[] { mOffsets[1].X * scaleLength, mOffsets[1].Y * scaleLength, mOffsets[1].Z * scaleLength };
            }
            // End length offsets are sent only when AutoOffset is false. The lengths are scaled,
            // but RigidZoneFactor is passed unchanged.
            if (EndOffsets is SAPFrameEndLengthOffsets offsets && (!offsets.AutoOffset))
                fo.SetEndLengthOffset(name, offsets.AutoOffset, offsets.Length1 * scaleLength, offsets.Length2 * scaleLength, offsets.RigidZoneFactor, StructObj.DefaultItemType);
            // A section with a non-default IP overrides the frame's CardinalPoint. The value is
            // sent plus one, so enum value 0 goes to the model as 1.
            int insertionPt = (int)CardinalPoint;
            if (sec != null && sec.IP != default(InsertPoint))
                insertionPt = (int)SAPSect.CardinalFromInsertPoint(sec.IP);
            try {
                // Model version 21 and later use SetInsertionPoint_1, which takes an extra flag.
                // An exception from either call only prints a message, and the bake continues.
                if (factor.modelVersion >= 21)
                    fo.SetInsertionPoint_1(name, insertionPt + 1, false, false, TransformFrameStiff, ref @is, ref js, fensaNo.DEGREES_FREE, StructObj.DefaultItemType);
                else
                    fo.SetInsertionPoint(name, insertionPt + 1, false, TransformFrameStiff, ref @is, ref js, fensaNo.DEGREES_FREE, StructObj.DefaultItemType);
            } catch (Exception) {
                ggBasic.printMessage("Failed to set insertion point for Frame " + name);
            }
            System.Guid g = Guid;
            // An empty GUID is not written, so the model keeps its own.
            if (g != Guid.Empty)
                fo.SetGUID(name, g.ToString());
            int ret = 0;
            if (LineSpring != null)
            {
                SAPLineSpring spring = LineSpring;
                int num = 0;
                string[] AvailSprings = { };
                // If GetNameList fails, ret stays 0 and no spring is assigned, with no message.
                if (model.PropLineSpring.GetNameList(ref num, ref AvailSprings) == 0)
                {
                    if (AvailSprings.Contains(spring.LineName))
                        ret = fo.SetSpringAssignment(name, spring.LineName, eItemType.Objects);
                    else
                    {
                        // A spring property is created only when its name is not already listed.
                        // Translations are scaled by length squared times force, and Rotation1
                        // only by force.
                        ret = model.PropLineSpring.SetLineSpringProp(spring.LineName, spring.Translation1 * scaleLength * scaleLength * scaleForce, spring.Translation2 * scaleLength * scaleLength * scaleForce
                            , spring.Translation3 * scaleLength * scaleLength * scaleForce, spring.Rotation1 * scaleForce, (int)spring.Nonlinear2Type, (int)spring.Nonlinear3Type, 0, spring.Notes, "");
                        if (ret == 0)
                            ret = fo.SetSpringAssignment(name, spring.LineName, eItemType.Objects);
                    }
                }
                if (ret != 0)
                    ggBasic.printMessage("Failed to set Line Spring for Frame " + Name);
            }
            if (DesignProcedure != DESIGNPROCEDURE.Default)
            {
                // DesignProcedureIndices maps the enum to the model's index. Default makes no
                // call.
                int design = SAPElem.DesignProcedureIndices[(int)DesignProcedure];
                fo.SetDesignProcedure(name, design, StructObj.DefaultItemType);
            }
            // A NaN MaxSpacing sends 2 with 0.5. Otherwise it sends 1 with the spacing scaled by
            // lengthScale. Both location flags are negated before being sent.
            if (FrameStations != null)
                fo.SetOutputStations(name, double.IsNaN(FrameStations.MaxSpacing) ? 2 : 1, double.IsNaN(FrameStations.MaxSpacing) ? 0.5 : FrameStations.MaxSpacing * scaleLength, FrameStations.MinStations,
                        !FrameStations.IntersectionsWithOtherElements, !FrameStations.ConcentratedLoadLocations, StructObj.DefaultItemType);
            SAPSect.Section_Analysis section = PropertyModifiers;
            if (section != null)
            {
                // The eight modifiers go in the order area, K1, K2, J, I11, I22, M, W.
                double[] arSetValue = { section.mA, section.mK1, section.mK2, section.mJ, section.mI11, section.mI22, section.mM, section.mW };
                fo.SetModifiers(name, ref arSetValue, eItemType.Objects);
            }
            // Only failures to add the frame or read its points return false. Later call failures
            // are at most printed.
            return true;
        }
        /// <summary>
        /// Maps the frame's CardinalPoint through SAPSect.IfcFromCardinal.
        /// </summary>
        internal override IfcCardinalPointReference IfcCardinalPoint { get { return (IfcCardinalPointReference)SAPSect.IfcFromCardinal(CardinalPoint); } }
        /// <summary>
        /// Scalar assignments replace earlier values, but bracings and hinges are appended, so
        /// repeated calls add to those lists.
        /// </summary>
        internal override void setAtts(StructElem.StructCurveElemAtts s)
        {
            base.setAtts(s);
            mAutoMesh = s.mAutoMesh;
            LineSpring = s.mLineSpring;
            TransformFrameStiff = s.mTransformFrameStiff;
            DesignProcedure = s.mDesignProcedure;
            PropertyModifiers = s.mPropertyModifier;
            LateralBracings.AddRange(s.mBracing);
            EndOffsets = s.mEndOffsets;
            FrameStations = s.mFrameStations;
            TensionLimit = s.TensionLimit;
            CompressionLimit = s.CompressionLimit;
            HingeAssignments.AddRange(s.mHingeAssignments);
        }
    
        /// <summary>
        /// Returns the full section name through the shared cache.
        /// </summary>
        public string AnalysisSection { get { return ResolveSectionName(); } }
        

        public StructNode PointA()
        {
            // Gives null when ProjectContext is null.
            return ProjectContext?.ModelRegistry.Nodes[NodeA];
        }
        public StructNode PointB()
        {
            return ProjectContext?.ModelRegistry.Nodes[NodeB];
        }
    }
    /// <summary>
    /// A link element that keeps the frame's data and text form, but is added to the model through
    /// LinkObj. A missing second node makes it a zero-length link at node A.
    /// </summary>
    public class SAPLink : SAPFrame
    {
        public SAPLink() : base()
        {
        }
        internal SAPLink(int ID, int matID, int nodeA, int nodeB) : base(ID, matID, nodeA, nodeB) { }

        internal override bool AssignToGroup(ETABSv1.cSapModel model, string group)
        {
            // Like the frame version, but through LinkObj. Flagged links also report success when
            // the call fails.
            int ret = model.LinkObj.SetGroupAssign(Name, group, false, StructObj.DefaultItemType);
            if (ret == 0 || Flagged)
                return true;
            ggBasic.printMessage("Failed to add Link " + group + " to group " + Name);
            return false;
        }
        /// <summary>
        /// Unlike the frame bake, this always adds a new object, and it sends no releases, limits,
        /// offsets, springs, stations or modifiers.
        /// </summary>
        internal override bool BakeToModel(ETABSv1.cSapModel model, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factor)
        {
            double scaleLength = options.lengthScale, scaleForce = options.forceScale;
            string name = Name;
            ZenviNia.Structure.Props.StructPropSec sec = ProjectContext.ModelRegistry.Sections[mPropID];
            string sectScale = SAPSect.DefaultSection;
            if (sec != null)
                sectScale = sec.Name;
            FrameSection nodeA = ProjectContext.ModelRegistry.Nodes[mNodes[0]], nodeB = ProjectContext.ModelRegistry.Nodes[mNodes[1]];
            bool bByGUID = true;
            if (model.PointObj.GetSpecialPoint(nodeA.Name, ref bByGUID) != 0)
                nodeA.ApplyToModel(model, null, null, scaleLength, scaleForce);
            bool bZeroLength = false;
            // A null second node makes AddByPoint receive node A twice, with the zero-length flag
            // set.
            if (nodeB == null)
                bZeroLength = true;
            else if (model.PointObj.GetSpecialPoint(nodeB.Name, ref bByGUID) != 0)
                nodeB.ApplyToModel(model, null, null, scaleLength, scaleForce);
            if (model.LinkObj.AddByPoint(nodeA.Name, bZeroLength ? nodeA.Name : nodeB.Name, ref name, bZeroLength, sectScale, name) != 0)
            {
                ggBasic.printMessage("Failed to add new Link " + name);
                return false;
            }
            Name = name;
            Vector3d x = mOrientVector;
            // A valid mOrientVector on a link with length sets advanced local axes from that
            // vector. Otherwise an angle above 0.001 degrees is applied, a smaller threshold than
            // the frame's 0.01.
            if (!bZeroLength && x.IsValid)
            {
                int[] iLinkPropTypes = new int[2];
                string[] szLinkPropNames = new string[2];
                double[] adLocalDirVector = new double[] { x.X, x.Y, x.Z };
                model.LinkObj.SetLocalAxesAdvanced(name, true, 3, "ALL", ref iLinkPropTypes, ref szLinkPropNames, ref adLocalDirVector,
                    12, 3, "ALL", ref iLinkPropTypes, ref szLinkPropNames, ref adLocalDirVector, StructObj.DefaultItemType);
            } else if(Math.Abs(OrientAngle) > 0.001)
                model.LinkObj.SetLocalAxes(name, OrientAngle, StructObj.DefaultItemType);

            if (Guid != Guid.Empty)
                model.LinkObj.SetGUID(name, Guid.ToString());
            return true;
        }
        /// <summary>
        /// Returns the element ID whatever the document.
        /// </summary>
        internal override int GetIdentifier(RhinoDoc doc)
        {
            return ID;
        }
        public override string ToString()
        {
            // "LLINK" and "JointI" are written from mNodes, as in the frame format.
            string strDef = "Link=" + ID.ToString() + " LLINK=" + mNodes[0].ToString() + " JointI=" + mNodes[1].ToString() +
                         " ANG=" + OrientAngle.ToString(ggBasic.ni);
            // Writes SECTION only when the section exists, stripping the link prefix rather than
            // the member prefix. The shared cache is not used or updated.
            if (ProjectContext.ModelRegistry.Sections[mPropID] is ZenviNia.Structure.Props.StructPropSec ss)
                strDef += " SECTION=" + ss.Name.Replace(fensaNo.SAP_SECTION + fensaNo.SAP_LINK + " / " + fensaNo.SAP_SECTION + " / ", "");
            return strDef;
        }

        internal override IfcStructuralCurveMemberTypeEnum getIfcStructCurveType(ref string type)
        {
            // Reports the member type as USERDEFINED, with SYMBOLIC_LINK as its type text.
            type = fensaNo.SYMBOLIC_LINK;
            return IfcStructuralCurveMemberTypeEnum.USERDEFINED;
        }
    }
}
