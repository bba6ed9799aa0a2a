/*
 * Abstract base for element components that forwards construction and parsing to IfcElement and
 * adds no fields. Its constructors differ in whether a component type, placement and
 * representation are supplied. The constructors taking a representation list or an
 * IfcProductRepresentation fill an empty Description with ".NOTDEFINED." after base construction.
 */
using System.Collections.Generic;

namespace ZenviNia.IFC
{
    public abstract class IfcElementComponent : IfcElement
    {
        protected IfcElementComponent()
        {

        }
        protected IfcElementComponent(IfcElementComponent pattern) : base(pattern)
        {

        }
        internal IfcElementComponent(IfcProduct containerObject, IfcElementComponentType itemType, IfcObjectPlacement objectLocation,
            IfcRepresentationItem representation, List<int> genData)
            : base(containerObject, itemType, objectLocation, representation, genData)
        {
        }

        /// <summary>
        /// The placement is passed to the base as null.
        /// </summary>
        internal IfcElementComponent(IfcProduct containerObject, IfcElementComponentType itemType, IfcRepresentationItem representation, List<int> genData)
            : base(containerObject, itemType, null, representation, genData)
        {
        }

        internal IfcElementComponent(IfcProduct containerObject, List<IfcRepresentationItem> representation, List<int> genData)
            : base(containerObject, null, null, representation, genData)
        {
            // Set only after base construction, so a description the base already set is kept.
            if (string.IsNullOrEmpty(Description)) {
                Description = ".NOTDEFINED.";
            }
        }

        internal IfcElementComponent(IfcProduct containerObject, IfcElementComponentType itemType, IfcObjectPlacement objectLocation, IfcProductRepresentation Representation, List<int> genData)
            : base(containerObject, itemType, objectLocation, Representation, genData)
        {
            if (string.IsNullOrEmpty(Description)) {
                Description = ".NOTDEFINED.";
            }
        }

        /// <summary>
        /// With no attributes of its own, parsing reads just the IfcElement fields.
        /// </summary>
        protected static void parseFields(IfcElementComponent c, List<string> arrFields, ref int ipos)
        {
            IfcElement.parseFields(c, arrFields, ref ipos);
        }

        internal enum SubTypes
        {
            IfcBuildingElementPart,
            IfcDiscreteAccessory,
            IfcFastener,
            IfcMechanicalFastener,
            IfcReinforcingElement,
            IfcVibrationIsolator
        }
    }
}
