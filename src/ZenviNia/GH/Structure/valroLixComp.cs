using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Rhino;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Base of the plug-in's components. mExistData holds the ids of the model objects the last
    /// solve allocated; each component releases them in its ClearData before the next solve.
    /// </summary>
    public abstract class valroLixComp : GH_Component
    {
        internal List<int> mExistData = new List<int>();
        int mGuidCount;
        protected valroLixComp(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory) : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory) { }

        /// <summary>
        /// The global id of the next object this solve creates: the component's id combined with a
        /// count restarted by ClearData, so a re-solve gives its objects the same ids.
        /// </summary>
        internal Guid getGuid()
        {
            byte[] b = InstanceGuid.ToByteArray(), n = BitConverter.GetBytes(++mGuidCount);
            for (int i = 0; i < n.Length; i++)
                b[i] ^= n[i];
            return new Guid(b);
        }

        /// <summary>
        /// True when the active Rhino document is in imperial units (microinches to miles).
        /// </summary>
        internal bool isActiveRhinoImperial()
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            return doc != null && doc.ModelUnitSystem >= UnitSystem.Microinches && doc.ModelUnitSystem <= UnitSystem.Miles;
        }

        public override void ClearData()
        {
            mGuidCount = 0;
            base.ClearData();
        }
    }
}
