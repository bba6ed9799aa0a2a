/*
 * Loads a catalogue of library materials from a directory, reading files with the EMAT suffix
 * through SAPMaterialFileSerializer. The suffix is set before load runs.
 */
using ZenviNia.Catalogue;
using ZenviNia.Structure.SAP.LibraryMaterial;

namespace ZenviNia.Structure.SAP
{
	public class SapMaterialCatalogue : CatalogueBase<SAPMaterialLibrary>
	{
		public SapMaterialCatalogue(string directory) : base()
		{
			CatalogueLoader<propertyFile> cl = new CatalogueLoader<propertyFile>(new SAPMaterialFileSerializer(), null, directory, "SAP-materials",true);
			cl.FileSuffix = "EMAT";
			load(cl);
		}
	}
}
