/*
 * Defines attribute holders for meshing lines and regions, settings for two mesh builders, and
 * small value types for node restraint, support stiffness and node actions. The copy constructors
 * of LineAttributes and RegionAttributes copy only some fields and assign reference-type members
 * by reference, so the copy and its source share those objects. The Duplicate methods make
 * field-by-field copies instead.
 */
using System.Drawing;

using ZenviNia.Structure.GSA;

namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// Meshing and support attributes of a line
    /// </summary>
    public class LineAttributes
    {
        public int mAxisID;
        public STEPDEFINITION mStepDefinition;
        public int mLoID = 1;
        public int mLoNodeID = 1;
        public string mName = "";
        public Color mCol = Color.Empty;
        /// <summary>
        /// Each new instance gets its own restraint and support objects, with every flag false and
        /// every value zero until set.
        /// </summary>
        public StructNodeRestraint mRestraint = new StructNodeRestraint();
        public StructNodeSupport mSupport = new StructNodeSupport();
        public double mElemLenStart = 1.0, mElemLenEnd = 1.0;
        public int mNumElements = 5;
        public double mSize = 1.0, mRatio = 1.0;
        public LINETIEDINT mTiedInterface = LINETIEDINT.NO;

        public LineAttributes() { }

        /// <summary>
        /// Copies restraint, support, step definition, both element lengths, element count and tied
        /// interface. Axis, the two IDs, name, colour, size and ratio keep their defaults.
        /// mRestraint and mSupport end up shared with atts; call Duplicate on them when the copy
        /// must change them independently.
        /// </summary>
        public LineAttributes(LineAttributes atts)
        {
            mRestraint = atts.mRestraint;
            mSupport = atts.mSupport;
            mStepDefinition = atts.mStepDefinition;
            mElemLenStart = atts.mElemLenStart;
            mElemLenEnd = atts.mElemLenEnd;
            mNumElements = atts.mNumElements;
            mTiedInterface = atts.mTiedInterface;
        }
    }
}
namespace ZenviNia.Structure.GSA
{
    /// <summary>
    /// Tools used for meshing
    /// </summary>
    public class MESHTOOLS
    {

    }

    /// <summary>
    /// Settings for the CM2 mesher
    /// </summary>
    public class CM2_MESHTOOLS : MESHTOOLS
    {
        /// <summary>
        /// CM2 defaults turn off triangle creation and odd element counts and turn on quad
        /// splitting.
        /// </summary>
        public bool mCreateTriangles = false;
        public bool mOddElements = false;
        public bool mSplitQuads = true;

        public int mOptimumLevel = 3;

        public double mTarget = 1.0, mMaxGradient = 0.5, mShapeWeight = 0.6;
    }

    /// <summary>
    /// Settings for quad mesh building
    /// </summary>
    public class QUADBUILD : MESHTOOLS
    {
        /// <summary>
        /// mStep and mSpeed take their enum's zero value, while density starts as SPARSE.
        /// </summary>
        public MESHGENSTEP mStep;
        public MESHGENSPEED mSpeed;
        public MESHGENDENSITY mDensity = MESHGENDENSITY.SPARSE;
    }

    /// <summary>
    /// Meshing attributes of a region
    /// </summary>
    public class RegionAttributes
    {
        public MESHGenElem mElem;
        public MESHGENCAD mCad;
        public MESHINGOPTION mOption;
        public int mGrid;
        public int mLoID = 1;
        public string mName = "";
        public Color mCol = Color.Empty;
        public REGIONTYPE mType = REGIONTYPE.TWOD_MESH;
        public MESHGENBANDWIDTH mBandWidth = MESHGENBANDWIDTH.NO;
        public MESHGENOFFSET mOffset = MESHGENOFFSET.NO;
        public MESHGENMEMB mMemb = MESHGENMEMB.NO;
        public MESHGENSS mSoilSpring = MESHGENSS.NO;
        public bool mQuadMesh = true;
        /// <summary>
        /// Each new region gets its own CM2 settings object. Because the field is typed as the base
        /// MESHTOOLS, a QUADBUILD can be assigned instead.
        /// </summary>
        public MESHTOOLS mMeshTools = new CM2_MESHTOOLS();
        public double mElementSize = 0.1;

        public RegionAttributes() { }

