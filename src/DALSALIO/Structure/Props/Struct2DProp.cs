/*
 * Holds an area (2D) structural section: thickness, added mass, bending and in-plane values with
 * flags marking each as a percentage, a colour, an axis choice and an element type. Values arrive
 * through the constructors, either one by one or bundled in a Parameters object. ToString writes
 * them back out as one line joined by string-table separators. get3DLayer resolves the Rhino layer
 * for the section's 3D geometry once, using a number derived from Props2D.Last in the model
 * registry.
 */
using ZenviNia;
using ZenviNia.GGRhino;
using ZenviNia.IFC;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Runtime;
using System;
using System.Drawing;
using System.Linq;

namespace ZenviNia.Structure.Props
{
  public class Struct2DProp : StructProp
  {
    public Struct2DProp()
    {
    }

    internal Struct2DProp(int id) : base(id)
    {
    }

    internal Struct2DProp(int id, string name) : base(id, name)
    {
    }

    /// <summary>
    /// Keeps the material only as a name in mStrMaterial, while the other constructors pass a
    /// StructMaterial object to the base.
    /// </summary>
    public Struct2DProp(int id, string name, string material, double thick) : base(id, name)
    {
      mStrMaterial = material;
      mThickness = thick;
    }

    public Struct2DProp(int id, string name, double thick, StructMaterial material, Struct2DProp.Parameters prms) : base(id, name, material)
    {
      mThickness = thick;
      // With a null prms every field keeps its initializer: SHELL type, global axis, zero bending
      // and in-plane values, and both percent flags false. Parameters has its own defaults
      // instead: 100 for bending and in-plane, with both percent flags true.
      if (prms != null)
      {
        mColor = prms.mColor;
        mGlobalAxis = prms.mGlobalAxis;
        mPropType = prms.mType;
        mMass = prms.mAddMass;
        mBending = prms.mBending;
        mPercentBending = prms.mPercentBending;
        mInPlane = prms.mInPlane;
        mPercentInPlane = prms.mPercentInPlane;
      }
    }

    public Struct2DProp(int id, string name, Color col, bool @global, StructMaterial material, Struct2DProp.PROP2DTYPE type, double thick, double mass, double bending, bool bendPercent, double inplane, bool inplanePercent) : base(id, name, material)
    {
      mColor = col;
      mGlobalAxis = @global;
      mPropType = type;
      mThickness = thick;
      mMass = mass;
      mBending = bending;
      mPercentBending = bendPercent;
      mInPlane = inplane;
      mPercentInPlane = inplanePercent;
    }

    /// <summary>
    /// The model argument is not read; the string is split by getFields and the resulting fields go
    /// to parseFields.
    /// </summary>
    internal static Struct2DProp Parse(StructureModel m, string str)
    {
      return Struct2DProp.parseFields(Struct2DProp.getFields(str));
    }

    internal static Struct2DProp parseFields(string[] arrText)
    {
      Struct2DProp result = null;
      return result;
    }

    /// <summary>
    /// Output order is ID, name, colour, axis choice, material, type, thickness, mass, bending and
    /// the in-plane value, with numbers formatted through ggBasic.ni.
    /// </summary>
    public override string ToString()
    {
      object[] array = new object[16];
      array[0] = StringTable.Get(13518);
      array[1] = ID;
      array[2] = StringTable.Get(8327);
      array[3] = Name;
      array[4] = StringTable.Get(8327);
      array[5] = ggBasic.colorString(mColor);
      // Axis text is one of two string-table entries, and no separator entry is placed between it
      // and the material.
      array[6] = (mGlobalAxis ? StringTable.Get(13533) : StringTable.Get(13525));
      array[7] = getMaterial();
      array[8] = StringTable.Get(8327);
      array[9] = mPropType.ToString();
      array[10] = StringTable.Get(8327);
      array[11] = mThickness.ToString(ggBasic.ni);
      array[12] = StringTable.Get(8327);
      array[13] = mMass.ToString(ggBasic.ni);
      array[14] = StringTable.Get(8327);
      array[15] = mBending.ToString(ggBasic.ni);
      string text = string.Concat(array);
      // mPercentBending only chooses which separator goes before the in-plane value; the bending
      // number itself is written the same way in both cases.
      if (mPercentBending)
      {
        text = text + StringTable.Get(13540) + mInPlane.ToString(ggBasic.ni);
      }
      else
      {
        text = text + StringTable.Get(8327) + mInPlane.ToString(ggBasic.ni);
      }
      // A percentage in-plane value gets an extra suffix entry; the closing entry is appended in
      // every case.
      if (mPercentInPlane)
      {
        text += StringTable.Get(9974);
      }
      return text + StringTable.Get(13537);
    }

    public int get3DLayer()
    {
      // A negative mInd3DLayer means the layer is not resolved yet. After the first call the
      // cached index is returned, even if the number of 2D sections changes.
      if (mInd3DLayer < 0)
      {
        // Example: a Props2D.Last of 250 gives log10 2.39, floored to 2. A value below 1 is raised
        // to 1 first, so the result is 0 rather than the log of zero or a negative number.
        double num = Math.Log10(Math.Max(ProjectContext.ModelRegistry.Props2D.Last, 1));
        int layerIndex = (int)Math.Floor(num);
        // The generated name is looked up among the 3D layers, passing the true flag and the
        // section colour, and only the resulting LayerIndex is kept.
        mInd3DLayer = GGRhino.GGRhino.findLayer(genName(layerIndex), ProjectContext.layers.m_3d, true, mColor).LayerIndex;
      }
      return mInd3DLayer;
    }

    internal double mThickness;

    internal double mMass;

    internal double mBending;

    internal double mInPlane;

    internal double mShear;

    internal bool mPercentBending;

    internal bool mPercentInPlane;

    internal Struct2DProp.PROP2DTYPE mPropType = Struct2DProp.PROP2DTYPE.SHELL;

    internal bool mGlobalAxis = true;

    internal IfcSlabType mSlabType;

    internal IfcPlateType mPlateType;

    public enum PROP2DTYPE
    {
      FABRIC,
      PLATE,
      SHELL,
      CURVED,
      WALL,
      STRESS,
      STRAIN,
      AXI
    }

    /// <summary>
    /// Bundle of optional settings for the StructMaterial constructor, which copies the type, axis,
    /// mass, bending, in-plane and colour values; it does not read mLoID.
    /// </summary>
    public class Parameters
    {
      public Parameters()
      {
      }

      public Parameters(int loid, Struct2DProp.PROP2DTYPE type, bool globalAxis, double addMass, double bending, bool bendPercent, double inplane, bool inPlnPercent, Color col)
      {
        mLoID = loid;
        mType = type;
        mGlobalAxis = globalAxis;
        mAddMass = addMass;
        mBending = bending;
        mPercentBending = bendPercent;
        mInPlane = inplane;
        mPercentInPlane = inPlnPercent;
        mColor = col;
      }

      internal Struct2DProp.PROP2DTYPE mType = Struct2DProp.PROP2DTYPE.SHELL;

      internal bool mGlobalAxis = true;

      internal double mAddMass;

      internal int mLoID = 1;

      internal bool mPercentBending = true;

      internal bool mPercentInPlane = true;

      internal Color mColor = Color.Empty;

      internal double mBending = 100.0;

      internal double mInPlane = 100.0;
    }

    /// <summary>
    /// Base of the stiffness, mass and weight modifiers of an area section.
    /// </summary>
    public class Struct2DPropModifiers
    {
    }
  }
}
