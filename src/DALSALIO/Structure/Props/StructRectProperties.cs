/*
 * Models a solid rectangular cross section defined by a depth and a width. From these two values
 * it derives area, second moments and a torsion constant, builds the outline curve and the
 * extruded meshes, makes scaled or interpolated sections, and formats names. It also exports the
 * section to IFC and to a connected CSI model, and compares profiles within a tolerance. Width
 * runs along Y and depth along Z, in the plane X = 0, centred on the origin. Both compareProfile
 * overloads reject RHS profiles, so a hollow section never matches a solid rectangle even when it
 * also exposes the rectangle interface.
 */
using System;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Structure.Props;


using ETABSv1;
using ZenviNia.IFC;

namespace ZenviNia.Structure.Props
{
    //---------------------------------------------------------------------------------
    /// <summary>Cross section class of a type with two understood dimensions</summary>
    public class StructRectProperties : StructBasePropertiesTyp, IStructRectProfile
    {
        //---------------------------------------------------------------------------------
        /// <summary>Main constructor</summary>
        public StructRectProperties()
            : this("", 1.0, 1.0)
        { }

        //---------------------------------------------------------------------------
        /// <summary>Copy constructor</summary>
        internal StructRectProperties(StructRectProperties a)
            : base(a) { }

        //---------------------------------------------------------------------------
        /// <summary>Convert other type of profile into this type</summary>
        internal StructRectProperties(IStructRectProfile a)
            : base("")
        {
            // Depth and width are read through IStructProfileTyp, and the new section gets an
            // empty name.
            _depth = ((IStructProfileTyp)a).h;
            _width = ((IStructProfileTyp)a).b;
        }

        //---------------------------------------------------------------------------------
        /// <summary>Calculate profile dependent attributes</summary>
        internal override void computeAttributes()
        {
            //maintain the same cross-sectional properties
            if (A == 0.0)
            {
                // Each property is filled only while it is still zero, so values that were already
                // set are kept; for depth 0.4 and width 0.2, A becomes 0.08.
                A = _depth * _width;
            }
            if (Iyy == 0.0)
            {
                // b·h³/12 about the axis along the width: 0.2 × 0.4³ / 12 ≈ 0.001067 for the
                // example above.
                Iyy = _width * Math.Pow(_depth, 3.0) / 12.0;
            }
            if (Izz == 0.0)
            {
                // The same formula with the roles swapped: 0.4 × 0.2³ / 12 ≈ 0.000267.
                Izz = _depth * Math.Pow(_width, 3.0) / 12.0;
            }
            if (It == 0.0)
            {
                // Sorting the two sides makes the result the same whichever side is deeper; for
                // 0.4 × 0.2, the bracket is 0.3333 − 0.21 × 0.5 × (1 − 0.0625/12) ≈ 0.2289, so It
                // ≈ 0.4 × 0.008 × 0.2289 ≈ 0.000732.
                double amin = Math.Min(_depth, _width);
                double amax = Math.Max(_depth, _width);
                //This is a torsion constant approximation from Roark
                It = amax * Math.Pow(amin, 3.0) * (0.3333333333333333 - 0.21 * amin / amax * (1 - Math.Pow(amin, 4.0) / (12 * Math.Pow(amax, 4.0))));
            }
        }
        //---------------------------------------------------------------------------------
        /// <summary>Main constructor</summary>
        public StructRectProperties(string name, double depth, double width)
            : base(name)
        {
            _depth = depth;
            _width = width;
        }
        //---------------------------------------------------------------------------------
        /// <summary>Make another section that extrapolates between the two sections using supplied scale</summary>
        public override StructBaseProperties extrapSect2d(StructBaseProperties sect2, double scale)
        {
            // The cast throws if sect2 is not a StructRectProperties. A scale of 0 gives this
            // section's sizes and 1 gives sect2's; depth 0.4 towards 0.6 at scale 0.5 gives 0.5.
            StructRectProperties other = (StructRectProperties)sect2;
            return new StructRectProperties("", _depth + (other._depth - _depth) * scale, _width + (other._width - _width) * scale);
        }
        //---------------------------------------------------------------------------------
        /// <summary>Make another section that extrapolates between the two sections using supplied scale</summary>
        public override StructBaseProperties extrapSect2d(double scale)
        {
            // With no second section, both sizes are simply multiplied, which gives the same
            // result as scale.
            return new StructRectProperties("", _depth * scale, _width * scale);
        }
        //---------------------------------------------------------------------------------
        /// <summary>Make another section that scales this section</summary>
        public override StructBaseProperties scale(double scale)
        {
            return new StructRectProperties("", _depth * scale, _width * scale);
        }
        //---------------------------------------------------------------------------------
        /// <summary>Generate the base geometry from profile data</summary>
        public override void genGeomXSect(double tol)
        {
            // The first corner is repeated at the end so the polyline closes over the four
            // corners.
            List<Point3d> pts = new List<Point3d>(5);//the closed polyline need one more than the number of vertices
            pts.Add(new Point3d(0.0, -_width / 2.0, -_depth / 2.0));
            pts.Add(new Point3d(0.0, -_width / 2.0, _depth / 2.0));
            pts.Add(new Point3d(0.0, _width / 2.0, _depth / 2.0));
            pts.Add(new Point3d(0.0, _width / 2.0, -_depth / 2.0));
            pts.Add(new Point3d(0.0, -_width / 2.0, -_depth / 2.0));

            List<Curve> crvs = new List<Curve>();
            crvs.Add(new PolylineCurve(pts));
            // The single outer outline goes to the base calculation, and the resulting geometry is
            // stored in mGeom.
            mGeom = base.calcXSectFromCurve(crvs, null, tol);
        }

