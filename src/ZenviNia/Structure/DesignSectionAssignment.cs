using ETABSv1;
using ZenviNia.Structure.Design;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A change to a model: the frames of a group take a section, for design in Material
    /// (RunDesign then designs that material).
    /// </summary>
    public class DesignSectionAssignment : ModifyModel
    {
        internal SAPDesignCode.Material Material;
        internal string Group, Section;

        internal DesignSectionAssignment(SAPDesignCode.Material material, string group, string section)
        {
            Material = material;
            Group = group;
            Section = section;
        }

        internal override void ApplyToModel(cSapModel sapModel, double firstFactor, double secondFactor, ref string message)
        {
            if (sapModel.FrameObj.SetSection(Group, Section, eItemType.Group) != 0)
                message += "Failed to assign section " + Section + " to group " + Group + "\n";
        }
    }
}
