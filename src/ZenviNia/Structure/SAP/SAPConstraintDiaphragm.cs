/*
 * Defines a diaphragm constraint and writes it into a SAP model. ApplyToModel first creates the
 * named diaphragm with its semi-rigid flag. It then looks up the stored node and area list IDs in
 * the project's model registry and assigns the diaphragm to each node and area found.
 */
using ETABSv1;
using Rhino.Geometry;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure.SAP
{
    public class SAPConstraintDiaphragm : SAPConstraintAxis
    {
         internal bool SemiRigid;
        /// <summary>
        /// ID of the registry list that holds the areas; it stays 0 when no area list was given.
        /// </summary>
        internal int AreaListId;
        public SAPConstraintDiaphragm() : base() { }
        public SAPConstraintDiaphragm(string name) : base(name) { }
        public SAPConstraintDiaphragm(string name, StructLists.StructList listNodes, StructLists.StructList listAreas, bool semiRigid) : base(name, listNodes)
        {
            if(listAreas != null)
                AreaListId = listAreas.ID;
            SemiRigid = semiRigid;
        }
        internal override bool ApplyToModel(cSapModel model)
        {
            int ret = model.Diaphragm.SetDiaphragm(Name, SemiRigid);
            // Both lists are looked up through the stored IDs. A null result for a list, node or
            // area is skipped rather than assigned.
            StructList nodeList = ProjectContext.ModelRegistry.Lists[ListId];
            StructList listArea = ProjectContext.ModelRegistry.Lists[AreaListId];
            if(nodeList != null)
            {
                foreach (int nodeInd in nodeList.mPointIds)
                {
                    StructNode node = ProjectContext.ModelRegistry.Nodes[nodeInd];
                    // Points are assigned by name with the DefinedDiaphragm option, which ties
                    // them to this diaphragm's Name.
                    if (node != null)
                        model.PointObj.SetDiaphragm(node.Name, eDiaphragmOption.DefinedDiaphragm, Name);
                }
            }
            
            if(listArea != null)
            {
                foreach (int areaInd in listArea.mAreaIds)
                {
                    SAPArea area = ProjectContext.ModelRegistry.Areas[areaInd];
                    if (area != null)
                        model.AreaObj.SetDiaphragm(area.Name, Name);
                }
            }
            // This line is reached whatever SetDiaphragm or the per-object calls returned, so the
            // method returns true.
            return true;
        }
    }
}
