/*
 * A group that can serve a spatial element. When built from one, it creates an
 * IfcRelServicesBuildings linking itself to that element, names the relation after the system and
 * keeps it in mRelAssBuildings. getBuilding reads the served element back through that relation.
 * Parsing reads only the inherited group fields.
 */
using System.Collections.Generic;

namespace ZenviNia.IFC
{
    public class IfcSystem : IfcGroup
    {
        internal static string keyword = "IFCSYSTEM";
        public override string KeyWord
        {
            get
            {
                return keyword;
            }
        }

        internal IfcRelServicesBuildings mRelAssBuildings;//null if not set

        // constructors:
        internal IfcSystem()
        {
        }

        internal IfcSystem(IfcSystem pattern)
            : base(pattern)
        {
        }

        // new object wrappers:
        internal IfcSystem(STPModelData m, string name, List<int> genData)
            : base(m, name, genData)
        {
        }

        internal IfcSystem(IfcSpatialElement serv, string name, List<int> genData)
            : base(serv.mModel, name, genData)
        {
            mRelAssBuildings = new IfcRelServicesBuildings(this, serv, genData);
            mRelAssBuildings.Name = name;
        }

        internal static IfcSystem Parse(string strDef)
        {
            IfcSystem r = new IfcSystem();
            int ipos = 0;
            parseFields(r, UtilityIFC.ExtractParameters(strDef), ref ipos);
            return r;
        }

        internal static void parseFields(IfcSystem a, List<string> arrFields, ref int ipos)
        {
            IfcGroup.parseFields(a, arrFields, ref ipos);
        }

        /// <summary>
        /// Returns null when no relation was created, as after Parse or the model-only constructor.
        /// </summary>
        internal IfcSpatialElement getBuilding()
        {
            if (mRelAssBuildings != null) return mRelAssBuildings.getElement();
            return null;
        }
    }//end IfcSystem
}
