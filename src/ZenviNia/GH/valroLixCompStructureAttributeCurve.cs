/*
 * Abstract base for curve-attribute structure components that fixes their category and
 * subcategory, leaving each subclass to supply only name, abbreviation and description.
 */
using Grasshopper;
using Grasshopper.Kernel;
using GH_IO.Serialization;

using ZenviNia.GH.Structure;

using gg = ZenviNia.Structure;

namespace ZenviNia.GH
{
    public abstract class valroLixCompStructureAttributeCurve : valroLixComp
    {
        /// <summary>
        /// The subcategory is valroLix.mGHSubCat with "AttElementFrame" appended.
        /// </summary>
        protected valroLixCompStructureAttributeCurve(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, valroLix.mGHCat, valroLix.mGHSubCat + "AttElementFrame") { }
    }
}
