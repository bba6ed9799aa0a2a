/*
 * Converts section property objects into IFC profile definitions and back, writes and reads the
 * profile's STEP fields, and builds Rhino geometry from a profile. Create2 and fromProfile turn a
 * parsed section into the matching IFC profile subclass, and fromProfileCurve(s) infer a profile
 * from drawn curves. GetProperties goes the other way: it scales IFC dimensions to SI and feeds a
 * section builder. The outline, curve and extrusion methods then scale the result back to model
 * units, rotate it into the profile plane and apply the profile's own Transform. Each geometry
 * result is cached in a field on first use, and callers get duplicates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Rhino.Geometry;

using ZenviNia.Structure.Props;

using ZenviNia.Structure.Props;

namespace ZenviNia.IFC {
  /// <summary>
  /// Base of the profile hierarchy; subclasses change geometry building by overriding
  /// isParameterized, Transform, getPolyline and fillProfileCurves.
  /// </summary>
  public class IfcProfileDef : STPEntity, IfcResourceObjectSelect, IfcInterface {
    /// <summary>
    /// Written by STPData as the enum name between dots, and read back by parseFields only when the
    /// field starts with a dot.
    /// </summary>
    internal IfcProfileTypeEnum mProfileType = IfcProfileTypeEnum.AREA;
    public IfcProfileTypeEnum ProfileType { get { return mProfileType; } set { mProfileType = value; } }
    #region fields
    /// <summary>
    /// Holds the escaped name; an empty string means no name and is written to STEP as $.
    /// </summary>
    private string mProfileName = "";
    /// <summary>
    /// Precise and approximate outline caches, filled on first call to getOuterProfileCurve and
    /// never handed out directly, so a caller's transforms cannot alter them.
    /// </summary>
    protected Curve mProfileCurve, mProfileCurveAprox;
    /// <summary>
    /// Precise curve cache for getProfileCurves; it holds curves already scaled, rotated and
    /// placed.
    /// </summary>
    protected List<Curve> mCurves;
    /// <summary>
    /// Simplified curve cache: the same curves as mCurves, except that dense polylines are replaced
    /// by cleaned versions.
    /// </summary>
    protected List<Curve> mCurvesSimp;
    /// <summary>
    /// mExtrusionSimp is built lazily by getExtrision as a unit-length extrusion along Z;
    /// mExtrusion is only read here.
    /// </summary>
    protected Brep mExtrusion, mExtrusionSimp;
    #endregion
    // PROPERTIES ================================================================
    public string ProfileName { get { return mProfileName != "" ? UtilityIFC.StringConv.Unescape(mProfileName) : ""; } set { mProfileName = string.IsNullOrEmpty(value) ? "" : UtilityIFC.StringConv.Escape(value.Replace("'", "")); } }
    /// <summary>
    /// Routes the generic name through ProfileName, so the setter strips single quotes, which
    /// STPData uses as delimiters, and escapes the rest, while the getter unescapes.
    /// </summary>
    public override string Name { get { return ProfileName; } set { ProfileName = value; } }

    [Browsable(false)]
    public List<IfcExternalReferenceRelationship> HasExternalReferences { get { return mHasExternalReferences; } }
    internal List<IfcExternalReferenceRelationship> mHasExternalReferences = new List<IfcExternalReferenceRelationship>();

    /// <summary>
    /// Property sets owned by this profile; the constructor adds one in default export mode and
    /// Destruct tears them down.
    /// </summary>
    internal List<IfcProfileProperties> mHasProperties = new List<IfcProfileProperties>();

    [Browsable(false)]
    public List<IfcResourceConstraintRelationship> HasConstraintRelationships { get { return mHasConstraintRelationships; } }
    internal List<IfcResourceConstraintRelationship> mHasConstraintRelationships = new List<IfcResourceConstraintRelationship>();

    // CONSTRUCTORS ==============================================================
    protected IfcProfileDef() { }
    /// <summary>
    /// Copies only the type and the stored escaped name; the geometry caches and relationship lists
    /// start empty in the copy.
    /// </summary>
    protected IfcProfileDef(IfcProfileDef i) : base(i) {
      this.mProfileType = i.mProfileType;
      this.mProfileName = i.mProfileName;
    }
    /// <summary>
    /// genData is passed to the base and to the property set; the property set gets the
    /// already-escaped stored name.
    /// </summary>
    protected internal IfcProfileDef(STPModelData m, string name, List<int> genData) : base(m, genData) {
      ProfileName = name;
      if (IfcSettings.PropertyExport == PropertyExportMode.Default) mHasProperties.Add(new IfcGeneralProfileProperties(mProfileName, null, this, genData));
    }

    // STATIC METHODS ============================================================
    public static IfcProfileDef Generate(STPModelData m, string profile) {
      // Entry point for a textual section description; it returns null and prints a message when
      // the text does not resolve to a supported profile.
      return Create2(m, profile, new List<int>());
    }

    /// <summary>
    /// A unitConv of 1 means the parsed dimensions are used as they are; a parse failure and an
    /// unsupported section type end in the same message and null.
    /// </summary>
    internal static IfcProfileDef Create2(STPModelData m, string profile, List<int> genData) {
      Structure.Props.StructBaseProperties props = Structure.Props.StructBaseProperties.Parse(profile);
      if (props != null) {
        IfcProfileDef pd = fromProfile(m, props.Title, props, genData, 1);
        if (pd != null) return pd;
      }
      ggBasic.printMessage("No such profile: " + profile);
      return null;
    }
    /// <summary>
    /// Builds a bare base profile from a STEP parameter list, starting at the first field.
    /// </summary>
    internal static IfcProfileDef Parse(string strDef) {
      IfcProfileDef p = new IfcProfileDef();
      int ipos = 0;
      parseFields(p, UtilityIFC.ExtractParameters(strDef), ref ipos);
      return p;
    }
    /// <summary>
    /// Consumes two fields and advances ipos past them, so subclass parsers can continue from
    /// there. For example, ".CURVE." becomes CURVE once the dots are removed; a first field without
    /// a leading dot leaves the type at AREA.
    /// </summary>
    protected static void parseFields(IfcProfileDef p, List<string> arrFields, ref int ipos) {
      string s = arrFields[ipos++];
      if (s.StartsWith(".")) {
        p.mProfileType = (IfcProfileTypeEnum)Enum.Parse(typeof(IfcProfileTypeEnum), s.Replace(".", ""));
      }
      p.mProfileName = arrFields[ipos++].Replace("'", "");
    }
    /// <summary>
    /// For type AREA and name HEA200 this appends .AREA.,'HEA200' to the base fields; an empty name
    /// appends .AREA.,$ instead.
    /// </summary>
    internal override string STPData() {
      return base.STPData() + "." + mProfileType.ToString() + ".," + (mProfileName == "" ? "$" : "'" + mProfileName + "'");
    }
    /// <summary>
    /// Two profiles match only with the same type and names equal ignoring case, and then only if
    /// the base comparison agrees; any non-profile entity is never a duplicate.
    /// </summary>
    internal override bool isDuplicate(STPEntity e) {
      if (e is IfcProfileDef p) {
        if (mProfileType != p.mProfileType) return false;
        if (string.Compare(this.mProfileName, p.mProfileName, true) != 0) return false;
        return base.isDuplicate(e);
      }
      return false;
    }
    /// <summary>
    /// Owned property sets are destructed before the base so that they are released along with the
    /// profile.
    /// </summary>
    public override bool Destruct(bool children) {
      for (int i = 0; i < mHasProperties.Count; i++) mHasProperties[i].Destruct(children);
      return base.Destruct(children);
    }

    /// <summary>
    /// Selects the insert point of the section outline: TOPMID when true, MID otherwise.
    /// </summary>
    internal virtual bool isParameterized() {
      return false;
    }
    /// <summary>
    /// Placement applied after the basis change; the identity leaves the outline where the section
    /// builder put it.
    /// </summary>
    internal virtual Transform Transform { get { return Transform.Identity; } }
    /// <summary>
    /// Precise requests build and cache the section outline; a failure there returns null rather
    /// than falling back. Non-precise requests prefer a subclass polyline and use the section
    /// outline only when getPolyline gives null.
    /// </summary>
    internal virtual Curve getOuterProfileCurve(bool precise) {
      if (precise) {
        if (mProfileCurve == null) {
          var psecPrecise = new Structure.Props.StructPropSec(0, mProfileName) {
            // UseOffset = false: no such setting; the insert point alone places the outline.
            mSectProps = GetProperties(),
            IP = isParameterized() ? ZenviNia.Structure.Props.InsertPoint.TOPMID : ZenviNia.Structure.Props.InsertPoint.MID
          };
          // initSection must run before the outline is asked for; the true argument is passed on
          // every path in this class.
          psecPrecise.initSection(true);
          if (psecPrecise == null) return null;
          Curve pcPrecise = psecPrecise.getOuterProfileCurve();
          if (pcPrecise == null) return null;
          // Section outlines are built in XY in SI units: they are scaled back to model units, and
          // this change of basis maps them into the model's profile plane before the profile's own
          // placement is applied.
          pcPrecise.Scale(1 / IfcSettings.ScaleSI);
          pcPrecise.Transform(Rhino.Geometry.Transform.ChangeBasis(Rhino.Geometry.Plane.WorldXY, Rhino.Geometry.Plane.WorldYZ));
          Transform trPrecise = this.Transform;
          if (trPrecise.IsValid) pcPrecise.Transform(trPrecise);
          mProfileCurve = pcPrecise;
        }
        // A duplicate is returned so callers may transform or modify the curve without touching
        // the cache.
        if (mProfileCurve != null) return mProfileCurve.DuplicateCurve();
      }

      if (mProfileCurveAprox == null) {
        Curve pc = null;
        // The base returns null here, so only subclasses that supply a polyline skip the section
        // builder.
        Polyline poly = getPolyline(false);
        if (poly == null) {
          var psec = new Structure.Props.StructPropSec(0, mProfileName) {
            // UseOffset = false: no such setting; the insert point alone places the outline.
            mSectProps = GetProperties(),
            IP = isParameterized() ? ZenviNia.Structure.Props.InsertPoint.TOPMID : ZenviNia.Structure.Props.InsertPoint.MID
          };
          psec.initSection(true);
          if (psec == null) return null;
          pc = psec.getOuterProfileCurve();
          if (pc == null) return null;
          pc.Scale(1 / IfcSettings.ScaleSI);
          pc.Transform(Rhino.Geometry.Transform.ChangeBasis(Rhino.Geometry.Plane.WorldXY, Rhino.Geometry.Plane.WorldYZ));
          Transform tr = this.Transform;
          if (tr.IsValid) pc.Transform(tr);
        } else {
          // Wraps the subclass polyline directly; it gets no scaling or basis change, so the
          // subclass must give it in model coordinates.
          pc = new PolylineCurve(poly);
        }
        mProfileCurveAprox = pc;
      }
      return mProfileCurveAprox?.DuplicateCurve();
    }
    /// <summary>
    /// The cache is set to an empty list before filling. If the section builder yields nothing, the
    /// empty list stays cached and later calls return an empty list without retrying.
    /// </summary>
    internal virtual List<Curve> getProfileCurves(bool precise) {
      if (precise) {
        if (mCurves == null) {
          mCurves = new List<Curve>();
          fillProfileCurves(true);
        }
        return mCurves == null ? null : mCurves.ConvertAll(a => a.DuplicateCurve());
      }

      // Only curves that are polylines with more than 20 segments are simplified. A 12-segment
      // outline is kept as is; a 64-segment one is replaced by the cleaned polycurve when cleaning
      // succeeds.
      if (mCurvesSimp == null) {
        mCurvesSimp = new List<Curve>();
        fillProfileCurves(false);
        Polyline poly = new Polyline();
        for (int i = 0; i < mCurvesSimp.Count; i++) {
          if (!mCurvesSimp[i].TryGetPolyline(out poly)) continue;
          if (poly.SegmentCount <= 20) continue;
          // Cleaned with a 30-degree angle in radians, 0.005 and 2; a null result leaves the
          // original curve in place.
          PolyCurve pc = poly.CleanPolyline(30 * ggBasic.DEGREES_TO_RADIANS, 0.005, 2);
          if (pc == null) continue;
          mCurvesSimp[i] = pc;
          pc = pc.DuplicatePolyCurve();
        }
      }
      return mCurvesSimp == null ? null : mCurvesSimp.ConvertAll(a => a.DuplicateCurve());
    }
    /// <summary>
    /// l scales the profile's unit-height solid along Z, and tr then places it. In the product tr *
    /// scale the scale acts first, so with l = 3 the unit extrusion is stretched to height 3 before
    /// tr moves it.
    /// </summary>
    internal Brep getExtrision(Transform tr, double l, bool precise) {
      if (precise) {
        // The precise path returns null unless mExtrusion has already been assigned.
        if (mExtrusion == null) return null;
        Brep ex = mExtrusion.DuplicateBrep();
        ex.Transform(Rhino.Geometry.Transform.Scale(Rhino.Geometry.Plane.WorldXY, 1, 1, l));
        return ex;
      }
      if (mExtrusionSimp == null) {
        Curve ocv = getOuterProfileCurve(false);
        if (ocv == null) return null;
        // An outline that is open but closable within tolerance gets its end point moved onto its
        // start, so the extrusion can form a closed solid.
        if (!ocv.IsClosed && ocv.IsClosable(IfcSettings.Tolerance)) {
          ocv.SetEndPoint(ocv.PointAtStart);
        }
        mExtrusionSimp = IfcExtrudedAreaSolid.Extrude(new Curve[] { ocv }, new Vector3d(0, 0, 1), false, IfcSettings.Tolerance);
        // A null or invalid extrusion gives null for this call.
        if (mExtrusionSimp == null || !mExtrusionSimp.IsValid) return null;
      }
      Brep ex2 = mExtrusionSimp.DuplicateBrep();
      ex2.Transform(tr * Rhino.Geometry.Transform.Scale(Rhino.Geometry.Plane.WorldXY, 1, 1, l));
      return ex2;
    }
    /// <summary>
    /// The curve list is stored in the cache before the loop, so the loop's in-place scale, basis
    /// change and placement land in the cache; the order of the three steps matches
    /// getOuterProfileCurve.
    /// </summary>
    protected virtual void fillProfileCurves(bool precise) {
      Structure.Props.StructPropSec psec = new Structure.Props.StructPropSec(0, mProfileName) {
        // UseOffset = false: no such setting; the insert point alone places the outline.
        mSectProps = GetProperties(),
        IP = isParameterized() ? ZenviNia.Structure.Props.InsertPoint.TOPMID : ZenviNia.Structure.Props.InsertPoint.MID
      };
      psec.initSection(true);
      if (psec == null) return;
      List<Curve> curves = psec.getProfileCurves();
      if (curves == null) return;
      if (precise) mCurves = curves; else mCurvesSimp = curves;
      Transform tr = this.Transform;
      double s = 1 / IfcSettings.ScaleSI;
      for (int i = 0; i < curves.Count; i++) {
        curves[i].Scale(s);
        curves[i].Transform(Rhino.Geometry.Transform.ChangeBasis(Rhino.Geometry.Plane.WorldXY, Rhino.Geometry.Plane.WorldYZ));
        if (tr.IsValid) curves[i].Transform(tr);
      }
    }

    /// <summary>
    /// The outline comes already placed by the profile's own Transform, so only tr acts on it.
    /// </summary>
    internal virtual BoundingBox GetBoundingBox(bool accurate, Transform tr) {
      // Works on the duplicate of the cached approximate outline, so transforming it by tr leaves
      // the cache unchanged; an empty box is returned when no outline can be built.
      Curve ocv = getOuterProfileCurve(false);
      if (ocv == null) return BoundingBox.Empty;
      ocv.Transform(tr);
      return ocv.GetBoundingBox(true);
    }
    /// <summary>
    /// The default null makes getOuterProfileCurve use the section builder.
    /// </summary>
    internal virtual Polyline getPolyline(bool accurate) {
      return null;
    }

    internal static IfcProfileDef fromCurve(STPModelData pm, string psName, Curve cv, IfcProfileTypeEnum ipte, double fElemLengthFactor) {
      return null;
    }
    /// <summary>
    /// Tries the most specific profile first: circle, then rectangle, then an arbitrary curve. A
    /// circle or rectangle gets a 2D placement only when its centre or origin lies farther than tol
    /// from the world origin.
    /// </summary>
    internal static IfcProfileDef fromProfileCurve(STPModelData pm, string psName, Curve cv, double tol, List<int> gendat) {
      if (cv == null) return null;
      Curve ncv = cv;
      // Non-planar curves make flattenCurve return null, which ends the conversion here.
      ncv = flattenCurve(cv, tol);
      if (ncv == null) return null;
      Polyline pt;
      if (ncv.TryGetCircle(out Circle c1, tol)) {
        IfcCircleProfileDef cpd; return cpd = new IfcCircleProfileDef(pm, psName, c1.Radius, gendat)
          { Position = c1.Center.DistanceTo(Point3d.Origin) > tol ? new IfcAxis2Placement2D(pm, new Point2d(c1.Center.X, c1.Center.Y), gendat) : null };
      }
      if (ncv.TryGetPolyline(out pt)) {
        var rect = Rectangle3d.Unset;
        if (pt.TryGetRectangle(tol, out rect)) {
          // The rectangle's Y length is passed before its X length, matching the h-then-b order
          // fromProfile uses.
          var rcp = new IfcRectangleProfileDef(pm, psName, rect.Y.Length, rect.X.Length, gendat) { Position = rect.Plane.Origin.DistanceTo(Point3d.Origin) > tol ? new IfcAxis2Placement2D(pm, new Point2d(rect.Plane.OriginX, rect.Plane.OriginY), gendat) : null };
          return rcp;
        }
      }
      // Polycurves are cleaned with tol and the fixed angle shown before conversion; other curve
      // types go through unchanged.
      if (ncv is PolyCurve pl1) ncv = pl1.CleanPolyCurve(false, tol, 0.0017453292519943296, false);
      IfcBoundedCurve ibc = IfcBoundedCurve.FromCurve(pm, ncv, true, tol, gendat);
      if (ibc == null) return null;
      // A curve whose ends lie within tol of each other is treated as closed; otherwise it becomes
      // an open profile.
      if (ncv.PointAtStart.DistanceTo(ncv.PointAtEnd) < tol) return new IfcArbitraryClosedProfileDef(psName, ibc, gendat);
      return new IfcArbitraryOpenProfileDef(psName, ibc, gendat);
    }
    /// <summary>
    /// One curve defers to fromProfileCurve. With several, the outer one is the curve with the
    /// longest bounding-box diagonal. For diagonals 5, 8 and 3 the outer one is index 1, and on
    /// equal lengths the earlier curve wins because the comparison is strict.
    /// </summary>
    internal static IfcProfileDef fromProfileCurves(STPModelData pm, string psName, List<Curve> crv, double tol, List<int> gendat) {
      if (crv == null || crv.Count == 0) return null;
      if (crv.Count == 1) return fromProfileCurve(pm, psName, crv[0], tol, gendat);

      // ArbitraryProfileDefWithVoids, IfcBoundedCurve outerCurve, inner curves IfcCurves
      int iOut = 0;
      BoundingBox bb = crv[0].GetBoundingBox(true);
      double lal = bb.Diagonal.Length;
      for (int i = 1; i < crv.Count; i++) {
        bb = crv[i].GetBoundingBox(true);
        if (bb.Diagonal.Length > lal) { iOut = i; lal = bb.Diagonal.Length; }
      }
      Curve outer = crv[iOut];
      List<Curve> inner = new List<Curve>();
      inner.AddRange(crv);
      inner.RemoveAt(iOut);
      // With exactly one hole, concentric circles give a hollow circle whose wall is the radius
      // difference: outer 100 and inner 90 give 10.
      if (inner.Count == 1) {
        Circle c1, c2; Polyline p1, p2;
        if (outer.TryGetCircle(out c1, tol) && inner[0].TryGetCircle(out c2, tol) && c1.Plane.Origin.DistanceTo(c2.Plane.Origin) < tol) {
          var circh = new IfcCircleHollowProfileDef(pm, psName, c1.Radius, c1.Radius - c2.Radius, gendat)
            { Position = c1.Plane.Origin.DistanceTo(Point3d.Origin) > tol ? new IfcAxis2Placement2D(pm, new Point2d(c1.Center.X, c1.Center.Y), gendat) : null };
          return circh;
        }
        if (outer.TryGetPolyline(out p1) && inner[0].TryGetPolyline(out p2)) {
          Rectangle3d r1 = Rectangle3d.Unset, r2 = Rectangle3d.Unset;
          if (p1.TryGetRectangle(tol, out r1) && p2.TryGetRectangle(tol, out r2)) {
            // Rectangles count as a uniform-wall hollow only if both dimensions shrink by the same
            // amount. An outer 200 by 100 and an inner 180 by 80 both differ by 20, giving a wall
            // of 10.
            if (Math.Abs(r1.X.Length - r2.X.Length - (r1.Y.Length - r2.Y.Length)) < tol && r1.Plane.Origin.DistanceTo(r2.Plane.Origin) < tol) {
              var rcph = new IfcRectangleHollowProfileDef(pm, psName, r1.Y.Length, r1.X.Length, (r1.Y.Length - r2.Y.Length) / 2, 0, 0, gendat)
                { Position = r1.Plane.Origin.DistanceTo(Point3d.Origin) > tol ? new IfcAxis2Placement2D(pm, new Point2d(r1.Plane.OriginX, r1.Plane.OriginY), gendat) : null };
              return rcph;
            }
          }
        }
      }
      // Anything else, including two or more holes, becomes a general profile with voids, with
      // each remaining curve converted as a void.
      return new IfcArbitraryProfileDefWithVoids(
                "",
                IfcBoundedCurve.FromCurve(pm, outer, gendat),
                inner.ConvertAll<IfcCurve>(a => IfcCurve.Convert(pm, a, gendat)),
                gendat
      );
    }

    /// <summary>
    /// Works on a duplicate and needs a planar curve. A plane normal to Z is moved to Z = 0 only
    /// when it is off by more than tol. Planes normal to X or Y are re-expressed so that their
    /// in-plane axes become world X and Y. Other orientations come back unchanged.
    /// </summary>
    internal static Curve flattenCurve(Curve cv, double tol) {
      if (cv == null) return null;
      Curve cv2 = cv.DuplicateCurve();
      if (!cv2.TryGetPlane(out Plane p, tol)) return null;
      if (p.ZAxis.IsParallelTo(Vector3d.ZAxis) != 0) {
        if (Math.Abs(p.Origin.Z) > tol) cv2.Transform(Rhino.Geometry.Transform.ChangeBasis(
                                Rhino.Geometry.Plane.WorldXY, new Plane(new Point3d(0, 0, p.Origin.Z), Vector3d.XAxis, Vector3d.YAxis)));
      } else
      if (p.ZAxis.IsParallelTo(Vector3d.XAxis) != 0) {
        cv2.Transform(Rhino.Geometry.Transform.ChangeBasis(
                            Rhino.Geometry.Plane.WorldXY, new Plane(new Point3d(p.Origin.X, 0, 0), Vector3d.YAxis, Vector3d.ZAxis)));
      } else if (p.ZAxis.IsParallelTo(Vector3d.YAxis) != 0) {
        cv2.Transform(Rhino.Geometry.Transform.ChangeBasis(
                        Rhino.Geometry.Plane.WorldXY, new Plane(new Point3d(0, p.Origin.Y, 0), Vector3d.XAxis, Vector3d.ZAxis)));
      }
      return cv2;
    }
    /// <summary>
    /// Same mapping as flattenCurve, decided from the plane of the brep's first face.
    /// </summary>
    internal static Brep flattenBrep(Brep cv, double tol) {
      if (cv == null) return null;
      Brep cv2 = cv.DuplicateBrep();
      if (!cv2.Faces[0].TryGetPlane(out Plane p, tol)) return null;
      if (p.ZAxis.IsParallelTo(Vector3d.ZAxis) != 0) {
        if (Math.Abs(p.Origin.Z) > tol) cv2.Transform(Rhino.Geometry.Transform.ChangeBasis(
                                Rhino.Geometry.Plane.WorldXY, new Plane(new Point3d(0, 0, p.Origin.Z), Vector3d.XAxis, Vector3d.YAxis)));
      } else
      if (p.ZAxis.IsParallelTo(Vector3d.XAxis) != 0) {
        cv2.Transform(Rhino.Geometry.Transform.ChangeBasis(
                            Rhino.Geometry.Plane.WorldXY, new Plane(new Point3d(p.Origin.X, 0, 0), Vector3d.YAxis, Vector3d.ZAxis)));
      } else if (p.ZAxis.IsParallelTo(Vector3d.YAxis) != 0) {
        cv2.Transform(Rhino.Geometry.Transform.ChangeBasis(
                        Rhino.Geometry.Plane.WorldXY, new Plane(new Point3d(0, p.Origin.Y, 0), Vector3d.XAxis, Vector3d.ZAxis)));
      }
      return cv2;
    }

    /// <summary>
    /// Reverses fromProfile: every IFC dimension is multiplied by ScaleSI to give SI section
    /// properties. Cases are tried in order, so an object matching several patterns takes the first
    /// one.
    /// </summary>
    internal Structure.Props.StructBaseProperties GetProperties() {
      switch (this) {
        // Radius is doubled into a diameter: a radius of 0.05 with ScaleSI 1 gives a diameter of
        // 0.1.
        case IfcCircleHollowProfileDef ch: return new Structure.Props.StructCHSProperties(Name, ch.mRadius * 2 * IfcSettings.ScaleSI, ch.mWallThickness * IfcSettings.ScaleSI);
        case IfcCircleProfileDef c: return new Structure.Props.StructCircProperties(Name, c.mRadius * 2 * IfcSettings.ScaleSI);
        case IfcCShapeProfileDef ch: return new Structure.Props.StructCProperties(Name, ch.mDepth * IfcSettings.ScaleSI, ch.mWidth * IfcSettings.ScaleSI, ch.mWebThickness * IfcSettings.ScaleSI, ch.mFlangeThickness * IfcSettings.ScaleSI, ch.mGirth * IfcSettings.ScaleSI);
        case IfcEllipseProfileDef e: return new Structure.Props.StructEllipseProperties(Name, e.mSemiAxis1 * IfcSettings.ScaleSI, e.mSemiAxis2 * IfcSettings.ScaleSI);
        case IfcTShapeProfileDef ts: return new Structure.Props.StructTapIProperties(Name, ts.mOverallDepth * IfcSettings.ScaleSI, ts.mEndDepth * IfcSettings.ScaleSI, ts.mOverallWidth * IfcSettings.ScaleSI, ts.mWebThickness * IfcSettings.ScaleSI,
                                                                                      ts.mWebThickness * IfcSettings.ScaleSI, ts.mEndFilletRadius * IfcSettings.ScaleSI, ts.mFlangeThickness * IfcSettings.ScaleSI);
        case IfcIShapeProfileDef i: return new Structure.Props.StructIProperties(Name, i.mOverallDepth * IfcSettings.ScaleSI, i.mOverallWidth * IfcSettings.ScaleSI, i.mWebThickness * IfcSettings.ScaleSI, i.mFlangeThickness * IfcSettings.ScaleSI, i.mFilletRadius * IfcSettings.ScaleSI);
        case IfcLShapeProfileDef ii: return new StructAngleProperties(Name, ii.mDepth * IfcSettings.ScaleSI, ii.mWidth * IfcSettings.ScaleSI, ii.mThickness * IfcSettings.ScaleSI, ii.mThickness * IfcSettings.ScaleSI) { EdgeRadius = ii.mEdgeRadius * IfcSettings.ScaleSI, LegSlope = ii.mLegSlope * IfcSettings.ScaleSI };
        case IfcRectangleHollowProfileDef rch: return new Structure.Props.StructRHSProperties(Name, rch.mYDim * IfcSettings.ScaleSI, rch.mXDim * IfcSettings.ScaleSI, rch.mWallThickness * IfcSettings.ScaleSI, rch.mWallThickness * IfcSettings.ScaleSI, rch.mOuterFilletRadius * IfcSettings.ScaleSI, rch.mInnerFilletRadius * IfcSettings.ScaleSI);
        case IfcRoundedRectangleProfileDef rrp: return new Structure.Props.StructRectCircProperties(Name, rrp.mYDim * IfcSettings.ScaleSI, rrp.mXDim * IfcSettings.ScaleSI, rrp.mRoundingRadius * IfcSettings.ScaleSI);
        case IfcRectangleProfileDef rp: return new Structure.Props.StructRectProperties(Name, rp.mYDim * IfcSettings.ScaleSI, rp.mXDim * IfcSettings.ScaleSI);
        case StructTaperProps tp: return new Structure.Props.StructTaperProperties(Name, tp.mWidth * IfcSettings.ScaleSI, tp.mWidth2 * IfcSettings.ScaleSI, tp.mDepth * IfcSettings.ScaleSI);
        case StructTapTeeProps tt: return new Structure.Props.StructTapTeeProperties(Name, tt.mOverallDepth * IfcSettings.ScaleSI, tt.mOverallWidth * IfcSettings.ScaleSI, tt.mWebThickness * IfcSettings.ScaleSI, tt.mWebThickness * IfcSettings.ScaleSI, tt.mFlangeThickness * IfcSettings.ScaleSI);
        case IfcUShapeProfileDef us: return new Structure.Props.StructChannelProperties(Name, us.mDepth * IfcSettings.ScaleSI, us.mFlangeWidth * IfcSettings.ScaleSI, us.mWebThickness * IfcSettings.ScaleSI, us.mFlangeThickness * IfcSettings.ScaleSI, us.mFilletRadius * IfcSettings.ScaleSI, us.mEdgeRadius * IfcSettings.ScaleSI);
        // The second dimension is 2 * (mHTee - mT / 2): mHTee 50 and mT 10 give 90, before
        // scaling.
        case StructZDef zd: return new Structure.Props.StructZProperties(Name, zd.mZ * IfcSettings.ScaleSI, 2 * (zd.mHTee - zd.mT / 2) * IfcSettings.ScaleSI, zd.mT * IfcSettings.ScaleSI, zd.mIt * IfcSettings.ScaleSI, zd.mFt * IfcSettings.ScaleSI, zd.mFb * IfcSettings.ScaleSI);
        // The outline curve is re-expressed between world XY and the plane spanned by world Y and
        // Z, the reverse direction of the basis change the outline methods apply. A curve that
        // cannot be built prints a message and yields null.
        case IfcArbitraryClosedProfileDef arc:
          var ca = arc.OuterCurve;
          var crv = ca.getCurve();
          if (crv == null) {
            ggBasic.printMessage("Unsupported arbitrary curve outline in profile: " + mProfileName + "\nwill substitute with fillet member.");
            return null;
          }
          var tr1 = Rhino.Geometry.Transform.ChangeBasis(new Rhino.Geometry.Plane(new Point3d(), new Vector3d(0, 1, 0), new Vector3d(0, 0, 1)),
                               Rhino.Geometry.Plane.WorldXY);
          crv.Transform(tr1);
          return new Structure.Props.StructUserCurveProperties(Name, new List<Curve>(new Curve[] { crv }));
        case IfcArbitraryOpenProfileDef arc2:
          var ca2 = arc2.Curve;
          var crv2 = ca2.getCurve();
          if (crv2 == null) {
            ggBasic.printMessage("Unsupported arbitrary curve outline in profile: " + mProfileName + "\nwill substitute with fillet member.");
            return null;
          }
          var tr = Rhino.Geometry.Transform.ChangeBasis(new Rhino.Geometry.Plane(new Point3d(), new Vector3d(0, 1, 0), new Vector3d(0, 0, 1)),
                               Rhino.Geometry.Plane.WorldXY);
          crv2.Transform(tr);
          return new Structure.Props.StructUserCurveProperties(Name, new List<Curve>(new Curve[] { crv2 }));
        // Takes the parent profile's properties and attaches the derived profile's effective
        // placement as their transform.
        case IfcDerivedProfileDef dp:
          var xxxx = dp.Parent;
          var cr = xxxx.GetProperties();
          cr.ProfileTransform = dp.Corigin.Ax2p2_effective;
          return cr;
        // Falls through to the zero-sized properties below, as does any type not listed.
        case IfcAsymmetricIShapeProfileDef ai: break;
      }
      // Fallback with the name and all six dimensions at zero.
      return new Structure.Props.StructBaseProperties(Name, 0, 0, 0, 0, 0, 0);
    }
    /// <summary>
    /// Dimensions are multiplied by unitConv, and diameters are halved for radii. A tube with d
    /// 168.3 and t 8 at unitConv 1 gives radius 84.15 and wall 8. An empty name is replaced by the
    /// section's own string form.
    /// </summary>
    internal static IfcProfileDef fromProfile(STPModelData pm, string psName, IStructProfile p, List<int> gendat, double unitConv) {
      if (string.IsNullOrEmpty(psName)) psName = p.ToString();
      switch (p) {
        case IStructCHSProfile ch: return new IfcCircleHollowProfileDef(pm, psName, ch.d / 2 * unitConv, ch.t * unitConv, gendat);
        case IStructCircProfile c: return new IfcCircleProfileDef(pm, psName, c.d / 2 * unitConv, gendat);
        case IStructIProfile i: return new IfcIShapeProfileDef(pm, psName, i.h * unitConv, i.b * unitConv, i.tw * unitConv, i.tf * unitConv, i.r * unitConv, i.er * unitConv, 0, gendat);
        // Double-angle sections are matched before the single-angle interface and build their own
        // IFC profile.
        case StructAngleDoubleProperties dd: return dd.getIFC(pm, psName, gendat);
        case IStructAngleProfile ii:
          // Only a warning is printed; the profile is built with tf as the single thickness.
          if (ii.tf != ii.tw) ggBasic.printMessage("ifc doesnt support angles with different thicknesses");
          return new IfcLShapeProfileDef(pm, psName, ii.h * unitConv, ii.b * unitConv, ii.tf * unitConv, ii.r * unitConv, ii.er * unitConv, 0, gendat);
        case StructWeldedBox wb: return wb.getIFC(pm, psName, gendat);
        case IStructRHSProfile rc:
          // Unequal walls become two closed rectangular polylines whose first point is repeated at
          // the end, and the corner radius is not used. For b 200, h 100, tw 10 and tf 5 the outer
          // corners are at ±100, ±50 and the inner ones at ±90, ±45.
          if (rc.tw != rc.tf) {
            double x = rc.b / 2 * unitConv, y = rc.h / 2 * unitConv; IfcCartesianPoint icp = new IfcCartesianPoint(pm, new Point2d(-x, y), gendat);
            List<IfcCartesianPoint> prof1 = new List<IfcCartesianPoint>(), prof2 = new List<IfcCartesianPoint>();
            prof1.Add(icp);
            prof1.Add(new IfcCartesianPoint(pm, new Point2d(x, y), gendat));
            prof1.Add(new IfcCartesianPoint(pm, new Point2d(x, -y), gendat));
            prof1.Add(new IfcCartesianPoint(pm, new Point2d(-x, -y), gendat));
            prof1.Add(icp);
            x -= rc.tw * unitConv;
            y -= rc.tf * unitConv;
            icp = new IfcCartesianPoint(pm, new Point2d(-x, y), gendat);
            prof2.Add(icp);
            prof2.Add(new IfcCartesianPoint(pm, new Point2d(x, y), gendat));
            prof2.Add(new IfcCartesianPoint(pm, new Point2d(x, -y), gendat));
            prof2.Add(new IfcCartesianPoint(pm, new Point2d(-x, -y), gendat));
            prof2.Add(icp);
            return new IfcArbitraryProfileDefWithVoids(psName, new IfcPolyline(prof1, gendat), new IfcPolyline(prof2, gendat), gendat);
          }
          // The inner fillet is the outer radius less the wall thickness, or zero when the outer
          // radius is no larger than the wall.
          return new IfcRectangleHollowProfileDef(pm, psName, rc.h * unitConv, rc.b * unitConv, rc.tf * unitConv, rc.r * unitConv, rc.r > rc.tf ? (rc.r - rc.tf) * unitConv : 0, gendat);
        // Plain rectangles pass height then width, the same order fromProfileCurve uses.
        case IStructRectProfile r: return new IfcRectangleProfileDef(pm, psName, r.h * unitConv, r.b * unitConv, gendat);
        case StructChannelDoubleProperties sd: return sd.getIFC(pm, psName, gendat);
        case IStructChannelProfile u: return new IfcUShapeProfileDef(pm, psName, u.h * unitConv, u.b * unitConv, u.tw * unitConv, u.tf * unitConv, u.r * unitConv, u.er * unitConv, 0, gendat);
        case StructUserCurveProperties ucp: return ucp.getIFC(pm, psName, gendat);
      }
      // Unsupported section types give null, which Create2 reports as no such profile.
      return null;
    }
  }
}
