/*
 * Lists standard steel, aluminium, cold-formed, concrete, rebar and tendon grades as enums, turns
 * steel and concrete member names into name strings, and writes an isotropic material into a
 * cSapModel through the ETABSv1 API. getName splits each member's text on underscores, so the
 * member names themselves are the data. updateCOM first defines the material with SetMaterial,
 * then sets its elastic values and its weight, scaling the modulus and weight by the length and
 * load factors passed in.
 */
using System;
using System.Runtime.InteropServices;

using ETABSv1;

using Rhino.Geometry;

namespace ZenviNia.Structure.SAP
{
    public class SapMaterial:StructMaterial
    {
        /// <summary>
        /// Each enum here starts at 1, so a default or zero value is not any named member. getName
        /// reads these member names as text, so renaming a member changes the strings it returns.
        /// </summary>
        public enum SapMaterialStdSteel
        {
            ASTM_A36 = 1,
            ASTM_A53GrB,
            ASTM_A500GrB_Fy42,
            ASTM_A500GrB_Fy46,
            ASTM_A572Gr50,
            ASTM_A913Gr50,
            ASTM_A992_Fy50,
            CHINESE_Q235,
            CHINESE_Q345,
            INDIAN_Fe250,
            INDIAN_Fe345,
            EN100252_S235,
            EN100252_S275,
            EN100252_S355,
            EN100252_S450,
        }

        public enum SapMaterialStdAluminium
        {
            ALUM_6061_T6= 1,
            ALUM_6063_T6,
            ALUM_5052_H34
        }

        public enum SapMaterialStdColdFormed
        {
            ASTM_A653SQGr33 = 1,
            ASTM_A653SQGr50,
        }

        /// <summary>
        /// The FC members split into only two underscore parts, and the EN members keep their
        /// _NORMALWEIGHT suffix, so getName handles both groups with explicit cases. The Chinese
        /// and Indian members go through its three-part split.
        /// </summary>
        public enum SapMaterialStdConcrete
        {	
            FC3000_NORMALWEIGHT = 1,	
            FC4000_NORMALWEIGHT ,	
            FC5000_NORMALWEIGHT	,
            FC6000_NORMALWEIGHT	,
            FC3000_LIGHTWEIGHT,	
            FC4000_LIGHTWEIGHT	,
            FC5000_LIGHTWEIGHT ,
            FC6000_LIGHTWEIGHT ,
            CHINESE_C20_NORMALWEIGHT,
            CHINESE_C30_NORMALWEIGHT,
            CHINESE_C40_NORMALWEIGHT,
            INDIAN_M15_NORMALWEIGHT,
            INDIAN_M20_NORMALWEIGHT,
            INDIAN_M25_NORMALWEIGHT,
            INDIAN_M30_NORMALWEIGHT,
            INDIAN_M35_NORMALWEIGHT,
            INDIAN_M40_NORMALWEIGHT,
            INDIAN_M45_NORMALWEIGHT,
            INDIAN_M50_NORMALWEIGHT,
            INDIAN_M55_NORMALWEIGHT,
            INDIAN_M60_NORMALWEIGHT,
	        EN_C12_NORMALWEIGHT,
            EN_C16_NORMALWEIGHT,
            EN_C20_NORMALWEIGHT,
            EN_C25_NORMALWEIGHT,
            EN_C30_NORMALWEIGHT,
            EN_C35_NORMALWEIGHT,
            EN_C40_NORMALWEIGHT,
            EN_C45_NORMALWEIGHT,
            EN_C50_NORMALWEIGHT,
            EN_C55_NORMALWEIGHT,
            EN_C60_NORMALWEIGHT,
            EN_C70_NORMALWEIGHT,
            EN_C80_NORMALWEIGHT,
            EN_C90_NORMALWEIGHT
        }

        public enum SapMaterialStdRebar
        {
            ASTM_A615Gr40 = 1,
            ASTM_A615Gr60,
            ASTM_A615Gr75,
            ASTM_A706,
            CHINESE_HPB235,
            CHINESE_HRB335,
            CHINESE_HRB400
        }

