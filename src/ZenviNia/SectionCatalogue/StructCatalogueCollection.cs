/*
 * Exposes a string-keyed sorted map of region collections, filled on first use, plus a list of
 * their titles.
 */
using System.Collections.Generic;
using System.Linq;
namespace ZenviNia.SectionCatalogue;

public partial class StructCatalogueCollection
{
	private SortedDictionary<string, StructRegCollection> catalogues;

	internal void Reset()
	{
	}

	internal SortedDictionary<string, StructRegCollection> Regions
	{
		get
		{
			if (catalogues == null)
			{
				fillCatalogueCollection();
			}
			return catalogues;
		}
	}

	/// <summary>
	/// Titles come out in key order, not title order, because a SortedDictionary lists its values
	/// by key.
	/// </summary>
	public List<string> getRegionTitles()
	{
		if (catalogues == null)
		{
			fillCatalogueCollection();
		}
		return catalogues.Values.Select((StructRegCollection region) => region.Title).ToList();
	}
}
