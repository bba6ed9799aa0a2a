using System;
using ZenviNia.Structure.Props;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Steel box (of the section's material, depth, width, flange and wall thickness, corner
    /// radius) filled with concrete of another material; written through the filled steel tube
    /// table.
    /// </summary>
    public class SapSectFilledTube : SAPSect
    {
        internal int mFillMaterialID;

        internal SapSectFilledTube(int id, string name, double d, double b, double tf, double tw, double r, StructMaterial steel, StructMaterial fill, StructPropSec.Parameters prms) : base(id, name, steel, prms)
        {
            mFillMaterialID = fill.ID;
            mSectProps = new StructRHSProperties(name, d, b, tw, tf, r, Math.Max(0, r - tw));
            mParseDef = false;
            mDef = mSectProps.ToString();
        }

        internal StructRHSProperties Tube { get { return (StructRHSProperties)mSectProps; } }
    }
}
