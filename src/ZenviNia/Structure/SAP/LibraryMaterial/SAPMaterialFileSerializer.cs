using System;
using System.Linq;
using System.Xml.Linq;
using ZenviNia.Catalogue;

namespace ZenviNia.Structure.SAP.LibraryMaterial
{
    /// <summary>
    /// Reads a material library file: RC elements (Value: region) hold a group named
    /// Add_New_Items whose Material elements (Value: standard) list Item elements (Name: design
    /// type MAKE_MAT_STEEL, MAKE_MAT_CONCRETE, MAKE_MAT_REBAR ...; Value: material name; Grade)
    /// with the grade's E, Nu, Alpha and Density, and Fc (concrete) or Fy and Fu, in SI units.
    /// </summary>
    public class SAPMaterialFileSerializer : ICatalogueSerializer<propertyFile>
    {
        public propertyFile Read(string path)
        {
            propertyFile file = new propertyFile();
            foreach (XElement rc in XDocument.Load(path).Root.Elements("RC"))
                foreach (XElement standard in rc.Elements().Where(g => (string)g.Attribute("Name") == "Add_New_Items").Elements("Material"))
                    foreach (XElement item in standard.Elements("Item"))
                    {
                        SAPMaterialType type;
                        if (!Enum.TryParse("MATERIAL_" + ((string)item.Attribute("Name") ?? "").Replace("MAKE_MAT_", ""), true, out type) || !Enum.IsDefined(typeof(SAPMaterialType), type))
                            type = SAPMaterialType.MATERIAL_NODESIGN;
                        SAPMaterialLibrary mat = new SAPMaterialLibrary((string)rc.Attribute("Value"), (string)item.Attribute("Value"), (string)standard.Attribute("Value"), (string)item.Attribute("Grade") ?? "", type);
                        Func<string, double> v = a => double.Parse((string)item.Attribute(a) ?? "0", ggBasic.niDOT);
                        mat.E = v("E"); mat.ν = v("Nu"); mat.G = mat.E / (2 * (1 + mat.ν)); mat.α = v("Alpha"); mat.ρ = v("Density");
                        if (type == SAPMaterialType.MATERIAL_CONCRETE)
                            mat.mMaterialParameters = new SapMaterialParamsConcrete(v("Fc"));
                        else if (type == SAPMaterialType.MATERIAL_STEEL)
                            mat.mMaterialParameters = new SapMaterialParamsSteel(v("Fy"), v("Fu"), v("Fy"), v("Fu"), false);
                        else if (type == SAPMaterialType.MATERIAL_REBAR)
                            mat.mMaterialParameters = new SapMaterialParamsRebar(v("Fy"), v("Fu"), v("Fy"), v("Fu"), false);
                        file.Items.Add(mat);
                    }
            return file;
        }
    }
}
