/*
 * Grasshopper components that either build material-list result queries or unpack result sets into
 * output lists and trees. The query components read an optional, flattened filter and reduce it to
 * a list of names. They then wrap a request object from valroLixUtil in GH_ResultsExtract. The
 * decompose components each take one wrapped result set and, when it is present, spread its fields
 * across their outputs. The by-section and by-story components rewrap each per-entry material list
 * as GH_ResultSetMaterialListObject, which is the type the object-type decompose component reads,
 * so their outputs can be chained into it. The components share no state; each SolveInstance works
 * only on its own inputs.
 */
using System.Collections.Generic;
using System;
using System.Linq;


using GH_IO;
using GH_IO.Serialization;

using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Data;

using ZenviNia.Structure;
using Results = ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Spreads one storey force result set across nine outputs. Scalar metadata goes out as
    /// one-item lists, while locations and force vectors go out as trees with one branch per result
    /// entry. Hidden exposure keeps it off the toolbar, but saved definitions still find it through
    /// ComponentGuid.
    /// </summary>
    public class fensaNoResultStoreyForceDecomposeSS_OBSOLETTE : GH_Component
    {
        /// <summary>
        /// The name gets valroLix.mPref in front, and "Solver" is appended to the subcategory,
        /// which places the component in that group.
        /// </summary>
        public fensaNoResultStoreyForceDecomposeSS_OBSOLETTE() : base(valroLix.mPref + "DecomposeResultSetStoreyForce", "ggRDStoreyF", "Decompose Storey Forces Resultant", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Set", "R", "Storey Forces Results Set", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("IDs", "I", "Storey IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.list);
            pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.list);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.list);
            pManager.AddTextParameter("Step", "S", "Step if Applicable", GH_ParamAccess.list);
            pManager.AddTextParameter("Step Type", "T", "Step type if Applicable", GH_ParamAccess.list);
            pManager.AddTextParameter("Location", "L", "Location at which values are provided", GH_ParamAccess.tree);
            pManager.AddVectorParameter("Force Vector", "F", "Represents Force Vector for Story Force", GH_ParamAccess.tree);
            pManager.AddVectorParameter("Moment Vector", "M", "Represents Moment Vectors about Story", GH_ParamAccess.tree);
        }

        /// <summary>
        /// The output indices used below must follow the registration order in
        /// RegisterOutputParams, since outputs are addressed by position and not by name.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetStorey gqRes = null;
            // When input 0 has no value, nothing is written and every output stays empty for this
            // iteration.
            if (DA.GetData(0, ref gqRes))
            {
                Results.ResultSetStorey res = gqRes.Value;
                // Storey IDs go out as a plain list. The text fields that follow are single
                // values, each wrapped in a one-element list because outputs 1 to 5 are registered
                // with list access.
                DA.SetDataList(0, res.mIDs);
                DA.SetDataList(1, new List<GH_String>() { new GH_String(res.mCase) });
                DA.SetDataList(2, new List<GH_String>() { new GH_String(res.mResult) });
                DA.SetDataList(3, new List<GH_String>() { new GH_String(res.mUnit) });
                DA.SetDataList(4, new List<GH_String>() { new GH_String(res.mStepID) });
                DA.SetDataList(5, new List<GH_String>() { new GH_String(res.mStepType) });

                Grasshopper.Kernel.Data.GH_Structure<GH_String> gTL = new Grasshopper.Kernel.Data.GH_Structure<GH_String>();
                // Each branch path extends this iteration's target path with the entry index. With
                // a target path of {0}, the locations of entry 2 land in {0;2}, which keeps
                // branches from different iterations apart.
                GH_Path pL = DA.ParameterTargetPath(6);
                // mLocations is a list of string lists, and each inner list becomes one branch of
                // GH_String items in the same order.
                for (int i = 0; i < res.mLocations.Count; i++)
                {
                    List<string> sL = res.mLocations[i];
                    List<GH_String> gL = new List<GH_String>(sL.Count);
                    for (int j = 0; j < sL.Count; j++)
                        gL.Add(new GH_String(sL[j]));
                    gTL.AppendRange(gL, pL.AppendElement(i));
                }
                DA.SetDataTree(6, gTL);

                var gTVF = new Grasshopper.Kernel.Data.GH_Structure<GH_Vector>();
                // Force vectors use the same layout as locations: entry i of mResults becomes
                // branch i under output 7's target path, with one GH_Vector per Vector3d.
                for (int i = 0; i < res.mResults.Count; i++)
                {
                    List<Vector3d> t = res.mResults[i];
                    List<GH_Vector> v = new List<GH_Vector>(t.Count);
                    for (int j = 0; j < t.Count; j++)
                        v.Add(new GH_Vector(t[j]));
                    gTVF.AppendRange(v, DA.ParameterTargetPath(7).AppendElement(i));
                }
                DA.SetDataTree(7, gTVF);

                var gTVM = new Grasshopper.Kernel.Data.GH_Structure<GH_Vector>();
                // The moment tree is also sized from mResults, so its branch count and branch
                // lengths match the force tree. Each item is a GH_Vector made with its
                // parameterless constructor, not from a value in the result set.
                for (int i = 0; i < res.mResults.Count; i++)
                {
                    List<Vector3d> t = res.mResults[i];
                    List<GH_Vector> v = new List<GH_Vector>(t.Count);
                    for (int j = 0; j < t.Count; j++)
                        v.Add(new GH_Vector());
                    gTVM.AppendRange(v, DA.ParameterTargetPath(8).AppendElement(i));
                }
                DA.SetDataTree(8, gTVM);
            }
        }
        /// <summary>
        /// Adds nothing of its own to the saved file; the base class writes the component's
        /// standard state.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Grasshopper matches saved component instances to this class by this GUID, so changing it
        /// detaches existing definitions from the component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{E70D8A07-5443-4598-BD0E-22CEC41F8323}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
    /// <summary>
    /// Builds a query for a material list grouped by object type. It has no result input, matching
    /// its description that no analysis has to run first.
    /// </summary>
    public class fensaNoQueryMaterialListByObjectType : GH_Component
    {
        public fensaNoQueryMaterialListByObjectType() : base(valroLix.mPref + "QueryMaterialListByObjectType", "ggQMatO", "Query Material List by Object Type. This query does not require analysis to run", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Object Type Filter", "F", "Optional list of strings to be used for the Object Type Filter. i.e Floor, Column, Beam, Brace. By default all items will be extracted", GH_ParamAccess.list);
            // Flatten merges every incoming branch into one list, so a single SolveInstance call
            // sees the whole filter instead of running once per branch.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager[0].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // When the optional input is empty, GetDataList returns false but filter stays an
            // empty list, and that empty list is still passed on. Per the input description, an
            // empty filter means all object types.
            List<string> filter = new List<string>();
            DA.GetDataList(0, filter);
            // The request object comes from valroLixUtil and is wrapped in GH_ResultsExtract, so
            // downstream components receive it as one goo item.
            GH_ResultsExtract gqRes = new GH_ResultsExtract(valroLixUtil.createResultMaterialListObject(filter));
            DA.SetData(0, gqRes);
        }

        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{DD9BE360-46F2-409C-92C4-E18C50C981CC}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.SSI_IFC_Building_Storey;
            }
        }



    }


   /// <summary>
   /// Unpacks a material list by object type into parallel outputs, where index k of outputs 1 to 7
   /// all describe the k-th entry of MaterialListResults. The section and story decompose
   /// components emit this input type, so their per-entry lists can be fed straight in.
   /// </summary>
   public class fensaNoMaterialListObjectDecompose : GH_Component
    {
        public fensaNoMaterialListObjectDecompose() : base(valroLix.mPref + "DecomposeMaterialList", "ggRDML", "Decompose a Material List by Object Type", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Set", "R", "Storey Results Set", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
        
            pManager.AddTextParameter("Unit", "U", "Units", GH_ParamAccess.item);
            pManager.AddTextParameter("Object Type", "T", "ETABS Object Type", GH_ParamAccess.list);
            pManager.AddTextParameter("Material", "M", "Reference Material", GH_ParamAccess.list);
            pManager.AddNumberParameter("Weight", "W", "Weight of Items", GH_ParamAccess.list);
            pManager.AddNumberParameter("Unit Weight", "W", "Unit Weight. Applicable to Material list By Story", GH_ParamAccess.list);
            pManager.AddNumberParameter("Length", "L", "Length. Applicable to Material List by Property", GH_ParamAccess.list);
            pManager.AddNumberParameter("Number Pieces", "W", "Number of Pieces", GH_ParamAccess.list);
            pManager.AddNumberParameter("Number Studs", "W", "Number of studs ", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetMaterialListObject gqRes = null;
            if (DA.GetData(0, ref gqRes))
            {
                Results.SAPResultsSetMaterialListByObject res = gqRes.Value;

                // The unit is a single value for the whole set, so it goes to the item output
                // through SetData.
                DA.SetData(0, res.mUnit);
                // Each Select is a lazy projection that SetDataList enumerates right away. All
                // seven read the same MaterialListResults in the same order, so the lists stay
                // aligned entry by entry.
                DA.SetDataList(1, res.MaterialListResults.Select(x => x.ObjectType));
                DA.SetDataList(2, res.MaterialListResults.Select(x => x.Material));
                DA.SetDataList(3, res.MaterialListResults.Select(x => x.Weight));
                DA.SetDataList(4, res.MaterialListResults.Select(x => x.UnitWeight));
                DA.SetDataList(5, res.MaterialListResults.Select(x => x.Length));
                DA.SetDataList(6, res.MaterialListResults.Select(x => x.NumberPieces));
                DA.SetDataList(7, res.MaterialListResults.Select(x => x.NumberStuds));


            }
        }

        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{27A03EC0-4F44-40FD-8BC7-676139656672}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.BeamAttribute;
            }
        }



    }

    /// <summary>
    /// Builds a material list query grouped by section property, optionally limited to the sections
    /// connected to the filter.
    /// </summary>
    public class fensaNoQueryMaterialListBySection : GH_Component
    {
        public fensaNoQueryMaterialListBySection() : base(valroLix.mPref + "QueryMaterialListBySection", "ggQMatS", "Query Material List by Section Property Type. This query does not require analysis to run", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Property Filter", "F", "List of properties for results to be provided. Defaults to all Available properties", GH_ParamAccess.list);
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager[0].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_StructProp> filter = new List<GH_StructProp>();
            List<string> filterList = new List<string>();

            // GetDataList returns false when nothing is connected, which leaves filterList empty.
            // Otherwise only each property's Name is forwarded, so two properties with the same
            // name give duplicate entries in the filter.
            if (DA.GetDataList(0, filter))
                filterList = filter.Select(x => x.Value.Name).ToList();

            GH_ResultsExtract gqRes = new GH_ResultsExtract(valroLixUtil.createResultMaterialListBySection(filterList));
            DA.SetData(0, gqRes);
        }

        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{F1246B82-CC00-4204-8798-072B3A07D557}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.SSI_IFC_Building_Storey;
            }
        }
    }

    /// <summary>
    /// Follows the same pattern as the section query, but the filter holds storeys, and their names
    /// are forwarded to createResultMaterialListByStory.
    /// </summary>
    public class fensaNoQueryMaterialListByStory : GH_Component
    {
        public fensaNoQueryMaterialListByStory() : base(valroLix.mPref + "QueryMaterialListByStory", "ggQMatSt", "Query Material List by Story. This query does not require analysis to run", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Story Filter", "F", "List of Stories for results to be obtained. Defaults to all Available stories", GH_ParamAccess.list);
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager[0].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Storey> filter = new List<GH_Storey>();
            List<string> filterList = new List<string>();

            // As in the section query, an unconnected filter leaves filterList empty; the input
            // description says that means all available stories.
            if (DA.GetDataList(0, filter))
                filterList = filter.Select(x => x.Value.Name).ToList();

            GH_ResultsExtract gqRes = new GH_ResultsExtract(valroLixUtil.createResultMaterialListByStory(filterList));
            DA.SetData(0, gqRes);
        }


        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{2628B894-D737-447C-B395-6E8F61BA0836}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.SSI_IFC_Building_Storey;
            }
        }
    }


    /// <summary>
    /// Splits a material list by section into two trees, where branch i pairs the i-th section name
    /// with that section's object-type material list.
    /// </summary>
    public class fensaNoMaterialListBySectionDecompose : GH_Component
    {
        public fensaNoMaterialListBySectionDecompose() : base(valroLix.mPref + "DecomposeMaterialListBySection", "ggRDMLS", "Decompose a Material List by Section", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Set", "R", "Storey Results Set", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Section", "S", "Section", GH_ParamAccess.tree);
            pManager.AddGenericParameter("Object Material Lists", "L", "Object Material Lists associated with Section", GH_ParamAccess.tree);

        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetMaterialListBySection gqRes = null;
            if (DA.GetData(0, ref gqRes))
            {
                Results.SAPResultsSetMaterialListBySection res = gqRes.Value;


                Grasshopper.Kernel.Data.GH_Structure<GH_String> sectionNames = new Grasshopper.Kernel.Data.GH_Structure<GH_String>();

                Grasshopper.Kernel.Data.GH_Structure<GH_ResultSetMaterialListObject> ghResultObjectType = new Grasshopper.Kernel.Data.GH_Structure<GH_ResultSetMaterialListObject>();


                // Properties drives the loop, so Properties.Count sets the number of branches, and
                // each branch holds exactly one item.
                for (int i = 0; i < res.Properties.Count; i++)
                {

                    string sectionName = res.Properties[i];
                    // Both trees use the iteration's target path plus i. With a target path of
                    // {0}, section 3 lands at {0;3} in each tree, so a consumer can match names to
                    // material lists by path.
                    sectionNames.Append(new GH_String(sectionName), DA.ParameterTargetPath(0).AppendElement(i));

                    // This indexes MaterialListResults directly. If MaterialListResults has fewer
                    // entries than Properties, it throws ArgumentOutOfRangeException.
                    ghResultObjectType.Append(new GH_ResultSetMaterialListObject(res.MaterialListResults[i]), DA.ParameterTargetPath(1).AppendElement(i));


                }

                DA.SetDataTree(0, sectionNames);
                DA.SetDataTree(1, ghResultObjectType);
            }

        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{3D555624-919D-4D84-95CD-46BB4AC6D55F}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }

    /// <summary>
    /// Splits a material list by story into three trees aligned by branch: branch i holds the i-th
    /// story name, its floor area and its object-type material list.
    /// </summary>
    public class fensaNoMaterialListByStoryDecompose : GH_Component
    {
        public fensaNoMaterialListByStoryDecompose() : base(valroLix.mPref + "DecomposeMaterialListByStory", "ggRDMLSt", "Decompose a Material List by Story", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Set", "R", "Storey Results Set", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Story", "I", "Storey Names", GH_ParamAccess.item);
            pManager.AddNumberParameter("Floor Area", "M", "Case", GH_ParamAccess.item);
            pManager.AddGenericParameter("Object Material Lists", "L", "Object Material Lists associated with Story", GH_ParamAccess.list);

        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetMaterialListByStory gqRes = null;
            if (DA.GetData(0, ref gqRes))
            {
                Results.SAPResultsSetMaterialListByStory res = gqRes.Value;
               
     
                Grasshopper.Kernel.Data.GH_Structure<GH_String> storyNames = new Grasshopper.Kernel.Data.GH_Structure<GH_String>();


                Grasshopper.Kernel.Data.GH_Structure<GH_Number> ghStoryAreas = new Grasshopper.Kernel.Data.GH_Structure<GH_Number>();

                Grasshopper.Kernel.Data.GH_Structure<GH_ResultSetMaterialListObject> ghResultObjectType = new Grasshopper.Kernel.Data.GH_Structure<GH_ResultSetMaterialListObject>();


                // BuildingStories sets the loop length. StoryAreas and MaterialListResults are
                // read at the same index, so all three lists must be in the same story order.
                for (int i = 0; i < res.BuildingStories.Count; i++)
                {

                    string storyName = res.BuildingStories[i];

                    var storyArea = res.StoryAreas[i];

                    storyNames.Append(new GH_String(storyName), DA.ParameterTargetPath(0).AppendElement(i));

                    // The floor area is wrapped as GH_Number unchanged, in whatever unit the
                    // result set carries.
                    ghStoryAreas.Append(new GH_Number(storyArea), DA.ParameterTargetPath(1).AppendElement(i));

                    // The same indexing rule applies here: MaterialListResults with fewer entries
                    // than BuildingStories throws.
                    ghResultObjectType.Append(new GH_ResultSetMaterialListObject(res.MaterialListResults[i]), DA.ParameterTargetPath(2).AppendElement(i));

                }
                // The trees are set only after the loop, so each output receives its whole
                // structure in one call.
                DA.SetDataTree(0, storyNames);
                DA.SetDataTree(1, ghStoryAreas);
                DA.SetDataTree(2, ghResultObjectType);


            }
        }

      
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{5928977C-4B0E-4551-9772-06C48392DB01}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }




}
