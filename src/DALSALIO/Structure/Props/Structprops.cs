using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// a definition of 1-D density to be applied as a soap
    /// </summary>
    [DataContract]
    public class ForceDensity1D : StructObj
    {
        /// <summary>
        /// The force density value is written as the single number in a PROP DENS UNI record.
        /// </summary>
        internal double mDensity;

        /// <summary>complete constructor</summary>
        public ForceDensity1D(int id, string name, double density)
            : base(id, name)
        {
            mDensity = density;
        }

        /// <summary>Default dct</summary>
        public ForceDensity1D() { }


        /// <summary>Output as string</summary>
        public override string ToString()
        {
            return
                "PROP DENS UNI" + " " +
                ID + " " +
                Name + " " +
                mDensity.ToString(ggBasic.emptyCulture);
        }
    }

    /// <summary>
    /// A spacer object to enforce the same force along its length
    /// </summary>
    [DataContract]
    public class StructPropSpacer : StructObj
    {
        internal int mAxis;
        internal SPACERTYPE mSpacerType;
        internal SPACERLENGTHTYPE mLengthType;
        internal double mStiffness;
        internal double mRatio;

        /// <summary>
        /// The colour is written via ggBasic.colorString, and the enums as their member names.
        /// </summary>
        public StructPropSpacer(int id, string name, System.Drawing.Color col, 
            int axis, SPACERTYPE type, SPACERLENGTHTYPE lenType, 
            double stiffness, double ratio) : base(id, name, col) 
        {
            mAxis = axis;
            mSpacerType = type;
            mLengthType = lenType;
            mStiffness = stiffness;
            mRatio = ratio;
        }

        public StructPropSpacer()
        {
        }

        public override string ToString()
        {
            // Stiffness and ratio use the invariant-style culture, while the enums use their plain
            // names.
            return "PROP SPACER" + " " +
                ID + " " + Name + " " + ggBasic.colorString(mColor) + " " +
                mAxis + " " + mSpacerType + " "+mLengthType+" "+ mStiffness.ToString(ggBasic.emptyCulture) + " " +
                mRatio.ToString(ggBasic.emptyCulture);
        }
    }

    /// <summary>
    /// Overrides the stress for the design, for a 1d element
    /// </summary>
    [DataContract]
    public class StructSoapStress1D : StructObj
    {
        /// <summary>
        /// A positive value is written as the axis number and a negative one as MINOR. Zero writes
        /// an empty token, which leaves two adjacent spaces in the record.
        /// </summary>
        internal int mAxis;
        internal double mStress;

        public StructSoapStress1D(int id, string name, int axis, double stress)
            : base(id, name)
        {
            mAxis = axis;
            mStress = stress;
        }

        /// <summary>Default dct</summary>
        public StructSoapStress1D() { }

        /// <summary>Output as string</summary>
        public override string ToString()
        {
            // For example, mAxis 2 gives "PROP STRESS1DCOMP id name 2 stress", and mAxis -1 gives
            // "... MINOR stress".
            string sax = "";
            if (mAxis > 0) sax = mAxis.ToString();
            if (mAxis < 0) sax = "MINOR";
            return
                "PROP STRESS1DCOMP" + " " +
                ID + " " +
                Name + " " +
                sax + " " +
                mStress.ToString(ggBasic.emptyCulture);
        }
    }

    /// <summary>
    /// Overrides the stress for the design, for a 2d element
    /// </summary>
    [DataContract]
    public class StructSoapStress2D : StructObj
    {
        /// <summary>
        /// These are the override stresses in the element's local x and y directions, written in
        /// that order.
        /// </summary>
        internal double mStressX;
        internal double mStressY;

        public StructSoapStress2D(int id, string name, double stressX, double stressY)
            : base(id, name)
        {
            mStressX = stressX;
            mStressY = stressY;
        }

        /// <summary>Default dct</summary>
        public StructSoapStress2D() { }

        /// <summary>Output as string</summary>
        public override string ToString()
        {
            return
                "PROP STRESS2DREINF" + " " +
                ID + " " + Name + " " +
                mStressX.ToString(ggBasic.emptyCulture) + " " + mStressY.ToString(ggBasic.emptyCulture);
        }
    }

    /// <summary>
    /// A utility 2d property, for fabric structures
    /// </summary>
    public class Struct2dPropFabric : Struct2DProp
    {
        /// <summary>complete constructor</summary>
        public Struct2dPropFabric(int id, string name, bool global, StructMaterial material, double addMass)
            : base(id, name, System.Drawing.Color.Empty, global, material, PROP2DTYPE.FABRIC, 
                  0, addMass, 1, true, 1, true) { }
    }

    /// <summary>
    /// A utility 2d property, for loading panels (no stiffness and membrane behaviour - only out of plane loads)
    /// </summary>
    public class Struct2dPropLoad : Struct2DProp
    {
        /// <summary>
        /// The default edge is 1. It is written after the support pattern as a bare integer.
        /// </summary>
        internal int mEdge = 1;
        internal SUPPORTPATTERN mPattern;

        public enum SUPPORTPATTERN
        {
            SUP_ALL,
            SUP_THREE,
            SUP_TWO,
            SUP_TWO_ADJ,
            SUP_ONE,
            SUP_ONE_MOM
        }

        /// <summary>complete constructor</summary>
        public Struct2dPropLoad(int id, string name, 
            System.Drawing.Color col,
            SUPPORTPATTERN pattern, int edge) : base(id, name, col, true, null, PROP2DTYPE.SHELL, 0, 0, 1, true, 1, true)
        {
            mPattern = pattern;
            mEdge = edge;
        }

        /// <summary>Output as string</summary>
        public override string ToString()
        {
            return
                "PROP PANEL SHELL" + " " +
                ID + " " + Name + " " + ggBasic.colorString(mColor) + " " +
                mPattern.ToString() + " " +
                mEdge;
        }

    }

}
