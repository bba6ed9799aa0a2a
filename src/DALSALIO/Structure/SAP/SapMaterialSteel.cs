/*
 * Steel material for the analysis program, adding strengths, strain points and a hysteresis type
 * to the base material. Parse splits text at commas and hands the fields to parseFields. updateCOM
 * writes the material into the API model unless steel data of that name is already there.
 */
using System;
using System.Drawing;

using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using ETABSv1;
 


namespace ZenviNia.Structure.SAP
{
    public class SapMaterialSteel : SapMaterial
    {
        public enum StressStrainHysteresis
        {
            /// <summary>
            /// fully elastic behaviour
            /// </summary>
            Elastic,

            /// <summary>
            /// kinematic hysteresis
            /// </summary>
            Kinematic,

            /// <summary>
            /// between elastic and kinematic
            /// </summary>
            Takeda
        }


        internal double mFy, mFu, mFye, mFue;
        internal bool mUserDefined;

        /// <summary>
        /// Kinematic is the hysteresis type unless another is set.
        /// </summary>
        internal StressStrainHysteresis mHysteresis = StressStrainHysteresis.Kinematic;

        internal double mStrainAtHardening, mStrainAtMaxStress, mStrainAtRupture,mFinalSlope,mTemp;

        public SapMaterialSteel() : base() { }



        /// <summary>
        /// constructor
        /// </summary>
        public SapMaterialSteel(
            int id, string Name, double E, double ν, double G, double ρ, double α, double DampingRatio) 
            : base(id, Name, E, ν, G, ρ, α, DampingRatio) { }

         

        public static SapMaterial Parse(string str)
        {
            return parseFields(str.Split(','));
        }


        internal override bool updateCOM(cSapModel model, double lenFac, double loadFac)
        {
            double Fy = 0; double Fu = 0; double Fye = 0; double Fue = 0; double StrainAtHardening = 0; double StrainAtMaxStress = 0;
            double StrainAtRupture = 0; double FinalSlope = 0; int SSType = 0; int SSHysType = 0;
            // A zero return means steel data under mName already exists in the model; it is kept
            // unchanged and the method reports success.
            if (model.PropMaterial.GetOSteel_1(mName, ref Fy, ref Fu, ref Fye, ref Fue, ref SSType, ref SSHysType, ref StrainAtHardening, ref StrainAtMaxStress, ref StrainAtRupture, ref FinalSlope, 0) == 0)
            {
                return true;
            }
            // First setting the material required by the section:
            int Color; Color = ggBasic.ToRGB(mColor);
            model.PropMaterial.SetMaterial(mName, eMatType.NoDesign, Color, mNotes, "");
            // E is a stress, so it scales by the load factor over the length factor squared, e.g.
            // E 210000 with loadFac 1 and lenFac 1000 gives 0.21; the last argument is the
            // temperature, 0.
            model.PropMaterial.SetMPIsotropic(mName, mE * loadFac / lenFac / lenFac, mν,
                mα, 0);
            // Option 2 gives mγ as mass per unit volume, passed without the unit factors.
            model.PropMaterial.SetWeightAndMass(mName, 2, mγ, 0);
            return true;
        }

        public static SapMaterial parseFields(string[] fields)
        {
            // Try to get the attribute field:
            string name = fields[0];
            return null;
        }
    }
}
