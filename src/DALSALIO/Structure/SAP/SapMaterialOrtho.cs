using ETABSv1;

using Rhino.Geometry;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Orthotropic material for the analysis model. Its type is always UNDEF and its damping is
    /// always 0.
    /// </summary>
    public class SapMaterialOrtho:StructMaterialElasticOrtho
    {
        public SapMaterialOrtho()
        {

        }

        public SapMaterialOrtho(int id, string Name, double Ex, double Ey, double Ez, 
                            double νxy, double νyz, double νzx,
                            double ρ, double αx, double αy, double αz,
                            double Gxy, double Gyz, double Gzx) :
                            base(id, Name, MaterialTypes.UNDEF, Ex, Ey, Ez, νxy, νyz, νzx, ρ, αx, αy,
                                αz, Gxy, Gyz, Gzx, 0)
        {
        }


        /// <summary>
        /// The three moduli and three shear moduli are stresses, so each is scaled by loadFac /
        /// lenFac². Poisson ratios and thermal coefficients have no units and are sent as they are.
        /// </summary>
        internal override bool updateCOM(cSapModel model, double lenFac, double loadFac)
        {
            int IntColor = (mColor.IsEmpty) ? -1 : ggBasic.ToRGB(mColor);
            double[] Ex = { this.mE * loadFac / lenFac / lenFac, this.mEy * loadFac / lenFac / lenFac, this.mEz * loadFac / lenFac / lenFac };
            // The Poisson and shear arrays follow the API order 12, 13, 23 (xy, zx, yz). The API reads each array
            // by position.
            double[] Nu = { this.mNu, this.mνzx, this.mνyz };
            double[] Alpha = { this.mα, this.mαy, this.mαz };
            double[] G = { this.mG * loadFac / lenFac / lenFac, this.mGzx * loadFac / lenFac / lenFac, this.mGyz * loadFac / lenFac / lenFac };

            model.PropMaterial.SetMaterial(mName, eMatType.NoDesign, IntColor, mStandard, "");
            model.PropMaterial.SetMPOrthotropic(mName, ref Ex, ref Nu, ref Alpha, ref G, 0);
            // Option 2 sends ρ as a mass per unit volume, converted to model units.
            model.PropMaterial.SetWeightAndMass(mName, 2, this.mρ * loadFac / lenFac / lenFac / lenFac / lenFac, 0);
            return true;
        }

    } // end of class


} // end of namespace
