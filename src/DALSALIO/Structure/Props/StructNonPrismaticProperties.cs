/*
 * Builds the 3D display geometry of a member whose cross-section changes from a start section to
 * an end section over a unit length along X. The end section's curves are moved one unit along X
 * and lofted against the start section's curves. Those lofts produce an outer skin from the outer
 * profiles, a vertical and a horizontal part from the section curves with planar caps at both
 * ends, and one loft from the first vertical curves. Each result is joined or merged into a single
 * Brep, meshed with minimal parameters and stored with its Brep in a GeomXsect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    public class StructNonPrismaticProperties : StructBaseProperties
    {
        /// <summary>
        /// Start and end section geometries; genGeomXSect reads both and lofts between them, so
        /// both must be set before it runs.
        /// </summary>
        internal ZenviNia.Structure.Props.IStructCrossSectGeom mStartSect, mEndSect;
        internal StructNonPrismaticProperties(ZenviNia.Structure.Props.IStructCrossSectGeom startSect, ZenviNia.Structure.Props.IStructCrossSectGeom endSect)
        {
            this.mStartSect = startSect;
            this.mEndSect = endSect;
        }

        public override void genGeomXSect(double tol)
        {
            Rhino.Geometry.Transform x1;
            // The end section sits one unit along X from the start, so the lofts span a
            // unit-length member.
            x1 = (Rhino.Geometry.Transform.Translation(new Vector3d(1, 0, 0)));
            Curve cv1, cv2;
            cv1 = this.mStartSect.GetOuterProfileCurve(ZenviNia.Structure.Props.InsertPoint.CENTROID, false);
            cv2 = this.mEndSect.GetOuterProfileCurve(ZenviNia.Structure.Props.InsertPoint.CENTROID, false);
            // Transform changes the curve returned by GetOuterProfileCurve in place.
            cv2.Transform(x1);

            //! vertical sects
            var ab1 = this.mStartSect.GetSectCurves(ZenviNia.Structure.Props.InsertPoint.CENTROID, true);
            // The loop below indexes ab1, ab3 and ab4 with ab2's indices, so all four lists must
            // have at least ab2.Count curves.
            var ab2 = this.mEndSect.GetSectCurves(ZenviNia.Structure.Props.InsertPoint.CENTROID, true);

            //! horizontal sects
            var ab3 = this.mStartSect.GetSectCurves(ZenviNia.Structure.Props.InsertPoint.CENTROID, false);
            var ab4 = this.mEndSect.GetSectCurves(ZenviNia.Structure.Props.InsertPoint.CENTROID, false);

            var a1 = new List<Curve>();
            Brep[] os = null;
            
            //! Generate Outer Surface  
            Brep br1 = null, br2 = null, br3 = null, br4 = null;
            a1.Add(cv1);
            a1.Add(cv2);
            // A loft may come back as several Breps; these are joined, and if the join still
            // leaves more than one piece they are merged into a single Brep so br1 holds one
            // object.
            os = Brep.CreateFromLoft(a1, Point3d.Unset, Point3d.Unset, LoftType.Normal, false);
            if(os != null)
            {
                if (os.Length == 1) br1 = os[0];
                else
                {
                    os = Brep.JoinBreps(os, tol);
                    if (os != null)
                    {
                        br1 = os.Length == 1 ? os[0] : Brep.MergeBreps(os, tol);
                    }
                }
            }

            //! vertical
            List<Brep> VPart = new List<Brep>(ab1.Count), HPart = new List<Brep>(ab1.Count);
            // Each pass moves the i-th end curves to X = 1 and lofts them against the matching
            // start curves, one loft for the vertical set and one for the horizontal set.
            for (int i = 0; i < ab2.Count; i++)
            { 
                // ab2 and ab4 are moved in place here, so the caps built from them below and the
                // loft of ab2[0] later already sit at X = 1.
                ab2[i].Transform(x1);
                ab4[i].Transform(x1);
                var ac1 = new List<Curve>(2); ac1.Add(ab1[i]); ac1.Add(ab2[i]);
                var ac2 = new List<Curve>(2); ac2.Add(ab3[i]); ac2.Add(ab4[i]);

                os = Brep.CreateFromLoft(ac1, Point3d.Unset, Point3d.Unset, LoftType.Normal, false);
                if (os != null) VPart.AddRange(os);
                os = Brep.CreateFromLoft(ac2, Point3d.Unset, Point3d.Unset, LoftType.Normal, false);
                if (os != null) HPart.AddRange(os);
            }
            //! horizontal-caps
            os = Brep.CreatePlanarBreps(ab1);
            if (os != null) VPart.AddRange(os);
            os = Brep.CreatePlanarBreps(ab2);
            if (os != null) VPart.AddRange(os);

            // Joining the side lofts and caps gives br2, and any pieces that do not join are
            // merged so br2 stays a single Brep.
            os = Brep.JoinBreps(VPart, tol);
            if (os != null)
            {
                if (os.Length == 1) br2 = os[0]; 
                else br2 = Brep.MergeBreps(os, tol);
            }
            
            //! Horizontal-parts
            os = Brep.CreatePlanarBreps(ab3);
            if (os != null) HPart.AddRange(os);
            os = Brep.CreatePlanarBreps(ab4);
            if (os != null) HPart.AddRange(os);
            os = Brep.JoinBreps(HPart, tol);
            if (os != null)
            {
                if (os.Length == 1) br3 = os[0]; 
                else br3 = Brep.MergeBreps(os, tol);
            }

            //! generate inner-surface
            a1.Clear();
            // ab1[0] and ab2[0] are read without a count check, so an empty vertical list throws
            // here.
            a1.Add(ab1[0]);
            a1.Add(ab2[0]);
            os = Brep.CreateFromLoft(a1, Point3d.Unset, Point3d.Unset, LoftType.Normal, false);
            if (os != null)
            {
                if (os.Length == 1) br4 = os[0];
                else
                {
                    os = Brep.JoinBreps(os, tol);
                    if (os != null)
                    {
                        br4 = os.Length == 1 ? os[0] : Brep.MergeBreps(os, tol);
                    }
                }
            }

            
            // The minimal meshing settings give a coarse mesh for each part.
            var aMP = MeshingParameters.Minimal;
            // Each mesh joins all the face meshes Mesh.CreateFromBrep returns; a brep that
            // makes no mesh gives null.
            Mesh om1 = MeshFromBrep(br1, aMP);
            Mesh om2 = MeshFromBrep(br4, aMP);
            Mesh om3 = MeshFromBrep(br2, aMP);
            Mesh om4 = MeshFromBrep(br3, aMP);

            // The meshes and Breps are passed in matching order: vertical part, first-curve loft,
            // horizontal part, outer skin.
            this.mGeom = new GeomXsect(this.mName, om3, om2, om4, om1, br2, br4, br3, br1);
        }
    }
}
