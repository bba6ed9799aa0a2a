using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;

namespace ZenviNia.SectionCatalogue;

public partial class StructCatalogueCollection
{
	/// <summary>
	/// The catalogue that catalogue section definitions are looked up in.
	/// </summary>
	internal static readonly StructCatalogueCollection Instance = new StructCatalogueCollection();

	/// <summary>
	/// One region per *.xml file in catalogues/Sections of the analysis program's folder, by file name.
	/// </summary>
	void fillCatalogueCollection()
	{
		catalogues = new SortedDictionary<string, StructRegCollection>(StringComparer.OrdinalIgnoreCase);
		string dir = Path.Combine(StructureAnalysisModel.FindInstallFolder() ?? "", "catalogues", "Sections");
		if (Directory.Exists(dir))
			foreach (string file in Directory.GetFiles(dir, "*.xml"))
				catalogues[Path.GetFileNameWithoutExtension(file)] = new StructRegCollection(file);
	}

	/// <summary>
	/// The section "family size" (or "size", split where StructPropSec.genCatDef joins them) of the
	/// first region holding it; null when none does.
	/// </summary>
	internal StructBaseProperties Find(string def)
	{
		string[] t = (def ?? "").Split(new[] { StringTable.Get(8305) }, StringSplitOptions.RemoveEmptyEntries);
		if (t.Length == 0)
			return null;
		string name = string.Concat(t.Skip(t.Length > 1 ? 1 : 0));
		return Regions.Values.Select(r => r.Find(t.Length > 1 ? t[0] : "", name)).FirstOrDefault(p => p != null);
	}
}
