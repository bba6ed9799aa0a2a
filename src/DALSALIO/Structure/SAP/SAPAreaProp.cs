/*
 * SAP area section base that adds a material angle to the 2D section and a virtual updateCOM hook,
 * which here returns true without touching the model.
 */
using ETABSv1;
using ZenviNia;
using ZenviNia.GGRhino;
using ZenviNia.IFC;
using ZenviNia.Structure.Props;
using Rhino.Display;
using Rhino.Geometry;

namespace ZenviNia.Structure.SAP
{
  public class SAPAreaProp : Struct2DProp
  {
    public SAPAreaProp()
    {
    }

    internal virtual bool updateCOM(cSapModel model, double scaleFac)
    {
      return true;
    }

    internal static SAPAreaProp Parse(StructModelBase model, string str)
    {
      return null;
    }

    public double mMatAngle;
  }
}