        //---------------------------------------------------------------------------------
        /// <summary>Calculate a nice mesh body</summary>
        internal override bool meshSection(double len, ref Mesh mesh3d, ref Mesh mesh3dNoCap, ref Mesh mesh3dNoFillet, ref Mesh Mesh3dNoCapNoFillet)
        {
            // Here the four corners are listed without a closing point. crvInds uses them as the
            // cap loop, and crvIndsWF pairs them into the four edges 0-1, 1-2, 2-3 and 3-0.
            List<Point3d> rhinoVertices = new List<Point3d>(4);
            rhinoVertices.Add(new Point3d(0.0, -_width / 2.0, _depth / 2.0));
            rhinoVertices.Add(new Point3d(0.0, _width / 2.0, _depth / 2.0));
            rhinoVertices.Add(new Point3d(0.0, _width / 2.0, -_depth / 2.0));
            rhinoVertices.Add(new Point3d(0.0, -_width / 2.0, -_depth / 2.0));
            List<int> crvInds = new List<int>(new int[] { 0,1,2,3 });
            List<int> crvIndsWF = new List<int>(new int[] { 0, 1, 1,2,2,3,3,0 });

            //fully boxed sections I would expect even with fillets
            StructSectMesh xsectMesh = new StructSectMesh(rhinoVertices, crvInds, crvIndsWF);

            mesh3d = GeomXsect.CreateSectMesh(xsectMesh, len);

            //fully exposed sections let the base ones handle it
            xsectMesh = new StructSectMesh(rhinoVertices, new List<int>(), crvIndsWF);

            mesh3dNoCap = GeomXsect.CreateSectMesh(xsectMesh, len);

            // A rectangle has no fillets, so the no-fillet meshes are copies of the meshes built
            // above.
            mesh3dNoFillet = mesh3d.DuplicateMesh();
            Mesh3dNoCapNoFillet = mesh3dNoCap.DuplicateMesh();

            return true; 
        }
        //---------------------------------------------------------------------------------
        public override string ToString()
        {
            // A section flagged as a named profile reports its stored name instead of its sizes.
            if (_namedProfileMemory)
                return mName;

            // Depth comes first, so depth 0.4 and width 0.2 give "R0.4x0.2" when formatted with
            // ggBasic.ni.
            return "R" + _depth.ToString(ggBasic.ni) + "x" + _width.ToString(ggBasic.ni);
        }

        //---------------------------------------------------------------------------------
        internal override IfcProfileDef getIFC(STPModelData md, string name, List<int> genData)
        {
            // Depth is passed before width.
            return new IfcRectangleProfileDef(md, name, _depth, _width, genData);
        }

        //---------------------------------------------------------------------------------
        /// <summary>Get open sections to CSI strings</summary>
        internal override string getSAPString()
        {
            // Depth (h) is written before width (b), the same order ToString uses.
            return "Rectangle " + h.ToString(ggBasic.ni) + "x" + b.ToString(ggBasic.ni);
        }

        //---------------------------------------------------------------------------------
        /// <summary>Create a property in the connected model, if successful then return true</summary>
        internal override bool updateCOM(cSapModel model, string name, string material, int c, double scaleFac, string notes, string guid)
        {
            // Both sizes are multiplied by scaleFac before being sent. Success is read from a
            // return code of 0.
            return (0 == model.PropFrame.SetRectangle(name, material, h * scaleFac, b * scaleFac, c, notes, guid));
        }

        //---------------------------------------------------------------------------------
        /// <summary>Test if two sections are the same from their profiles</summary>
        internal override bool compareProfile(IStructProfile other, double tol)
        {
            // This interface overload accepts any IStructRectProfile, not only this class.
            IStructRectProfile otherr = other as IStructRectProfile;

            if (null == otherr)
                return false;

            IStructRHSProfile otherb = other as IStructRHSProfile;
            if (null != otherb)
                return false;

            // Matching needs both differences to be strictly below tol, so a tol of 0 never
            // matches.
            if (Math.Abs(_depth - ((IStructProfileTyp)otherr).h) < tol)
                if (Math.Abs(_width - ((IStructProfileTyp)otherr).b) < tol)
                    return true;

            return false;
        }

        //---------------------------------------------------------------------------------
        /// <summary>Test if two sections are the same from their profiles</summary>
        internal override bool compareProfile(StructBaseProperties other, double tol)
        {
            // This class overload accepts only StructRectProperties and uses the same tolerance
            // rule as the interface overload.
            StructRectProperties oa = other as StructRectProperties;

            if (null == oa)
                return false;

            StructRHSProperties obo = other as StructRHSProperties;

            if (null != obo)
                return false;

            if (Math.Abs(_depth - oa.h) < tol)
                if (Math.Abs(_width - oa.b) < tol)
                    return true;

            return false;
        }
    }
}
