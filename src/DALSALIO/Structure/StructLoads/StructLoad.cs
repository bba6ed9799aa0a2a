/*
 * Base for structural loads: it holds a target list text, a case ID and a magnitude, and supplies
 * shared steps for the load kinds. Parsing passes a text record through each load kind's parser
 * until one accepts it. The list text becomes IDs, either through a named list in the project's
 * registry or as an inline list. Those IDs are then mapped to IFC nodes, curve members or surface
 * members for export. Load kinds override AddToModel and genIFC; the base versions report an error
 * or add nothing.
 */
namespace ZenviNia.Structure.StructLoads
{
    using ZenviNia.IFC;
    using ZenviNia.Structure;
    using ZenviNia.Structure.Elements;
    using ZenviNia.Structure.StructLists;
    using Rhino.Geometry;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public partial class StructLoad : StructObj
    {
        /// <summary>
        /// Either the quoted name of a registered list or inline list text; getIDs and the IFC
        /// helpers read it.
        /// </summary>
        internal string mList;
        internal int mCaseId;
        internal double mLoad;

        public StructLoad()
        {
        }

        protected StructLoad(string list, int caseID, double load)
        {
            this.mList = list;
            this.mCaseId = caseID;
            this.mLoad = load;
        }

        /// <summary>
        /// Copy constructor for subclasses; the three fields are copied after the base copy.
        /// </summary>
        protected StructLoad(StructLoad sl) : base(sl)
        {
            this.mList = sl.mList;
            this.mCaseId = sl.mCaseId;
            this.mLoad = sl.mLoad;
        }

        internal static StructLoad Parse(string str) => 
            parseFields(getFields(str));

        /// <summary>
        /// The first parser that returns non-null wins, so this order decides which class takes a
        /// record that two parsers would both accept. A record that no parser accepts gives null.
        /// </summary>
        internal static StructLoad parseFields(string[] arrText)
        {
            StructLoad load;
            if ((load = StructLoadGravity.parseFields(arrText)) != null)
            {
                return load;
            }
            if ((load = StructLoadBeamTrapezoid.parseFields(arrText)) != null)
            {
                return load;
            }
            if ((load = StructLoadBeamPrestress.parseFields(arrText)) != null)
            {
                return load;
            }
            if ((load = StructLoadBeamMoment.parseFields(arrText)) != null)
            {
                return load;
            }
            if ((load = StructLoadBeamStrain.parseFields(arrText)) != null)
            {
                return load;
            }
            if ((load = StructLoadBeamPoint.parseFields(arrText)) != null)
            {
                return load;
            }
            if ((load = StructLoadBeamTemp.parseFields(arrText)) != null)
            {
                return load;
            }
            if ((load = StructLoadBeamUDL.parseFields(arrText)) != null)
            {
                return load;
            }
            if ((load = StructLoadNode.parseNode(arrText)) != null)
            {
                return load;
            }
            if ((load = StructLoadNodeMass.parseFields(arrText)) != null)
            {
                return load;
            }
            if ((load = StructLoadSettlement.parseFields(arrText)) != null)
            {
                return load;
            }
            if ((load = StructLoad2DFace.parseFields(arrText)) != null)
            {
                return load;
            }
            if ((load = StructLoad2DPressure.parseFields(arrText)) != null)
            {
                return load;
            }
            return null;
        }

        /// <summary>
        /// Tells callers what kind of ID the list holds; node loads override it.
        /// </summary>
        internal virtual StructListType getElementType() => 
            StructListType.ELEMENT;

        /// <summary>
        /// Null or empty list text gives null rather than an empty list, so callers must check the
        /// result.
        /// </summary>
        internal List<int> getIDs(StructListType type)
        {
            if (!string.IsNullOrEmpty(this.mList))
            {
                string inputText = this.mList.Trim();
                // The quote test looks at the untrimmed text, while the lookup uses the trimmed
                // text with "-Default" removed. If no list has that name, the text falls through
                // to the inline path.
                if (this.mList[0] == '"')
                {
                    StructList list = ProjectContext.ModelRegistry.Lists.getByName(inputText.Replace("-Default", ""));
                    if (list != null)
                    {
                        return list.getIDs(ProjectContext.ModelRegistry.Lists);
                    }
                }
                // The temporary list has ID 0 and no name; only its text and type matter for
                // expanding the IDs.
                StructList list2 = new StructList(0, "", type, inputText);
                return list2.getIDs(ProjectContext.ModelRegistry.Lists);
            }
            return null;
        }

        /// <summary>
        /// Load kinds that send loads override this; reaching the base prints a message and returns
        /// false.
        /// </summary>
        internal virtual bool AddToModel(ETABSv1.cSapModel model, double lenFactor, double forceFactor)
        {
            ggBasic.printMessage("Unknown Error!!");
            return false;
        }

        /// <summary>
        /// Load kinds without an override add nothing to the IFC load case.
        /// </summary>
        internal virtual void genIFC(IfcStructuralAnalysisModel sam, IfcStructuralLoadCase lc, List<int> genData)
        {
        }

        /// <summary>
        /// Each ID from the node list is looked up in the node registry, and that node's IFC
        /// connection is returned in list order.
        /// </summary>
        internal List<IfcStructuralPointConnection> getPoints()
        {
            StructList list = new StructList(0, "", StructListType.NODE, this.mList);
            List<int> ids = list.getIDs(ProjectContext.ModelRegistry.Lists);
            List<IfcStructuralPointConnection> list3 = new List<IfcStructuralPointConnection>(ids.Count);
            foreach (int num in ids)
            {
                list3.Add(ProjectContext.ModelRegistry.Nodes[num].mIfcConnection);
            }
            return list3;
        }

        internal List<IfcStructuralCurveMember> getCurveMembers()
        {
            StructList list = new StructList(0, "", StructListType.ELEMENT, this.mList);
            List<int> ids = list.getIDs(null);
            List<IfcStructuralCurveMember> list3 = new List<IfcStructuralCurveMember>(ids.Count);
            foreach (int num in ids)
            {
                StructElem elem = ProjectContext.ModelRegistry.Elements2[num];
                // Only existing elements whose IFC member is a curve member of type
                // RIGID_JOINED_MEMBER are kept. Others are dropped silently, so the result can be
                // shorter than the ID list.
                if (((elem != null) && (elem.mIfcStructMember is IfcStructuralCurveMember)) && ((elem.mIfcStructMember as IfcStructuralCurveMember).mPredefinedType == IfcStructuralCurveTypeEnum.RIGID_JOINED_MEMBER))
                {
                    list3.Add(elem.mIfcStructMember as IfcStructuralCurveMember);
                }
            }
            return list3;
        }

        internal List<IfcStructuralSurfaceMember> getSurfaceMembers()
        {
            StructList list = new StructList(0, "", StructListType.ELEMENT, this.mList);
            List<int> ids = list.getIDs(null);
            List<IfcStructuralSurfaceMember> list3 = new List<IfcStructuralSurfaceMember>(ids.Count);
            foreach (int num in ids)
            {
                // IDs are looked up among areas, not frames; entries that are missing or are not
                // surface members are skipped.
                StructElem elem = ProjectContext.ModelRegistry.Areas[num];
                if ((elem != null) && (elem.mIfcStructMember is IfcStructuralSurfaceMember))
                {
                    list3.Add(elem.mIfcStructMember as IfcStructuralSurfaceMember);
                }
            }
            return list3;
        }
    }
}
