/*
 * Defines two material records with text output. One is an isotropic elastic material that
 * round-trips through a MATERIAL line; the other is a fabric material with separate moduli in two
 * directions that is only written out. The elastic constructors chain down to the base
 * constructor, and the longest one then stores four extra values in mProp2 to mProp5.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Drawing.Design;

namespace ZenviNia.Structure
{
    [DataContract]
    public class StructMaterialElasticIso : StructMaterial
    {
        /// <summary>
        /// Temperature the properties are given at, as read from a model file.
        /// </summary>
        internal double mdTemperature;

        public StructMaterialElasticIso() { }

        internal StructMaterialElasticIso(int id) : base(id, "") { }

        public StructMaterialElasticIso(int id, string Name, double E, double ν, double G, double ρ, double α, double DampingRatio)
            : base(id, Name, E, ν, G, ρ, α, DampingRatio) { }

        /// <summary>
        /// The parameter order here is E, ν, ρ, α, G, unlike the constructor it chains to, so
        /// callers must pass G after α. The type is set only after the chained constructor has run.
        /// </summary>
        public StructMaterialElasticIso(int id, string name, MaterialTypes type, double E, double ν, double ρ, double α, double G, double DampingRatio) :
            this(id, name, E, ν, G, ρ, α, DampingRatio) { mType = type; }

        public StructMaterialElasticIso(int id, string Name,
            double E, double ν, double G, double ρ, double α, double Yield, double Ultimate, double Eh, double β, double Damp) :
            this(id, Name, E, ν, G, ρ, α, Damp)
        {
            // Yield, Ultimate, Eh and β land in mProp2 to mProp5, which ToString writes back in
            // that order.
            mProp2 = Yield; mProp3 = Ultimate;
            mProp4 = Eh; mProp5 = β;
        }

        internal static new StructMaterialElasticIso Parse(string str)
        {
            return parseFields(getFields(str));

        }

        internal static new StructMaterialElasticIso parseFields(string[] arrText)
        {
            if (arrText == null) return null;
            // Field layout: 1 id, 2 mSID, 3 name, then ten numbers taken as E, ν, G, ρ, α, Yield,
            // Ultimate, Eh, β and damping. This is the order ToString emits, so its output parses
            // back. Any non-numeric field makes double.Parse throw.
            if (string.Compare(TextTools.getKeyWord(arrText[0]), "MATERIAL", true) == 0)
            {
                StructMaterialElasticIso mat = new StructMaterialElasticIso(int.Parse(arrText[1]),
                    arrText[3], double.Parse(arrText[4], ggBasic.emptyCulture),
                    double.Parse(arrText[5], ggBasic.emptyCulture),
                    double.Parse(arrText[6], ggBasic.emptyCulture),
                    double.Parse(arrText[7], ggBasic.emptyCulture),
                    double.Parse(arrText[8], ggBasic.emptyCulture),
                    double.Parse(arrText[9], ggBasic.emptyCulture),
                    double.Parse(arrText[10], ggBasic.emptyCulture),
                    double.Parse(arrText[11], ggBasic.emptyCulture),
                    double.Parse(arrText[12], ggBasic.emptyCulture),
                    double.Parse(arrText[13], ggBasic.emptyCulture));
                // mSID has no constructor parameter, so it is set after construction.
                mat.mSID = arrText[2];
                return mat;

            }
            return null;

        }

       

        public override string ToString()
        {
            return
                "MATERIAL " +
                ID + " " +
                mSID + " " +
                Name + " " +
                E.ToString(ggBasic.emptyCulture) + " " +
                ν.ToString(ggBasic.emptyCulture) + " " +
                G.ToString(ggBasic.emptyCulture) + " " +
                ρ.ToString(ggBasic.emptyCulture) + " " +
                α.ToString(ggBasic.emptyCulture) + " " +

                mProp2.ToString(ggBasic.emptyCulture) + " " +
                mProp3.ToString(ggBasic.emptyCulture) + " " +
                mProp4.ToString(ggBasic.emptyCulture) + " " +
                mProp5.ToString(ggBasic.emptyCulture) + " " +
                DampingRatio.ToString(ggBasic.emptyCulture);
        }
    }

    [DataContract]
    public class StructMaterialFabic : StructMaterial
    {
        internal double mEx;
        internal double mEy;
        bool mCompression;

        public StructMaterialFabic()
        {

        }

        /// <summary>
        /// Assigns ID, Name, ν and G through members instead of a base constructor. Only mEx, mEy
        /// and mCompression belong to this class.
        /// </summary>
        public StructMaterialFabic(int id, string Name, double Ex, double Ey, double ν, double G, bool compression)
        {
            ID = id;
            this.Name = Name;

            mEx = Ex;
            mEy = Ey;
            this.ν = ν;
            this.G = G;
            mCompression = compression;
        }

        public override string ToString()
        {
            string outstr = getObjAtts();

            // The getObjAtts output sits between the name and the moduli, and the line ends with a
            // trailing space.
            return "UTILITY " + "MATANAL NL FABRIC" + " " + ID + " " + Name + " " + outstr + " " +
                mEx.ToString(ggBasic.emptyCulture) + " " + mEy.ToString(ggBasic.emptyCulture) + " " +
                ν.ToString(ggBasic.emptyCulture) + " " + G.ToString(ggBasic.emptyCulture) + " " +
                ((mCompression) ? "COMPRESSION" : "NO_COMPRESSION") + " ";
        }
    }
}
