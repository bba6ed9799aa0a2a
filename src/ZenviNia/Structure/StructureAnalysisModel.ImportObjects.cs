/*
 * Reads a structural model from the ETABS API in EtabsApi.SapModel and copies it into the
 * ModelRegistry collections: grid axes and lines, diaphragm constraints, nodes, frame and link
 * elements, areas, load patterns and response spectra. Lengths are scaled by the ScaleFactors
 * passed in, and every created object gets the given status. Each loader gets a name list from the
 * API, queries every name through ref-parameter calls (a return code of 0 counts as success), and
 * then calls checkMinimised on the collection it filled. Frames, links and areas find their nodes
 * by API point name, so LoadPoints must run before ImportObjects. Sections, 2D properties and pier
 * and spandrel labels must already be in the registry for their lookups to succeed. Objects whose
 * API name gives no usable numeric ID are set aside and numbered only after the directly numbered
 * objects are registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ZenviNia.Ifc;
using Rhino.Geometry;
// using ggInterface; (no such namespace in the project)
using Eto.Forms;

namespace ZenviNia.Structure
{
    /// <summary>   Structure analysis model. </summary>
    public partial class StructureAnalysisModel : StructureModel
    {
        /// <summary>
        /// Creates one grid axis and its grid lines for each Cartesian grid system the API lists;
        /// other grid system types add nothing. Returns true whatever the API calls report.
        /// </summary>
        private bool LoadGridSystems(ScaleFactors sf, StructObj.STATUS status)
        {
            double scaleFactor = sf.LengthFactor;
            int numberGridSystems = 0;
            int ngs = 0;
            string[] gridSysNames = new string[0];
            // The API replaces the empty array through the ref parameter and sets ngs to the
            // number of names, which bounds the loop below.
            EtabsApi.SapModel.GridSys.GetNameList(ref ngs, ref gridSysNames);
            numberGridSystems = ngs;
            for (int ngsIndex = 0; ngsIndex < numberGridSystems; ++ngsIndex)
            {
                string gridSystemType = "";
                string gridSystemName = gridSysNames[ngsIndex];
                EtabsApi.SapModel.GridSys.GetGridSysType(gridSystemName, ref gridSystemType);
                // The type string must equal "Cartesian" exactly; any other value skips the system
                // entirely, including its axis.
                if (gridSystemType == "Cartesian")
                {
                    double xo = 0, yo = 0, rz = 0;
                    bool isGlobalXYRZ = true;
                    string bubbleLocStoryLabel = "", XYZBubbleLocWRTStoryOrAbove = "";
                    double spacingMultiple = 0;
                    int numberMultipleLinesWithinStory = 0;
                    int numberXGridLines = 1, numberYGridLines = 1, numberRZGridsLines = 0;
                    string[] xGridIds = new string[] { }, yGridIds = new string[] { }, rzGridIds = new string[] { };
                    double[] xGridOrdinates = new double[] { }, yGridOrdinates = new double[]{};
                    double[] rzXOrigins = new double[] { }, rzYOrigins = new double[] { };
                    double[] rzArcRadii = new double[] { }, rzStartAngles = new double[] { };
                    bool[] gridIsVisible = new bool[] { };
                    bool[] yGridIsVisible = new bool[] { };
                    bool[] rzGridIsVisible = new bool[] { };
                    string[] xGridLineColor = new string[] { }, yGridLineColor = new string[] { }, rzGridLineColor = new string[] { };
                    // Every ref argument is filled by this call, so the initial values above are
                    // only placeholders for the ref syntax.
                    EtabsApi.SapModel.GridSys.GetGridSysCartesian(gridSystemName, ref xo, ref yo, ref rz, ref isGlobalXYRZ, ref bubbleLocStoryLabel , ref XYZBubbleLocWRTStoryOrAbove, ref spacingMultiple , ref numberMultipleLinesWithinStory, ref numberXGridLines, ref xGridIds, ref xGridOrdinates , ref gridIsVisible , ref xGridLineColor , ref numberYGridLines, ref yGridIds, ref yGridOrdinates, ref yGridIsVisible, ref yGridLineColor, ref  numberRZGridsLines , ref rzGridIds, ref rzXOrigins , ref rzYOrigins, ref rzArcRadii, ref rzStartAngles, ref rzGridIsVisible , ref rzGridLineColor);
                    // The plane sits at the scaled origin at z 0 and is rotated by rz degrees
                    // about Z; for example rz 90 gives π/2, so the plane's X axis points along
                    // global Y.
                    Plane p = new Plane(new Point3d(xo * scaleFactor, yo * scaleFactor, 0), Vector3d.ZAxis);
                    p.Rotate(rz * Math.PI / 180.0, p.ZAxis);
                    // Sorted copies serve only to find the extents; the unsorted API arrays keep
                    // each ordinate paired with its ID by index.
                    List<double> listXLines = new List<double>(xGridOrdinates.ToList());
                    List<double> listYLines = new List<double>(yGridOrdinates.ToList());
                    listXLines.Sort(); listYLines.Sort();
                    // Extents trace: Y ordinates {0, 6, 12} with LengthFactor 1000 give minYGrid 0
                    // and maxYGrid 12000, so each X line runs from 0 to 12000 along the plane's Y
                    // axis. A single ordinate {4} gives min 4000 and max 10 × 1000 = 10000. No
                    // ordinates give min 1 (unscaled) and max 10000.
                    double minYGrid = listYLines.Count > 0 ? listYLines[0] * scaleFactor : 1;
                    double maxYGrid = listYLines.Count > 1 ? listYLines.Last() * scaleFactor : 10 * scaleFactor;
                    double minXGrid = listXLines.Count > 0 ? listXLines[0] * scaleFactor : 1;
                    double maxXGrid = listXLines.Count > 1 ? listXLines.Last() * scaleFactor : 10 * scaleFactor;

                    BuildingStory bsMin = null, bsMax = null;
                    // The story bubble labels are looked up only when the system is not global;
                    // otherwise both stories stay null.
                    if (!isGlobalXYRZ)
                    {
                        bsMin = ModelRegistry.Levels.getByName(bubbleLocStoryLabel);
                        bsMax = ModelRegistry.Levels.getByName(XYZBubbleLocWRTStoryOrAbove);
                    }
                    // The axis ID is the 1-based position in the API name list, so the third
                    // system gets ID 3. Its grid lines carry the same number.
                    ZenviNia.Structure.SAP.SAPGridAxis ga = new ZenviNia.Structure.SAP.SAPGridAxis(1+ ngsIndex, gridSystemName, STRUCTAXISTYPE.CART, p, bsMin, bsMax);
                    ga.Status = status;
                    ModelRegistry.GridAxes.Add(ga);
                    // Line IDs restart at 1 for each system and run on through X, Y and radial
                    // lines. Three X and two Y lines get IDs 1–5, so line IDs repeat across
                    // systems and the axis number tells them apart.
                    int gridLineId = 1;
                    for (int xLines = 0; xLines < numberXGridLines; ++xLines)
                    {
                        // An X line lies at its scaled ordinate along the plane's X axis and spans
                        // minYGrid to maxYGrid along the plane's Y axis. Building from the rotated
                        // plane axes means no separate rotation step is needed here.
                        Vector3d v1 = new Vector3d(p.XAxis * xGridOrdinates[xLines] * sf.LengthFactor + (p.YAxis * minYGrid));
                        Vector3d v2 = new Vector3d(p.XAxis * xGridOrdinates[xLines]* sf.LengthFactor + (p.YAxis * maxYGrid));
                        LineCurve l = new LineCurve(new Point3d(p.Origin + v1), new Point3d(p.Origin +  v2));
                        ZenviNia.Structure.SAP.SAPGridLine ggl = new ZenviNia.Structure.SAP.SAPGridLine(gridLineId, xGridIds[xLines], 1+ngsIndex, ZenviNia.Structure.SAP.SAPGridLine.GRIDLINETYPE.X, xGridOrdinates[xLines] * sf.LengthFactor, l);
                        ggl.Status = status;
                        ModelRegistry.GridLines.Add(ggl);
                        gridLineId++;
                    }
                    for (int yLines = 0; yLines < numberYGridLines; ++yLines)
                    {
                        // Y lines mirror the X case: the ordinate is measured along the plane's Y
                        // axis and the span uses the X extents.
                        Vector3d v1 = new Vector3d(p.YAxis * yGridOrdinates[yLines] * sf.LengthFactor + (p.XAxis * minXGrid));
                        Vector3d v2 = new Vector3d(p.YAxis * yGridOrdinates[yLines] * sf.LengthFactor + (p.XAxis * maxXGrid));
                        LineCurve l = new LineCurve(new Point3d(p.Origin + v1), new Point3d(p.Origin+ v2));
                        ZenviNia.Structure.SAP.SAPGridLine ggl = new ZenviNia.Structure.SAP.SAPGridLine(gridLineId, yGridIds[yLines], 1 + ngsIndex, ZenviNia.Structure.SAP.SAPGridLine.GRIDLINETYPE.Y, yGridOrdinates[yLines] * sf.LengthFactor, l);
                        ggl.Status = status;
                        ModelRegistry.GridLines.Add(ggl);
                        gridLineId++;
                    }
                    for (int radialLines = 0; radialLines < numberRZGridsLines; ++radialLines)
                    {
                        // Radial lines are built by adding the scaled API values to the plane
                        // origin without using the plane axes. The whole line is then rotated by
                        // rz about the origin, which gives the rotation the X and Y lines already
                        // get from the plane axes.
                        Point3d p1 = new Point3d(rzXOrigins[radialLines] * sf.LengthFactor + p.OriginX, rzYOrigins[radialLines] * sf.LengthFactor + p.OriginY, 0);
                        Point3d p2 = new Point3d(rzArcRadii[radialLines] * sf.LengthFactor + p.OriginX, rzStartAngles[radialLines] * sf.LengthFactor + p.OriginY, 0);
                        LineCurve l = new LineCurve(new Line(p1, p2));
                        l.Rotate(rz * Math.PI / 180.0, p.ZAxis, p.Origin);
                        ZenviNia.Structure.SAP.SAPGridLine ggl = new ZenviNia.Structure.SAP.SAPGridLine(gridLineId, rzGridIds[radialLines], 1 + ngsIndex, l);
                        ggl.Status = status;
                        ModelRegistry.GridLines.Add(ggl);
                        gridLineId++;
                    }
                }
            }

            // checkMinimised runs once per collection, after all grid systems have been added.
            ModelRegistry.GridAxes.checkMinimised();
            ModelRegistry.GridLines.checkMinimised();
            return true;
        }

        /// <summary>
        /// Registers one diaphragm constraint per API diaphragm name. If the name list call fails,
        /// nothing is added, but the method still finishes and returns true.
        /// </summary>
        private bool LoadDiaphragms(ScaleFactors sf, StructObj.STATUS status)
        {
            int number = 0;
            string[] cn = new string[1];
            // Seed for the ID chain. Each later ID is obtained by passing the previously assigned
            // ID back into maxIndex.
            int id = ModelRegistry.Constraints.maxIndex(1);
            int ret = EtabsApi.SapModel.Diaphragm.GetNameList(ref number, ref cn);
            if (ret == 0)
            {
                for (int i = 0; i < number; ++i)
                {
                    ZenviNia.Structure.SAP.SAPConstraintDiaphragm cd = new ZenviNia.Structure.SAP.SAPConstraintDiaphragm(cn[i]);
                    cd.Status = status;
                    id = cd.ID = ModelRegistry.Constraints.maxIndex(id);
                    ModelRegistry.Constraints.Add(cd);
                }
            }
            ModelRegistry.Constraints.checkMinimised();
            return true;
        }

        /// <summary>
        /// Loads every API point as a FrameSection node with scaled coordinates, optional restraint
        /// and spring data. Nodes are numbered from their names where possible.
        /// </summary>
        private bool LoadPoints(ScaleFactors sf, StructObj.STATUS status, List<string> warnings)
        {
            List<FrameSection> nodesWithoutLabels = new List<FrameSection>();
            int number = 0;
            string[] sn = new string[1];
            int ret = EtabsApi.SapModel.PointObj.GetNameList(ref number, ref sn);
            if (ret == 0)
            {
                for (int i = 0; i < number; ++i)
                {
                    string stringID = (string)sn.GetValue(i);
                    try
                    {
                    double x = 0, y = 0, z = 0;
                    ret = EtabsApi.SapModel.PointObj.GetCoordCartesian(stringID, ref x, ref y, ref z);
                    if (ret == 0)
                    {
                        int intID;
                        // ID parsing trace: "Point12" gives 12; "Point12b" also gives 12, because
                        // collection stops at the first non-digit; "Point" or "PointA" leaves num
                        // empty, so the ID is -1. Names without the prefix must parse whole, so
                        // "37" gives 37 and "N4" gives -1.
                        if (stringID.StartsWith("Point"))
                        {
                            string num = "";
                            for (int j = 5; j < stringID.Length; ++j)
                            {
                                char c = stringID[j];
                                if (!char.IsDigit(c))
                                    break;
                                num += c.ToString();
                            }
                            if(!int.TryParse(num, out intID))
                                intID = -1;
                        }
                        else if (!int.TryParse(stringID, out intID))
                            intID = -1;
                        FrameSection n = new FrameSection(intID, new Point3d(x * sf.LengthFactor, y * sf.LengthFactor, z * sf.LengthFactor));
                        // The API name goes into both Name and UniqueName. The frame, link and
                        // area loaders later pass API point names to Nodes.getByName to find these
                        // nodes.
                        n.Name = n.UniqueName = stringID;
                        n.Status = status;
                        bool[] rests = new bool[6];
                        ret = EtabsApi.SapModel.PointObj.GetRestraint(stringID, ref rests);
                        // Restraint is assigned only when the call succeeds and returns exactly
                        // six flags. Otherwise the node keeps whatever restraint its constructor
                        // gave it.
                        if (ret == 0 && rests.Length == 6)
                            n.Restraint = new StructNodeRestraint( (bool)rests.GetValue(0), (bool)rests.GetValue(1), (bool)rests.GetValue(2), (bool)rests.GetValue(3), (bool)rests.GetValue(4), (bool)rests.GetValue(5));
                        double[] spring = new double[6];
                        ret = EtabsApi.SapModel.PointObj.GetSpring(stringID, ref spring);
                        if (ret == 0 && spring.Length == 6)
                        {
                            // Springs are scaled by ForceFactor / LengthFactor. ForceFactor 1000
                            // with LengthFactor 1000 gives 1, leaving values unchanged;
                            // ForceFactor 1000 with LengthFactor 0.001 gives 1e6. All six
                            // components, rotational ones included, use this same factor.
                            double f2 = sf.ForceFactor / sf.LengthFactor;
                            n.mSupportStiffness = new StructNodeSupport((double)spring.GetValue(0) * f2, (double)spring.GetValue(1) * f2, (double)spring.GetValue(2) * f2, (double)spring.GetValue(3) * f2, (double)spring.GetValue(4) * f2, (double)spring.GetValue(5) * f2);
                        }
                        // A node goes straight into the registry under its parsed ID only if that
                        // ID is valid and the slot is empty. A -1 ID or an ID already taken sends
                        // the node to the deferred list.
                        if (intID != -1 && ModelRegistry.Nodes[intID] == null)
                            ModelRegistry.addNode(n);
                        else
                            nodesWithoutLabels.Add(n);
                    }
                    }
                    catch (Exception x)
                    {
                        // An exception at any step for one point drops that point and records the
                        // message. The loop then carries on with the next name.
                        warnings.Add("Read ExtrudeProfileCircular failed - " + x.Message);
                    }
                }
            }
            // Deferred nodes are numbered after the loop, so every node whose parsed ID was free
            // has already claimed it. Each maxIndex call receives the previous assigned ID as its
            // seed.
            int id = 1;
            for (int i = 0; i < nodesWithoutLabels.Count; ++i)
            {
                FrameSection n = nodesWithoutLabels[i];
                id = n.ID = ModelRegistry.Nodes.maxIndex(id);
                ModelRegistry.Nodes.Add(n);
            }
            ModelRegistry.Nodes.checkMinimised();
            return true;
        }

        /// <summary>
        /// Imports API frame objects and then link objects as elements. Both use the same
        /// name-to-ID parsing, node lookup by point name and shared deferred list, and both are
        /// numbered together at the end.
        /// </summary>
        private bool ImportFramesAndLinks(ScaleFactors sf, StructObj.STATUS status, ImportOptions o , List<string> warnings)
        { 
            // These variables are shared by both loops and overwritten for every name, so nothing
            // carries over from one object to the next except through this reuse.
            int id = 0;
            string[] sn = new string[1];
            int number = 0;
            ETABSv1.cSapModel SapModel = EtabsApi.SapModel;
            ETABSv1.cFrameObj frameObj = SapModel.FrameObj;
            string stringID = "", fName = "", pStart = "", pEnd = "", pSection = "", sAutoSelect = "";
            List<ZenviNia.Structure.SAP.SAPFrame> frames = new List<ZenviNia.Structure.SAP.SAPFrame>();
            int ret = frameObj.GetNameList(ref number, ref sn);
            if (ret == 0)
            {
                for (int i = 0; i < number; ++i)
                {
                    stringID = (string)sn.GetValue(i);
                    // Null or empty names are skipped with no warning.
                    if (!string.IsNullOrEmpty(stringID))
                    {
                        try
                        {
                            // For the "Line" prefix, digits are collected from character index 7
                            // up to the first non-digit; an empty or unparsable result gives -1.
                            // Names without the prefix must parse whole as an integer.
                            if (stringID.StartsWith("Line"))
                            {
                                string num = "";
                                for (int j = 7; j < stringID.Length; ++j)
                                {
                                    char c = stringID[j];
                                    if (!char.IsDigit(c))
                                        break;
                                    num += c.ToString();
                                }
                                if (!int.TryParse(num, out id))
                                    id = -1;
                            }
                            else if (!int.TryParse(stringID, out id))
                                id = -1;
                            ZenviNia.Structure.SAP.SAPFrame bb = new ZenviNia.Structure.SAP.SAPFrame(id, -2, -3,-4);
                            bb.ProjectContext = this;
                            bb.Name = bb.UniqueName = stringID;
                            bb.Status = status;
                            // The GUID is applied only when the call succeeds and the text is
                            // non-empty. Text that is not a valid Guid is caught, and the element
                            // keeps its existing Guid.
                            ret = frameObj.GetGUID(stringID, ref fName);
                            if (ret == 0)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(fName))
                                        bb.Guid = new Guid(fName);
                                }
                                catch (System.Exception) { }

                            }
                            ret = frameObj.GetPoints(stringID, ref pStart, ref pEnd);
                            if (ret == 0)
                            {
                                // Each end node ID is set only when a node with that API point
                                // name exists. If not, a message is printed and that end keeps its
                                // constructor value.
                                FrameSection sn1 = ModelRegistry.Nodes.getByName(pStart);
                                if (sn1 == null)
                                    ggBasic.printMessage("Reference node missing, Node:" + pStart);
                                else
                                    bb.mNodes[0] = sn1.ID;
                                sn1 = ModelRegistry.Nodes.getByName(pEnd);
                                if (sn1 == null)
                                    ggBasic.printMessage("Reference node missing, Node:" + pEnd);
                                else
                                    bb.mNodes[1] = sn1.ID;
                            }
                            ret = frameObj.GetSection(stringID, ref pSection, ref sAutoSelect);
                            if (ret == 0)
                            {
                                // The section name "None", compared without regard to case, means
                                // no section, so mPropID is left as constructed.
                                if (string.Compare(pSection, "None", true) != 0)
                                {
                                    ZenviNia.Structure.SAP.SAPSect sp = ModelRegistry.Sections.getByName(pSection);
                                    if (sp == null)
                                    {
                                        // An unknown section name creates a new section with
                                        // mIsExplicit false and registers it. Later frames naming
                                        // the same section then find it through getByName instead
                                        // of creating another.
                                        sp = new ZenviNia.Structure.SAP.SAPSect(ModelRegistry.Sections.maxIndex(1), pSection, "");
                                        sp.mIsExplicit = false;
                                        sp.Status = status;
                                        bb.mPropID = sp.ID;
                                        ModelRegistry.Sections.Add(sp);
                                    }
                                    else
                                        bb.mPropID = sp.ID;
                                }
                            }
                           
                            double angle = 0;
                            bool isAdvanced = true;
                            ret = frameObj.GetLocalAxes(stringID, ref angle, ref isAdvanced);
                            // The angle is used only when the local axes are not advanced.
                            // Advanced axes leave OrientAngle unchanged.
                            if (ret == 0 && !isAdvanced)
                                bb.OrientAngle = angle;

                            int InsertionPointCardinal = 0;
                            bool MirrorAboutLocal2 = false, MirrorAboutLocal3 = false;
                            string CNameStartPt = "";
                            double[] VecStart = new double[3];
                            double[] VecEnd = new double[3];
                            frameObj.GetInsertionPoint(stringID, ref InsertionPointCardinal, ref MirrorAboutLocal2, ref MirrorAboutLocal3, ref VecStart, ref VecEnd, ref CNameStartPt);
                            // The API cardinal number is shifted down by one to index the Cardinal
                            // enum; for example, API value 10 becomes (Cardinal)9.
                            bb.CardinalPoint = (ZenviNia.Structure.SAP.SAPSect.Cardinal)(InsertionPointCardinal - 1);

                            // Offsets are stored only if some scaled component exceeds 0.0001 in
                            // magnitude. For example, a start offset of (0, 0, 0.00005) with a
                            // zero end offset stores nothing.
                            double ep = 0.0001;
                            double startOffsetX = VecStart[0] * sf.LengthFactor, startOffsetY = VecStart[1] * sf.LengthFactor, startOffsetZ = VecStart[2] * sf.LengthFactor;
                            double endOffsetX = VecEnd[0] * sf.LengthFactor, endOffsetY = VecEnd[1] * sf.LengthFactor, endOffsetZ = VecEnd[2] * sf.LengthFactor;
                            if ((Math.Abs(startOffsetX) > ep) || (Math.Abs(startOffsetY) > ep) || (Math.Abs(startOffsetZ) > ep) || (Math.Abs(endOffsetX) > ep) || (Math.Abs(endOffsetY) > ep) || (Math.Abs(endOffsetZ) > ep))
                                bb.mOffsets = new Vector3d[] { new Vector3d(startOffsetX, startOffsetY, startOffsetZ), new Vector3d(endOffsetX, endOffsetY, endOffsetZ) };

                            // The element is registered now under its parsed ID if that ID is
                            // valid and free; otherwise it is deferred. The releases, modifiers
                            // and labels below are still set on this same bb object afterwards.
                            if (id == -1 || ModelRegistry.Elements2[id] != null)
                                frames.Add(bb);
                            else
                                ModelRegistry.addElement(bb);

                            bool[] startReleases = new bool[] { } ,endReleases = new bool[] { };
                            double[] startRleaseOffset= new double[] { }, endRleaseOffset = new double[] { };
                            ret = frameObj.GetReleases(stringID, ref startReleases, ref endReleases, ref startRleaseOffset, ref endRleaseOffset);
                            if (ret == 0)
                            {
                                // Releases are created only when at least one of the twelve flags
                                // is set. Indexing 0–5 requires the call to return six flags per
                                // end.
                                if(startReleases[0] || startReleases[1]|| startReleases[2]|| startReleases[3]|| startReleases[4]|| startReleases[5]||endReleases[0]|| endReleases[1]|| endReleases[2]|| endReleases[3]|| endReleases[4]||endReleases[5])
                                {
                                    bb.mReleases = new Elements.StructElementRelease[2];
                                    bb.mReleases[0] = new Elements.StructElementRelease(startReleases[0], startReleases[1], startReleases[2], startReleases[3], startReleases[4], startReleases[5]);
                                    bb.mReleases[1] = new Elements.StructElementRelease(endReleases[0], endReleases[1], endReleases[2], endReleases[3], endReleases[4], endReleases[5]);
                                }
                            }
                            // Stiffness modifiers are read only when the import is for conversion.
                            if (o.ImportForConversion)
                            {
                                double epsilon = 1e-6;
                                double[] mods = new double[] { };
                                ret = frameObj.GetModifiers(stringID, ref mods);
                                if (ret == 0 && mods.Length == 8)
                                {
                                    // All eight modifiers must be present. They are stored only
                                    // when at least one differs from 1 by more than 1e-6, so a
                                    // frame with all modifiers at 1 keeps PropertyModifiers unset.
                                    if ((Math.Abs(mods[0] - 1) > epsilon) || (Math.Abs(mods[1] - 1) > epsilon) || (Math.Abs(mods[2] - 1) > epsilon) || (Math.Abs(mods[3] - 1) > epsilon) || (Math.Abs(mods[4] - 1) > epsilon) || (Math.Abs(mods[5] - 1) > epsilon) || (Math.Abs(mods[6] - 1) > epsilon) || (Math.Abs(mods[7] - 1) > epsilon))
                                        bb.PropertyModifiers = new ZenviNia.Structure.Props.StructPropSec.Section_Analysis(mods[0], mods[1], mods[2], mods[3], mods[4], mods[5], mods[6], mods[7]);
                                }
                            }
                            // Label and storey are written straight into the element's fields
                            // through ref; the return code is not checked.
                            frameObj.GetLabelFromName(stringID, ref bb.Label, ref bb.Storey);
                        }
                        catch (System.Exception ex)
                        {
                            // Because registration happens partway through the try block, an
                            // exception thrown after it leaves the element registered or deferred,
                            // but with the later properties unset.
                            warnings.Add("Read Line " + stringID + "failed - " + ex.Message);
                        }
                    }
                }
            }
            // The link name list reuses number and sn, overwriting the frame names that were read
            // earlier.
            ret = SapModel.LinkObj.GetNameList(ref number, ref sn);
            if (ret == 0)
            {
                for (int i = 0; i < number; ++i)
                {
                    stringID = (string)sn.GetValue(i);
                    try
                    {
                        // The "Link" prefix uses the same parsing as frames: digits from index 7
                        // onward, with -1 when nothing parses.
                        if (stringID.StartsWith("Link"))
                        {
                            string num = "";
                            for (int j = 7; j < stringID.Length; ++j)
                            {
                                char c = stringID[j];
                                if (!char.IsDigit(c))
                                    break;
                                num += c.ToString();
                            }
                            if (!int.TryParse(num, out id))
                                id = -1;
                        }
                        else if (!int.TryParse(stringID, out id))
                            id = -1;
                        ZenviNia.Structure.SAP.SAPLink bb = new ZenviNia.Structure.SAP.SAPLink(id, -2, -3, -4);
                        bb.Name = bb.UniqueName = stringID;
                        bb.Status = status;
                        ret = SapModel.LinkObj.GetGUID(stringID, ref fName);
                        if (ret == 0)
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(fName))
                                    bb.Guid = new Guid(fName);
                            }
                            catch (System.Exception) { }

                        }
                        ret = SapModel.LinkObj.GetPoints(stringID, ref pStart, ref pEnd);
                        if (ret == 0)
                        {
                            FrameSection sn1 = ModelRegistry.Nodes.getByName(pStart);
                            if (sn1 == null)
                                ggBasic.printMessage("Reference node missing, Node:" + pStart);
                            else
                                bb.mNodes[0] = sn1.ID;
                            sn1 = ModelRegistry.Nodes.getByName(pEnd);
                            if (sn1 == null)
                                ggBasic.printMessage("Reference node missing, Node:" + pEnd);
                            else
                                bb.mNodes[1] = sn1.ID;
                        }
                        // pStart is reused here to receive the link's property name.
                        ret = SapModel.LinkObj.GetProperty(stringID, ref pStart);
                        if (ret == 0)
                        {
                            ZenviNia.Structure.SAP.SAPSect sp = ModelRegistry.Sections.getByName(pStart);
                            // An unknown property creates a section with mIsExplicit true and
                            // IsMissingReference true and registers it, so later links with that
                            // name reuse it. mPropID is set in both cases.
                            if (sp == null)
                            {
                                ggBasic.printMessage("Reference section missing, " + pStart + " for element " + pEnd);
                                sp = new ZenviNia.Structure.SAP.SAPSect(ModelRegistry.Sections.maxIndex(1), pStart);
                                sp.mIsExplicit = true;
                                sp.IsMissingReference = true;
                                ModelRegistry.Sections.Add(sp);
                            }
                            bb.mPropID = sp.ID;
                        }
                        double angle = 0;
                        bool isAdvanced = true;
                        ret = SapModel.LinkObj.GetLocalAxes(stringID, ref angle, ref isAdvanced);
                        // Unlike frames, the link angle is applied whenever the call succeeds,
                        // whatever isAdvanced reports.
                        if (ret == 0)                             
                            bb.OrientAngle = angle;

                        // Links go into the same deferred list as frames, so both kinds share one
                        // numbering pass.
                        if (id == -1 || ModelRegistry.Elements2[id] != null)
                            frames.Add(bb);
                        else
                            ModelRegistry.addElement(bb);
                    }
                    catch (System.Exception ex)
                    {
                        warnings.Add("Read Link " + stringID + "failed - " + ex.Message);
                    }
                }
            }

            // Deferred frames and links are numbered only after both loops, so every element whose
            // parsed ID was free has already claimed it. Each maxIndex call receives the previous
            // assigned ID as its seed.
            int fid = 1;
            for (int i = 0; i < frames.Count; ++i)
            {
                ZenviNia.Structure.SAP.SAPFrame f = frames[i];
                fid = f.ID = ModelRegistry.Elements2.maxIndex(fid);
                ModelRegistry.addElement(f);
            }
            ModelRegistry.Elements2.checkMinimised();
            return true;
        
        }

        /// <summary>
        /// Imports each API area object with its node IDs taken from point names, plus its
        /// property, curved edges, and pier and spandrel labels. Each area takes its ID from
        /// Areas.maxIndex(1) when it is created; there is no deferred pass.
        /// </summary>
        private bool ImportAreas(ScaleFactors sf, StructObj.STATUS status, List<string> warnings)
        {
            ETABSv1.cAreaObj areaObj = EtabsApi.SapModel.AreaObj;
            List<ZenviNia.Structure.SAP.SAPArea> saps = new List<ZenviNia.Structure.SAP.SAPArea>();
            int number = 0;
            string[] sn = new string[1];
            string pName = "";
            int ret = areaObj.GetNameList(ref number, ref sn);
            if (ret == 0)
            {
                for (int i = 0; i < number; ++i)
                {
                    string stringID = (string)sn.GetValue(i);
                    try
                    {
                        ZenviNia.Structure.SAP.SAPArea s = null;
                        string[] pts = new string[0];
                        int NumberPoints = 3;
                        ret = areaObj.GetPoints(stringID, ref NumberPoints, ref pts);
                        if (ret == 0)
                        {
                            // More than four points gives a PolylineArea sized to the point count;
                            // three or four points give an SAPArea with four slots. mNodes is then
                            // replaced by an array of the exact count, so a triangle ends up with
                            // three entries.
                            if (NumberPoints > 4)
                                s = new PolylineArea(ModelRegistry.Areas.maxIndex(1), -1, new int[NumberPoints]);
                            else
                                s = new ZenviNia.Structure.SAP.SAPArea(ModelRegistry.Areas.maxIndex(1), -1, new int[4]);
                            s.Name = stringID;
                            s.Status = status;
                            s.mNodeCount = NumberPoints;
                            s.mNodes = new int[NumberPoints];
                            // A corner whose point name matches no registered node keeps the array
                            // default of 0.
                            for (int p = 0; p < NumberPoints; ++p)
                            {
                                FrameSection sn1 = ModelRegistry.Nodes.getByName((string)pts.GetValue(p));
                                if (sn1 != null)
                                    s.mNodes[p] = sn1.ID;
                            }
                        }
                        string guid = "";
                        areaObj.GetGUID(stringID, ref guid);
                        try
                        {
                            if (!string.IsNullOrEmpty(guid))
                                s.Guid = new Guid(guid);
                        }
                        catch (System.Exception) { }

                        if (areaObj.GetProperty(stringID, ref pName) == 0)
                        {
                            // "None", compared without regard to case, puts the area into saps.
                            // Any other name sets mPropID from the matching 2D property; an
                            // unknown name leaves mPropID unchanged.
                            if (string.Compare(pName, "None", true) == 0)
                                saps.Add(s);
                            else
                            {
                                ZenviNia.Structure.SAP.SAPAreaProp sp = ModelRegistry.Props2D.getByName(pName);
                                if (sp != null)
                                    s.mPropID = sp.ID;
                            }
                        }
                        int EdgeConstraintExists = 0;
                        int[] Point = new int[] { };
                        double[] CNumber = new double[] { };
                        double[] XV = new double[] { };
                        double[] YV = new double[] { };
                        double[] ZV = new double[] { };
                        int[] SmoothPts = new int[] { };

                        // The block runs when the call succeeds or reports edges, and it loops
                        // once per reported edge.
                        if (areaObj.GetCurvedEdges(stringID, ref EdgeConstraintExists, ref Point, ref CNumber, ref SmoothPts, ref XV, ref YV, ref ZV) == 0 || EdgeConstraintExists > 0)
                        {
                            double mu = sf.LengthFactor;
                            s.CurvedEdges = new List<ZenviNia.Structure.SAP.SAPArea.SegmentEdge>();
                            int index = 0;
                            // An edge whose Point entry is 1 becomes a curved edge through the
                            // scaled point at index + 2 of XV/YV/ZV. Any other edge adds null, so
                            // CurvedEdges stays aligned with edge order. index advances by that
                            // edge's SmoothPts value: with SmoothPts {3, 3} and both edges curved,
                            // the first edge uses element 2 and the second uses element 5.
                            for (int i2 = 0; i2 < EdgeConstraintExists; ++i2)
                            {
                                int sp = SmoothPts[i2];
                                if (Point[i2] == 1)
                                {
                                    double x = XV[index + 2] * mu, y = YV[index + 2] * mu, z = ZV[index + 2] * mu;
                                    s.CurvedEdges.Add(new ZenviNia.Structure.SAP.SAPArea.SegmentEdge(new Point3d(x, y, z)));
                                }
                                else
                                    s.CurvedEdges.Add(null);
                                index += sp;
                            }
                        }
                        string pierLabel = "";
                        ret = areaObj.GetPier(stringID, ref pierLabel);
                        // Here "None" is compared with case. If getByName yields null, the .ID
                        // access throws, the catch records a warning and the area is not added.
                        if (ret == 0 && string.Compare(pierLabel, "None") != 0)
                            s.mPierLabel = ModelRegistry.PierLabels.getByName(pierLabel).ID;
                        string spandrelLabel = "";
                        ret = areaObj.GetSpandrel(stringID, ref spandrelLabel);
                        if (ret == 0 && string.Compare(spandrelLabel, "None") != 0)
                            s.mSpandrelLabel = ModelRegistry.SpandrelLabels.getByName(spandrelLabel).ID;

                        areaObj.GetLabelFromName(stringID, ref s.Label, ref s.Storey);

                        // The area is registered only after all lookups, so an exception at any
                        // earlier step skips the whole area.
                        ModelRegistry.addArea( s);
                    }
                    catch (System.Exception x)
                    {
                        warnings.Add("Read Area " + stringID + " failed - " + x.Message);
                    }
                }
            }
            ModelRegistry.Areas.checkMinimised();
            return true;
        }
        /// <summary>
        /// Registers one load pattern per API name, with its type converted from the ETABS enum and
        /// its self-weight multiplier. Returns true even when the name list call fails.
        /// </summary>
        private bool LoadLoadPatterns(ScaleFactors sf, StructObj.STATUS status)
        {
            int number = 0;
            string[] sn = new string[1];
            int ret = EtabsApi.SapModel.LoadPatterns.GetNameList(ref number, ref sn);
            if (ret == 0)
            {
                for (int i = 0; i < number; ++i)
                {
                    string stringID = (string)sn.GetValue(i);
                    
                    ETABSv1.eLoadPatternType lpType = ETABSv1.eLoadPatternType.Other;                         
                    // The return code is not checked. lpType starts as Other, so Other is what
                    // gets converted if the call writes nothing.
                    ret = EtabsApi.SapModel.LoadPatterns.GetLoadType(stringID, ref lpType);
                    double sw = 0;
                    EtabsApi.SapModel.LoadPatterns.GetSelfWTMultiplier(stringID, ref sw);
                    ZenviNia.Structure.SAP.SAPLoadPattern.LOADTYPE lt = ZenviNia.Structure.SAP.SAPLoadPattern.FromEtabsLoadType(lpType);
                    // Each pattern's ID comes from LoadPatterns.maxIndex(1) at the moment it is
                    // created.
                    ZenviNia.Structure.SAP.SAPLoadPattern lp = new ZenviNia.Structure.SAP.SAPLoadPattern(ModelRegistry.LoadPatterns.maxIndex(1), stringID, lt, sw);                        
                    lp.Status = status;
                    ModelRegistry.LoadPatterns.Add(lp);
                }
            }
            ModelRegistry.LoadPatterns.checkMinimised();
            return true;
            }

        /// <summary>
        /// Turns API functions into response spectra, choosing the spectrum class from the function
        /// type number.
        /// </summary>
        private bool LoadResponseSpectra(ScaleFactors sf, StructObj.STATUS status)
        {
            int number = 0;
            string[] func = new string[1];
            int fType = 0;
            int ret = EtabsApi.SapModel.Func.GetNameList(ref number, ref func, 0);
            if (ret == 0)
            {
                for (int i = 0; i < number; ++i)
                {
                    string stringID = (string)func.GetValue(i);
                    int response = 0;
                    fType = 0;
                    EtabsApi.SapModel.Func.GetTypeOAPI( stringID, ref response, ref fType);
                    // Only functions for which GetTypeOAPI sets response to 1 become spectra; the
                    // rest are skipped.
                    if (response == 1)
                    {
                        ZenviNia.Structure.SAP.SAPResponseSpectrum rs;
                        // Type 1 copies the stored period and acceleration values into the
                        // spectrum. Types 8, 15 and 17 map to fixed code spectra. Any other type
                        // gives a user-defined spectrum with empty lists, so the name is kept but
                        // it carries no data.
                        switch (fType)
                        {
                            case 1:
                                int npts = 0;
                                double[] periods = new double[] { }, accelerations = new double[] { };                                    
                                EtabsApi.SapModel.Func.GetValues(stringID, ref npts, ref periods, ref accelerations);
                                rs = new ZenviNia.Structure.SAP.SAPResponseSpectrumUserDefined(i, stringID, periods.ToList(), accelerations.ToList(), 0);
                                break;
                            case 8: // EC8 calc;
                                rs = new ZenviNia.Structure.SAP.SAPResponseSpectrumEuroCode8(i, stringID, ZenviNia.Structure.SAP.SAPResponseSpectrumEuroCode8.CODE.EC8_1994, 0);
                                break;
                            case 15: // EC8 calc;
                                rs = new ZenviNia.Structure.SAP.SAPResponseSpectrumEuroCode8(i, stringID, ZenviNia.Structure.SAP.SAPResponseSpectrumEuroCode8.CODE.EC8_2004, 0);
                                break;
                            case 17: // NZ1170calculated;
                                // The NZ1170 version and soil class are fixed here as 2004 and D,
                                // not read from the API.
                                rs = new ZenviNia.Structure.SAP.SAPResponseSpectrumNZ1170(i, stringID, ZenviNia.Structure.SAP.SAPResponseSpectrumNZ1170.Version.NZ1170_2004, ZenviNia.Structure.SAP.SAPResponseSpectrumNZ1170.SOIL.D, 0);
                                break;
                            default:
                                rs = new ZenviNia.Structure.SAP.SAPResponseSpectrumUserDefined(i, stringID, new List<double>(), new List<double>(), 0);
                                break;
                        }
                        rs.Status = status;
                        // The loop index passed to the constructor as the ID is replaced by the
                        // value from ResponseSpectra.maxIndex(1).
                        rs.ID =  ModelRegistry.ResponseSpectra.maxIndex(1);
                        ModelRegistry.ResponseSpectra.Add(rs);
                    }
                }
            }
            ModelRegistry.ResponseSpectra.checkMinimised();
            return true;
            }




        /// <summary>
        /// Imports frames and links, then areas, then the placeholder step. The results of these
        /// calls are discarded and the method returns false.
        /// </summary>
        private bool ImportObjects(ScaleFactors sf, StructObj.STATUS status, ImportOptions o , List<string> warns)
        {
            ImportFramesAndLinks( sf, status, o, warns);
            ImportAreas( sf, status, warns);
            ImportPlaceholder( sf, status);
            return false;
        }

        /// <summary>
        /// Does nothing and returns true.
        /// </summary>
        private bool ImportPlaceholder(ScaleFactors sf, StructObj.STATUS status)
        {
            return true;
        }

        /// <summary>
        /// Loads response spectra, then load patterns, then load cases, then combinations, in that
        /// order. Returns true regardless of what the called methods return.
        /// </summary>
        private bool ImportAnalysisData(ScaleFactors sf, StructObj.STATUS status)
        {
            LoadResponseSpectra( sf, status);
            LoadLoadPatterns( sf, status);
            ImportLoadCases( sf, status);
            ImportLoadCombinations( sf, status);
            return true;
        }
    }
}
