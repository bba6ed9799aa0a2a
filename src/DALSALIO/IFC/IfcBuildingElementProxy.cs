/*
 * Represents a generic building element occurrence that adds one predefined type enum after the
 * inherited building element fields. Occurrences are built from a bare representation, which gets
 * a default name, or from a proxy type. parseFields reads the enum as the last field and STPData
 * writes it there, so a parsed record round-trips through both. Parse starts at field zero and
 * lets the base parsers consume their fields before the enum is read.
 */
using System.Collections.Generic;
using System;

namespace ZenviNia.IFC
{
    public class IfcBuildingElementProxy : IfcBuildingElement
    {
        internal static string keyword = "IFCBUILDINGELEMENTPROXY";
        public override string KeyWord
        {
            get
            {
                return keyword;
            }
        }

        /// <summary>
        /// NOTDEFINED stays in place whenever the parsed field is unset or is not a known enum
        /// name.
        /// </summary>
        internal IfcBuildingElementProxyTypeEnum mPredefinedType = IfcBuildingElementProxyTypeEnum.NOTDEFINED;

        public IfcBuildingElementProxyTypeEnum PredefinedType
        {
            get { return mPredefinedType; }
            set { mPredefinedType = value; }
        }

        // constructors:
        internal IfcBuildingElementProxy()
        {
        }

        /// <summary>
        /// Copies the base fields first, then the predefined type.
        /// </summary>
        internal IfcBuildingElementProxy(IfcBuildingElementProxy pattern)
            : base(pattern)
        {
            mPredefinedType = pattern.mPredefinedType;
        }

        internal IfcBuildingElementProxy(IfcProduct containerObject, IfcBuildingElementProxyType itemType, List<int> genData)
            : base(containerObject, itemType, null, genData)
        {
        }


        public IfcBuildingElementProxy(IfcProduct container,
            IfcRepresentationItem optRep)
            : this(container, optRep, new List<int>())
        {
        }

        internal IfcBuildingElementProxy(IfcProduct containerObject, IfcRepresentationItem representation, List<int> genData)
            : base(containerObject, representation, genData)
        {
            // Elements built from a bare representation get a default name when none is set.
            if (string.IsNullOrEmpty(Name))
            {
                Name = "Unnamed Microstation Element";
            }
        }

        internal IfcBuildingElementProxy(IfcProduct containerObject, IfcBuildingElementProxyType itemType, IfcObjectPlacement objectLocation, IfcRepresentationItem representation, List<int> genData)
            : base(containerObject, itemType, objectLocation, representation, genData)
        {
        }

        /// <summary>
        /// Reads exactly one field after the base fields; ipos advances even when the value is
        /// ignored, so any later fields stay aligned.
        /// </summary>
        internal static void parseFields(IfcBuildingElementProxy c, List<string> arrFields, ref int ipos)
        {
            IfcBuildingElement.parseFields(c, arrFields, ref ipos);

            // A value without the type prefix, such as "$", leaves the type NOTDEFINED; an unknown
            // enum name is also ignored silently.
            string sPredefinedType = arrFields[ipos++];
            if (sPredefinedType.StartsWith(UtilityIFC.typePrefix))
            {
                try
                {
                    c.mPredefinedType = (IfcBuildingElementProxyTypeEnum)Enum.Parse(typeof(IfcBuildingElementProxyTypeEnum), sPredefinedType.Replace(UtilityIFC.typePrefix, ""));
                }
                catch (Exception e)
                {
                }
            }

        }

        /// <summary>
        /// The enum is appended last, in the same position parseFields reads it from. Example: a
        /// PROVISIONFORVOID proxy writes ",$" under IFC2X3 but the name wrapped in typePrefix under
        /// any other schema.
        /// </summary>
        internal override string STPData()
        {
            // Under IFC2X3, NOTDEFINED, PROVISIONFORVOID and USERDEFINED are written as the unset
            // marker "$"; every other value and schema writes the prefixed enum.
            return base.STPData()
                + (mModel.schema == Schema.IFC2X3 && (mPredefinedType == IfcBuildingElementProxyTypeEnum.NOTDEFINED || mPredefinedType == IfcBuildingElementProxyTypeEnum.PROVISIONFORVOID || mPredefinedType == IfcBuildingElementProxyTypeEnum.USERDEFINED) ? ",$" : "," + UtilityIFC.typePrefix + mPredefinedType.ToString() + UtilityIFC.typePrefix);
        }

        /// <summary>
        /// Parses one record into a new proxy, so the result has no model links beyond the field
        /// values read.
        /// </summary>
        internal static IfcBuildingElementProxy Parse(string strDef)
        {
            IfcBuildingElementProxy r = new IfcBuildingElementProxy();
            int ipos = 0;
            parseFields(r, UtilityIFC.ExtractParameters(strDef), ref ipos);
            return r;
        }
    }
}
