/*
 * Grasshopper components that build result-query objects for a structural model rather than
 * reading results directly. In most of them, SolveInstance reads elements, storeys, diaphragms or
 * a table key, reduces the wrapped values to IDs or names, and passes them to a valroLixUtil
 * factory. The factory's result is wrapped in GH_ResultsExtract and emitted. One component goes
 * the other way, unpacking a database table result set into its table key, field keys and a tree
 * of row values. The components hold no shared state, so each SolveInstance call stands on its own
 * after the inputs and outputs are registered.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
	/// <summary>
	/// Builds 2d projected strain queries for area elements: one query per supplied case, with the
	/// boolean inputs choosing which quantities each query requests.
	/// </summary>
	public class fensaNoResult2dProjectedStrains : GH_Component
    {
		public fensaNoResult2dProjectedStrains()
		  : base(valroLix.mPref+"Query2dProjectedStrains","ggQ2dProjectedStrains", "Query 2d Area Element Projected Strains", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
		public override GH_Exposure Exposure => GH_Exposure.senary;
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Area Elements", "E", "Finite Elements", GH_ParamAccess.list);
			// Grafting puts each incoming element on its own branch, so SolveInstance runs once
			// per element with a one-item list, and each element gets its own set of queries.
			pManager[0].DataMapping = GH_DataMapping.Graft;

            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.item);
			// Every flag defaults to false, so a quantity is requested only when its input is
			// connected and set to true.
			pManager.AddBooleanParameter("E11", "Max", "Maximum Stress", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("E22", "Min", "Minimum Stress", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("G12", "S", "Max Shear Stress", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("G13", "V", "Von Mises Stress", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("G23", "A", "Node Average Stress", GH_ParamAccess.item, false);
			
			pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
			// Index 7 is the Options input (0 elements, 1 case, 2 to 6 flags), and it is the only
			// optional one here.
			pManager[7].Optional = true;
        }
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("ResultQuery", "Q", "Result Query", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{			
            List<GH_SAPArea> areas = new List<GH_SAPArea>();
            // If no elements arrive, nothing is written and the output stays empty for this
            // iteration.
            if (DA.GetDataList(0, areas))
            {
                List <GH_LoadAggregate> cases = new List<GH_LoadAggregate>();
                // Each case becomes one query; if no case is read, the output is left unset.
                if (DA.GetDataList(1, cases))
                {
                    // The locals start as false so a failed GetData leaves the same value as the
                    // input defaults.
                    bool max = false, min = false, maxShear = false, vm = false, averageNode = false;
					DA.GetData(2, ref max);
					DA.GetData(3, ref min);
                    DA.GetData(4, ref maxShear);
                    DA.GetData(5, ref vm);
                    DA.GetData(6, ref averageNode);

					// opts is created up front so that, when Options is not connected, the default
					// instance is still what reaches the factory through opts.Value.
					GH_Results2dOptions opts = new GH_Results2dOptions();
                    DA.GetData(7, ref opts);

                    // The IDs of all elements in this iteration are collected in input order; with
                    // grafting this is normally a single ID.
                    List<int> ids = areas.ConvertAll(x => x.Value.ID);
                    // The capacity equals the case count because exactly one extract is added per
                    // case, in case order.
                    List<GH_ResultsExtract> res = new List<GH_ResultsExtract>(cases.Count);
                    // The last argument is decided by runtime type: a GH_LoadCaseCombo passes
                    // true, anything else passes false. For example, a load case followed by a
                    // combination gives false, then true.
                    for (int j = 0; j < cases.Count; j++)
                        res.Add(new GH_ResultsExtract(valroLixUtil.createResult2dProjectStrain(ids, cases[j].Value.ID, max, min, maxShear, vm, averageNode, opts.Value, cases[j] is GH_LoadCaseCombo)));
                    DA.SetDataList(0, res);
				}
			}
        }
        /// <summary>
        /// Only the base state is serialised; this component adds nothing of its own to saved
        /// files.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) => base.Write(writer);
        /// <summary>
        /// Grasshopper uses this GUID to find the component when a definition is reopened, so it
        /// must stay fixed.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{131A759B-E53F-4ACC-A9D4-E81A2A2ABEFE}");
		protected override System.Drawing.Bitmap Icon => Properties.Resources.FEpoints;
	}
	/// <summary>
	/// Follows the same flow as the projected strain component, but takes four flags and calls the
	/// derived strain factory, which has no node-average argument.
	/// </summary>
	public class fensaNoResult2dDerivedStrains : GH_Component
    {
		public fensaNoResult2dDerivedStrains()
		  : base(valroLix.mPref+"Query2dDerivedStrains","ggQ2dDerivedStrains", "Query 2d Area Element Derived Strains", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
		public override GH_Exposure Exposure => GH_Exposure.senary;
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Area Elements", "E", "Finite Elements", GH_ParamAccess.list);
			pManager[0].DataMapping = GH_DataMapping.Graft;

            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.item);
			pManager.AddBooleanParameter("EMax", "Max", "Maximum Strain", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("EMin", "Min", "Minimum Strain", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("EVM", "S", "Von Mises StrainMax Shear Strain", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("GMaxV", "V", "Max Shear Strain - Average", GH_ParamAccess.item, false);
			
			pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
			// Index 6 is Options here because this component registers only four flags ahead of
			// it.
			pManager[6].Optional = true;
        }
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("ResultQuery", "Q", "Result Query", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{			
            List<GH_SAPArea> areas = new List<GH_SAPArea>();
            if (DA.GetDataList(0, areas))
            {
                List <GH_LoadAggregate> cases = new List<GH_LoadAggregate>();
                if (DA.GetDataList(1, cases))
                {
                    bool max = false, min = false, maxShear = false, vm = false;
					DA.GetData(2, ref max);
					DA.GetData(3, ref min);
                    DA.GetData(4, ref maxShear);
                    DA.GetData(5, ref vm);

					GH_Results2dOptions opts = new GH_Results2dOptions();
                    DA.GetData(6, ref opts);

                    List<int> ids = areas.ConvertAll(x => x.Value.ID);
                    List<GH_ResultsExtract> res = new List<GH_ResultsExtract>(cases.Count);
                    // The arguments match the projected strain call except that there is no
                    // node-average flag; one extract is still produced per case.
                    for (int j = 0; j < cases.Count; j++)
                        res.Add(new GH_ResultsExtract(valroLixUtil.createResult2dDerivedStrain(ids, cases[j].Value.ID, max, min, maxShear, vm, opts.Value, cases[j] is GH_LoadCaseCombo)));
                    DA.SetDataList(0, res);
				}
			}
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) => base.Write(writer);
        public override Guid ComponentGuid => new Guid("{11A97479-9624-44A7-AF87-128AD0AAD1A5}");
		protected override System.Drawing.Bitmap Icon => Properties.Resources.FEpoints;
	}
    /// <summary>
    /// Builds a single query for a named database table, optionally narrowed by load cases or
    /// combinations and a group.
    /// </summary>
    public class fensaNoQueryDatabaseTable : GH_Component
    {
		public fensaNoQueryDatabaseTable()
		  : base(valroLix.mPref+"QueryDatabaseTable","ggQDBT", "This will enable you to query any database table within " + valroLix.mApplication + ". XXX Database Tables are accessible in versions ETABS18 and SAP23 and newer", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure => GH_Exposure.primary;
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
            pManager.AddGenericParameter("Table Key", "K", "Table Key to Query. Refer to Table Display in " + valroLix.mApplication + " for reference keys", GH_ParamAccess.item);
            pManager.AddGenericParameter("Load Case or Combo", "C", "Load Case or Combinations to Include in Database Table Output where Applicable. This is a list (NOT AN ITEM) and will be applied to the Table extraction prior.", GH_ParamAccess.list);
            pManager.AddGenericParameter("Group", "G", "Applicable Group", GH_ParamAccess.item);
            // Both the case list and the group are optional, so a table can be queried by its key
            // alone.
            pManager[1].Optional = pManager[2].Optional = true;
        }
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
            string tableKey = "";
            // The table key is the only required input; without it nothing is emitted.
            if (DA.GetData(0, ref tableKey))
            {
                List<GH_LoadAggregate> cases = new List<GH_LoadAggregate>();
                // The return value is ignored. When no cases are connected, names and combos stay
                // empty and are passed through as empty lists.
                DA.GetDataList(1, cases);
                List<string> names = new List<string>(cases.Count);
                List<bool> combos = new List<bool>(cases.Count);
                // names and combos are parallel lists: position j in each describes the same case,
                // the name plus whether it is a combination.
                for (int j = 0; j < cases.Count; j++)
                {
                    names.Add(cases[j].Value.Name);
                    combos.Add(cases[j] is GH_LoadCaseCombo);
                }
                // When no group is connected, the empty string is what the factory receives.
                string group = "";
                GH_List grp = null;
                // The group arrives wrapped in GH_List, and only its Name is forwarded.
                if (DA.GetData(2, ref grp))
                    group = grp.Value.Name;
                // Unlike the strain components, all cases go into one query, emitted as a single
                // item.
                GH_ResultsExtract res = new GH_ResultsExtract(valroLixUtil.createResultDatabaseTable(tableKey, names, combos, group));
                DA.SetData(0, res);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) => base.Write(writer);
        /// <summary>
        /// The GUID string has no braces; the Guid constructor accepts both forms.
        /// </summary>
        public override Guid ComponentGuid => new Guid("072a52d8-5f6e-49b6-91d3-3217e18d205c");
		protected override System.Drawing.Bitmap Icon => Properties.Resources.FEpoints;
	}
	
    /// <summary>
    /// Hidden but still registered under its own GUID, so saved definitions that refer to it
    /// continue to load; it has the same name and nickname as fensaNoQueryDatabaseTable.
    /// </summary>
    public class fensaNoQueryDatabaseTable_OBSOLETE : GH_Component
    {
		public fensaNoQueryDatabaseTable_OBSOLETE()
		  : base(valroLix.mPref+"QueryDatabaseTable","ggQDBT", "This will enable you to query any database table within " + valroLix.mApplication + ". XXX Database Tables are accessible in versions ETABS18 and SAP23 and newer", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
            pManager.AddGenericParameter("Table Key", "K", "Table Key to Query. Refer to Table Display in " + valroLix.mApplication + " for reference keys", GH_ParamAccess.item);
            pManager.AddGenericParameter("Load Case or Combo", "C", "Load Case or Combinations to Include in Database Table Output where Applicable. This is a list (NOT AN ITEM) and will be applied to the Table extraction prior.", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Exclude Summaries", "S", "Exclude any summary lines from the Table Data output", GH_ParamAccess.item, false);
            pManager[1].Optional = true;
            // Flattening merges every branch of the case input into one list, so a single
            // iteration sees all cases.
            pManager[1].DataMapping = GH_DataMapping.Flatten;
        }
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
            string tableKey = "";
            if (DA.GetData(0, ref tableKey))
            {
                List<GH_LoadAggregate> cases = new List<GH_LoadAggregate>();
                DA.GetDataList(1, cases);
                List<string> names = new List<string>(cases.Count);
                List<bool> combos = new List<bool>(cases.Count);
                for (int j = 0; j < cases.Count; j++)
                {
                    names.Add(cases[j].Value.Name);
                    combos.Add(cases[j] is GH_LoadCaseCombo);
                }
                // This variant has no group input, so the factory always receives an empty group.
                GH_ResultsExtract res = new GH_ResultsExtract(valroLixUtil.createResultDatabaseTable(tableKey, names, combos, ""));
                DA.SetData(0, res);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) => base.Write(writer);
        public override Guid ComponentGuid => new Guid("{2CA142D2-EA35-4B92-AE95-3618251BA8C7}");
		protected override System.Drawing.Bitmap Icon => Properties.Resources.FEpoints;
	}
    /// <summary>
    /// Unpacks a database table result set: the table key, the field keys, and one tree branch of
    /// string values per row.
    /// </summary>
    public class fensaNoResultDatabaseTableDecompose : GH_Component
    {
		public fensaNoResultDatabaseTableDecompose()
		  : base(valroLix.mPref+"DecomposeResultDatabaseTable","ggRDDBT", "Decompose a Database Table Query Result into Rows of Data", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure => GH_Exposure.septenary;
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Result Set", "R", "Table Results Set", GH_ParamAccess.item);
        }
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddTextParameter("Table Key", "K", "The "+valroLix.mApplication+"Table Key.", GH_ParamAccess.item);
			pManager.AddTextParameter("Keys", "K", "List of Output Table Keys", GH_ParamAccess.list);
			pManager.AddTextParameter("Items", "I", "Items as Tree. Each list items relates to a row of the result table.", GH_ParamAccess.tree);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_ResultSetDatabaseTable rs = null;
            if (DA.GetData(0, ref rs))
            {
                SAPDatabaseTableResult res = rs.Value;
                // An empty row list raises an error message, and no outputs are set for this
                // iteration.
                if (res.mRows.Count == 0)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Results not available");
                else
                {
                    // The result set's mResult is sent to the Table Key output.
                    DA.SetData(0, res.mResult);
                    // Field keys come from the first row only; the keys of the other rows are not
                    // read.
                    DA.SetDataList(1, res.mRows.First().FieldKeys());
                    Grasshopper.Kernel.Data.GH_Structure<GH_String> tree = new Grasshopper.Kernel.Data.GH_Structure<GH_String>();
                    // The target path is the branch Grasshopper assigns to output 2 for this
                    // iteration, and the rows are nested beneath it.
                    Grasshopper.Kernel.Data.GH_Path path = DA.ParameterTargetPath(2);
                    for (int i = 0; i < res.mRows.Count; i++)
                    {
                        List<GH_String> vals = res.mRows[i].Results().ConvertAll(x => new GH_String(x));
                        // AppendElement returns a new path and leaves path unchanged, so row i
                        // lands on its own sub-branch. For example, a target of {0} with three
                        // rows gives {0;0}, {0;1} and {0;2}.
                        tree.AppendRange(vals, path.AppendElement(i));
                    }
                    DA.SetDataTree(2, tree);
                }
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) => base.Write(writer);
        public override Guid ComponentGuid => new Guid("{D1D84B26-3DEF-4351-AE05-FF5BF1C770E1}");
		protected override System.Drawing.Bitmap Icon => Properties.Resources.BeamAttribute;
    }
	
    /// <summary>
    /// Builds a storey mass query covering every storey received in this iteration.
    /// </summary>
    public class fensaNoQueryMassByStory : GH_Component
    {
		public fensaNoQueryMassByStory()
		  : base(valroLix.mPref+"QueryMassByStory","ggQMassStorey", "Query Etabs Storey Mass", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
		public override GH_Exposure Exposure => GH_Exposure.quinary;
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Storey", "S", "Stories to retrieve results for", GH_ParamAccess.list);
            // Grafting gives each storey its own iteration, so one query is normally built per
            // storey.
            pManager[0].DataMapping = GH_DataMapping.Graft;
        }
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.list);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
            List<GH_Storey> storeys = new List<GH_Storey>();
            if (DA.GetDataList(0, storeys))
            {
                // Storey IDs are collected in input order and all go into one query.
                List<int> ids = new List<int>(storeys.Count);
                for (int j = 0; j < storeys.Count; j++)
                    ids.Add(storeys[j].Value.ID);

				// Even though the output has list access, it always holds exactly one extract.
				List<GH_ResultsExtract> res = new List<GH_ResultsExtract>(1);
                res.Add(new GH_ResultsExtract(valroLixUtil.createResultStoreyMass(ids)));
                DA.SetDataList(0, res);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) => base.Write(writer);
        public override Guid ComponentGuid => new Guid("{8A7F550B-17C9-4C1C-B2D8-C25AF9381E55}");
		protected override System.Drawing.Bitmap Icon => Properties.Resources.SSI_IFC_Building_Storey;
	}
	
    /// <summary>
    /// Builds a diaphragm mass query in the same way as the storey component, with diaphragm IDs in
    /// place of storey IDs.
    /// </summary>
    public class fensaNoQueryMassByDiaphragm : GH_Component
    {
		public fensaNoQueryMassByDiaphragm()
		  : base(valroLix.mPref+"QueryMassByDiaphragm","ggQMassDiaphragm", "Query Etabs Diaphragm Mass", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
		public override GH_Exposure Exposure => GH_Exposure.quinary;
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Diaphragm", "D", "Diaphragm to retrieve results for", GH_ParamAccess.list);
            pManager[0].DataMapping = GH_DataMapping.Graft;
        }
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.list);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
            List<GH_Diaphragm> dias = new List<GH_Diaphragm>();
            if (DA.GetDataList(0, dias))
            {
                // Diaphragm IDs are gathered in input order, and grafting normally leaves one per
                // iteration.
                List<int> ids = new List<int>(dias.Count);
                for (int j = 0; j < dias.Count; j++)
                    ids.Add(dias[j].Value.ID);

				// A one-item list is emitted, holding the single query for these diaphragms.
				List<GH_ResultsExtract> res = new List<GH_ResultsExtract>(1);
                res.Add(new GH_ResultsExtract(valroLixUtil.createResultDiaphragmMass(ids)));
                DA.SetDataList(0, res);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) => base.Write(writer);
        public override Guid ComponentGuid => new Guid("{001692B5-5691-459B-B6D0-C21EFEE39DB6}");
		protected override System.Drawing.Bitmap Icon => Properties.Resources.SSI_IFC_Building_Storey;
	}
}
