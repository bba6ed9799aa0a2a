using ZenviNia.Structure.Props;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Steel pipe (of the section's material) filled with concrete of another material; written
    /// through the filled steel pipe table.
    /// </summary>
    public class SapSectFilledPipe : SAPSect
    {
        internal int mFillMaterialID;

        internal SapSectFilledPipe(int id, string name, double d, double t, StructMaterial steel, StructMaterial fill, StructPropSec.Parameters prms) : base(id, name, steel, prms)
        {
            mFillMaterialID = fill.ID;
            mSectProps = new StructCHSProperties(name, d, t);
            mParseDef = false;
            mDef = mSectProps.ToString();
        }

        internal StructCHSProperties Pipe { get { return (StructCHSProperties)mSectProps; } }
    }
}
