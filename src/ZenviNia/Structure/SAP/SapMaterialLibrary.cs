/*
 * A material that points to an entry of the model program's built-in material library by region,
 * standard and grade, instead of carrying its own properties. Static helpers load one shared
 * catalogue on first use and expose it as menu items and lookups. The attempt flag is set before
 * loading, so a missing folder is not retried: later calls see a null catalogue and return empty
 * lists or null.
 */
using ETABSv1;
using ZenviNia.Catalogue;
using ZenviNia.Structure.SAP.LibraryMaterial;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenviNia.Structure.SAP
{
	public class SAPMaterialLibrary : SapMaterial, ICatalogueCollectionItem
	{
		private static SapMaterialCatalogue smLibraryMaterial = null;
		private static bool smLoadStandardAttempted = false;

		internal string Region = "";
		internal string Standard = "";
		internal string Grade = "";

		/// <summary>
		/// Files the item in the catalogue under its region and then its standard, the two levels
		/// the menu helpers walk.
		/// </summary>
		string[] ICatalogueCollectionItem.CataloguePath { get { return new[] { Region, Standard }; } }

		public SAPMaterialLibrary() : base() { }
		public SAPMaterialLibrary(string region, string name, string standard, string grade, SAPMaterialType type) : base()
		{
			Region = region; Name = name; Standard = standard; mSAPMaterialType = type; Grade = grade;
		}
		internal override bool BakeToModel(cSapModel model, double ModelUnits4Meter, double ModelForce4Newton, StructureAnalysisModel.BakeFactory cib)
		{
			string name = Name;
			// AddMaterial may change the name. It is passed by reference and copied back so Name
			// matches the model, and a return code of 0 counts as success.
			bool result = model.PropMaterial.AddMaterial(ref name, (eMatType)mSAPMaterialType, Region, Standard, Grade, "") == 0;
			Name = name;
			return result;
		}
		public static void LoadStandardMaterials()
		{
			smLoadStandardAttempted = true;
			string location = StructureAnalysisModel.FindInstallFolder();
			if (!string.IsNullOrEmpty(location))
				location = System.IO.Path.Combine(location, "catalogues");
			// Prefers the catalogues/Material folder and falls back to catalogues. If no install
			// folder is found, location becomes "" and the relative "Material" path is tried
			// instead.
			string directory = System.IO.Path.Combine(location ?? "", "Material");
			if (System.IO.Directory.Exists(directory))
				location = directory;
			if (System.IO.Directory.Exists(location))
				smLibraryMaterial = new SapMaterialCatalogue(location);
		}
		public static List<ToolStripMenuItem> GenerateRegions(EventHandler handler)
		{
			if (!smLoadStandardAttempted)
				LoadStandardMaterials();
			List<ToolStripMenuItem> ret = new List<ToolStripMenuItem>();
			if (smLibraryMaterial == null)
				return ret;
			foreach (var kvp in smLibraryMaterial.NestedCollections)
				ret.Add(new ToolStripMenuItem(kvp.Key, null, handler));
			return ret;
		}
		public static List<ToolStripMenuItem> GenerateMaterialKeys(string region, EventHandler handler)
		{
			if (!smLoadStandardAttempted)
				LoadStandardMaterials();
			List<ToolStripMenuItem> ret = new List<ToolStripMenuItem>();
			if (smLibraryMaterial == null)
				return ret;
			// An empty region gives one submenu per region. A known region gives one submenu per
			// standard in it, and an unknown region gives an empty list.
			if (string.IsNullOrEmpty(region))
			{
				foreach (var kvp in smLibraryMaterial.NestedCollections)
				{
					ToolStripMenuItem ts = kvp.Value.GenerateMenu(handler);
					ts.Text = kvp.Key;
					ret.Add(ts);
				}
			}
			else if (smLibraryMaterial.NestedCollections.TryGetValue(region, out var v))
			{
				foreach (var kvp in v.NestedCollections)
				{
					ToolStripMenuItem ts = kvp.Value.GenerateMenu(handler);
					ts.Text = kvp.Key;
					ret.Add(ts);
				}
			}
			return ret;
		}
		public static SAPMaterialLibrary FindLibraryMaterial(string region, string name)
		{
			if (!smLoadStandardAttempted)
				LoadStandardMaterials();
			// With no region, the whole catalogue is searched by name.
			if (!string.IsNullOrEmpty(region))
			{
				if (smLibraryMaterial != null && smLibraryMaterial.NestedCollections.TryGetValue(region, out var v))
					return v.Find(name);
			}
			else if (smLibraryMaterial != null)
				return smLibraryMaterial.Find(name);
			return null;
		}
	}
}
