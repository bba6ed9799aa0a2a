/*
 * Extends IfcSystem with a predefined type and a long name. Both fields are written only when the
 * model schema is not IFC2X3. Parsing tolerates their absence by range-checking ipos. "$" in
 * mLongName marks an unset value and is written without the stepPrpFlag markers.
 */
using System.Collections.Generic;
using System;

namespace ZenviNia.IFC
{
    public class IfcBuildingSystem : IfcSystem
    {
        internal IfcBuildingSystemTypeEnum mPredefinedType = IfcBuildingSystemTypeEnum.NOTDEFINED;
        internal string mLongName = "$";

        internal static string keyword = "IFCBUILDINGSYSTEM";
        public override string KeyWord
        {
            get
            {
                return keyword;
            }
        }

        // constructors:
        internal IfcBuildingSystem()
        {
        }

        internal IfcBuildingSystem(IfcBuildingSystem pattern)
            : base(pattern)
        {
            mLongName = pattern.mLongName;
            mPredefinedType = pattern.mPredefinedType;
        }

        // new object wrappers:
        internal IfcBuildingSystem(IfcSpatialElement serv, string name, string longName, IfcBuildingSystemTypeEnum type, List<int> genData)
            : base(serv, name, genData)
        {
            // Only a non-empty long name replaces the "$" default, and stepPrpFlag is stripped
            // from it.
            if (!string.IsNullOrEmpty(longName))
                mLongName = longName.Replace(UtilityIFC.stepPrpFlag, "");
            mPredefinedType = type;
        }

        internal static IfcBuildingSystem Parse(string strDef)
        {
            IfcBuildingSystem r = new IfcBuildingSystem();
            int ipos = 0;
            parseFields(r, UtilityIFC.ExtractParameters(strDef), ref ipos);
            return r;
        }

        internal static void parseFields(IfcBuildingSystem a, List<string> arrFields, ref int ipos)
        {
            IfcSystem.parseFields(a, arrFields, ref ipos);

            // Missing fields read as empty, so definitions without these attributes keep
            // NOTDEFINED and "$"; ipos still advances by two in total.
            string str = ipos < arrFields.Count ? arrFields[ipos] : "";
            ipos++;
            if (str.StartsWith(UtilityIFC.typePrefix))
            {
                // The text between typePrefix markers is parsed as an enum name; an unknown name
                // makes Enum.Parse throw.
                a.mPredefinedType = (IfcBuildingSystemTypeEnum)Enum.Parse(typeof(IfcBuildingSystemTypeEnum), str.Replace(UtilityIFC.typePrefix, ""));
            }

            if (ipos < arrFields.Count)
                a.mLongName = arrFields[ipos].Replace(UtilityIFC.stepPrpFlag, "");
            ++ipos;
        }
        internal override string STPData()
        {
            // For example, a non-IFC2X3 model with type NOTDEFINED and no long name appends a
            // comma, NOTDEFINED wrapped in typePrefix, a comma and "$".
            return base.STPData()
                + (mModel.schema != Schema.IFC2X3 ? "," + UtilityIFC.typePrefix + mPredefinedType.ToString() + UtilityIFC.typePrefix + ","
                + (mLongName == "$" ? "$" : UtilityIFC.stepPrpFlag + mLongName + UtilityIFC.stepPrpFlag) : "");
        }
    }
}
