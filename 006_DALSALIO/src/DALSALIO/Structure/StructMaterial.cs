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
        internal bool apk;
        internal string apl;

        internal double apm;
        internal double apn;
        internal double apo;
        internal double apq;
        internal double apr;

        internal double apt;
        internal double apu;
        internal double apv;
        internal double apw;
        internal double apx;
        internal IfcMaterial apz;

        public string Description
        {
            set { this.apl = value; }
            get { return apl; }
        }


        internal MaterialTypes apy = MaterialTypes.UNDEF;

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
            // The enum name becomes the material name, and apk marks the material as one built
            // from a type.
            this.mName = type.ToString();
            apk = true;
            this.apy = type;
        }

        public StructMaterial(int id, String Name, double E, double ν, double G, double ρ, double α, double DampingRatio)
            : base(id, Name)
        {
            this.apm = E;
            this.apn = ν;
            if (G > 0)
                this.apo = G;
            else
                this.apo = E / (2.0 * (1.0 + ν));
            this.apq = ρ;
            this.apr = α;
            this.apx = DampingRatio;
        }

        public static StructMaterial Default()
        {
            // The G given here matches E / (2(1+ν)) for E = 2.05e11 and ν = 0.3.
            return new StructMaterialElasticIso(0, "Default Steel", 2.05e11, 0.3, 78846153846, 7850.0, 0.000012, 0, 0, 0, 0, 0);
        }
        public static StructMaterial Parse(string str)
        {
            return parseFields(getFields(str));
        }

        public static StructMaterial parseFields(string[] arrText)
        {
            return StructMaterialElasticIso.parseFields(arrText);
        }
        internal static String[] getTypeNames()
        {
            return Enum.GetNames(typeof(MaterialTypes));
        }

        /// <summary>
        /// Names are matched without regard to case. Any other string is read as an integer ID and
        /// throws if it is not numeric. GLASS has no branch, so "GLASS" also goes to int.Parse.
        /// </summary>
        internal static StructMaterial fromTypeName(string str)
        {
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

            else return new StructMaterial(int.Parse(str), "Material" + str);
        }
        /// <summary>
        /// Known aliases are reduced to an enum name; an unknown string is returned unchanged.
        /// </summary>
        internal static string mapTypeName(string str)
        {
            if (String.Compare("CONC_SHORT", str, true) == 0)
                return MaterialTypes.STEEL.ToString();
            else if (String.Compare("CONC_LONG", str, true) == 0)
                return MaterialTypes.STEEL.ToString();
            else if (String.Compare("Steel_Mat", str, true) == 0 || String.Compare("SteelAlias", str, true) == 0)
                return MaterialTypes.STEEL.ToString();
            else if (String.Compare("Concrete_01", str, true) == 0 || String.Compare("Conc N/mm2", str, true) == 0)
                return MaterialTypes.CONCRETE.ToString();
            else if (String.Compare("Aluminium", str, true) == 0 || String.Compare("AluminiumAlias", str, true) == 0)
                return MaterialTypes.ALUMINIUM.ToString();
            else if (String.Compare("STEEL", str, true) == 0 || String.Compare("CONCRETE", str, true) == 0)
                return MaterialTypes.STEEL.ToString();
            return str;
        }
        public override string ToString()
        {
            return mName;
        }

        internal void toIfcMaterial(STPModelData m, List<int> mGroups)
        {
            String nm;
            nm = mName;            
            // Lookup in the model map uses the lowercased name; when a mapping is found, its value
            // replaces the name.
            if (mModel.akq.ContainsKey(nm.ToLower()))
            {
                nm = mModel.akq[nm.ToLower()];
            }

            apz =new IfcMaterial(m, nm, apl, apy.ToString(), mGroups);
            // The value in apq is divided by 1000 before it is passed on.
            apz.SetMechanical(0, apm, apo, apn, apr, apq / 1000, mGroups);
        }

        internal virtual bool updateCOM(cSapModel model, double lenFac, double loadFac)
        {return false;
        }
    }
}
