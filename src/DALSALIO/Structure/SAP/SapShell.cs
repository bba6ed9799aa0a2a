/*
 * Shell area section for the SAP/ETABS API. It adds a shell type, drilling flag, bending
 * thickness, an area kind and optional stiffness, mass and weight modifiers. ApplyToModel defines
 * the section as a slab or wall depending on mAreaType, with thickness scaled by scaleFac, then
 * writes the modifiers under the same name. The modifier class holds ten factors that default to
 * 1.0 and flattens them into the positional array SetModifiers takes.
 */
using ETABSv1;
using ZenviNia;
using ZenviNia.IFC;
using ZenviNia.Structure.Props;
using System;
using System.Drawing;

namespace ZenviNia.Structure.SAP
{
  public class SapShell : SAPAreaProp
  {
    public SapShell()
    {
    }

    /// <summary>
    /// Takes the material by name and sets ID. The other constructor stores only the material's ID
    /// and leaves ID unset.
    /// </summary>
    public SapShell(int id, string name, ShellType type, bool drillDOF, string material, double matAngle, double thickness, double bendThick, Color col, PROP_SHELL_MOD mod)
    {
      ID = id;
      Name = name;
      mShellType = type;
      mDrillDOF = drillDOF;
      mStrMaterial = material;
      mMatAngle = matAngle;
      mThickness = thickness;
      mBendingThickness = bendThick;
      mColor = col;
      mMod = mod;
    }

    public SapShell(string name, ShellType type, bool drillDOF, StructMaterial material, double matAngle, double thickness, double bendThick, Color col, PROP_SHELL_MOD mod)
    {
      Name = name;
      mShellType = type;
      mDrillDOF = drillDOF;
      // material must not be null, since its ID is read here.
      mMaterialID = material.ID;
      mMatAngle = matAngle;
      mThickness = thickness;
      mBendingThickness = bendThick;
      mColor = col;
      mMod = mod;
    }

    internal override bool ApplyToModel(cSapModel model, double scaleFac, double factorF)
    {
      int localInt = -1;
      // An empty colour is sent as -1; any other colour is converted to an RGB integer.
      if (!mColor.IsEmpty)
      {
        localInt = ggBasic.ToRGB(mColor);
      }
      string str = getMaterial();
      int num = 0;
      // With the default AreaType.Other neither a slab nor a wall is defined, and only the
      // modifiers below are written.
      if (mAreaType == SapShell.AreaType.Slab)
      {
        // An empty Guid is sent as an empty string rather than as all zeros.
        string guid = (Guid == Guid.Empty) ? "" : Guid.ToString();
        // The local shell type is shifted up by one before the cast to the API enum, so a local
        // value 0 is sent as 1. Thickness is multiplied by scaleFac, e.g. 0.2 with 1000 gives 200.
        num = model.PropArea.SetSlab(Name, ETABSv1.eSlabType.Slab, (ETABSv1.eShellType)(mShellType + 1), str, mThickness * scaleFac, localInt, "", guid);
        if (num != 0)
        {
          // If the call fails, a fixed replacement drop slab is defined under a string-table name
          // and material, and a message is printed. Its result code replaces the first one.
          num = model.PropArea.SetSlab(StringTable.Get(13555), ETABSv1.eSlabType.Drop, ETABSv1.eShellType.ShellThin, StringTable.Get(12290), 14.2, -1, "", "");
          ggBasic.printMessage(StringTable.Get(13573));
        }
      }
      else if (mAreaType == SapShell.AreaType.Wall)
      {
        string guid = (Guid == Guid.Empty) ? "" : Guid.ToString();
        num = model.PropArea.SetWall(Name, ETABSv1.eWallPropType.Specified, (ETABSv1.eShellType)(mShellType + 1), str, mThickness * scaleFac, localInt, "", guid);
      }
      // Modifiers are written for any area type, and the method returns true whatever the API
      // calls return.
      if (mMod != null)
      {
        double[] array = mMod.getArray();
        num = model.PropArea.SetModifiers(Name, ref array);
      }
      return true;
    }

    public double mBendingThickness;

    public bool mDrillDOF;

    public PROP_SHELL_MOD mMod;

    public SapShell.AreaType mAreaType = SapShell.AreaType.Other;

    public ShellType mShellType = ShellType.ShellThin;

    public class PROP_SHELL_MOD
    {
      public PROP_SHELL_MOD()
      {
      }

      /// <summary>
      /// Copies all ten factors; a null source throws.
      /// </summary>
      public PROP_SHELL_MOD(PROP_SHELL_MOD m)
      {
        mF11 = m.mF11;
        mF22 = m.mF22;
        mF12 = m.mF12;
        mM11 = m.mM11;
        mM22 = m.mM22;
        mM12 = m.mM12;
        mV13 = m.mV13;
        mV23 = m.mV23;
        mMass = m.mMass;
        mWeight = m.mWeight;
      }

      public PROP_SHELL_MOD(double f11, double f22, double f12, double m11, double m22, double m12, double v13, double v23, double mass, double weight)
      {
        mF11 = f11;
        mF22 = f22;
        mF12 = f12;
        mM11 = m11;
        mM22 = m22;
        mM12 = m12;
        mV13 = v13;
        mV23 = v23;
        mMass = mass;
        mWeight = weight;
      }

      /// <summary>
      /// Order is F11, F22, F12, M11, M22, M12, V13, V23, then mass and weight. SetModifiers reads
      /// the array by position, so the order must not change.
      /// </summary>
      internal double[] getArray()
      {
        double[] array = new double[10];
        array[0] = mF11;
        array[1] = mF22;
        array[2] = mF12;
        array[3] = mM11;
        array[4] = mM22;
        array[5] = mM12;
        array[6] = mV13;
        array[7] = mV23;
        array[8] = mMass;
        array[9] = mWeight;
        return array;
      }

      /// <summary>
      /// Each factor defaults to 1.0, so a freshly built instance leaves every property unscaled.
      /// </summary>
      internal double mF11 = 1.0;

      internal double mF22 = 1.0;

      internal double mF12 = 1.0;

      internal double mM11 = 1.0;

      internal double mM22 = 1.0;

      internal double mM12 = 1.0;

      internal double mV13 = 1.0;

      internal double mV23 = 1.0;

      internal double mMass = 1.0;

      internal double mWeight = 1.0;
    }

    public enum AreaType
    {
      Slab,
      Wall,
      Other
    }
  }
}