        /// <summary>
        /// Copies type, mesh tools, element, CAD, bandwidth, offset, membrane, soil spring, option
        /// and grid. The ID, name, colour, quad flag and element size keep their defaults.
        /// mMeshTools is shared with atts rather than copied.
        /// </summary>
        public RegionAttributes(RegionAttributes atts)
        {
            mType = atts.mType;
            mMeshTools = atts.mMeshTools;
            mElem = atts.mElem;
            mCad = atts.mCad;
            mBandWidth = atts.mBandWidth;
            mOffset = atts.mOffset;
            mMemb = atts.mMemb;
            mSoilSpring = atts.mSoilSpring;
            mOption = atts.mOption;
            mGrid = atts.mGrid;
        }
    }
}
namespace ZenviNia.Structure
{
    #region GENERIC NODE DEFINITIONS

    /// <summary>
    /// Generic node restraints
    /// </summary>
    public class StructNodeRestraint
    {
        /// <summary>
        /// One flag per direction in the order X, Y, Z, XX, YY, ZZ; true marks that direction as
        /// restrained, as Pin and Encastre show.
        /// </summary>
        public bool X, Y, Z, XX, YY, ZZ;

        public StructNodeRestraint() { }

        public StructNodeRestraint(bool X, bool Y, bool Z, bool XX, bool YY, bool ZZ)
        {
            this.X = X; this.Y = Y; this.Z = Z; this.XX = XX; this.YY = YY; this.ZZ = ZZ;
        }

        /// <summary>
        /// Produce a copy of these restraints
        /// </summary>
        /// <returns></returns>
        public StructNodeRestraint Duplicate()
        {
            return new StructNodeRestraint(X, Y, Z, XX, YY, ZZ);
        }

        /// <summary>
        /// Returns new pin restraint
        /// </summary>
        /// <returns></returns>
        public static StructNodeRestraint Pin()
        {
            // Sets the first three flags and clears the last three.
            return new StructNodeRestraint(true, true, true, false, false, false);
        }

        /// <summary>
        /// Returns new encastre restraint
        /// </summary>
        /// <returns></returns>
        public static StructNodeRestraint Encastre()
        {
            return new StructNodeRestraint(true, true, true, true, true, true);
        }

        /// <summary>
        /// Returns string identifying node type
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Appends one string-table entry per flag in X to ZZ order: entry 11860 when set,
            // entry 11858 when clear. A pin therefore gives 11860 three times, then 11858 three
            // times.
            return (X ? StringTable.Get(11860) : StringTable.Get(11858)) + (Y ? StringTable.Get(11860) : StringTable.Get(11858)) + (Z ? StringTable.Get(11860) : StringTable.Get(11858)) + (XX ? StringTable.Get(11860) : StringTable.Get(11858)) + (YY ? StringTable.Get(11860) : StringTable.Get(11858)) + (ZZ ? StringTable.Get(11860) : StringTable.Get(11858));
        }
    }

    /// <summary>
    /// Generic node support values
    /// </summary>
    public class StructNodeSupport
    {
        /// <summary>
        /// One value per direction in the same order as the restraint flags; all are zero after the
        /// parameterless constructor.
        /// </summary>
        public double X, Y, Z, XX, YY, ZZ;

        public StructNodeSupport() { }

        public StructNodeSupport(double X, double Y, double Z, double XX, double YY, double ZZ)
        {
            this.X = X; this.Y = Y; this.Z = Z; this.XX = XX; this.YY = YY; this.ZZ = ZZ;
        }

        /// <summary>
        /// Produce a copy of these support settings
        /// </summary>
        /// <returns></returns>
        public StructNodeSupport Duplicate()
        {
            return new StructNodeSupport(X, Y, Z, XX, YY, ZZ);
        }
    }

    /// <summary>
    /// Generic node action
    /// </summary>
    public struct StructAction
    {
        public double x, y, z, xx, yy, zz;

        public StructAction(double x, double y, double z, double xx, double yy, double zz)
        {
            this.x = x; this.y = y; this.z = z; this.xx = xx; this.yy = yy; this.zz = zz;
        }

        /// <summary>
        /// Produce a copy of this action
        /// </summary>
        /// <returns></returns>
        public StructAction Duplicate()
        {
            // Because StructAction is a struct, plain assignment already copies all six values, so
            // this gives the same result as an assignment.
            return new StructAction(x, y, z, xx, yy, zz);
        }
    }

    #endregion
}