        public enum SapMaterialStdTendon
        {
            ASTM_A416Gr250=1,
            ASTM_A416Gr270
        }

        /// <summary>
        /// Drops the first underscore part and joins the rest. ASTM_A36 splits into two parts and
        /// gives A36; ASTM_A500GrB_Fy42 splits into three and gives A500GrBFy42. Every named member
        /// has two or three parts, so parts[1] exists for each of them.
        /// </summary>
        internal static string getName(SapMaterialStdSteel s)
        {
            string[] parts = s.ToString().Split("_".ToCharArray());
            if (parts.Length == 2)
            {
                return parts[1];
            }
            return (parts[1]+ parts[2]);
        }

        /// <summary>
        /// Returns a pair of a prefix and a grade text, or null. FC and EN members map through
        /// explicit cases that keep the weight suffix, so EN_C30_NORMALWEIGHT gives (EN,
        /// C30_NORMALWEIGHT); the rest fall through to the split below.
        /// </summary>
        internal static Tuple<string, string> getName(SapMaterialStdConcrete c)
        {
            switch (c)
            {
                case SapMaterialStdConcrete.FC3000_NORMALWEIGHT:
                    return new Tuple<string, string>("FC", "3000_NORMALWEIGHT");
                case SapMaterialStdConcrete.FC4000_NORMALWEIGHT:
                    return new Tuple<string, string>("FC", "4000_NORMALWEIGHT");
                case SapMaterialStdConcrete.FC5000_NORMALWEIGHT:
                    return new Tuple<string, string>("FC", "5000_NORMALWEIGHT");
                case SapMaterialStdConcrete.FC6000_NORMALWEIGHT:
                    return new Tuple<string, string>("FC", "6000_NORMALWEIGHT");
                case SapMaterialStdConcrete.FC3000_LIGHTWEIGHT:
                    return new Tuple<string, string>("FC", "3000_LIGHTWEIGHT");
                case SapMaterialStdConcrete.FC4000_LIGHTWEIGHT:
                    return new Tuple<string, string>("FC", "4000_LIGHTWEIGHT");
                case SapMaterialStdConcrete.FC5000_LIGHTWEIGHT:
                    return new Tuple<string, string>("FC", "5000_LIGHTWEIGHT");
                case SapMaterialStdConcrete.FC6000_LIGHTWEIGHT:
                    return new Tuple<string, string>("FC", "6000_LIGHTWEIGHT");

                case SapMaterialStdConcrete.EN_C12_NORMALWEIGHT:
                    return new Tuple<string, string>("EN", "C12_NORMALWEIGHT");
                case SapMaterialStdConcrete.EN_C16_NORMALWEIGHT:
                    return new Tuple<string, string>("EN", "C16_NORMALWEIGHT");
                case SapMaterialStdConcrete.EN_C20_NORMALWEIGHT:
                    return new Tuple<string, string>("EN", "C20_NORMALWEIGHT");
                case SapMaterialStdConcrete.EN_C25_NORMALWEIGHT:
                    return new Tuple<string, string>("EN", "C25_NORMALWEIGHT");
                case SapMaterialStdConcrete.EN_C30_NORMALWEIGHT:
                    return new Tuple<string, string>("EN", "C30_NORMALWEIGHT");
                case SapMaterialStdConcrete.EN_C35_NORMALWEIGHT:
                    return new Tuple<string, string>("EN", "C35_NORMALWEIGHT");
                case SapMaterialStdConcrete.EN_C40_NORMALWEIGHT:
                    return new Tuple<string, string>("EN", "C40_NORMALWEIGHT");
                case SapMaterialStdConcrete.EN_C45_NORMALWEIGHT:
                    return new Tuple<string, string>("EN", "C45_NORMALWEIGHT");
                case SapMaterialStdConcrete.EN_C50_NORMALWEIGHT:
                    return new Tuple<string, string>("EN", "C50_NORMALWEIGHT");
                case SapMaterialStdConcrete.EN_C55_NORMALWEIGHT:
                    return new Tuple<string, string>("EN", "C55_NORMALWEIGHT");
                case SapMaterialStdConcrete.EN_C60_NORMALWEIGHT:
                    return new Tuple<string, string>("EN", "C60_NORMALWEIGHT");
                case SapMaterialStdConcrete.EN_C70_NORMALWEIGHT:
                    return new Tuple<string, string>("EN", "C70_NORMALWEIGHT");
                case SapMaterialStdConcrete.EN_C80_NORMALWEIGHT:
                    return new Tuple<string, string>("EN", "C80_NORMALWEIGHT");
                case SapMaterialStdConcrete.EN_C90_NORMALWEIGHT:
                    return new Tuple<string, string>("EN", "C90_NORMALWEIGHT");
                default:
                    break;
            }
            // A three-part name yields its middle part with a prefix chosen from the first part,
            // compared ignoring case: CHINESE_C30_NORMALWEIGHT gives (CH, C30) and
            // INDIAN_M25_NORMALWEIGHT gives (INDIA, M25), so the suffix is dropped here, unlike
            // the explicit cases. A name that does not split into three parts returns null.
            string[] parts = c.ToString().Split("_".ToCharArray());
            if (parts.Length ==3 )
            {
                if (string.Compare("CHINESE", parts[0],true) == 0)
                {
                    return new Tuple<string, string>("CH", parts[1]);
                }
                else if (string.Compare("INDIAN", parts[0], true) == 0)
                {
                    return new Tuple<string, string>("INDIA", parts[1]);
                }
                return new Tuple<string, string>("EN", parts[1]);
            }
            return null;
        }

