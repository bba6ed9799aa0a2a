/*
 * Adds to the structural item base the material selection, the list of connection relations, and
 * the optional relation to a physical element. The constructor registers the member in the parent
 * model's Members list. Destruct removes connection relations before the base object. The physical
 * element is found through the element relation in IFC2x3, with the inherited assignment lookup as
 * fallback.
 */
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia;
using ZenviNia.Structure;

namespace ZenviNia.IFC
{
    public class IfcStructuralMember : IfcStructuralItem
    {
        internal IfcRelConnectsStructuralElement mConnectsStructuralElement; public override string KeyWord { get { return MemberKeyWord; } } static internal string MemberKeyWord = StringTable.Get(16468);

        internal List<IfcRelConnectsStructuralMember> mConnectedBy = new List<IfcRelConnectsStructuralMember>();
        public IfcStructuralMember() : base() { }
        internal IfcStructuralMember(IfcStructuralMember a) : base(a) { }
        /// <summary>
        /// Name gets a fixed prefix plus the id only when still empty after the base constructor.
        /// </summary>
        internal IfcStructuralMember(IfcStructuralAnalysisModel parent, IfcShapeModel rep, IfcMaterialSelect m, int id, List<int> index) : base(parent, rep, id, index)
        {
            MaterialSelect = m;
            if (string.IsNullOrEmpty(Name)) { Name = StringTable.Get(16462) + id; }
            parent.Members.Add(this);
        }

        internal static IfcStructuralMember Parse(string strDef)
        {
            IfcStructuralMember c = new IfcStructuralMember(); int ipos = 0;
            parseFields(c, UtilityIFC.ExtractParameters(strDef), ref ipos);
            return c;
        }

        internal static void parseFields(IfcStructuralMember a, List<string> arrFields, ref int ipos)
        {
            IfcStructuralItem.parseFields(a, arrFields, ref ipos);
        }

        /// <summary>
        /// Destructs object and its childern.
        /// </summary> 
        public override bool Destruct(bool children)
        {   
            // Destructs every connection relation with children set to true and ignores their
            // results; only the base destruction result is returned.
            for (int i  = 0; i < mConnectedBy.Count; i++)
            { bool b = mConnectedBy[i].Destruct(true); }
            if (mConnectsStructuralElement != null) { mConnectsStructuralElement.Destruct(children); }
            bool c = base.Destruct(children);
            return c;
        }

        public IfcMaterial Material
        {
            get
            {
                // The loop body returns on its first pass: a direct IfcMaterial is returned as is,
                // any other selection yields its Material, and null yields null.
                for (IfcMaterialSelect ms = MaterialSelect; ; ) { 
                    if (ms == null) { return null; } IfcMaterial m = ms as IfcMaterial; if (m != null) { return m; } else { return ms.Material; }
                }
            }
        }

        public IfcMaterialSelect MaterialSelect { get { return GetMaterialSelect(); } set { SetMaterialSelect(value); } }

        /// <summary>
        /// In IFC2x3, a present element relation supplies the physical element. Otherwise, the
        /// assignments are searched.
        /// </summary>
        internal override IfcElement getPhysical(){
            if(model.Schema == Schema.IFC2x3){
                if(mConnectsStructuralElement != null){ return mConnectsStructuralElement.getRelatingElement(); }
            } return base.getPhysical();
        }
    }
}
