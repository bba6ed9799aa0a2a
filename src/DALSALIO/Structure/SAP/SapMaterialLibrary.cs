/*
 * Builds a catalogue of SAP2000 library materials from the program's *.variant XML files and adds
 * chosen entries to a model by region, standard and grade. LoadStandardMaterials fills the static
 * list, and FindLibraryMaterial triggers that load on first use before searching it; both share
 * mLibraryMaterials and the mLoaded flag. updateCOM has the model create the material from its
 * library with AddMaterial rather than sending elastic values, and keeps whatever name the API
 * hands back.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;

using ETABSv1;
using Rhino.Geometry;

namespace ZenviNia.Structure.SAP
{
    public class SapMaterialLibrary:SapMaterial
    {
        /// <summary>
        /// Shared by all instances and filled only by LoadStandardMaterials, which appends without
        /// clearing. A second load therefore adds duplicates, and since searches return the first
        /// match, the duplicates never change a result.
        /// </summary>
        internal static List<SapMaterialLibrary> mLibraryMaterials = new
                        List<SapMaterialLibrary>();
        /// <summary>
        /// Set at the start of loading, not at the end, so a missing folder, an empty folder or an
        /// exception part way through still counts as loaded, and FindLibraryMaterial will not
        /// retry.
        /// </summary>
        private static bool mLoaded = false;
        internal string mRegion = "";
        internal string mStandard = "";
        internal string mGrade = "";
        /// <summary>
        /// Cast straight to eMatType in updateCOM, so each SAPMaterialType value has to carry the
        /// same number as the matching eMatType member.
        /// </summary>
        internal SAPMaterialType mType = SAPMaterialType.MATERIAL_NODESIGN;

        /// <summary>
        /// No elastic values are stored; AddMaterial in updateCOM supplies them from the region,
        /// standard and grade.
        /// </summary>
        public SapMaterialLibrary(string region, string name, 
            string standard, string grade, SAPMaterialType type)
        {
            mRegion = region;
            Name = name;
            mStandard = standard;
            mType = type;
            mGrade = grade;
        }

        internal override bool updateCOM(cSapModel model, double lenFac, double loadFac)
        {
            // AddMaterial takes the name by ref and may return a different one, so the name is
            // copied into a local, passed, and written back to Name. A return code of 0 means
            // success, and only that gives true.
            string name = Name; int ret = model.PropMaterial.AddMaterial(ref name, (eMatType)mType, mRegion, mStandard, mGrade, ""); Name = name;
            return (ret == 0);
        }

        public static void LoadStandardMaterials() 
        {
            mLoaded = true;
            // The folder is fixed to the SAP2000 18 GUI directory under Program Files (x86). If it
            // does not exist, nothing is read and the list stays empty.
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "Computers and Structures", 
                    "SAP2000 18", "GUI");
            // The do/while(false) runs once and gives break a way to jump to its end.
            do
            {
                string filelib = path;
                if (Directory.Exists(filelib))
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(filelib);
                    if (dirInfo == null)
                    {
                        break;
                    }
                    FileInfo[] libfiles = dirInfo.GetFiles("*.variant");
                    foreach (FileInfo libfile in libfiles)
                    {
                        XmlDocument doc = new XmlDocument();
                        // With no resolver, Load does not fetch external DTDs or entities that a
                        // file refers to.
                        doc.XmlResolver = null;
                        doc.Load(Path.Combine(filelib, libfile.Name));
                        XmlNode node = doc.DocumentElement;
                        // The expected nesting is root, RC elements whose Value is the region,
                        // elements whose Name attribute is Add_New_Items, Material elements whose
                        // Value is the standard, and then Item elements. Element names and the
                        // Add_New_Items text are matched ignoring case; attribute names are not.
                        foreach (XmlNode rc in node.ChildNodes)
                        {
                            if (string.Compare(rc.Name, "RC", true) == 0)
                            {
                                // If an RC element has no Value attribute, the indexer returns
                                // null and reading Value throws, which ends the whole load. The
                                // same holds for a Material element's Value.
                                string strregion = rc.Attributes["Value"].Value;
                                foreach (XmlNode e in rc.ChildNodes)
                                {
                                    // Text and comment nodes have no attribute collection, so
                                    // Attributes is null for them and is checked before indexing.
                                    XmlAttribute atttype = (e.Attributes != null) ? e.Attributes["Name"] : null;
                                    if ((atttype != null) && (string.Compare(atttype.Value, "Add_New_Items", true) == 0))
                                    {
                                        foreach (XmlNode e2 in e.ChildNodes)
                                        {
                                            if (string.Compare(e2.Name, "Material", true) == 0)
                                            {
                                                string strstandard = e2.Attributes["Value"].Value;
                                                foreach (XmlNode e3 in e2.ChildNodes)
                                                {
                                                    if (string.Compare(e3.Name, "Item", true) == 0)
                                                    {
                                                        // Each attribute on an Item is optional; a missing
                                                        // Name, Value or Grade leaves an empty string.
                                                        XmlAttribute att = e3.Attributes["Name"];
                                                        string strtype = "";
                                                        string strname = "";
                                                        string strgrade = "";
                                                        if (att != null)
                                                        {
                                                            strtype = att.Value;
                                                        }
                                                        att = e3.Attributes["Value"];
                                                        if (att != null)
                                                        {
                                                            strname = att.Value;
                                                        }
                                                        att = e3.Attributes["Grade"];
                                                        if (att != null)
                                                        {
                                                            strgrade = att.Value;
                                                        }
                                                        // The type text is matched ignoring case, so
                                                        // MAKE_MAT_STEEL and make_mat_steel both give
                                                        // MATERIAL_STEEL. Any other text, including an empty
                                                        // one, gives MATERIAL_NODESIGN.
                                                        SAPMaterialType type = SAPMaterialType.MATERIAL_NODESIGN;
                                                        if (string.Compare(strtype, "MAKE_MAT_STEEL", true) == 0)
                                                        {
                                                            type = SAPMaterialType.MATERIAL_STEEL;
                                                        }
                                                        else if (string.Compare(strtype, "MAKE_MAT_CONCRETE", true) == 0)
                                                        {
                                                            type = SAPMaterialType.MATERIAL_CONCRETE;
                                                        }
                                                        else if (string.Compare(strtype, "MAKE_MAT_REBAR", true) == 0)
                                                        {
                                                            type = SAPMaterialType.MATERIAL_REBAR;
                                                        }
                                                        else if (string.Compare(strtype, "MAKE_MAT_ALUMINUM", true) == 0)
                                                        {
                                                            type = SAPMaterialType.MATERIAL_ALUMINUM;
                                                        }
                                                        else if (string.Compare(strtype, "MAKE_MAT_COLDFORMED", true) == 0)
                                                        {
                                                            type = SAPMaterialType.MATERIAL_COLDFORMED;
                                                        }
                                                        else if (string.Compare(strtype, "MAKE_MAT_TENDON", true) == 0)
                                                        {
                                                            type = SAPMaterialType.MATERIAL_TENDON;
                                                        }
                                                        else
                                                        {
                                                            type = SAPMaterialType.MATERIAL_NODESIGN;
                                                        }
                                                        mLibraryMaterials.Add(new SapMaterialLibrary(strregion, strname, strstandard, strgrade, type));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            while (false);
        }

        /// <summary>
        /// Loads the library on the first call. With a null or empty region, the first entry whose
        /// name matches in any region wins, in the order the files and nodes were read; otherwise
        /// region and name must both match. Both comparisons ignore case, and null means there was
        /// no match.
        /// </summary>
        public static SapMaterialLibrary FindLibraryMaterial(string region, string name)
        {
            if (!mLoaded)
            {
                LoadStandardMaterials();
            }
            if (string.IsNullOrEmpty(region))
            {
                foreach (SapMaterialLibrary m in mLibraryMaterials)
                {
                    if (string.Compare(m.Name, name, true) == 0)
                    {
                        return m;
                    }
                }
            } else
            {
                foreach (SapMaterialLibrary m in mLibraryMaterials)
                {
                    if (string.Compare(m.mRegion, region, true) == 0)
                    {
                        if (string.Compare(m.Name, name, true) == 0)
                        {
                            return m;
                        }
                    }
                }
            }
            return (null);
        }
    } // end of class


} // end of namespace
