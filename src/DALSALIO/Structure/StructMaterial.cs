/*
 * Holds the elastic constants of a structural material, together with the category given by its
 * MaterialTypes value, and hands them on to IFC and to the analysis model. Text parsing goes to
 * StructMaterialElasticIso, which is also the class Default builds. fromTypeName and mapTypeName
 * turn loose names into a catalogue material or a numbered one. toIfcMaterial writes the older IFC
 * material each time it is called. getMaterial instead keeps one newer-IFC material per database
 * in mIfcMat. BakeToModel writes to the model through the virtual updateCOM.
 */
using System;
using System.Collections.Generic;

using ZenviNia.IFC;
using ETABSv1;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Contains the information needed to describe a generic Material for a FrameSection.
    /// </summary>
    public class StructMaterial : StructObj
    {
        /// <summary>
        /// Only the MaterialTypes constructor sets this to true.
        /// </summary>
        internal bool IsCatalouge;
        internal string mNotes;

        /// <summary>
        /// E, ν and G are linked by the full constructor, which derives G from E and ν when G is
        /// not given.
        /// </summary>
        internal double E;
        internal double ν;
        internal double G;
        internal double ρ;
        internal double α;

        internal double mProp2;
        internal double mProp3;
        internal double mProp4;
        internal double mProp5;
        internal double DampingRatio;
        internal IfcMaterial mIfcMaterial;

        public string Description
        {
            set { this.mNotes = value; }
            get { return mNotes; }
        }


        /// <summary>
        /// Stays UNDEF unless the MaterialTypes constructor sets it. Both IFC conversions pass its
        /// name as the material category.
        /// </summary>
        internal MaterialTypes mType = MaterialTypes.UNDEF;

        public enum MaterialTypes
            : int
        {
            STEEL = 0,
            CONCRETE = 1,
            ALUMINIUM = 2,
            GLASS = 3,
            TIMBER = 4,
            UNDEF = 5
        }

        /// <summary>
        /// mapTypeName folds the CONC_SHORT and CONC_LONG names into CONCRETE.
        /// </summary>
        public enum StandardMaterials
            : int
        {
            STEEL = 0,
            CONC_SHORT = 1,
            CONC_LONG = 2,
            ALUMINIUM = 3,
            GLASS = 4
        }
        public StructMaterial()
        {

        }
        public StructMaterial(int id, String name)
            : base(id, name)
        {

        }
        public StructMaterial(MaterialTypes type)
        {
            // The enum name becomes the material name, and IsCatalouge marks the material as one built
            // from a type.
            this.Name = type.ToString();
            IsCatalouge = true;
            this.mType = type;
        }

        public StructMaterial(int id, String Name, double E, double ν, double G, double ρ, double α, double DampingRatio)
            : base(id, Name)
        {
            this.E = E;
            this.ν = ν;
            // A G of zero or less means "derive it". For example, E = 2.05e11 and ν = 0.3 give
            // 2.05e11 / 2.6 ≈ 7.8846e10.
            if (G > 0)
                this.G = G;
            else
                this.G = E / (2.0 * (1.0 + ν));
            this.ρ = ρ;
            this.α = α;
            this.DampingRatio = DampingRatio;
        }

        public static StructMaterial Default()
        {
            // The shear modulus passed here equals the one the derivation would give from E =
            // 2.05e11 and ν = 0.3.
            return new StructMaterialElasticIso(0, "Default Steel", 2.05e11, 0.3, 78846153846, 7850.0, 0.000012, 0, 0, 0, 0, 0);
        }
        public static StructMaterial Parse(string str)
        {
            // The string is split with getFields, and the fields are read by
            // StructMaterialElasticIso.parseFields.
            return parseFields(getFields(str));
        }

        public static StructMaterial parseFields(string[] arrText)
        {
            return StructMaterialElasticIso.parseFields(arrText);
        }
        internal static String[] getTypeNames()
        {
            // Gives the six enum names in declaration order, UNDEF included.
            return Enum.GetNames(typeof(MaterialTypes));
        }

        /// <summary>
        /// Names are matched without regard to case. Any other string is read as an integer ID and
        /// throws if it is not numeric.
        /// </summary>
        internal static StructMaterial fromTypeName(string str)
        {
            // The names do not overlap, so the order of the tests has no effect. For example,
            // "steel" gives a STEEL material, and "12" gives ID 12 named "Material12".
            if (String.Compare(MaterialTypes.STEEL.ToString(), str, true) == 0)
                return new StructMaterial(MaterialTypes.STEEL);
            else if (String.Compare(MaterialTypes.CONCRETE.ToString(), str, true) == 0)
                return new StructMaterial(MaterialTypes.CONCRETE);
            else if (String.Compare(MaterialTypes.ALUMINIUM.ToString(), str, true) == 0)
            { return new StructMaterial(MaterialTypes.ALUMINIUM); }
            else if (String.Compare(MaterialTypes.UNDEF.ToString(), str, true) == 0)
            { return new StructMaterial(MaterialTypes.UNDEF); }
            else if (String.Compare(MaterialTypes.TIMBER.ToString(), str, true) == 0)
            { return new StructMaterial(MaterialTypes.TIMBER); }
            else if (String.Compare(MaterialTypes.GLASS.ToString(), str, true) == 0)
            { return new StructMaterial(MaterialTypes.GLASS); }

            else return new StructMaterial(int.Parse(str), "Material" + str);
        }
        /// <summary>
        /// Turns known aliases into a MaterialTypes name so the result can be passed to
        /// fromTypeName. For example, "conc_long" gives "CONCRETE" and "steel" gives "STEEL".
        /// </summary>
        internal static string mapTypeName(string str)
        {
            if (String.Compare("CONC_SHORT", str, true) == 0)
                return MaterialTypes.CONCRETE.ToString();
            else if (String.Compare("CONC_LONG", str, true) == 0)
                return MaterialTypes.CONCRETE.ToString();
            else if (String.Compare("Steel_Mat", str, true) == 0 || String.Compare("SteelAlias", str, true) == 0)
                return MaterialTypes.STEEL.ToString();
            else if (String.Compare("Concrete_01", str, true) == 0 || String.Compare("Conc N/mm2", str, true) == 0)
                return MaterialTypes.CONCRETE.ToString();
            else if (String.Compare("Aluminium", str, true) == 0 || String.Compare("AluminiumAlias", str, true) == 0)
                return MaterialTypes.ALUMINIUM.ToString();
            else if (String.Compare("STEEL", str, true) == 0 || String.Compare("CONCRETE", str, true) == 0)
                return str.ToUpperInvariant();
            // Unknown names come back unchanged.
            return str;
        }
        public override string ToString()
        {
            return Name;
        }

        internal void toIfcMaterial(STPModelData m, List<int> mGroups)
        {
            String nm;
            nm = Name;            
            // The mapping is keyed on the lower-case name. A hit replaces the name that IFC sees,
            // while Name itself stays as it is.
            if (ProjectContext.mAttributesMapping.ContainsKey(nm.ToLower()))
            {
                nm = ProjectContext.mAttributesMapping[nm.ToLower()];
            }

            mIfcMaterial =new IfcMaterial(m, nm, mNotes, mType.ToString(), mGroups);
            // The density is divided by 1000 before it is passed on.
            mIfcMaterial.SetMechanical(0, E, G, ν, α, ρ / 1000, mGroups);
        }

        Ifc.IfcMaterial mIfcMat;
        /// <summary>
        /// The newer-IFC form of toIfcMaterial: this material in db (name mapped as there), made
        /// once per database and reused by every member and slab of the conversion.
        /// </summary>
        internal Ifc.IfcMaterial getMaterial(Ifc.DatabaseIfc db, Ifc.IfcConversionCache cache)
        {
            // The cached material is reused only while the database id matches. Another database
            // causes a new material to be built, and it overwrites the cache.
            if (mIfcMat != null && mIfcMat.Database.Id == db.Id)
                return mIfcMat;
            string nm;
            // Same lookup as toIfcMaterial, with the unmapped name as fallback.
            if (!ProjectContext.mAttributesMapping.TryGetValue(Name.ToLower(), out nm))
                nm = Name;
            return mIfcMat = new Ifc.IfcMaterial(db, nm) { Description = mNotes, Category = mType.ToString(), mStructMaterial = this };
        }

        internal virtual bool updateCOM(cSapModel model, double lenFac, double loadFac)
        {return false;
        }

        /// <summary>
        /// Writes the material into the model (lengths and forces per metre and newton), through
        /// updateCOM unless a material class writes itself.
        /// </summary>
        internal virtual bool BakeToModel(cSapModel model, double ModelUnits4Meter, double ModelForce4Newton, StructureAnalysisModel.BakeFactory cib)
        {
            return updateCOM(model, ModelUnits4Meter, ModelForce4Newton);
        }
    }
}
