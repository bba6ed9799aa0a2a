using System;


using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;


namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Abstract representation of Items (AreaProp, FrameProp etc...) which is possibly not present in a certain model, although
    /// the geometry has its assigned ID's. Such lightweight prop's will be listed in the attribute list for membeers.
    /// At the same time - when the model finally is found to contain ethe given prop definition the obj's will be replaced by a
    /// full Prop derivative.
    /// </summary>
    public abstract class StructProp : StructObj, IStructProperty
    {

        #region Abstract Properties


        /// <summary>
        /// name of the material
        /// </summary>
        public string Material
        {
            get { return getMaterial(); }
            // Setting a name leaves mMaterialID as it is, so a stored positive ID still wins on
            // get.
            set { mStrMaterial = value; }
        }
        #endregion

        #region Members
        /// <summary>
        /// Not serialized/deserialized
        /// </summary>
        internal int mMaterialID;

        /// <summary>
        /// -1 marks that no layer is assigned yet.
        /// </summary>
        protected int mIndCLLayer = -1;
        protected int mInd3DLayer = -1;
        #endregion

        #region Constructors
        /// <summary>
        /// copy constructor calls the copy constructor of StructObj
        /// </summary>
        /// <param name="prop"></param>
        protected StructProp(StructProp prop) : base(prop)
        {
            this.mStrMaterial = prop.mStrMaterial;
        }
        /// <summary>
        /// Takes material, ID, name and Uuid from the interface; mMaterialID stays 0.
        /// </summary>
        protected StructProp(IStructProperty p)
        {
            this.mStrMaterial = p.Material;
            this.ID = p.ID;
            this.Name = p.Name;
            this.Guid = p.Guid;
        }
        protected StructProp()
        {

        }
        protected StructProp(int id):base(id,"")
        {
            
        }
         
        protected StructProp(int id, string name) : base(id, name)
        {

        }
        /// <summary>
        /// basic constructor
        /// </summary>
        /// <param name="ID">ID number</param>
        /// <param name="name">The name </param>
        protected StructProp(int ID, string name, StructMaterial.StandardMaterials sm) : base(ID, name)
        {
            this.mStrMaterial = sm.ToString();
        }
        /// <summary>
        /// basic constructor
        /// </summary>
        /// <param name="ID">ID number</param>
        /// <param name="name">The name </param>
        protected StructProp(int ID, string name, StructMaterial sm) : base(ID, name)
        {
            // With a null material both the material ID and the name stay at their defaults.
            if (sm == null)
                return;
            mMaterialID = sm.ID;
            this.mStrMaterial = sm.Name;
            
        }

        protected StructProp(int ID, string name, string material) : base(ID, name)
        {
            // An empty string keeps the default of "", so this early return matches simply
            // assigning it.
            if (material == "")
                return;
            
            this.mStrMaterial = material; 

        }


        #endregion 
        public  override string ToString()
        {
            return "";
        }

        #region Internal methods
        /// <summary>
        /// Zero-pads the ID to a set width before "_" and the name. Example: prefixLength 3 and mID
        /// 42 gives 3 - 1 = 2 zeros, so "0042_name".
        /// </summary>
        protected virtual string genName(int prefixLength)
        {
            string name;

            string pre = "";

            // mID 0 has one digit, as 1 does (Log10 of 0 would be negative infinity).
            for (int i = 0; i < prefixLength - Math.Floor(Math.Log10((double)(ID == 0 ? 1 : ID))); i++)
                pre += "0";

            name = pre + ID + "_" + Name;

            return name;

        }

        #endregion

        #region Abstract methods
        protected virtual string getMaterial()
        {
            // Needs mModel to be set; the list lookup is skipped when the ID is 0 or negative.
            if (mMaterialID > 0)
            {
                var mat = ProjectContext.ModelRegistry.Materials[mMaterialID];
                // An entry with no name falls back to the stored string.
                if (mat != null && !string.IsNullOrEmpty(mat.Name))
                    return mat.Name;
            }

            return this.mStrMaterial;
        }
        protected string mStrMaterial = "";

        #endregion



    }
}
