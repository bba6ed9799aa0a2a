/*
 * Models an orthotropic elastic material on top of StructMaterial: the base keeps the x-direction
 * and xy values, and this class adds the y and z moduli, two more Poisson ratios, two expansion
 * coefficients and two shear moduli. ToString writes all of them as one separated text record.
 */
using Rhino.Geometry;

namespace ZenviNia.Structure
{
    public class StructMaterialElasticOrtho:StructMaterial
    {
        /// <summary>
        /// The base constructor receives Ex, νxy, αx and Gxy, so E, ν, α and G in the base class
        /// are the first of each triple, and these fields hold the rest.
        /// </summary>
        internal double mEy;
        internal double mEz;
        internal double mνyz;
        internal double mνzx;
        internal double mαy;
        internal double mαz;
        internal double mGyz;
        internal double mGzx;

        public StructMaterialElasticOrtho() 
        {
        }

        /// <summary>
        /// Builds an entry that has only an ID; the name is empty and every field declared here
        /// stays 0.
        /// </summary>
        internal StructMaterialElasticOrtho(int id)
            :base(id, "")
        {
        }
        public StructMaterialElasticOrtho(int id, string Name, MaterialTypes type, 
                            double Ex, double Ey, double Ez, 
                            double νxy, double νyz, double νzx, 
                            double ρ, double αx, double αy, double αz, 
                            double Gxy, double Gyz, double Gzx,
                            double Damp) :
                            base(id, Name, Ex, νxy, Gxy, ρ, αx, Damp)
        {
            this.mEy = Ey;
            this.mEz = Ez;
            this.mνyz = νyz;
            this.mνzx = νzx;
            this.mαy = αy;
            this.mαz = αz;
            this.mGyz = Gyz;
            this.mGzx = Gzx;
        }

        internal new static StructMaterialElasticOrtho Parse(string str)
        {
            string[] arrText = getFields(str);
            return (parseFields(arrText));
        }

        internal new static StructMaterialElasticOrtho parseFields(string[] arrText)
        {
            return (null);
        }

        /// <summary>
        /// Writes one record with each field preceded by StringTable.Get(8327). The order is ID, name,
        /// attributes, type, the three E values, the three ν values, ρ, the three α values, the
        /// three G values and then damping. Anything that reads these records depends on that
        /// order.
        /// </summary>
        public override string ToString()
        {
            string s = "";
            // A header line with the object's SID is written only when it has one or when its
            // status is VIRTUALGH.
            if (mSID != "" || Status == STATUS.VIRTUALGH)
            {
                if (Status == STATUS.VIRTUALGH)
                {
                    // For a VIRTUALGH object, ToString first replaces mSID with the result of
                    // StructureModel.unique, so the call changes state, and a second call passes
                    // the already replaced value back in.
                    mSID = StructureModel.unique(mSID, "u", "misc");
                }
                s = s + "\nMPElasticOrhtho_Parse"+ mSID;
            }

            string strAtts = getObjAtts();
            // Numbers are formatted with ggBasic.ni, and the record ends with one more separator
            // before the newline.
            s = s + StringTable.Get(8327) + ID +
                    StringTable.Get(8327) + Name + StringTable.Get(8327) + strAtts + 
                    StringTable.Get(8327) + mType.ToString() + 
                    StringTable.Get(8327) + E.ToString(ggBasic.ni) +
                    StringTable.Get(8327) + mEy.ToString(ggBasic.ni) + 
                    StringTable.Get(8327) + mEz.ToString(ggBasic.ni) +
                    StringTable.Get(8327) + ν.ToString(ggBasic.ni) +
                    StringTable.Get(8327) + mνyz.ToString(ggBasic.ni) +
                    StringTable.Get(8327) + mνzx.ToString(ggBasic.ni) +
                    StringTable.Get(8327) + ρ.ToString(ggBasic.ni) +
                    StringTable.Get(8327) + α.ToString(ggBasic.ni) +
                    StringTable.Get(8327) + mαy.ToString(ggBasic.ni) +
                    StringTable.Get(8327) + mαz.ToString(ggBasic.ni) +
                    StringTable.Get(8327) + G.ToString(ggBasic.ni) +
                    StringTable.Get(8327) + mGyz.ToString(ggBasic.ni) +
                    StringTable.Get(8327) + mGzx.ToString(ggBasic.ni) +
                    StringTable.Get(8327) + DampingRatio.ToString(ggBasic.ni) +
                    StringTable.Get(8327) + "\n";
            return s;
        }

    }



} // end of namespace
