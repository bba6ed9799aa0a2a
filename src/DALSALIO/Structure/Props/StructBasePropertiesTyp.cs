using System;
using Rhino.Geometry;
using ZenviNia.Structure.Props;


using ETABSv1;


namespace ZenviNia.Structure.Props
{
    //---------------------------------------------------------------------------------
    /// <summary>Cross section base class of a type with two understood dimensions.</summary>
    public class StructBasePropertiesTyp : StructBaseProperties, IStructProfileTyp
    {
        //---------------------------------------------------------------------------------
        /// <summary>Actual width of of the section.</summary>
        public double b { get { return _width; } }
        //---------------------------------------------------------------------------------
        /// <summary>Actual depth of the section.</summary>
        public double h { get { return _depth; } }
        //---------------------------------------------------------------------------------
        /// <summary>Main constructor</summary>
        public StructBasePropertiesTyp(string name)
            : base(name)
        {
            
        }
        //---------------------------------------------------------------------------------
        /// <summary>Copy constructor</summary>
        public StructBasePropertiesTyp(StructBasePropertiesTyp p)
            : base(p)
        {
            // Only the two key dimensions are copied here. Everything else comes from the base
            // copy constructor.
            _depth = p._depth;
            _width = p._width;
        }
        //---------------------------------------------------------------------------------
        /// <summary>Main constructor that leaves linking to a external model</summary>
        internal StructBasePropertiesTyp(string name, double depth, double width, double arearatio, double asy, double asz, double ixx, double iyy, double izz)
            : base(name, arearatio, asy, asz, ixx, iyy, izz)
        {
            // Depth and width are stored as given, with no range check. Zero or negative values
            // pass straight through to the derived properties.
            _depth = depth;
            _width = width;
        }
        //---------------------------------------------------------------------------------
        /// <summary>Test if two sections are the same from their profiles</summary>
        internal override bool compareProfile(StructBaseProperties other, double tol)
        {
            // Width and depth must both match within the tolerance before the base comparison
            // runs. Differences equal to the tolerance count as different because the test is
            // strict.
            if (Math.Abs(_width - other._width) < tol)
                if (Math.Abs(_depth - other._depth) < tol)
                    if (base.compareProfile(other, tol))
                        return true;

            // Any mismatch at any level falls through to here.
            return false;
        }

    }

    //---------------------------------------------------------------------------------
    /// <summary>Cross section base class of a type with three understood dimensions.</summary>
    public class StructBasePropertiesTypPerim : StructBasePropertiesTyp, IStructProfileTypPerim
    {
        //---------------------------------------------------------------------------------
        internal double _tw;
        /// <summary>
        /// The thicknesses take part in profile comparison alongside width and depth.
        /// </summary>
        internal double _tf;
        //---------------------------------------------------------------------------------
        /// <summary>Flange thickness of the steel I beam.</summary>
        public double tf { get { return _tf; } }
        //---------------------------------------------------------------------------------
        /// <summary>Web thickness of the steel I beam.</summary>
        public double tw { get { return _tw; } }
        //---------------------------------------------------------------------------------
        /// <summary>Main constructor</summary>
        public StructBasePropertiesTypPerim(string name)
            : base(name)
        {
        }
        //---------------------------------------------------------------------------------
        /// <summary>Copy constructor</summary>
        public StructBasePropertiesTypPerim(StructBasePropertiesTypPerim p)
            : base(p)
        {
            // Web and flange thickness are copied here. The dimensions are copied in the base
            // constructor.
            _tw = p._tw;
            _tf = p._tf;
        }
        //---------------------------------------------------------------------------------
        /// <summary>Test if two sections are the same from their profiles</summary>
        internal override bool compareProfile(StructBaseProperties other, double tol)
        {
            // A section without the thickness fields never matches, even when width and depth
            // agree.
            StructBasePropertiesTypPerim other2 = other as StructBasePropertiesTypPerim;
            if (null != other2)
                if (Math.Abs(_tw - other2._tw) < tol)
                    if (Math.Abs(_tf - other2._tf) < tol)
                        if (base.compareProfile(other, tol))
                            return true;

            return false;
        }
    }
    //---------------------------------------------------------------------------------
}
