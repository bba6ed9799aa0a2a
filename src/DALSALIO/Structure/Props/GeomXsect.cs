/*
 * Holds one structural cross-section drawn in the world YZ plane, with the member axis along world
 * X, and hands out copies of it moved to a chosen insertion point. BuildFromCurves projects
 * profile curves into YZ, builds planar section faces and one-unit extrusions along X in filleted
 * and sharp variants, then calls ComputeOffsets. ComputeOffsets derives the centroid and
 * bounding-box translations that GetInsertTransform chooses from. Meshes reach the fields only
 * through the constructors. Rotate and TransformGeometry change the stored geometry, while the
 * getters return duplicates rather than the stored objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


using ZenviNia.Structure.Props;
using Rhino;
using Rhino.Geometry;


using ZenviNia.GGRhino;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Each getter picks a stored variant (filleted or sharp, capped or open), duplicates it and
    /// translates the duplicate so the chosen insertion point lands on the origin.
    /// </summary>
    public class GeomXsect : IStructCrossSectGeom
    {
        /// <summary>
        /// Translation vectors that move a reference point of the section to the origin. They stay
        /// zero until ComputeOffsets runs and are read only through GetInsertTransform.
        /// </summary>
        internal Vector3d topLeftOffset = new Vector3d(0, 0, 0);
        internal Vector3d topCentreOffset = new Vector3d(0, 0, 0);
        internal Vector3d topRightOffset = new Vector3d(0, 0, 0);
        internal Vector3d leftCentreOffset = new Vector3d(0, 0, 0);
        internal Vector3d centreOffset = new Vector3d(0, 0, 0);
        internal Vector3d rightCentreOffset = new Vector3d(0, 0, 0);
        internal Vector3d bottomLeftOffset = new Vector3d(0, 0, 0);
        internal Vector3d bottomCentreOffset = new Vector3d(0, 0, 0);
        internal Vector3d bottomRightOffset = new Vector3d(0, 0, 0);
        /// <summary>
        /// Negated centroid of the section, so translating by it puts the centroid at the origin.
        /// </summary>
        internal Vector3d centroidOffset = new Vector3d(0, 0, 0);

        /// <summary>
        /// Profile curves in the YZ plane; index 0 is taken as the outer profile by
        /// GetOuterProfileCurve and ComputeOffsets. BuildFromCurves appends to these lists and does
        /// not clear them first.
        /// </summary>
        internal List<Curve> filletedCurves = new List<Curve>();
        internal List<Curve> sharpCurves = new List<Curve>();

        /// <summary>
        /// The "Sect" breps are planar faces of the section, the "Capped" breps are closed
        /// extrusions, and the "Open" breps hold only the side surfaces. Any of them may be null if
        /// the build step could not make it.
        /// </summary>
        Brep filletedSectBrep;
        Brep sharpSectBrep;
        Brep filletedCappedBrep;
        Brep filletedOpenBrep;
        Brep sharpCappedBrep;
        Brep sharpOpenBrep;
        /// <summary>
        /// Set only by the constructors; BuildFromCurves never fills the meshes.
        /// </summary>
        Mesh filletedCappedMesh;
        Mesh filletedOpenMesh;
        Mesh sharpCappedMesh;
        Mesh sharpOpenMesh;




        internal string sectionName;


        /// <summary>
        /// Breps, meshes and curves are duplicated, and the curve lists are new lists, so the copy
        /// shares no geometry with the source.
        /// </summary>
        internal GeomXsect(GeomXsect source)
        {
            // Vector3d is a value type, so these assignments copy the offsets.
            bottomLeftOffset = source.bottomLeftOffset;
            bottomCentreOffset = source.bottomCentreOffset;
            bottomRightOffset = source.bottomRightOffset;

            centreOffset = source.centreOffset;
            leftCentreOffset = source.leftCentreOffset;
            rightCentreOffset = source.rightCentreOffset;

            topLeftOffset = source.topLeftOffset;
            topCentreOffset = source.topCentreOffset;
            topRightOffset = source.topRightOffset;

            centroidOffset = source.centroidOffset;

            if (source.filletedSectBrep != null) filletedSectBrep = source.filletedSectBrep.DuplicateBrep();
            if (source.sharpSectBrep != null) sharpSectBrep = source.sharpSectBrep.DuplicateBrep();
            if (source.filletedCappedBrep != null) filletedCappedBrep = source.filletedCappedBrep.DuplicateBrep();
            if (source.filletedOpenBrep != null) filletedOpenBrep = source.filletedOpenBrep.DuplicateBrep();
            if (source.sharpCappedBrep != null) sharpCappedBrep = source.sharpCappedBrep.DuplicateBrep();
            if (source.sharpOpenBrep != null) sharpOpenBrep = source.sharpOpenBrep.DuplicateBrep();

            if (source.filletedCappedMesh != null) filletedCappedMesh = source.filletedCappedMesh.DuplicateMesh();
            if (source.filletedOpenMesh != null) filletedOpenMesh = source.filletedOpenMesh.DuplicateMesh();
            if (source.sharpCappedMesh != null) sharpCappedMesh = source.sharpCappedMesh.DuplicateMesh();
            if (source.sharpOpenMesh != null) sharpOpenMesh = source.sharpOpenMesh.DuplicateMesh();

            filletedCurves = source.filletedCurves == null ? null : source.filletedCurves.Select(c => c.DuplicateCurve()).ToList();
            sharpCurves = source.sharpCurves == null ? null : source.sharpCurves.Select(c => c.DuplicateCurve()).ToList();

            sectionName = source.sectionName;
        }
        /// <summary>
        /// Leaves every offset zero, both curve lists empty and all breps and meshes null until
        /// BuildFromCurves or a mesh constructor supplies geometry.
        /// </summary>
        internal GeomXsect()
        {
        }

        internal GeomXsect(string name)
        { sectionName = name; }
        /// <summary>
        /// Stores the given mesh references as they are, without duplicating them, and leaves the
        /// offsets at zero because ComputeOffsets is not called here.
        /// </summary>
        internal GeomXsect(string name, Mesh filletedCapped, Mesh filletedOpen, Mesh sharpCapped, Mesh sharpOpen)
        {
            sectionName = name;

            filletedCappedMesh = filletedCapped;
            filletedOpenMesh = filletedOpen;
            sharpCappedMesh = sharpCapped;
            sharpOpenMesh = sharpOpen;
        }
        /// <summary>
        /// Chains to the mesh constructor, then stores the four brep references, again without
        /// copying them. The planar section breps and the curve lists stay empty.
        /// </summary>
        internal GeomXsect(string name, Mesh filletedCapped, Mesh filletedOpen, Mesh sharpCapped, Mesh sharpOpen, Brep filletedCappedSolid, Brep filletedOpenSolid, Brep sharpCappedSolid, Brep sharpOpenSolid)
            : this(name, filletedCapped, filletedOpen, sharpCapped, sharpOpen)
        {
            filletedCappedBrep = filletedCappedSolid;
            filletedOpenBrep = filletedOpenSolid;
            sharpCappedBrep = sharpCappedSolid;
            sharpOpenBrep = sharpOpenSolid;
        }

        internal void Reset()
        {
          
        }


        /// <summary>
        /// Expects curves to be non-null; an empty list returns at once and leaves the object
        /// unchanged. plainCurves may be null, in which case the sharp variant is built as a copy
        /// of the filleted one. tolerance is used for the planarity and on-plane tests and for
        /// capping.
        /// </summary>
        internal void BuildFromCurves(List<Curve> curves, List<Curve> plainCurves, double tolerance)
        {
            int curveCount = curves.Count;

            if (curveCount < 1) return;

            List<Curve> projected = new List<Curve>(curveCount);
            List<Curve> projectedPlain = null;


            for (int i = 0; i < curveCount; i++)
            {
                Curve curve = curves[i];

                // A planar curve whose start point and domain midpoint both have |X| below
                // tolerance is taken as already lying in the YZ plane and is kept as is. For
                // example, with tolerance 0.001, a start X of 0.0004 passes but 0.002 sends the
                // curve on to projection.
                if (curve.IsPlanar(tolerance))
                {
                    if (Math.Abs(curve.PointAtStart.X) < tolerance)
                        if (Math.Abs(curve.PointAt(curve.Domain.Mid).X) < tolerance)
                        {
                            projected.Add(curve);
                            filletedCurves.Add(curve);
                            continue;
                        }
                }

                Polyline polyline = new Polyline();

                // A polyline is flattened vertex by vertex to the closest point on world YZ, which
                // sets X to zero, so it stays a PolylineCurve instead of becoming a NURBS curve.
                if (curve.TryGetPolyline(out polyline))
                {
                    Polyline flatPolyline = new Polyline(polyline.Count);
                    for (int k = 0; k < polyline.Count; k++)
                    {
                        flatPolyline.Add(Plane.WorldYZ.ClosestPoint(polyline[k]));
                    }

                    PolylineCurve polylineCurve = new PolylineCurve(flatPolyline);

                    projected.Add(polylineCurve);
                    filletedCurves.Add(polylineCurve);
                    continue;
                }


                // Any other curve is converted to NURBS and projected onto world YZ, which also
                // drops its X coordinates.
                NurbsCurve nurbs = curve.ToNurbsCurve();

                Transform projection = Transform.PlanarProjection(Plane.WorldYZ);

                nurbs.Transform(projection);

                projected.Add(nurbs);
                filletedCurves.Add(nurbs);
            }

            if (plainCurves != null)
            {
                projectedPlain = new List<Curve>(plainCurves.Count);

                for (int i = 0; i < plainCurves.Count; i++)
                {
                    Curve plainCurve = plainCurves[i];

                    // The sharp curves take the same on-plane test, except that IsPlanar uses its
                    // default tolerance and polylines are not handled separately, so every
                    // off-plane sharp curve is projected as NURBS.
                    if (plainCurve.IsPlanar())
                        if (Math.Abs(plainCurve.PointAtStart.X) < tolerance)
                            if (Math.Abs(plainCurve.PointAt(plainCurve.Domain.Mid).X) < tolerance)
                            {
                                projectedPlain.Add(plainCurve);
                                sharpCurves.Add(plainCurve);
                                continue;
                            }

                    NurbsCurve plainNurbs = plainCurve.ToNurbsCurve();
                    Transform plainProjection = Transform.PlanarProjection(Plane.WorldYZ);

                    plainNurbs.Transform(plainProjection);

                    projectedPlain.Add(plainNurbs);
                    sharpCurves.Add(plainNurbs);
                }
            }
            else
            {
                // With no plain curves, the sharp list gets duplicates of the whole filleted list,
                // including any entries it held before this call.
                for (int i = 0; i < filletedCurves.Count; i++)
                {
                    sharpCurves.Add(filletedCurves[i].DuplicateCurve());
                }
            }


            // The open brep is the side surface of each profile extruded one unit along +X. With
            // several profiles, the extra surfaces are added to the first brep as separate faces
            // and are not joined.
            int projectedCount = projected.Count;
            if (projectedCount == 1)
            {
                filletedOpenBrep = Surface.CreateExtrusion(projected[0], Vector3d.XAxis).ToBrep();

            }
            else
            {
                filletedOpenBrep = Brep.CreateFromSurface(Surface.CreateExtrusion(projected[0], Vector3d.XAxis));
                for (int i = 1; i < projectedCount; i++)
                {
                    Surface extrusion = Surface.CreateExtrusion(projected[i], Vector3d.XAxis);
                    filletedOpenBrep.AddSurface(extrusion);
                }
            }

            if (projectedPlain != null)
            {
                if (projectedPlain.Count == 1)
                {
                    sharpOpenBrep = Surface.CreateExtrusion(projectedPlain[0], Vector3d.XAxis).ToBrep();
                }
                else
                {
                    sharpOpenBrep = Brep.CreateFromSurface(Surface.CreateExtrusion(projectedPlain[0], Vector3d.XAxis));
                    for (int i = 1; i < projectedPlain.Count; i++)
                    {
                        Surface plainExtrusion = Surface.CreateExtrusion(projectedPlain[i], Vector3d.XAxis);
                        sharpOpenBrep.AddSurface(plainExtrusion);
                    }
                }
            }
            else
            {
                sharpOpenBrep = filletedOpenBrep.DuplicateBrep();
            }

            // The projected curves are duplicated before the planar brep is built, so the section
            // face shares no curve objects with the stored curve lists.
            Curve[] boundary = new Curve[projected.Count];

            for (int i = 0; i < projected.Count; i++)
            {
                boundary[i] = projected[i].DuplicateCurve();
            }

            // If no planar face can be made from the profiles, the fallback extrudes only the
            // first profile and caps its planar holes. If the face is made, the capped solid comes
            // from extrudeFace along +X.
            filletedSectBrep = CreatePlanarBrep(boundary);

            if (filletedSectBrep != null)
            {
                filletedCappedBrep = GGRhino.GGRhino.extrudeFace(filletedSectBrep, Vector3d.XAxis, true, tolerance);
            }
            else
            {
                Surface extrusionSurface = Surface.CreateExtrusion(projected[0], Vector3d.XAxis);
                filletedCappedBrep = extrusionSurface.ToBrep();
                filletedCappedBrep = filletedCappedBrep.CapPlanarHoles(tolerance);
            }
            // A closed brep with inward-facing normals is flipped so the capped solid faces
            // outward.
            if (filletedCappedBrep != null)
                if (filletedCappedBrep.SolidOrientation == BrepSolidOrientation.Inward) filletedCappedBrep.Flip();

            if (projectedPlain != null)
            {
                boundary = new Curve[projectedPlain.Count];

                for (int i = 0; i < projectedPlain.Count; i++)
                {
                    boundary[i] = projectedPlain[i].DuplicateCurve();
                }
                sharpSectBrep = CreatePlanarBrep(boundary);

                if (sharpSectBrep != null)
                {
                    sharpCappedBrep = GGRhino.GGRhino.extrudeFace(sharpSectBrep, Vector3d.XAxis, true, tolerance);
                }
                else
                {
                    // The sharp fallback extrudes projected[0], the first filleted profile, and
                    // caps its planar holes.
                    Surface plainExtrusionSurface = Surface.CreateExtrusion(projected[0], Vector3d.XAxis);
                    sharpCappedBrep = plainExtrusionSurface.ToBrep();
                    if (sharpCappedBrep != null) sharpCappedBrep = sharpCappedBrep.CapPlanarHoles(tolerance);
                }
                if (sharpCappedBrep != null)
                    if (sharpCappedBrep.SolidOrientation == BrepSolidOrientation.Inward) sharpCappedBrep.Flip();
            }
            else
            {
                // With no plain curves, the sharp section and capped solid are duplicates of the
                // filleted ones, so later changes to one do not reach the other.
                if (filletedSectBrep != null) sharpSectBrep = filletedSectBrep.DuplicateBrep();

                if (filletedCappedBrep != null)
                    sharpCappedBrep = filletedCappedBrep.DuplicateBrep();
            }



            // Offsets are computed last because they depend on the finished section brep, or
            // failing that on the first filleted curve.
            ComputeOffsets();
        }

        /// <summary>
        /// Returns null when no planar brep can be made. When the curves give several separate
        /// regions, they are merged into one brep using the active document's absolute tolerance,
        /// so a document must be open.
        /// </summary>
        Brep CreatePlanarBrep(Curve[] curves)
        {
            Brep[] breps = Brep.CreatePlanarBreps(curves);

            if (breps == null) return null;

            if (breps.Length != 1)
            {
                return Brep.MergeBreps(breps, RhinoDoc.ActiveDoc.ModelAbsoluteTolerance);
            }
            else
            {
                return breps[0];
            }
        }


        /// <summary>
        /// Rotation is about the world X axis, the member axis, through the origin. Each item is
        /// replaced by a rotated duplicate, so objects shared with a copy made by the copy
        /// constructor are not altered. The curve list items are replaced, not changed in place.
        /// Pass updateOffsets false only when offsets
        /// will be recomputed later.
        /// </summary>
        internal bool Rotate(double angle, bool updateOffsets)
        {
            // The angle is in radians, as Transform.Rotation expects. Because every object is
            // replaced by a rotated duplicate, Rotate is slower than TransformGeometry, which
            // moves the stored objects in place.
            Transform rotation = Transform.Rotation(angle, new Vector3d(1, 0, 0), new Point3d(0, 0, 0));

            if (filletedSectBrep != null)
            {
                Brep rotatedSect = filletedSectBrep.DuplicateBrep();
                rotatedSect.Transform(rotation);
                filletedSectBrep = rotatedSect;
            }
            if (sharpSectBrep != null)
            {
                Brep rotatedSharpSect = sharpSectBrep.DuplicateBrep();
                rotatedSharpSect.Transform(rotation);
                sharpSectBrep = rotatedSharpSect;
            }
            if (filletedCappedBrep != null)
            {
                Brep rotatedCapped = filletedCappedBrep.DuplicateBrep();
                rotatedCapped.Transform(rotation);
                filletedCappedBrep = rotatedCapped;
            }
            if (filletedOpenBrep != null)
            {
                Brep rotatedOpen = filletedOpenBrep.DuplicateBrep();
                rotatedOpen.Transform(rotation);
                filletedOpenBrep = rotatedOpen;
            }
            if (sharpCappedBrep != null)
            {
                Brep rotatedSharpCapped = sharpCappedBrep.DuplicateBrep();
                rotatedSharpCapped.Transform(rotation);
                sharpCappedBrep = rotatedSharpCapped;
            }
            if (sharpOpenBrep != null)
            {
                Brep rotatedSharpOpen = sharpOpenBrep.DuplicateBrep();
                rotatedSharpOpen.Transform(rotation);
                sharpOpenBrep = rotatedSharpOpen;
            }
            if (filletedCappedMesh != null)
            {
                Mesh rotatedCappedMesh = filletedCappedMesh.DuplicateMesh();
                rotatedCappedMesh.Transform(rotation);
                filletedCappedMesh = rotatedCappedMesh;
            }
            if (sharpCappedMesh != null)
            {
                Mesh rotatedSharpCappedMesh = sharpCappedMesh.DuplicateMesh();
                rotatedSharpCappedMesh.Transform(rotation);
                sharpCappedMesh = rotatedSharpCappedMesh;
            }
            if (filletedOpenMesh != null)
            {
                Mesh rotatedOpenMesh = filletedOpenMesh.DuplicateMesh();
                rotatedOpenMesh.Transform(rotation);
                filletedOpenMesh = rotatedOpenMesh;
            }
            if (sharpOpenMesh != null)
            {
                Mesh rotatedSharpOpenMesh = sharpOpenMesh.DuplicateMesh();
                rotatedSharpOpenMesh.Transform(rotation);
                sharpOpenMesh = rotatedSharpOpenMesh;
            }

            int i;
            if (filletedCurves != null)
            {
                for (i = 0; i < filletedCurves.Count; i++)
                {
                    Curve rotatedCurve = filletedCurves[i].DuplicateCurve();
                    rotatedCurve.Transform(rotation);
                    filletedCurves[i] = rotatedCurve;
                }
            }

            if (sharpCurves != null)
            {
                for (int j = 0; j < sharpCurves.Count; j++)
                {
                    Curve rotatedSharpCurve = sharpCurves[j].DuplicateCurve();
                    rotatedSharpCurve.Transform(rotation);
                    sharpCurves[j] = rotatedSharpCurve;
                }
            }
            // Offsets are recomputed from the rotated section, since its bounding box and centroid
            // have changed.
            if (updateOffsets)
            ComputeOffsets();
            return true;
        }

        /// <summary>
        /// Returns translated duplicates of the filleted curves, or of the sharp ones when fillets
        /// is false and a sharp list exists. When the sharp list is null it falls back to the
        /// filleted curves. It returns null only if the chosen list is null.
        /// </summary>
        public List<Rhino.Geometry.Curve> GetSectCurves(InsertPoint ip, bool fillets)
        {
            Transform xform = GetInsertTransform(ip);
            List<Curve> source = filletedCurves;


            if (!fillets)
            {
                if (sharpCurves != null) source = sharpCurves;
            }

            if (source == null) return null;

            List<Curve> result = new List<Curve>(source.Count);

            for (int i = 0; i < source.Count; i++)
            {
                Curve curve = source[i].DuplicateCurve();
                curve.Transform(xform);
                result.Add(curve);
            }

            return result;
        }
        /// <summary>
        /// Asking for the sharp section when none exists returns the filleted one. The result is
        /// null only when neither section face was built.
        /// </summary>
        public Brep GetBrepSect(InsertPoint ip, bool fillets)
        {
            Transform t = GetInsertTransform(ip);

            if (!fillets && (sharpSectBrep != null))
            {
                Brep sharpSect = sharpSectBrep.DuplicateBrep();
                sharpSect.Transform(t);
                return sharpSect;
            }
            else if (filletedSectBrep != null)
            {
                Brep filletedSect = filletedSectBrep.DuplicateBrep();
                filletedSect.Transform(t);
                return filletedSect;
            }

            return null;
        }

        /// <summary>
        /// The first available variant wins, in this order: filleted capped (if cap and fillets),
        /// sharp capped (if cap), filleted open (if fillets), then sharp open. So cap=true with no
        /// capped solid returns an open brep. For example, cap=true, fillets=true with only
        /// sharpCappedBrep built returns the sharp solid.
        /// </summary>
        public Brep GetBrep(InsertPoint ip, bool cap, bool fillets)
        {
            Transform xform = GetInsertTransform(ip);
            Brep brep = null;

            if (cap && fillets && (filletedCappedBrep != null))
            {
                brep = filletedCappedBrep.DuplicateBrep();
            }
            else if (cap && (sharpCappedBrep != null))
            {
                brep = sharpCappedBrep.DuplicateBrep();
            }
            else if (fillets && (filletedOpenBrep != null))
            {
                brep = filletedOpenBrep.DuplicateBrep();
            }
            else if (sharpOpenBrep != null)
            {
                brep = sharpOpenBrep.DuplicateBrep();
            }

            if (brep == null)
                return null;

            brep.Transform(xform);

            return brep;
        }

        /// <summary>
        /// Picks a mesh in the same priority order as GetBrep. UNKNOWN skips the translation and
        /// returns the mesh at its stored position.
        /// </summary>
        public Mesh GetMesh(InsertPoint ip, bool cap, bool fillets)
        {
            Mesh mesh = null;

            if (cap && fillets && filletedCappedMesh != null)
            {
                mesh = filletedCappedMesh.DuplicateMesh();
            }
            else if (cap && sharpCappedMesh != null)
            {
                mesh = sharpCappedMesh.DuplicateMesh();
            }
            else if (fillets && filletedOpenMesh != null)
            {
                mesh = filletedOpenMesh.DuplicateMesh();
            }
            else if (sharpOpenMesh != null)
            {
                mesh = sharpOpenMesh.DuplicateMesh();
            }

            if (mesh == null)
                return null;

            if (ip != InsertPoint.UNKNOWN)
                mesh.Transform(GetInsertTransform(ip));

            return mesh;
        }


        /// <summary>
        /// The first filleted curve is taken as the outer profile. The null and empty checks look
        /// only at the filleted list, even when fillets is false.
        /// </summary>
        public Curve GetOuterProfileCurve(InsertPoint ip, bool fillets)
        {
            if (filletedCurves == null)
                return null;

            if (filletedCurves.Count == 0)
                return null;

            Curve outer;

            if (fillets)
            {
                outer = filletedCurves[0].DuplicateCurve();
            }
            else
            {
                outer =  sharpCurves[0].DuplicateCurve();
            }

            if (ip != InsertPoint.UNKNOWN)
                outer.Transform(GetInsertTransform(ip));

            return outer;
        }

        /// <summary>
        /// Duplicates every profile curve of the chosen variant. The result's initial capacity
        /// comes from the filleted list's count whichever variant is chosen.
        /// </summary>
        public List<Rhino.Geometry.Curve> getProfileCurves(InsertPoint ip, bool fillets)
        {
            List<Curve> result = new List<Curve>(filletedCurves.Count);
            List<Curve> source;

            if (fillets)
            {
                source = filletedCurves;
            }
            else
            {
                source = sharpCurves;
            }

            if (ip == InsertPoint.UNKNOWN)
            {
                for (int i = 0; i < source.Count; i++)
                {
                    result.Add(source[i].DuplicateCurve());
                }
            }
            else
            {
                Transform xform = GetInsertTransform(ip);
                for (int i = 0; i < source.Count; i++)
                {
                    Curve curve = source[i].DuplicateCurve();
                    curve.Transform(xform);
                    result.Add(curve);
                }
            }

            return result;
        }


        /// <summary>
        /// The centroid comes from the area mass properties of the section brep. The Y and Z bounds
        /// of its tight bounding box then give eight edge and corner offsets and a centre offset.
        /// scale is fixed at 1, so the offsets are in model units.
        /// </summary>
        void ComputeOffsets()
        {
            double scale = 1;

            BoundingBox box = BoundingBox.Empty;

            if (filletedSectBrep != null)
            {
                AreaMassProperties brepProps = AreaMassProperties.Compute(filletedSectBrep);

                if (brepProps != null)
                {
                    Vector3d centroid = new Vector3d(brepProps.Centroid);
                    centroid.Reverse();
                    centroidOffset = centroid * scale;
                }
                else
                {
                    // If the mass properties cannot be computed, a message is printed and
                    // centroidOffset keeps its previous value, while the box is still taken from
                    // the brep.
                    ggBasic.printMessage(StringTable.Get(117557));
                }

                box = filletedSectBrep.GetBoundingBox(true);
            }
            else
            {
                // With no planar section brep, the first profile curve stands in for the section,
                // both for the centroid and for the bounding box. With no curves, as for a section
                // built from meshes, the offsets are left as they are.
                if (filletedCurves == null || filletedCurves.Count == 0) return;
                AreaMassProperties curveProps = AreaMassProperties.Compute(filletedCurves[0]);

                if (curveProps == null)
                {
                    // If the mass properties of the first curve cannot be computed, the centroid
                    // offset falls back to zero, so CENTROID insertion leaves the geometry where
                    // it is.
                    centroidOffset = new Vector3d(0, 0, 0);
                }
                else
                {
                    Vector3d centroid = new Vector3d(curveProps.Centroid);
                    centroid.Reverse();
                    centroidOffset = centroid * scale;
                }

                box = filletedCurves[0].GetBoundingBox(true);
            }

            // When this flag is set, the geometry itself is moved so its centroid sits at the
            // origin, and the centroid offset is zeroed. The box is moved with it, so offsets
            // computed below match the moved geometry.
            if (Structure.DocModel.Current.mEnabled)
            {
                // The geometry is moved only when the centroid is off the origin by more than the
                // model tolerance times mScaleFromCAD. Smaller offsets are not applied to the
                // geometry but are still zeroed.
                if (centroidOffset.Length > RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * GGRhino.GGRhino.mScaleFromCAD)
                {
                    Transform toCentroid = Transform.Translation(centroidOffset);
                    TransformGeometry(toCentroid);
                    box.Transform(toCentroid);
                }

                centroidOffset = new Vector3d(0, 0, 0);
            }

            Point3d center = box.Center;
            // centreOffset is the negated box centre in matching axes. For a box spanning Y from
            // -50 to 50 and Z from 0 to 200, it is (0, 0, -100).
            centreOffset = new Vector3d(box.Center);
            centreOffset.Reverse();

            Point3d min = box.Min;
            Point3d max = box.Max;

            // In these eight offsets the Y component is taken from the box's Z bounds and the Z
            // component from its Y bounds. For the box above, topLeftOffset is (0, -200, 50) and
            // bottomRightOffset is (0, 0, -50).
            topLeftOffset = new Vector3d(0, -max.Z, -min.Y) * scale;
            topCentreOffset = new Vector3d(0, -max.Z, -center.Y) * scale;
            topRightOffset = new Vector3d(0, -max.Z, -max.Y) * scale;

            leftCentreOffset = new Vector3d(0, -center.Z, -min.Y) * scale;
            rightCentreOffset = new Vector3d(0, -center.Z, -max.Y) * scale;

            bottomLeftOffset = new Vector3d(0, -min.Z, -min.Y) * scale;
            bottomCentreOffset = new Vector3d(0, -min.Z, -center.Y) * scale;
            bottomRightOffset = new Vector3d(0, -min.Z, -max.Y) * scale;

        }


        /// <summary>
        /// Width is the Y extent of the filleted section's tight bounding box, and GetHeight gives
        /// its Z extent. Both need filletedSectBrep to be non-null.
        /// </summary>
        internal double GetWidth()
        {
            BoundingBox box = filletedSectBrep.GetBoundingBox(true);
            Point3d max = box.Max;
            return max.Y - box.Min.Y;
        }
        internal double GetHeight()
        {
            BoundingBox box = filletedSectBrep.GetBoundingBox(true);
            Point3d max = box.Max;
            return max.Z - box.Min.Z;
        }

        /// <summary>
        /// Maps each insertion point to a translation by its stored offset. Any value not listed,
        /// such as UNKNOWN, gets a unit scale, which is the identity, so the geometry stays where
        /// it is.
        /// </summary>
        Transform GetInsertTransform(InsertPoint insertPoint)
        {
            switch (insertPoint)
            {
                case InsertPoint.CENTROID:
                    return Transform.Translation(centroidOffset);
                case InsertPoint.TOPMID:
                    return Transform.Translation(topCentreOffset);
                case InsertPoint.BOTMID:
                    return Transform.Translation(bottomCentreOffset);
                case InsertPoint.MID:
                    return Transform.Translation(centreOffset);

                case InsertPoint.TOPLEFT:
                    return Transform.Translation(topLeftOffset);
                case InsertPoint.BOTLEFT:
                    return Transform.Translation(bottomLeftOffset);
                case InsertPoint.TOPRIGHT:
                    return Transform.Translation(topRightOffset);
                case InsertPoint.BOTRIGHT:
                    return Transform.Translation(bottomRightOffset);

                case InsertPoint.MIDLEFT:
                    return Transform.Translation(leftCentreOffset);
                case InsertPoint.MIDRIGHT:
                    return Transform.Translation(rightCentreOffset);
            }
            return Transform.Scale(Plane.WorldXY, 1, 1, 1);
        }

        /// <summary>
        /// Builds a prism mesh along +X from a section mesh description: one ring of vertices at
        /// X=0 and a copy at X=length, both keeping the Y and Z of mFacePoints. Returns null for a
        /// null input.
        /// </summary>
        internal static Mesh CreateSectMesh(StructBaseProperties.StructSectMesh sectMesh, double length)
        {
            if (sectMesh == null)
                return null;

            int facePointCount = sectMesh.mFacePoints.Count;
            int pointCount = facePointCount;

            int count = pointCount;
            Mesh mesh = new Mesh();
            for (int i = 0; i < count; i++)
            {
                Point3d startPoint = sectMesh.mFacePoints[i];
                mesh.Vertices.Add(new Point3d(0, startPoint.Y, startPoint.Z));
            }
            for (int i = 0; i < count; i++)
            {
                Point3d endPoint = sectMesh.mFacePoints[i];
                mesh.Vertices.Add(new Point3d(length, endPoint.Y, endPoint.Z));
            }

            // mFaceConns is read in groups of four vertex indices, one quad each, for the face at
            // X=0. Its count must be a multiple of four, or the indexing runs past the end.
            count = sectMesh.mFaceConns.Count;
            for (int i = 0; i < count; i = i + 4)
            {
                mesh.Faces.AddFace(sectMesh.mFaceConns[i], sectMesh.mFaceConns[i + 1], sectMesh.mFaceConns[i + 2], sectMesh.mFaceConns[i + 3]);
            }

            // Each pair in mSideConns is an edge of the section; the quad joins that edge at X=0
            // with the matching edge at X=length. For example, with four face points, the pair (0,
            // 1) gives the face (0, 1, 5, 4).
            int endOffset = pointCount;
            count = sectMesh.mSideConns.Count;
            for (int i = 0; i < count; i = i + 2)
            {
                mesh.Faces.AddFace(sectMesh.mSideConns[i], sectMesh.mSideConns[i + 1], endOffset + sectMesh.mSideConns[i + 1], endOffset + sectMesh.mSideConns[i]);
            }

            // The end face at X=length reuses the start-face quads with every index shifted by the
            // point count, keeping the same vertex order.
            count = sectMesh.mFaceConns.Count;
            for (int i = 0; i < count; i = i + 4)
            {
                mesh.Faces.AddFace(endOffset + sectMesh.mFaceConns[i], endOffset + sectMesh.mFaceConns[i + 1], endOffset + sectMesh.mFaceConns[i + 2], endOffset + sectMesh.mFaceConns[i + 3]);
            }

            return mesh;
        }

        /// <summary>
        /// Applies the transform in place to the filleted section, capped and open breps, the
        /// filleted meshes and the filleted curves. The sharp breps, sharp meshes and sharp curves
        /// are not moved. The offsets are not recomputed here.
        /// </summary>
        internal bool TransformGeometry(Transform xform)
        {
            if (filletedSectBrep != null)
                filletedSectBrep.Transform(xform);

            if (filletedCappedBrep != null)
                filletedCappedBrep.Transform(xform);
            if (filletedOpenBrep != null)
                filletedOpenBrep.Transform(xform);

            if (filletedCappedMesh != null)
                filletedCappedMesh.Transform(xform);
            if (filletedOpenMesh != null)
                filletedOpenMesh.Transform(xform);

            if (filletedCurves != null)
                for (int i = 0; i < filletedCurves.Count; i++) filletedCurves[i].Transform(xform);

            return true;
        }

    }
}
