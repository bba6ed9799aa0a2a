/*
 * Reads a text model file into the model registry and draws the registry's contents into a Rhino
 * document. ImportModelFile scans the file once, switching unit factors on units rows and filling
 * materials, load patterns and load cases from blank-line-terminated blocks. DrawAll uses the
 * DesignModel option flags to choose which collections (nodes, frames, 3D extrusions, lines,
 * areas, polylines, grid lines) to send to their Draw methods, in that order. Every registry
 * collection is walked from index 1 up to its Last, with null slots skipped. ImportAndDraw chains
 * a licence check, document preparation, the option prompt, import and DrawAll, and stops at the
 * first step that fails.
 */
using ETABSv1;

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Geometry.Collections;
using Rhino.Input;
using Rhino.UI;
using Rhino.Input.Custom;

using Eto.Forms;
using Eto.Drawing;

using ZenviNia.Structure.GUI;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure
{
    public partial class StructureAnalysisModel : StructureModel
    {
        /// <summary>
        /// Header rows are matched by their first token or their prefix. The rows that follow a
        /// block header are consumed until a blank line. Each inner read advances the shared index
        /// i, so the outer loop resumes just past the blank row that closed the block.
        /// </summary>
        internal void ImportModelFile(string strPath)
        {
            eForce eSapForceUnits = eForce.kN;
            eLength eSapLengthUnits = eLength.mm;
            eTemperature eSapTempUnits = eTemperature.C;
            // Starting units apply until a units row appears in the file. E and A are the
            // reciprocals of the length and force factors, so file values are converted by
            // multiplying by A and dividing by E per length dimension.
            ScaleFactors scales = GetScaleFactors(eSapForceUnits, eSapLengthUnits, eSapTempUnits);
            double E = 1 / scales.LengthFactor;
            double A = 1 / scales.ForceFactor;
            // These factors are recomputed whenever a units row is read, so they must stay in step
            // with GetScaleFactors. A modulus is a force per area and takes A / E²; rho is the
            // mass-density factor.
            double rho = A / 9.8061 / E / E / E;
            double val;
            string[] strLines = File.ReadAllLines(strPath);
            for (int i = 0; i < strLines.Length; i++)
            {
                string line = strLines[i].Trim();
                if (string.IsNullOrEmpty(line))
                    continue;
                List<string> items = DefinitionTokenizer.breakIgnoreWithin(line);
                if (String.Compare(items[0], StringTable.Lookup(18677), true) == 0)
                {
                    // A failed Enum.TryParse sets its out value to the enum's default, so a
                    // malformed units row resets that unit instead of keeping the previous one.
                    Enum.TryParse(items[1], out eSapForceUnits);
                    Enum.TryParse(items[2], out eSapLengthUnits);
                    Enum.TryParse(items[3], out eSapTempUnits);

                    scales = GetScaleFactors(eSapForceUnits, eSapLengthUnits, eSapTempUnits);
                    E = 1 / scales.LengthFactor;
                    A = 1 / scales.ForceFactor;
                    rho = A / 9.8061 / E / E / E;
                    continue;
                }
                else if (line.ToUpper().StartsWith(StringTable.Lookup(18703)))
                {
                    // The material block is entered. A material that spans several consecutive
                    // rows keeps the same mat object, because the name test below matches without
                    // regard to case.
                    line = strLines[++i].Trim();
                    StructMaterialElasticIso mat = null;
                    while (String.IsNullOrEmpty(line.Trim()) == false)
                    {
                        items = DefinitionTokenizer.breakIgnoreWithin(line);
                        if (String.Compare(items[0], StringTable.Lookup(19685), true) == 0)
                        {
                            string matname = items[1];
                            // A material is looked up in the registry only when the name changes.
                            // An unknown name, or one that is not an isotropic elastic material,
                            // gets a new material at index Last + 1.
                            if (mat == null || String.Compare(mat.Name, matname, true) != 0)
                            {
                                mat = ModelRegistry.Materials.getByName(matname) as StructMaterialElasticIso;
                                if (mat == null)
                                    ModelRegistry.Materials.Add(mat = new StructMaterialElasticIso(ModelRegistry.Materials.Last + 1) { Name = matname });
                            }
                            // After the name, tokens come in keyword/value pairs starting at
                            // position 2. An unrecognised keyword skips its pair.
                            for (int j = 2; j < items.Count; j += 2)
                            {
                                if (String.Compare(items[j], StringTable.Lookup(19708), true) == 0)
                                    Enum.TryParse(items[j + 1], true, out mat.mType);
                                else if (string.Compare(items[j], StringTable.Lookup(19703), true) == 0)
                                {
                                    if (double.TryParse(items[j + 1], out val))
                                        mat.E = val * A / E / E;
                                }
                                else if (string.Compare(items[j], StringTable.Lookup(19719), true) == 0)
                                {
                                    if (double.TryParse(items[j + 1], out val))
                                        mat.ρ = val * A / E / E;
                                }
                                else if (string.Compare(items[j], StringTable.Lookup(19712), true) == 0)
                                    double.TryParse(items[j + 1], out mat.mdTemperature);
                                else if (string.Compare(items[j], StringTable.Lookup(19742), true) == 0)
                                    double.TryParse(items[j + 1], out mat.ν);
                            }
                        }
                        line = strLines[++i].Trim();
                    }
                    continue;
                }
                else if (line.ToUpper().StartsWith(StringTable.Lookup(19755)))
                {
                    // Each row of the load pattern block creates a new pattern at index Last + 1.
                    // Duplicate names are not checked, so each repeated row adds another pattern.
                    line = strLines[++i].Trim();
                    while (String.IsNullOrEmpty(line.Trim()) == false)
                    {
                        items = DefinitionTokenizer.breakIgnoreWithin(line);
                        if (String.Compare(items[0], StringTable.Lookup(19766), true) == 0)
                        {
                            string name = items[1];

                            SAPLoadPattern.LOADTYPE type = SAPLoadPattern.LOADTYPE.DEAD;
                            // The type comes from position 3 and is matched without regard to
                            // case. Anything unparseable becomes OTHER.
                            if (!Enum.TryParse(items[3], true, out type))
                                type = SAPLoadPattern.LOADTYPE.OTHER;
                            double sw = 0;
                            // The value at position 5 defaults to 0 when it is not numeric.
                            double.TryParse(items[5], out sw);
                            SAPLoadPattern lc = new SAPLoadPattern(ModelRegistry.LoadPatterns.Last + 1, name, type, sw);
                            ModelRegistry.LoadPatterns.Add(lc);
                        }
                        line = strLines[++i].Trim();
                    }
                    continue;
                }
                else if (line.ToUpper().StartsWith(StringTable.Lookup(20034)))
                {
                    // Load case rows are grouped by name. A new case object is made only when the
                    // name differs from the previous row's.
                    line = strLines[++i].Trim();
                    // A case goes on over the rows that follow with its name.
                    SAPLoadCase lc = null;
                    while (String.IsNullOrEmpty(line.Trim()) == false)
                    {
                        items = DefinitionTokenizer.breakIgnoreWithin(line);
                        if (String.Compare(items[0], StringTable.Lookup(38661), true) == 0)
                        {
                            string casename = items[1];
                            if (lc == null || String.Compare(casename, lc.Name, true) != 0)
                            {
                                // The type token is stripped of a marker substring before
                                // comparison. Only static and modal eigen types produce a case.
                                // For any other type lc stays null, so its rows are read but
                                // ignored.
                                string type = items[3].Replace(StringTable.Lookup(38682), "");
                                if (String.Compare(type, StringTable.Lookup(38695), true) == 0)
                                    lc = new SAPLoadCaseStatic(casename, new List<SAPLoadPattern>(), new List<double>());
                                else if (String.Compare(type, StringTable.Lookup(38711), true) == 0)
                                    lc = new SAPLoadCaseModalEigen() { Name = casename };
                                else
                                    lc = null;
                                if (lc != null)
                                {
                                    // Cases are appended at Last + 1, so their registry order
                                    // follows the order of their first appearance in the file.
                                    lc.Index = ModelRegistry.LoadCases.Last + 1;
                                    ModelRegistry.LoadCases.Add(lc);
                                }
                            }
                            if (lc != null)
                            {
                                // The scan looks for a pattern keyword whose next token is a
                                // pattern name. If a factor keyword follows that name, the number
                                // after it is the factor, and j skips past both tokens. Otherwise
                                // the factor is 1.
                                for (int j = 2; j < items.Count; j++)
                                {
                                    if (String.Compare(items[j], StringTable.Lookup(35231), true) == 0)
                                    {
                                        j++;
                                        string loadname = items[j];
                                        SAPLoadPattern lctype = ModelRegistry.LoadPatterns.getByName(loadname);
                                        // Patterns not yet in the registry are skipped silently,
                                        // so the pattern block must come before the cases that
                                        // reference it.
                                        if (lctype != null)
                                        {
                                            double factor = 1;
                                            if (j + 1 < items.Count && string.Compare(items[j + 1], StringTable.Lookup(35223), true) == 0)
                                            {
                                                if (double.TryParse(items[j + 2], out val))
                                                    factor = val;
                                                j += 2;
                                            }
                                            // The case stores the pattern's ID rather than the
                                            // object. For example, a row naming pattern "DL" with
                                            // a factor of 1.2 adds (ID of DL, 1.2).
                                            lc.ConditionsAndFactors.Add(new PatternAndFactor(lctype.ID, factor));
                                        }
                                    }
                                }
                            }
                        }
                        line = strLines[++i].Trim();
                    }
                }
            }
        }
        /// <summary>
        /// The tolerance is the active document's absolute tolerance scaled by mScaleFromCAD. With
        /// no open document it falls back to 0.001.
        /// </summary>
        internal StructureAnalysisModel() : this(RhinoDoc.ActiveDoc == null ? 0.001 : RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * GGRhino.GGRhino.mScaleFromCAD)
        { }
        internal UNITS Units = UNITS.kN_m_C;
        internal bool UseExistingObjects = true;
        internal double Tolerance = 5E-3;
        internal string DefaultModelPath = "";
        internal ModelInformation Information = new ModelInformation();

        internal bool IsEnabled = true;
        internal int ModelVersion = 1;
 
        #region constructor
        internal StructureAnalysisModel(double tol) : base(tol)
        {
            if (DesignModel != null)
                dPointTol = DesignModel.pointTol;
            // dPI holds the cosine of one degree, about 0.99985.
            dPI = Math.Cos(Math.PI / 180.0);
            InitializeSapVersion();
            // DesignModel is replaced by fresh default options after the unit setup, so a new
            // model always starts from default draw settings.
            DesignModel = new StructDocOptions();
        }
        /// <summary>
        /// The base constructor runs first with the copy's tolerance. The registry it creates is
        /// then replaced by a ModelData built from the copy's registry.
        /// </summary>
        internal StructureAnalysisModel(StructureAnalysisModel copy) : this(copy.ModelRegistry.mdTol)
        { ModelRegistry = new ModelData(this, copy.ModelRegistry); }
        #endregion constructor

        /// <summary>
        /// The layer step runs only when a document is given and the registry step only when a
        /// registry exists. Auto-commit of layer changes is always switched off afterward, and the
        /// method always returns 0.
        /// </summary>
        internal int UpdateDisplayState(RhinoDoc doc, bool bReturn)
        {
            if (doc != null)
                layers.ParentLayer(doc, FifthSetting, false);
            if (ModelRegistry != null)
                ModelRegistry.UpdateDecomposed(bReturn);
            layers.modificationAutoCommit = false;
            return 0;
        }
        internal Result DrawAll(RhinoDoc doc)
        {
            // The shared number format is switched to niDOT while drawing and put back before
            // returning.
            System.Globalization.NumberFormatInfo tmp = ggBasic.ni;
            ggBasic.ni = ggBasic.niDOT;

            bool bEvents = false;
            // Event capture is switched on only when the watcher was enabled. The same flag
            // re-enables the watcher at the end.
            if (GGRhinoUtil.mEventWatcher.mEventEnabled)
            {
                bEvents = true;
                GGRhinoUtil.mEventWatcher.EventCaptureEnabled();
            }

            layers.initialiseSubLayers(doc, this, true, false);

            // Nodes are drawn when either the node collection or the mcdicCLRPINode collection has
            // entries.
            if (DesignModel.optDrawNodes && ModelRegistry.Nodes.Last + ModelRegistry.mcdicCLRPINode.Last > 0)
            {
                DrawNodes(doc);
                if (doc != null)
                    doc.Views.Redraw();
            }
            if (ModelRegistry.Elements2.Last > 0 || ModelRegistry.Areas.Last > 0)
            {
                if (DesignModel.optDrawCL)
                {
                    // IsDrawingDisabled and ConfirmDraw bracket the layer-based and 3D drawing
                    // steps. Their results are not used here.
                    if (DesignModel.optDrawCLon3dLayer)
                        IsDrawingDisabled(doc);
                    DrawFrames(doc, DesignModel.optDraw2DCL, DesignModel.optDrawCLon3dLayer);
                    if (DesignModel.optDrawCLon3dLayer)
                        ConfirmDraw(doc);
                    if (doc != null)
                        doc.Views.Redraw();
                }
                if (DesignModel.optDraw3D)
                {
                    IsDrawingDisabled(doc);
                    ExtrudeElements(doc);
                    ConfirmDraw(doc);

                    if (doc != null)
                        doc.Views.Redraw();
                }
            }
            if (ModelRegistry.Lines.Last > 0 && DesignModel.optDrawLines)
                DrawLines(doc);
            if (ModelRegistry.Planes.Last > 0 && DesignModel.optDrawArea)
                DrawAreas(doc);
            if (ModelRegistry.mcdicPolyLine.Last > 0)
                DrawPolyLines(doc);
            if (ModelRegistry.GridLines.Last > 0)
                DrawGridLines(doc);
            if (bEvents)
                GGRhinoUtil.mEventWatcher.EnableWatcher(true);
            ggBasic.ni = tmp;
            return Result.Success;
        }
        /// <summary>
        /// Has three paths: a capped path when the licence key is not valid, a draw-everything path
        /// when both dummy and unused nodes are wanted, and otherwise a filter based on which
        /// frames and rigid bodies use each node.
        /// </summary>
        internal bool DrawNodes(RhinoDoc doc)
        {
            int iNum = ModelRegistry.Nodes.Last;

            string str = "";
            if (ValidationChecks.LicenseChecker.CheckKey(ref str) != ValidationChecks.VALIDATE.VALID)
            {
                int iCount = 0;
                int iLimit = 150;
                // Without a valid key, drawing stops once the count exceeds 150, which means the
                // 151st node is drawn, the message is printed and the method returns.
                for (int i = 1; i <= iNum; i++)
                {
                    StructNode sn = ModelRegistry.Nodes[i];
                    if (sn == null)
                        continue;
                    sn.rhDraw();
                    iCount++;
                    if (iCount > iLimit)
                    {
                        ggBasic.printMessage(StringTable.Lookup(35388) + iLimit.ToString() + StringTable.Lookup(35410));
                        return true;
                    }
                }
                return true;
            }

            if (DesignModel.optDrawDummyNodes && DesignModel.optDrawUnused)
            {
                for (int i = 1; i <= iNum; i += 1)
                {
                    StructNode sn = ModelRegistry.Nodes[i];
                    if (sn != null)
                        sn.rhDraw();
                }
                return true;
            }

            int iFrameCount = ModelRegistry.Elements2.Last;

            // Both flag arrays are sized iNum + 1 so node IDs can index them directly. IDs outside
            // 0 to iNum are ignored.
            bool[] lstbUsed = new bool[iNum + 1];
            bool[] lstbCL = new bool[iNum + 1];
            for (int i = 1; i <= iFrameCount; i += 1)
            {
                SAPFrame sf = ModelRegistry.Elements2[i] as SAPFrame;
                if (sf != null)
                {
                    // When dummy nodes are hidden, nodes of dummy frames go to lstbCL. Otherwise
                    // every frame's nodes count as used.
                    if (sf.mDummy && !DesignModel.optDrawDummyNodes)
                        for (int j = 0, jend = sf.mNodes.GetUpperBound(0); j <= jend; j++)
                        {
                            int iid = sf.mNodes[j];
                            if (iid <= iNum && iid >= 0)
                                lstbCL[iid] = true;
                        }
                    else
                        for (int j = 0, jend = sf.mNodes.GetUpperBound(0); j <= jend; j++)
                        {
                            int iid = sf.mNodes[j];
                            if (iid <= iNum && iid >= 0)
                                lstbUsed[iid] = true;
                        }
                }
            }
            int iLinks = ModelRegistry.mdcRigidBodies.Count;
            for (int i = 0; i < iLinks; i++)
            {
                FrameRelease rb = ModelRegistry.mdcRigidBodies[i];
                if (rb != null)
                {
                    // A rigid body marks both its Group and its Index as used nodes.
                    int iid = rb.Group;
                    if (iid >= 0 && iid <= iNum)
                        lstbUsed[iid] = true;
                    iid = rb.Index;
                    if (iid >= 0 && iid <= iNum)
                        lstbUsed[iid] = true;
                }
            }
            bool bUnUsed = DesignModel.optDrawUnused;
            bool bDraw = DesignModel.optDrawDummyNodes;
            for (int i = 1; i <= iNum; i++)
            {
                FrameSection sn = ModelRegistry.Nodes[i];
                if (sn != null)
                    if (lstbUsed[i] || (bDraw && lstbCL[i]) || (!lstbCL[i] && bUnUsed))
                        sn.rhDraw();
            }

            return true;
        }
        /// <summary>
        /// Each frame centreline goes either to its section's 3D layer or to the 2D centreline
        /// layer. Layer 0 is used when bLayers is set but the section is missing. doc must not be
        /// null, because Views is used directly at the end.
        /// </summary>
        internal bool DrawFrames(RhinoDoc doc, bool b2d, bool bLayers)
        {
            int iCount = ModelRegistry.Elements2.Last;
            int iLimit = 150;
            bool bValid = ValidationChecks.LicenseChecker.Check() == ValidationChecks.VALIDATE.VALID;
            int iDrawn = 0;

            for (int i = 1; i <= iCount; i++)
            {
                StructElem sf = ModelRegistry.Elements2[i];
                if (sf == null)
                    continue;
                int t = 0;
                if (bLayers)
                {
                    StructPropSec sp = ModelRegistry.Sections[sf.mPropID];
                    if (sp != null)
                        t = sp.get3DLayer();
                }
                else
                    t = layers.m_cl_2d.LayerIndex;
                sf.rhCLDraw(t);
                // Without a valid licence, false is returned as soon as the 151st frame has been
                // drawn, before any areas are drawn.
                if (!bValid)
                {
                    iDrawn++;
                    if (iDrawn > iLimit)
                        return false;
                }
            }

            if (DesignModel.optDraw2DCL)
            {
                iCount = ModelRegistry.Areas.Last;
                for (int i = 1; i <= iCount; i += 1)
                {
                    SAPArea sw = ModelRegistry.Areas[i];
                    if (sw != null)
                    {
                        sw.rhCLDraw(layers.m_cl_2d.LayerIndex);
                        // iDrawn is not increased for areas, so this check stops only on a count
                        // already reached by the frames.
                        if (!bValid && iDrawn > iLimit)
                            return false;
                    }
                }
            }

            doc.Views.Redraw();
            return true;
        }
        internal bool DrawLines(RhinoDoc doc)
        {
            int iCount = ModelRegistry.Lines.Last;
            for (int i = 1; i <= iCount; i++)
            {
                StructLine sl = ModelRegistry.Lines[i];
                if (sl != null)
                    sl.addCentLine();
            }
            doc.Views.Redraw();
            return true;
        }
        internal bool DrawPolyLines(RhinoDoc doc)
        {
            int iCount = ModelRegistry.mcdicPolyLine.Last;
            for (int i = 1; i <= iCount; i++)
            {
                StructPolyLine pl = ModelRegistry.mcdicPolyLine[i];
                if (pl != null)
                    pl.draw(doc, layers.m_polyLine.LayerIndex);
            }
            doc.Views.Redraw();
            return true;
        }
        internal bool DrawGridLines(RhinoDoc doc)
        {
            int iCount = ModelRegistry.GridLines.Last;
            for (int i = 1; i <= iCount; i++)
            {
                StructGridLine gl = ModelRegistry.GridLines[i];
                if (gl == null)
                    continue;
                gl.draw(doc);
                Curve c = gl.getCurve(true);
                if (c != null)
                {
                    Point3d start = c.PointAtStart;
                    // The named construction plane has its origin at the grid line's start and its
                    // X axis along the start tangent. It is oriented through world Z, so the plane
                    // stands vertical along the grid line.
                    Plane plane = new Plane(start, start + c.TangentAt(c.Domain.Min), start + new Vector3d(0, 0, 1));
                    string name = StringTable.Lookup(35638) + gl.Name;
                    // Planes are keyed by a prefix plus the grid name. Redrawing updates an
                    // existing plane instead of adding a duplicate.
                    int index = doc.NamedConstructionPlanes.Find(name);
                    if (index < 0)
                        doc.NamedConstructionPlanes.Add(name, plane);
                    else
                        doc.NamedConstructionPlanes[index].Plane = plane;
                }
            }
            doc.Views.Redraw();
            return true;
        }
        internal bool DrawAreas(RhinoDoc doc)
        {
            int iCount = ModelRegistry.Planes.Last;
            for (int i = 1; i <= iCount; i++)
            {
                StructArea sa = ModelRegistry.Planes[i];
                if (sa == null)
                    continue;
                sa.AddToDocument(doc);
                // An extruded Brep is added only when both 3D drawing and area extrusion are on.
                if (DesignModel.optDraw3D && DesignModel.optExtrudeArea)
                    sa.AddExtrudedBrep(doc);
            }
            doc.Views.Redraw();
            return true;
        }
        internal bool ExtrudeElements(RhinoDoc doc)
        {
            // Frames and areas are extruded only with a valid licence. The contour sublayer step
            // and the redraw run either way.
            ValidationChecks.VALIDATE okBeams = ValidationChecks.LicenseChecker.Check();
            if (okBeams == ValidationChecks.VALIDATE.VALID)
            {
                int iBeamCount = ModelRegistry.Elements2.Last;
                for (int i = 1; i <= iBeamCount; i++)
                {
                    SAPFrame fr = ModelRegistry.Elements2[i] as SAPFrame;
                    if (fr == null)
                        continue;
                    // Columns are extruded only when optExtrude2d is on. For other frames,
                    // rhDraw3d's return value becomes the loop index, so the loop continues from
                    // that value plus one.
                    if (fr.isColumn())
                    {
                        if (DesignModel.optExtrude2d)
                            fr.rhDraw3d();
                    }
                    else
                        i = fr.rhDraw3d();
                }
                if (DesignModel.optExtrude2d)
                {
                    iBeamCount = ModelRegistry.Areas.Last + 1;
                    for (int i = 1; i < iBeamCount; i++)
                    {
                        SAPArea sw = ModelRegistry.Areas[i];
                        if (sw != null)
                            sw.rhDraw3d();
                    }
                }
            }
            if (DesignModel.optContourLayers)
                GGRhino.GGRhino.contourSubLayers(doc, layers.m_3d, true, 0, 1);
            doc.Views.Redraw();
            return true;
        }
        /// <summary>
        /// Always returns false, so callers currently gain nothing from its result.
        /// </summary>
        internal bool IsDrawingDisabled(RhinoDoc doc)
        {
            return false;

        }
        /// <summary>
        /// Finds the first case-insensitive occurrence of the marker and returns the name with five
        /// characters removed from that position. Returns an empty string when the marker is
        /// absent, and the loop body runs at most once.
        /// </summary>
        private string RemoveFirstMarker(string name)
        {
            int indexOfSubstring = name.IndexOf(StringTable.Lookup(35660), System.StringComparison.InvariantCultureIgnoreCase);
            while (0 <= indexOfSubstring)
            {

                return name.Substring(0, indexOfSubstring) + name.Substring(indexOfSubstring + 5, name.Length - indexOfSubstring - 5);
            }
            return "";
        }

        /// <summary>
        /// Always returns true and changes nothing.
        /// </summary>
        internal bool ConfirmDraw(RhinoDoc doc)
        {
            return true;
        }
        /// <summary>
        /// Chooses, among visible frames other than index iCount that meet nodeID at a point within
        /// dNodeTol of p3d, the one whose direction makes the smallest angle with v3. Angles must
        /// be under 45 degrees to count. bNeedToFlip reports whether the chosen frame ended at the
        /// node, and that frame is flipped before being returned.
        /// </summary>
        internal StructElem FindConnectedElement(Vector3d v3, Point3d p3d, int iCount, int nodeID, bool bColinear, double dBuffer
            , ref bool bNeedToFlip)
        {
            StructElem fBest = null;
            double dBestDist = ggBasic.DEGREES_TO_RADIANS * 45, dTol = 0.00001;
            v3.Unitize();
            int nl = ModelRegistry.Elements2.Last;
            for (int i = 1; i <= nl; i++)
            {
                StructElem sf = ModelRegistry.Elements2[i];
                if (sf == null || !sf.bCLVisible()) continue;
                if (sf.Index == iCount) continue;

                if (sf.mNodes[0] == nodeID)
                {
                    // The centreline is moved into CAD coordinates so it can be compared with p3d.
                    Curve c = sf.getCentLine(); c.Transform(GGRhino.GGRhino.mXformToCAD);
                    if (c.PointAtStart.DistanceTo(p3d) < DesignModel.dNodeTol)
                    {
                        Vector3d vStart = c.TangentAtStart;
                        vStart.Unitize();
                        Vector3d v3s = vStart - v3;
                        // A start direction equal to v3 within 1e-5 sets the best angle to 0. The
                        // continue skips the end test for that frame.
                        if (v3s.IsTiny(dTol))
                        {
                            dBestDist = 0; bNeedToFlip = false;
                            fBest = sf; continue;
                        }

                        // Both vectors are unit length, so the dot product is the angle's cosine.
                        // For example, frames at 30 and 10 degrees from v3 give 0.524 and 0.175
                        // rad, and the 10-degree frame is kept.
                        double tmp = Math.Acos(v3 * vStart);
                        if (tmp < dBestDist)
                        {
                            dBestDist = tmp; bNeedToFlip = false;
                            fBest = sf;
                        }
                    }

                }
                if (sf.mNodes[1] == nodeID)
                {
                    Curve c = sf.getCentLine(); c.Transform(GGRhino.GGRhino.mXformToCAD);
                    if (c.PointAtEnd.DistanceTo(p3d) < DesignModel.dNodeTol)
                    {
                        // At the end node, the chord from start to end is used as the direction
                        // instead of a tangent. Any match found here asks for a flip.
                        Vector3d v = c.PointAtEnd - c.PointAtStart; v.Unitize();
                        if ((v - v3).IsTiny(dTol))
                        {
                            // An exact match replaces the current best without comparing angles,
                            // so the last exact match in index order wins.
                            dBestDist = 0; bNeedToFlip = true;
                            fBest = sf;
                        }
                        else
                        {
                            double dot = Vector3d.Multiply(v3, v) / v3.Length / v.Length;
                            double angle = Math.Acos(dot);
                            if (angle < dBestDist)
                            {
                                dBestDist = angle; bNeedToFlip = true;
                                fBest = sf;
                            }
                        }
                    }
                }
            }
            if (fBest != null && bNeedToFlip)
                fBest.flipElem();
            return fBest;
        }
        /// <summary>
        /// Walks every document object except grips and lights. Objects that carry a user string
        /// under LicenseKey are shown, ignoring layer visibility.
        /// </summary>
        internal bool ShowLinkedObjects(RhinoDoc doc)
        {
            ObjectEnumeratorSettings settings = new ObjectEnumeratorSettings { IncludeGrips = false, IncludeLights = false };
            string p_ID = "";
            foreach (RhinoObject rhobj in doc.Objects.GetObjectList(settings))
            {
                p_ID = rhobj.Attributes.GetUserString(LicenseKey);
                if (p_ID == null)
                    continue;
                else
                {
                    // Only the text before the first separator character is parsed. A frame match
                    // also shows the registry frame's 3D object through its mUuid3d.
                    string rhinoObjId = p_ID.Split(StringTable.Lookup(35654).ToCharArray())[0];
                    SAPFrame f = SAPFrame.Parse(rhinoObjId, this);
                    if (f != null)
                    {
                        doc.Objects.Show(rhobj, true);
                        SAPFrame f2 = ModelRegistry.Elements2[f.Index] as SAPFrame;
                        if (f2 != null)
                            doc.Objects.Show(f2.mUuid3d, true);
                    }
                    else
                    {
                        // When the text does not parse as a frame, it is tried as a FrameSection,
                        // and the object is shown only if that parse succeeds.
                        if (FrameSection.Parse(this, rhinoObjId) != null)
                            doc.Objects.Show(rhobj, true);
                    }
                }
            }
            return true;
        }
        internal bool ImportAndDraw(RhinoDoc doc, bool bInterpret, bool bDialog, string file)
        {
            if (ValidationChecks.LicenseChecker.Check() != ValidationChecks.VALIDATE.VALID)
                return false;

            string message = StringTable.Lookup(35648);
            ggBasic.printMessage(message);

            // The document is prepared before the options are shown, so a cancelled prompt still
            // leaves the document prepared.
            PrepareRhinoDocument(doc);
            if (!ShowDrawOptions(bDialog, bInterpret))
                return false;

            List<string> strError = new List<string>();
            // Import errors are printed before the import result is checked, so messages appear
            // even when the import fails.
            bool bImported = ImportActiveFile(file, new ImportOptions() { AttachToInstance = false }, strError);
            foreach (string st in strError)
                ggBasic.printMessage(st);
            if (!bImported)
                return false;

            if (DrawAll(doc) != Result.Success)
                return false;
            return true;
        }
        /// <summary>
        /// With bDialog the modal dialog decides the result and the loop body runs once. Otherwise
        /// a command-line prompt loops until the user presses Enter (true) or cancels (false).
        /// </summary>
        internal bool ShowDrawOptions(bool bDialog, bool bInterpret)
        {
            while (bDialog)
            {
                if (new InterpretOptions(bInterpret).ShowModal(RhinoEtoApp.MainWindow) == false)
                    return false;
                return true;
            }
            Rhino.Input.Custom.GetOption getOption = new Rhino.Input.Custom.GetOption();
            getOption.SetCommandPrompt(StringTable.Lookup(35708));
            getOption.AcceptNothing(true);

            // Each toggle starts from the current DesignModel flag. Every option click writes
            // straight back to DesignModel, so changes already made stay even if the prompt is
            // later cancelled.
            Rhino.Input.Custom.OptionToggle ShowNodes = new Rhino.Input.Custom.OptionToggle(DesignModel.optDrawNodes, StringTable.Lookup(35720), StringTable.Lookup(35717));
            Rhino.Input.Custom.OptionToggle ShowCLone = new Rhino.Input.Custom.OptionToggle(DesignModel.optDrawCL, StringTable.Lookup(35720), StringTable.Lookup(35717));
            Rhino.Input.Custom.OptionToggle ShowCLtwo = new Rhino.Input.Custom.OptionToggle(DesignModel.optDrawCLon3dLayer, StringTable.Lookup(35720), StringTable.Lookup(35717));
            Rhino.Input.Custom.OptionToggle Show3d = new Rhino.Input.Custom.OptionToggle(DesignModel.optDraw3D, StringTable.Lookup(35720), StringTable.Lookup(35717));
            Rhino.Input.Custom.OptionToggle Show3dd = new Rhino.Input.Custom.OptionToggle(DesignModel.optDraw3DbyLayer, StringTable.Lookup(35720), StringTable.Lookup(35717));
            while (true)
            {
                // Options are cleared and re-added on each pass, so the indexes captured below
                // belong only to this round of Get.
                getOption.ClearCommandOptions();

                int i_drawAnalyticalNodes = getOption.AddOptionToggle(StringTable.Lookup(35713), ref ShowNodes);
                int i_drawClone = getOption.AddOptionToggle(StringTable.Lookup(35735), ref ShowCLone);
                int i_drawCLtwo = getOption.AddOptionToggle(StringTable.Lookup(35755), ref ShowCLtwo);

                int i_draw3d = getOption.AddOptionToggle(StringTable.Lookup(35767), ref Show3d);
                int i_drawNominalbmElev = getOption.AddOptionToggle(StringTable.Lookup(35787), ref Show3dd);

                GetResult gr = getOption.Get();
                if (gr == GetResult.Nothing)
                    return true;
                // Cancel and any result other than an option click end the prompt with false.
                if (gr == GetResult.Cancel)
                    return false;
                else if (gr != GetResult.Option)
                    return false;

                int iSelected = getOption.Option().Index;
                if (iSelected == i_drawAnalyticalNodes)
                    DesignModel.optDrawNodes = ShowNodes.CurrentValue;
                if (iSelected == i_drawClone)
                    DesignModel.optDrawCL = ShowCLone.CurrentValue;
                if (iSelected == i_drawCLtwo)
                    DesignModel.optDrawCLon3dLayer = ShowCLtwo.CurrentValue;
                if (iSelected == i_draw3d)
                    DesignModel.optDraw3D = Show3d.CurrentValue;
                if (iSelected == i_drawNominalbmElev)
                    DesignModel.optDraw3DbyLayer = Show3dd.CurrentValue;

            }
        }

    }
}