        public SapMaterial()
        {

        }

        public SapMaterial(int id, string Name, double E, double ν, double G,
                            double ρ, double α, double DampingRatio) :
                                base(id, Name, E, ν, G, ρ, α, DampingRatio)
        {
        }

        /// <summary>
        /// Being static and marked new, this hides the base Parse only for calls made through
        /// SapMaterial; a call through StructMaterial still runs the base version. The string is
        /// split on each character of rhstruct.csFS.
        /// </summary>
        public new static SapMaterial Parse(string str)
        {
            string[] fields = str.Split(rhstruct.csFS.ToCharArray());
            return (parseFields(fields));
        }

        /// <summary>
        /// SetMaterial runs first so the name exists in the model before SetMPIsotropic and
        /// SetWeightAndMass refer to it.
        /// </summary>
        internal override bool updateCOM(cSapModel model,double lenFac, double loadFac)
        {
            // An empty colour is sent as -1; otherwise ggBasic.ToRGB packs it into an int.
            int IntColor = (mColor.IsEmpty) ? -1 : ggBasic.ToRGB(mColor);
            model.PropMaterial.SetMaterial(mName, eMatType.NoDesign, IntColor, mStandard, "");
            // A modulus is force per area, so E is scaled by the load factor once and by the
            // length factor twice: E = 200000 with loadFac = 1000 and lenFac = 1000 gives 200000 ×
            // 1000 / 1000 / 1000 = 200. Poisson's ratio and the expansion coefficient pass through
            // unscaled.
            model.PropMaterial.SetMPIsotropic(mName, this.mE * loadFac / lenFac / lenFac, 
                                            this.mNu, this.mα, 0);
            // Option 1 sets a weight per unit volume, so ρ is multiplied by 9.805 to turn mass
            // density into weight density, then scaled by loadFac over lenFac cubed. For example,
            // ρ = 7850 with both factors 1 gives 76969.25.
            model.PropMaterial.SetWeightAndMass(mName, 1, this.mρ * 9.805 * loadFac / lenFac / lenFac / lenFac, 0);
            return true;
        }

        public new static SapMaterial parseFields(string[] fields)
        {
            string name = fields[0];


            return (null);
        }

    } // end of class


} // end of namespace
