/*
 * Defines the type object shared by proxy occurrences and holds the same predefined type enum as
 * they do. Under IFC2X3, construction turns a specific type into USERDEFINED and records its name
 * in ElementTag. The enum is parsed and written as the last field, after the element type fields.
 * genMappedItemElement makes an occurrence from the type by pairing a local placement at a plane
 * with a mapped item of the first representation map.
 */
using Rhino.Geometry;
using System.Collections.Generic;
using System;

namespace ZenviNia.IFC
{
    public class IfcBuildingElementProxyType : IfcBuildingElementType
    {
        internal IfcBuildingElementProxyTypeEnum mPredefinedType = IfcBuildingElementProxyTypeEnum.NOTDEFINED;

        public IfcBuildingElementProxyTypeEnum PredefinedType
        {
            get { return mPredefinedType; }
            set { mPredefinedType = value; }
        }

        internal IfcBuildingElementProxyType()
        {
        }

        internal IfcBuildingElementProxyType(IfcBuildingElementProxyType pattern)
            : base(pattern)
        {
            mPredefinedType = pattern.mPredefinedType;
        }

        /// <summary>
        /// Starts a fresh genData list and defers to the internal constructor, which does the
        /// schema adjustment.
        /// </summary>
        public IfcBuildingElementProxyType(STPModelData m, string name, IfcBuildingElementProxyTypeEnum type)
            : this(m, name, type, new List<int>())
        {
        }

        internal IfcBuildingElementProxyType(STPModelData m, string name, IfcBuildingElementProxyTypeEnum type,
            List<int> genData)
            : base(m, name, genData)
        {
            // Storing the requested type first means NOTDEFINED, USERDEFINED, and any type under a
            // later schema keep it unchanged.
            mPredefinedType = type;

            // Under IFC2X3 a specific type other than NOTDEFINED is stored as USERDEFINED, with
            // its name kept in ElementTag when that tag was unset ("$").
            if (m.schema == Schema.IFC2X3 && type != IfcBuildingElementProxyTypeEnum.USERDEFINED)
            {
                // NOTDEFINED returns here, so neither ElementTag nor the stored type changes.
                // Example: PROVISIONFORVOID under IFC2X3 with an unset tag ends as USERDEFINED
                // with ElementTag "PROVISIONFORVOID".
                if (type == IfcBuildingElementProxyTypeEnum.NOTDEFINED) return;

                if (ElementTag == "$") ElementTag = type.ToString();
                mPredefinedType = IfcBuildingElementProxyTypeEnum.USERDEFINED;
            }
        }

        internal static void parseFields(IfcBuildingElementProxyType c, List<string> arrFields, ref int ipos)
        {
            IfcBuildingElementType.parseFields(c, arrFields, ref ipos);
            try
            {
                // Unlike the element parser, no prefix check is made; a failed parse keeps the
                // default and ipos has still advanced.
                c.mPredefinedType =
                    (IfcBuildingElementProxyTypeEnum)Enum.Parse(typeof(IfcBuildingElementProxyTypeEnum), arrFields[ipos++].Replace(UtilityIFC.typePrefix, ""));
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Like the occurrence parser, it starts at field zero so the base parsers consume their
        /// fields first.
        /// </summary>
        internal static IfcBuildingElementProxyType Parse(string strDef)
        {
            IfcBuildingElementProxyType r = new IfcBuildingElementProxyType();
            int ipos = 0;
            parseFields(r, UtilityIFC.ExtractParameters(strDef), ref ipos);
            return r;
        }

        internal override string STPData()
        {
            // Always writes the prefixed enum, even under IFC2X3, where the occurrence would write
            // "$" for USERDEFINED.
            return base.STPData() + "," + UtilityIFC.typePrefix + mPredefinedType.ToString() + UtilityIFC.typePrefix;
        }

        /// <summary>
        /// Places an occurrence at the given plane using the first representation map;
        /// RepresentationMaps must not be empty.
        /// </summary>
        internal override IfcElement genMappedItemElement(IfcProduct container, Plane pln, List<int> genData)
        {
            // The new occurrence links back to this type and gets a new placement relative to the
            // container. The same genData list is passed to every entity created here.
            return new IfcBuildingElementProxy(container, 
                      this,
                      new IfcLocalPlacement(mModel, container, null, pln, genData),
                      new IfcMappedItem(RepresentationMaps[0], genData),
                      genData);
        }

        internal static string keyword = "IFCBUILDINGELEMENTPROXYTYPE";
        public override string KeyWord
        {
            get { return keyword; }
        }
    }
}
