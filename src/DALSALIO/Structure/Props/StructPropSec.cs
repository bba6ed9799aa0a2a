/*
 * Holds one structural cross-section property: its definition text, the profile object parsed from
 * that text, and the options and tags that control how members using the section are drawn and
 * exported. initSection parses the text mDef into mSectProps on first need. Every instance
 * geometry method checks mInitialised, calls initSection if needed, and then asks mSectProps for
 * curves, meshes, breps, extrusions, sweeps or blocks. A section is saved as one separated text
 * line written by ToString and read back by initFromFields, and .NET serialization reuses that
 * same line. The setProfile overloads replace the parsed profile directly from another profile or
 * from Rhino geometry and turn off reparsing of the text.
 */
using ZenviNia.Structure.Props;
using Rhino.Geometry;
using Rhino.Runtime;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Rhino.DocObjects;
using ZenviNia.Structure.Elements;
using ZenviNia.IFC;
using ZenviNia.Geometry;
using Rhino.Collections;
using System.Security.Permissions;
using System.ComponentModel;

using System.Drawing;
using System.Globalization;
using ZenviNia.Structure.SAP;
using ZenviNia.GGRhino;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// A section property whose shape comes from a definition string or an explicitly set profile.
    /// Parsing is deferred and governed by mInitialised and mParseDef, so code that changes the
    /// definition must clear mInitialised (the Def setter and resetSection do) for the shape to be
    /// rebuilt on the next geometry request.
    /// </summary>
    [Serializable()]
    public class StructPropSec : StructProp ,  IStructCrossSectProfile ,  ISerializable
	{
		#region properties, fields and constructors
		/// <summary>
		/// Fabrication type of the section. It is written by name in ToString and read back with
		/// Enum.Parse, so renaming a member breaks existing saved text.
		/// </summary>
		public enum TYPE 
		{
            /// <remarks/>
            NA,
            /// <remarks/>
            WELDED,
            /// <remarks/>
            ROLLED,
            /// <remarks/>
            FORMED,
		}
		
		// Additional Inspection/acceptance requirements
		protected ACCEPT mPrincipal = ACCEPT.NO;
        /// <summary>
        /// Bundles construction values for the constructor that takes a Parameters argument. That
        /// constructor reads only mColor, mType, mMod and mCost; the other fields are carried for
        /// other callers.
        /// </summary>
        public class Parameters
        {
            /// <remarks/>
            internal double mCost;
            /// <summary>
            /// Stays at the enum default (NA) unless set directly, since neither constructor below
            /// assigns it.
            /// </summary>
            internal StructPropSec.TYPE mType;
            /// <summary>
            /// Defaults to 1 and is not assigned by either constructor.
            /// </summary>
            internal int mLoID = 1;
            internal string mNotes = "";
            /// <summary>
            /// Tolerance value passed in by the caller; nothing in this class reads it.
            /// </summary>
            internal double mTol;
            /// <summary>
            /// Color.Empty marks that no colour was chosen.
            /// </summary>
            internal System.Drawing.Color mColor = System.Drawing.Color.Empty;
            /// <summary>
            /// Cardinal point; defaults to the shear centre entry.
            /// </summary>
            internal ZenviNia.Structure.SAP.SAPSect.Cardinal mCardinal = ZenviNia.Structure.SAP.SAPSect.Cardinal.SHEARCENT;
            /// <summary>
            /// Optional analysis modifiers; when non-null the section built from these parameters
            /// is flagged as modified.
            /// </summary>
            internal StructPropSec.Section_Analysis mMod;
            /// <summary>
            /// Guid.Empty until a caller supplies an identifier.
            /// </summary>
            internal System.Guid mGuid = System.Guid.Empty;
            internal ZenviNia.Structure.Design.SAPDesignConcreteElementAtts mDesignAtts;
            /// <summary>
            /// mIncAutomaticRigidZoneOverCol: rigid zones over columns; mNotionalSize: for creep.
            /// </summary>
            internal bool mIncAutomaticRigidZoneOverCol;
            internal ZenviNia.Structure.SAP.TimeDependentNotionalSize mNotionalSize;
            /// <remarks/>
            public Parameters(StructPropSec.Section_Analysis mod , string notes, System.Guid guid, double tol, System.Drawing.Color col, ZenviNia.Structure.SAP.SAPSect.Cardinal ip, ZenviNia.Structure.Design.SAPDesignConcreteElementAtts design)
            {
                // Copies each argument into its field. mType, mCost, mLoID and the two creep and
                // rigid-zone fields keep their initialiser values, so a caller who needs a type or
                // cost must set them separately.
                this.mDesignAtts = design;
                this.mCardinal = ip;
                this.mNotes = notes;
                this.mGuid = guid;
                this.mMod = mod;
                this.mTol = tol;
                this.mColor = col;
            }
            /// <remarks/>
            public Parameters() { }
        }

        /// <remarks/>
        public class Section_Analysis {
            
            /// <remarks/>
            internal double mA = 1d;
            
            /// <remarks/>
            internal double mI11 = 1d;
            
            /// <remarks/>
            internal double mI22 = 1d;
            
            /// <remarks/>
            internal double mJ = 1d;
            
            /// <remarks/>
            internal double mK1 = 1d;
            
            /// <remarks/>
            internal double mK2 = 1d;
            
            /// <remarks/>
            internal double mM = 1d;
            
            /// <remarks/>
            internal double mW = 1d;
            /// <remarks/>
            public Section_Analysis() { }
            /// <remarks/>
            public Section_Analysis(Section_Analysis psm)
            {
                // Copies all eight modifiers one by one, so the new instance shares no state with
                // psm; the copy constructor of StructPropSec relies on this to give each section
                // its own modifier object.
                this.mA = psm.mA;
                this.mI11 = psm.mI11;
                this.mI22 = psm.mI22;
                this.mJ = psm.mJ;
                this.mK1 = psm.mK1;
                this.mK2 = psm.mK2;
                this.mM = psm.mM;
                this.mW = psm.mW;
            }
            /// <remarks/>
            public Section_Analysis(double areaMod, double shear1Mod, double shear2Mod, double JMod, double I1Mod, double I2Mod, double massMod , double weightMod)
            {
                // The parameter order (area, shear 1, shear 2, torsion, I1, I2, mass, weight)
                // differs from the field order, so mK1 and mK2 take the second and third arguments
                // and mI11 and mI22 the fifth and sixth.
                this.mA = areaMod;
                this.mK1 = shear1Mod;
                this.mK2 = shear2Mod;
                this.mJ = JMod;
                this.mI11 = I1Mod;
                this.mI22 = I2Mod;
                this.mM = massMod;
                this.mW = weightMod;
            }

        }
		
		/// <remarks/>
		internal StructBaseProperties mSectProps = null;
		/// <summary>
		/// Null unless modifiers were supplied through Parameters or copied from another section;
		/// mIsModified is set together with it and controls whether ToString writes it.
		/// </summary>
		internal StructPropSec.Section_Analysis mMod = null;
        /// <remarks/>
		internal TYPE mSecType = TYPE.NA;
		/// <remarks/>
		internal double mCost;
		/// <remarks/>
		internal bool mIsModified = false;
		
		/// <summary>
		/// When false, ends are left open. It is passed to every mesh, brep, extrusion and sweep
		/// call, and it is cleared by a name tag in initSection or a cap tag in the saved text.
		/// </summary>
		internal bool mCap = true;
		
		/// <remarks/>
        public bool mIsExplicit = false;

        /// <remarks/>
        internal bool mInitialised = false;
		
		/// <summary>
		/// When true, initSection rebuilds mSectProps by parsing mDef. setProfile clears it so that
		/// a profile assigned directly is not replaced by reparsing the text, and genCatDef sets it
		/// again.
		/// </summary>
		internal bool mParseDef = true;
		/// <remarks/>
		internal string mDef = "";
        /// <summary>
        /// Insertion point used by the geometry methods when a caller passes InsertPoint.UNKNOWN or
        /// no point at all; it is also part of the block name.
        /// </summary>
        internal ZenviNia.Structure.Props.InsertPoint mIP = ZenviNia.Structure.Props.InsertPoint.CENTROID;
        /// <summary>
        /// Cached block definition returned by getBlockDefinition; resetSection clears it so the
        /// next call looks the block up again.
        /// </summary>
        private Rhino.DocObjects.InstanceDefinition mBlockDefinition = null;
        /// <summary>
        /// Member options read from the section Name by initSection: orientation vector, end
        /// extensions, mitres, taper, extrapolation factor and solid and join flags.
        /// </summary>
        internal StructSectOptions mSectOptions = new StructSectOptions();
        /// <summary>
        /// Built once by GetMaterialProfileSet and then returned unchanged on later calls.
        /// </summary>
        internal ZenviNia.IFC.IfcMaterialProfileSet mMaterialProfileSet = null;
        /// <summary>
        /// IFC element types of the columns, braces and beams of this section, made once.
        /// </summary>
        internal ZenviNia.IFC.IfcColumnType mColumnType;
        internal ZenviNia.IFC.IfcMemberType mBraceType;
        internal ZenviNia.IFC.IfcBeamType mBeamType;
        /// <summary>
        /// Cached depth. A value of zero or less means not yet computed, so getDepth recomputes it
        /// until the profile reports a positive depth.
        /// </summary>
        private double mDepth;

        /// <summary>
        /// Cached width, kept the same way as mDepth by getDepthB.
        /// </summary>
        private double mDepthB;
        /// <summary>
        /// When true, block definitions and straight-path sweeps use a mesh built by mSectProps
        /// instead of a brep.
        /// </summary>
        private bool mMesh;
        /// <summary>
        /// Passed to every profile, mesh and brep request; init sets it to true for each new
        /// instance.
        /// </summary>
        private bool mFillets;

        /// <summary>
        /// Returns a copy of the face of this cross section profile
        /// </summary>
        public Brep Face
        {
            // getFace returns null when the section has no profile curves or they do not form a
            // planar region.
            get
            {
                Rhino.Geometry.Brep b = getFace();
                if (b == null) return null;
                // getFace builds its brep from the profile curves in the section's own frame, so
                // the shared to-CAD transform is applied before returning, the same transform
                // getSectionAt applies to its outlines and breps.
                b.Transform(GGRhino.GGRhino.mXformToCAD);
                return b;
            }
        }

        /// <remarks/>
        public IStructCrossSectGeom Geometry
        {
            get
            {
                // Geometry needs the cross-section shapes, so initialisation is done with geometry
                // generation on.
                if(!mInitialised) initSection(true);
                if (mSectProps != null)
                    return (IStructCrossSectGeom)mSectProps.mGeom;
                return null;
            }
        }

        /// <summary>
        /// Copies the scalar settings and the definition text. mSectProps is a class reference, so
        /// the copy points at the same parsed profile object as sps until either section resets or
        /// reparses it.
        /// </summary>
        public StructPropSec(StructPropSec sps) : base(sps)
		{
            // mMod is deep-copied through the Section_Analysis copy constructor, while
            // mInitialised, mSectOptions, the depth caches and the block cache start fresh, so the
            // copy re-runs initSection on first geometry use.
            this.mPrincipal = sps.mPrincipal;
            this.mSecType = sps.mSecType;
            this.mCost = sps.mCost;
            if (sps.mMod != null) this.mMod = new Section_Analysis(sps.mMod);
            this.mIsModified = sps.mIsModified;
            this.mCap = sps.mCap;
            this.mIsExplicit = sps.mIsExplicit;
            this.mIP = sps.mIP;
            this.mParseDef = sps.mParseDef;
            this.mDef = sps.mDef;
            this.mSectProps = sps.mSectProps;
            // init runs last and sets Fillets back to true, so the copy does not keep a Fillets
            // value of false from sps.
            init();
		}
		
		#pragma warning disable 1591
		/// <remarks/>
		internal StructPropSec(IStructCrossSectProfile isosp) 
            : base((IStructProperty)isosp)
        {
            // Only the definition text is taken from the interface; the profile object is rebuilt
            // from it by initSection because mParseDef is true.
            this.mDef = isosp.Def;
            this.mParseDef = true;
            init();
		}
		#pragma warning restore 1591
		
		/// <remarks/>
		public string Def
		{
			// Catalogue, explicit and user-curve sections return the stored text. Other sections return
			// their regenerated text, or the stored text when that comes out empty. Any exception
			// also falls back to the stored text.
			get
			{
                // mSectProps is only read here; the getter never calls initSection, so before
                // initialisation it returns the stored text.
                try
                {
                    if (mSectProps != null)
                        if (mSectProps.mIsCatalogue) return mDef;
                        else if (mSectProps.mIsExplicit) return mDef;
                        else if (mSectProps is StructUserCurveProperties) return mDef;
                        else
                        {
                            string s = mSectProps.ToString();
                            return s == "" ? mDef : s;
                        }
                }
                catch (Exception) { }
                return mDef;
            }
			set
			{
				// Clearing mInitialised makes the next geometry request run initSection again,
				// which re-parses the new text only while mParseDef is true.
				mInitialised = false;
				mDef = value;
			}
		}
        /// <remarks/>
        public ZenviNia.Structure.Props.InsertPoint IP
        {
            get
            {
                // Changing the insertion point affects later profile curves, meshes, breps and the
                // text returned by getBlockName, which is used to look up blocks in the document.
                return mIP;
            }
            set
            {
                mIP = value;
            }
        }
		/// <remarks/>
		public bool Cap
		{
			// Also set to false by initSection when the section name carries the no-cap tag.
			get { return mCap;}
			set { mCap = value; }
		}

        public bool Mesh
        {
            get
            {
                // Saved as a tag in the first field by ToString and restored by initFromFields.
                return this.mMesh;
            }
            set
            {
                this.mMesh = value;
            }
        }
        public bool Fillets
        {
                // Set to true by init for every new instance.
                get { return mFillets; }
            set
            {
                this.mFillets = value;
            }
        }
        /// <remarks/>
        public bool IsCatalogue
		{
			get
            {
                // isCat initialises without geometry, so reading this property does not build
                // cross-section shapes.
                return isCat();
            }
		}
		/// <remarks/>
		public IStructProfile Profile
		{
			get
			{
				// The profile is also rebuilt when mSectProps is null, even if mInitialised is
				// already true.
				if (mSectProps == null || !mInitialised) initSection(true);
				return mSectProps;
			}
		}
		#endregion
		#region constructors
		/// <remarks/>
		public StructPropSec()
        {
            // Every constructor reaches init, either directly or through a chained constructor, so
            // mKeyWord and Fillets are always set.
            init();
        }

        #region additional constructors

        /// <remarks/>
        internal StructPropSec(int ID) : base(ID)
        {
            init();
        }
        /// <remarks/>
        internal StructPropSec(int ID, string name) : base(ID , name)
        {
            init();
        }

		/// <remarks/>
		public StructPropSec(int ID , string name, StructMaterial.StandardMaterials material , string desc , TYPE type , double cost) 
            : base(ID, name , material)
		{
			// The description becomes the definition text and is parsed on the first initSection
			// call.
			mDef = desc;
			mSecType = type;
			mCost = cost;
			init();
        }
        /// <remarks/>
        public StructPropSec(int ID, string name, StructMaterial material, string desc, TYPE type, double cost)
            : base(ID, name, material)
        {
            mDef = desc;
            mSecType = type;
            mCost = cost;
            init();
        }
        /// <remarks/>
        public StructPropSec(int ID, string name, string material, string desc, TYPE type, double cost)
            : base(ID, name, material)
        {
            mDef = desc;
            mSecType = type;
            mCost = cost;
            init();
        }

		/// <remarks/>
		internal StructPropSec(int ID , string name , Color color , string mat , string desc , ACCEPT princ , TYPE type , double cost) 
            : this(ID, name, mat, desc, type, cost)
		{
			// The chained constructor has already run init; this constructor then sets the
			// acceptance value and colour.
			init();
			mPrincipal = princ;
			mColor = color;
		}
		/// <remarks/>
		internal StructPropSec(int ID, string name, StructMaterial mat , string desc, Color color) 
            : this(ID, name, mat, desc, StructPropSec.TYPE.NA, 0)
		{
			// Type NA and cost 0 come from the chained constructor.
			mColor = color;
        }
        /// <remarks/>
        internal StructPropSec(int ID, string name, string mat, string desc, Color color)
            : this(ID, name, mat, desc, StructPropSec.TYPE.NA, 0)
        {
            mColor = color;
        }

        /// <summary>
        /// Unlike the other constructors, this one leaves mDef empty, so initSection has nothing to
        /// parse until Def or a profile is set.
        /// </summary>
        internal StructPropSec(int ID , string name , StructMaterial mat , Parameters param) : base(ID , name , mat)
        {
            init();
            // A null param leaves only the values set by the base constructor and init.
            if (param == null) return;
            this.mColor = param.mColor;
            this.mSecType = param.mType;
            if (param.mMod != null)
            {
                // mIsModified is raised only when modifiers are supplied, so ToString writes the
                // modifier block only in that case.
                mIsModified = true;
                mMod = param.mMod;
            }
            // mType and mCost are taken from param as they stand; the Parameters constructor that
            // takes arguments does not set them.
            this.mCost = param.mCost;
        }  
        /// <remarks/>
        internal StructPropSec(int ID, string name, string material, string mdesc, TYPE type, double cost, double A, double I22, double I33, double J, double As22, double As33)
            : this(ID, name, material, mdesc, type, cost)
        {
            // Marking the section explicit makes initSection return before any parsing, so these
            // numbers are never overwritten by the definition text.
            init();
            mIsExplicit = true;
            // As22 and As33 are shear-area ratios, turned into areas here. For example A = 0.01
            // with As22 = 0.8 gives a shear area of 0.008; ToString divides by A again and writes
            // back 0.8.
            this.mSectProps = new StructBaseProperties(name, A, I22, I33, J, As22 * A, As33 * A);
        }
        #endregion
        #endregion
        #region methods

        private void init()
        {
            // The keyword set here is the first keyword initFromFields accepts, so text written by
            // ToString parses back through the first layout.
            mKeyWord = StringTable.Get(12995);
            this.Fillets = true;
        }
        /// <remarks/>
        internal virtual bool isCat()
        {
            // Initialises without geometry, so the catalogue flag is known without building
            // shapes; it is false when parsing produced no profile.
            if (!mInitialised) initSection(false);
            return mSectProps == null ? false : mSectProps.mIsCatalogue;
        }
        /// <remarks/>
        internal virtual void genCatDef(string def)
        {
            // Two table strings are stripped from def before splitting. The result is then divided
            // into its leading run of letters and the remainder starting at the first non-letter.
            string str = def.Replace(StringTable.Get(8305), "");
            str = str.Replace(StringTable.Get(12871), "");
            // If nothing is left after stripping, the method returns without changing Def.
            if (str == "") return;
            string named = "";
            string rest = "";
            int ix = str.Length;
            // For a letters-then-digits text such as HEA200 this gives named HEA and rest 200. A
            // text made only of letters leaves rest empty and named equal to the whole text.
            for (int iy = 0; iy < ix; iy++)
            {
                char c = str[iy];
                if (!char.IsLetter(c))
                {
                    rest = str.Substring(iy);
                    break;
                }
                named = named + c;
            }
            // When the letter run starts with a particular table prefix (compared without regard
            // to case), the prefix is moved to the front, the digits follow, and the letters after
            // the first two characters are appended. named is then reduced to the prefix alone.
            if (named.StartsWith(StringTable.Get(13002), true, CultureInfo.CurrentCulture))
            {
                str = StringTable.Get(13002) + rest + named.Substring(2);
                named = StringTable.Get(13002);
            }
            // Assigning Def clears mInitialised, and mParseDef is raised, so the next geometry
            // request parses this rebuilt catalogue text.
            Def = StringTable.Get(13015) + named + StringTable.Get(8305) + str;
            mParseDef = true;
        }
        /// <remarks/>
        internal virtual void resetSection()
        {
            // Drops the parsed profile, the initialised flag and the cached block, so the next
            // geometry request re-runs initSection and getBlockDefinition looks the block up
            // again. The caches in mDepth, mDepthB and mMaterialProfileSet are kept.
            mSectProps = null;
            mInitialised = false;
            mBlockDefinition = null;
        }

        internal void computeAttributes()
        {
            // Only the parsed properties are needed here, so initialisation skips geometry
            // generation.
            if (!mInitialised) this.initSection(false);
            if (this.mSectProps != null) this.mSectProps.computeAttributes();
        }

        internal virtual ZenviNia.IFC.IfcMaterialProfileSet GetMaterialProfileSet(STPModelData md ,  StructureModel m , List<int> genData)
        {
            // After the first call the cached set is returned, and md, m and genData are ignored.
            if (this.mMaterialProfileSet != null)
                return this.mMaterialProfileSet;
            return this.mMaterialProfileSet = new ZenviNia.IFC.IfcMaterialProfileSet(this.Name, this.GetMaterialProfile(md, m, genData), genData);
        }

        internal ZenviNia.IFC.IfcMaterialProfile GetMaterialProfile(STPModelData md, StructureModel model)
            {
                // Starts a new, empty genData list for callers that do not collect generated data.
                return GetMaterialProfile(md, model, new List<int>());
            }

        internal ZenviNia.IFC.IfcMaterialProfile GetMaterialProfile(STPModelData md, StructureModel model, List<int> genData)
            {
            // Initialises without geometry; only the parsed profile and its title are needed for
            // the IFC export.
            bool flag = !this.mInitialised;
            if (flag)
                this.initSection(false);
            IfcMaterial activeMaterial = null;
            // The material is looked up by mMaterialID. If the registry yields null, the profile
            // is written without a material.
            StructMaterial activeStructMaterial = ProjectContext.ModelRegistry.Materials[this.mMaterialID];
            if ( activeStructMaterial != null)
                activeMaterial = activeStructMaterial.mIfcMaterial;
            // The description is the catalogue title for catalogue sections and the raw definition
            // text otherwise.
            string text = (this.mSectProps != null && this.mSectProps.mIsCatalogue) ? this.mSectProps.Title : this.mDef;
            // The profile name is the parsed title, or the section Name when there is no title. It
            // is then replaced through model.mEntitiesMapping, whose keys are compared in lower
            // case.
            string text2 = (this.mSectProps != null && !string.IsNullOrEmpty(this.mSectProps.Title)) ? this.mSectProps.Title : this.Name;
            bool flag3 = model.mEntitiesMapping.ContainsKey(text2.ToLower());
            if (flag3)
            {
                text2 = model.mEntitiesMapping[text2.ToLower()];
            }
            // With no parsed profile the material profile is created with a null profile
            // definition.
            IfcProfileDef ifcProfileDef = (this.mSectProps == null) ? null : this.mSectProps.getIFC(md, text2, genData);
            IfcMaterialProfile ifcMaterialProfile = new IfcMaterialProfile(md, this.Name, activeMaterial, ifcProfileDef, 0.0, "", genData);
            ifcMaterialProfile.Description = text;
            return ifcMaterialProfile;
            }

            /// <remarks/>
        internal void refreshDisplay()
        {
        }
        /// <remarks/>
        public virtual void initSection(bool genGeometry)
        {
            // mInitialised records whether geometry was requested. A call with genGeometry false
            // leaves it false, so the next geometry request runs this method again in full.
            string str = Name;
            this.mInitialised = genGeometry;
            // A negative ID returns before any parsing or option reading, leaving mSectProps as it
            // was.
            if (ID < 0) return;
            // Explicit sections keep their numeric properties and read no name options, since this
            // returns before the name is scanned.
            if (mIsExplicit) return;
            bool isCat = this.mParseDef;
            if (isCat) 
                    {
                // An empty definition leaves mSectProps unchanged rather than clearing it.
                if (!string.IsNullOrEmpty(mDef)) mSectProps = StructBaseProperties.Parse(mDef);
            }
            int ip;
            // Name options are found by case-insensitive search for table strings. Each match
            // position, plus a fixed offset that skips the marker, gives where the option value
            // starts.
            if ((ip = str.IndexOf(StringTable.Get(13010), StringComparison.InvariantCultureIgnoreCase)) >= 0)
            {
                // Finding the vector marker always turns on mUseVector, even when no vector values
                // follow.
                mSectOptions.mUseVector = true;
                ip = ip + 4;
                while (ip < str.Length)
                {
                    int jt;
                    // Scans forward from the value start until it reaches the character that
                    // matches a particular table string and is not a digit. When such a character
                    // exists, it switches off automatic vectoring and is skipped.
                    if (string.Compare(str.Substring(ip, 1), StringTable.Get(13021), true) == 0 && !int.TryParse(str.Substring(ip, 1), out jt)) break;
                    ip++;
                }
                if (ip < str.Length)
                {
                    if (string.Compare(str.Substring(ip, 1), StringTable.Get(13021), true) == 0)
                    {
                        mSectOptions.mVectorAuto = false;
                        ip++;
                    }
                    // The text after that point is split on the separator characters, and the
                    // first three parts become the X, Y and Z components. This is outside any try,
                    // so fewer than three parts or a non-numeric part throws out of initSection.
                    string[] it = str.Substring(ip).Split(StringTable.Get(11541).ToCharArray());
                    mSectOptions.mVector = new Vector3d(double.Parse(it[0] , ggBasic.niDOT) , double.Parse(it[1], ggBasic.niDOT), double.Parse(it[2], ggBasic.niDOT));
                }
            }
            if ((ip = str.IndexOf(StringTable.Get(13019), StringComparison.InvariantCultureIgnoreCase)) >= 0)
            {
                int jq = 0;
                // extractInitialNumber reads the number at the start of the text that follows the
                // marker.
                mSectOptions.mExtendStart = ggBasic.extractInitialNumber(str.Substring(ip + 5), ref jq);
            }
            if ((ip = str.IndexOf(StringTable.Get(13029), StringComparison.InvariantCultureIgnoreCase)) >= 0)
            {
                int jq = 0;
                mSectOptions.mExtendEnd = ggBasic.extractInitialNumber(str.Substring(ip + 5), ref jq);
            }
            // These options only switch flags on. initSection does not reset mSectOptions, so
            // after the name changes a flag stays set until the object is rebuilt.
            if (str.IndexOf(StringTable.Get(13039), StringComparison.InvariantCultureIgnoreCase) >= 0) mSectOptions.mTaper = true;
            if (str.IndexOf(StringTable.Get(13034), StringComparison.InvariantCultureIgnoreCase) >= 0) mSectOptions.mNoJoin = true;
            if ((ip = str.IndexOf(StringTable.Get(13044), StringComparison.InvariantCultureIgnoreCase)) >= 0)
                mSectOptions.mMitreStart = true;
            if ((ip = str.IndexOf(StringTable.Get(13054), StringComparison.InvariantCultureIgnoreCase)) >= 0)
                mSectOptions.mMitreEnd = true;
            if ((ip = str.IndexOf(StringTable.Get(13048), StringComparison.InvariantCultureIgnoreCase)) >= 0)
            {
                int jq = 0;
                // This marker gives a negative start extension. It is read after the positive one,
                // so when a name has both, this value wins.
                mSectOptions.mExtendStart = -1.0 * ggBasic.extractInitialNumber(str.Substring(ip + 5), ref jq);
            }
            if ((ip = str.IndexOf(StringTable.Get(13058), StringComparison.InvariantCultureIgnoreCase)) >= 0)
            {
                int jq = 0;
                // Likewise the negative end extension overrides the positive one when both appear.
                mSectOptions.mExtendEnd = -1.0 * ggBasic.extractInitialNumber(str.Substring(ip + 5), ref jq);
            }
            if ((ip = str.IndexOf(StringTable.Get(13068), StringComparison.InvariantCultureIgnoreCase)) >= 0)
            {
                int jq = 0;
                // The extrapolation factor is read by getBlockDefinition. A value of 1.0 there
                // means a plain block with no loft.
                mSectOptions.mExtrapolate = ggBasic.extractInitialNumber(str.Substring(ip + 4), ref jq);
            }
            if (str.IndexOf(StringTable.Get(13079), StringComparison.InvariantCultureIgnoreCase) >= 0) mSectOptions.mNoRun = true;
            if (str.IndexOf(StringTable.Get(13074), StringComparison.InvariantCultureIgnoreCase) >= 0) mSectOptions.mSolid = false;
            // Turns off end caps for every geometry built from this section.
            if (str.IndexOf(StringTable.Get(13085), StringComparison.InvariantCultureIgnoreCase) >= 0) this.mCap = false;

                    
            var fac = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
            Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance = fac;

            if (genGeometry)
            {
                try
                {
                    // Geometry is generated at the document's absolute tolerance. Any exception is
                    // swallowed, so a failing shape leaves the section without geometry instead of
                    // stopping the caller.
                    if (this.mSectProps != null)
                        this.mSectProps.genGeomXSect(Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance);
                    else
                        ggBasic.printMessage(string.Concat(new object[] { StringTable.Get(13080), ID, StringTable.Get(13103), Def }));
                } catch (Exception) { }
            }
            Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance = fac;
        }

        /// <remarks/>
        public StructPropSec(SerializationInfo info, StreamingContext context)
        {
            // The whole section is stored as one string under mUserStringKey. It is split with
            // getFields and read through initFromFields, so the serialized form is the same text
            // as ToString.
            init();
            this.initFromFields(getFields(info.GetString(StructureModel.mUserStringKey)));
        }

        /// <summary>
        /// Writes the single text line that the serialization constructor reads back.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        /// <remarks/>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(StructureModel.mUserStringKey, this.ToString());
        }

		/// <remarks/>
		internal static StructPropSec Parse(string str)
		{
			// Splits on the same separator characters that ToString places between fields.
			string[] strings = str.Split(StringTable.Get(8327).ToCharArray());
			return Parse(strings);
		}
		/// <remarks/>
		internal static StructPropSec Parse(string[] astr)
		{
            // Null input gives null, as does a first field whose keyword matches neither of the
            // two accepted keywords (compared without regard to case).
            if (astr == null) return null;
            string ks = TextTools.getKeyWord(astr[0]);
			if (string.Compare(ks , StringTable.Get(12995), true) == 0 || string.Compare(ks , StringTable.Get(13143), true) == 0)
			{
				var l = new StructPropSec();
				l.initFromFields(astr);
				return l;
			}
			return null;
		}

		/// <remarks/>
        protected override void initFromFields(string[] arrText)
        {
            // Reading starts at index 1 because index 0 holds the keyword and tags. le is the
            // highest index, so le below 0 means an empty array.
            int i = 1;
            var le = arrText.GetUpperBound(0);
            if (le < 0) return;
            String keyword = TextTools.getKeyWord(arrText[0]);
            // First layout: ID, Name, colour, material name, definition, acceptance, type and
            // cost, optionally followed by a marker and six explicit values.
            if (string.Compare(keyword, StringTable.Get(12995), true) == 0)
            {
                ID = Int32.Parse(arrText[i++]);
                Name = arrText[i++];
                // The colour is NO_RGB or red + green*256 + blue*65536; the material is its name.
                int rgb;
                // A colour field that does not parse as an integer leaves mColor unchanged. For
                // example 33023 = 255 + 128×256 gives red 255, green 128, blue 0.
                if (int.TryParse(arrText[i++], NumberStyles.Integer, ggBasic.niDOT, out rgb))
                    mColor = Color.FromArgb(rgb & 255, (rgb >> 8) & 255, (rgb >> 16) & 255);
                mStrMaterial = arrText[i++];
                mDef = arrText[i++];
                // If any field in this block fails to parse, the exception is swallowed and the
                // remaining fields keep their earlier values, so the explicit block may be only
                // partly filled.
                try
                {
                    mPrincipal = (ACCEPT)Enum.Parse(typeof(ACCEPT), arrText[i++]);
                    mSecType = (TYPE)Enum.Parse(typeof(TYPE), arrText[i++]);
                    mCost = Double.Parse(arrText[i++], ggBasic.ni);
                    // The explicit block is attempted only while at least two fields remain after
                    // the cost. The marker is compared without regard to case, and a shortfall in
                    // the six numbers ends in the catch.
                    if (i < le)
                    {
                        if (string.Compare(arrText[i++] , StringTable.Get(13150) , true )==0)
                        {
                            mIsExplicit = true;
                            if (mSectProps == null)
                            {
                                mSectProps = new StructBaseProperties();
                                mSectProps.mIsExplicit = true;
                            }
                            mSectProps.A = Double.Parse(arrText[i++], ggBasic.ni);
                            mSectProps.Iyy = Double.Parse(arrText[i++], ggBasic.ni);
                            mSectProps.Izz = Double.Parse(arrText[i++], ggBasic.ni);
                            mSectProps.It = Double.Parse(arrText[i++], ggBasic.ni);
                            // Shear areas are stored as ratios of A and multiplied back here. A =
                            // 0.02 with a stored 0.5 gives an area of 0.01.
                            mSectProps.Asy = mSectProps.A * Double.Parse(arrText[i++], ggBasic.ni);
                            mSectProps.Asz = mSectProps.A * Double.Parse(arrText[i++], ggBasic.ni);
                        }
                    }
                }
                catch (Exception) { }
            }
            else if (string.Compare(TextTools.getKeyWord(arrText[0]), StringTable.Get(13143), true) == 0)
            {
                ID = Int32.Parse(arrText[i++]);
                Name = arrText[i++];
                // The material field is converted through fromTypeName and only the resulting Name
                // is kept.
                mStrMaterial = StructMaterial.fromTypeName(arrText[i++]).Name;
                mDef = arrText[i++];
                mSecType = (TYPE)Enum.Parse(typeof(TYPE), arrText[i++]);
                mCost = Double.Parse(arrText[i++], ggBasic.ni);
                // Any field beyond the cost makes the section explicit. This branch has no try, so
                // malformed numbers throw to the caller.
                if (i < le)
                {
                    mIsExplicit = true;
                    if (mSectProps == null)
                    {
                        mSectProps = new StructBaseProperties();
                        mSectProps.mIsExplicit = true;
                    }
                    mSectProps.A = Double.Parse(arrText[i++], ggBasic.ni);
                    mSectProps.Iyy = Double.Parse(arrText[i++], ggBasic.ni);
                    mSectProps.Izz = Double.Parse(arrText[i++], ggBasic.ni);
                    mSectProps.It = Double.Parse(arrText[i++], ggBasic.ni);
                    mSectProps.Asy = mSectProps.A * Double.Parse(arrText[i++], ggBasic.ni);
                    mSectProps.Asz = mSectProps.A * Double.Parse(arrText[i++], ggBasic.ni);
                }
            }
            // Tags are held in the first field. parseSID extracts them, and the insertion point,
            // no-cap and mesh tags are read from them.
            String codeWord = TextTools.parseSID(arrText[0]);
            String sData = TextTools.getTag(codeWord, StringTable.Get(13145));
            try
            {
                if (sData != null)
                {
                    // An insertion point name that does not match an InsertPoint member is
                    // ignored, keeping the current mIP.
                    InsertPoint ap = (InsertPoint)Enum.Parse(typeof(InsertPoint), sData);
                    mIP = ap;
                }
            } catch (Exception) { }

            // The mere presence of the tag clears mCap; its value is not read.
            if (TextTools.getTag(codeWord, StringTable.Get(13155)) != null)
                    mCap = false;

            if (TextTools.getTag(codeWord, StringTable.Get(13162)) != null)
                    Mesh = true;
            // The tag string is kept so ToString can write back any tags it does not manage
            // itself.
            mSID = codeWord;
        }

		/// <remarks/>
		public override String ToString()
		{
            // Dummy sections write nothing.
            if (mDummy) return "";
            String s;
            s = mKeyWord;
            // The tag part is written when tags already exist, or when any setting differs from
            // its default: the centroid insertion point, caps on, no mesh and a status other than
            // VIRTUALGH.
            if (mSID != "" || !(mIP == InsertPoint.CENTROID && mCap && !Mesh && Status != STATUS.VIRTUALGH))
                {
                    // These calls update mSID itself, so ToString changes the stored tags as well
                    // as returning them.
                    if (mIP != InsertPoint.CENTROID) mSID = TextTools.setTag(mSID, StringTable.Get(13145), mIP.ToString());
                    if (!mCap) mSID = TextTools.setTag(mSID, StringTable.Get(13155), ""); 
                        else mSID = TextTools.removeTag(mSID, StringTable.Get(13155));
                    if (Mesh) mSID = TextTools.setTag(mSID, StringTable.Get(13162), "");
                        else mSID = TextTools.removeTag(mSID, StringTable.Get(13162));
                    if (Status == STATUS.VIRTUALGH) mSID = TextTools.setTag(mSID , StringTable.Get(9360) , StringTable.Get(8305));
                    s = s + StringTable.Get(9371) + mSID;
                }
            // Fields follow the first layout read by initFromFields: ID, Name, colour, material,
            // definition, acceptance, type and cost, with the cost formatted under ggBasic.ni.
            s = s + StringTable.Get(8327) + ID + StringTable.Get(8327) + Name 
				+ StringTable.Get(8327) + ggBasic.colorString(mColor)
				+ StringTable.Get(8327) + getMaterial()
				+ StringTable.Get(8327) + mDef
				+ StringTable.Get(8327) + mPrincipal.ToString()
				+ StringTable.Get(8327) + mSecType.ToString()
				+ StringTable.Get(8327) + mCost.ToString(ggBasic.ni);
			// Explicit sections append a marker and six numbers, with the two shear areas written
			// as ratios of A to match the multiplication done on reading; other sections append a
			// different marker.
			if (mIsExplicit)
			{
                var iBase = mSectProps;
                s = s + StringTable.Get(13170) + iBase.A.ToString(ggBasic.ni) + StringTable.Get(8327) + iBase.Iyy.ToString(ggBasic.ni) + StringTable.Get(8327) + iBase.Izz.ToString(ggBasic.ni) + StringTable.Get(8327) + iBase.It.ToString(ggBasic.ni) + StringTable.Get(8327) + (iBase.Asy / iBase.A).ToString(ggBasic.ni) + StringTable.Get(8327) + (iBase.Asz / iBase.A).ToString(ggBasic.ni);
            }
            else
                s = s + StringTable.Get(13179); 
			// The modifier block is written only when mIsModified is set.
			if (mIsModified)
				s = s + StringTable.Get(13186) + mMod.ToString();
			else
                s = s + StringTable.Get(13207); 
			return s;
		}

		internal string getBlockName()
        {
			// Fields are joined with '|'. Keyword, ID, name, definition and insertion point all go
			// into the name, so a change to any of them points getBlockDefinition at a different
			// block.
			char c = '|';
			string name = string.Concat(new object[]
			{
                mKeyWord,
                c,
                StringTable.Get(10107),
                ID,
                c,
                Name.Replace(StringTable.Get(8305), StringTable.Get(8300)),
                c,
                Def,
                c,
                mIP.ToString()
            });
            // No-cap and mesh sections get extra suffixes, so the capped, uncapped, mesh and brep
            // versions of the same section are kept as separate blocks.
            if (!mCap) name = name + c + StringTable.Get(13210);
            if (Mesh) name = name + c + StringTable.Get(13220);
            return name;
		}

        protected override string genName(int prefixLength)
        {
            // Layer and display names carry the definition text after a separator, so sections
            // with the same base name but different shapes stay apart.
            return base.genName(prefixLength) + StringTable.Get(8305) + Def;
		}

        internal double getDepth()
        {
			// A depth of zero or less means not yet computed. A profile that reports no positive
			// depth is asked again on every call.
			if (this.mDepth <= 0.0)
			{
				if (!this.mInitialised)
				{
					this.initSection(true);
				}
				if (this.mSectProps != null)
				{
					// The depth cache is not cleared by resetSection or by a change to Def, so it
					// keeps the first positive value it got.
					this.mDepth = this.mSectProps.getDepth();
				}
			}
			return this.mDepth;
		}

        internal double getDepthB()
        {
			// Width is cached and refreshed the same way as depth.
			if (this.mDepthB <= 0.0)
			{
				if (!this.mInitialised)
				{
					this.initSection(true);
				}
				if (this.mSectProps != null)
				{
					this.mDepthB = this.mSectProps.getWidth();
				}
			}
			return this.mDepthB;
		}

     /// <remarks/>
        internal Curve getOuterProfileCurve()
        {
            // Returns the outer outline at the section's own insertion point, or null when there
            // is no parsed profile.
            if (!mInitialised) initSection(true);
            if (this.mSectProps != null)
                return this.mSectProps.getOuterProfileCurveSI(mIP , Fillets);
            return null;
        }

        internal Mesh getMesh()
        {
            // The mesh follows the section's insertion point, cap and fillet settings.
            if (!mInitialised) initSection(true);
            if (this.mSectProps != null)
                return this.mSectProps.getMesh(this.mIP, this.mCap, this.Fillets);
            return null;
        }
        internal Brep getBrep()
        {
            if (!mInitialised) initSection(true);
            if (this.mSectProps != null)
                return this.mSectProps.GetBrep(this.mIP, this.mCap, this.Fillets);
            return null;
        }

        internal List<Curve> getProfileCurves()
        {
            // UNKNOWN tells the overload below to use the section's own mIP.
            return this.getProfileCurves(ZenviNia.Structure.Props.InsertPoint.UNKNOWN);
        }

        internal List<Curve> getProfileCurves(ZenviNia.Structure.Props.InsertPoint ip)
        {

            bool flag = !this.mInitialised;
            if (flag)
            {
                this.initSection(true);
            }
            List<Curve> result;
            bool flag2 = this.mSectProps == null;
            if (flag2)
            {
                result = null;
            }
            else
            {
                // Curves come from the parsed profile in its own frame; callers such as
                // addExtrusion map them into place.
                result = this.mSectProps.getProfileCurvesSI((ip == InsertPoint.UNKNOWN) ? this.mIP : ip, Fillets );
            }
            return result;
        }

        internal Brep getFace()
        {
            // Builds the face from every profile curve. CreatePlanarBreps can treat inner curves
            // as holes, and only the first resulting brep is returned.
            List<Curve> list = this.getProfileCurves(InsertPoint.UNKNOWN);
            if (list == null || list.Count == 0)
                return null;
            Brep[] array = Brep.CreatePlanarBreps(list);
            if (array == null || array.Length == 0)
                return null;
            return array[0];
        }

        internal InstanceDefinition getBlockDefinition()
        {
            // A cached block is returned without checking that it still exists in the document.
            if (this.mBlockDefinition != null)
            {
                return this.mBlockDefinition;
            }
            if (!this.mInitialised)
            {
                this.initSection(true);
            }
            if (this.mSectProps == null)
            {
                return null;
            }
            string encodedName = this.getBlockName();
            // A block already in the document under the same encoded name is reused and cached, so
            // matching sections share one definition.
            InstanceDefinition instanceDefinition = Rhino.RhinoDoc.ActiveDoc.InstanceDefinitions.Find(encodedName, false);
            if (instanceDefinition != null)
            {
                this.mBlockDefinition = instanceDefinition;
                return instanceDefinition;
            }
            // Geometry is created on the section's 3D layer before being turned into a block.
            int layer = this.get3DLayer();
            RhinoObject rhinoObject;
            double jak = this.mSectOptions.mExtrapolate;
            // A factor of exactly 1.0 means a plain block made from the section mesh or brep,
            // chosen by the Mesh flag.
            if (jak == 1.0)
            {
                if (this.Mesh)
                {
                    Rhino.Geometry.Mesh mesh = this.mSectProps.getMesh(this.mIP, this.mCap , this.Fillets);
                    Guid guid = Rhino.RhinoDoc.ActiveDoc.Objects.AddMesh(mesh);
                    rhinoObject = Rhino.RhinoDoc.ActiveDoc.Objects.Find(guid);
                }
                else
                {
                    Rhino.Geometry.Brep brep = this.mSectProps.GetBrep(mIP, mCap , this.Fillets);
                    Guid guid2 = Rhino.RhinoDoc.ActiveDoc.Objects.AddBrep(brep);
                    rhinoObject = Rhino.RhinoDoc.ActiveDoc.Objects.Find(guid2);
                }
            }
            else
            {
                // Otherwise a tapered block is lofted between two outer outlines, from
                // extrapSect2d(jak) and extrapSect2d(1/jak). For jak = 2 these are the factors 2
                // and 0.5.
                List<Curve> crvs = new List<Curve>(2);
                crvs.Add(this.mSectProps.extrapSect2d(jak).getOuterProfileCurveSI(this.mIP , this.Fillets));
                crvs.Add(this.mSectProps.extrapSect2d(1.0 / jak).getOuterProfileCurveSI(this.mIP , this.Fillets));
                if (crvs[0] == null || crvs[1] == null)
                {
                    return null;
                }
                // The second outline is moved one unit along X, so the loft has unit length,
                // matching the unit-length template that is scaled along X elsewhere.
                Transform xform = Transform.Translation(new Vector3d(1.0, 0.0, 0.0));
                crvs[1].Transform(xform);
                Brep[] array = Brep.CreateFromLoft(crvs, Point3d.Unset, Point3d.Unset, LoftType.Tight, false);
                if (array == null || array.Length < 1)
                {
                    return null;
                }
                Brep brep2 = array[0];
                Guid guid3 = Rhino.RhinoDoc.ActiveDoc.Objects.AddBrep(brep2);
                rhinoObject = Rhino.RhinoDoc.ActiveDoc.Objects.Find(guid3);
            }
            // If the object was not added, null is returned and nothing is cached, so the next
            // call tries again.
            if (rhinoObject == null)
            {
                return null;
            }
            // createBlock turns the added object into a block with the encoded name. The
            // definition is then looked up again by that name and cached.
            GGRhino.GGRhino.createBlock(rhinoObject, encodedName, layer);
            this.mBlockDefinition = Rhino.RhinoDoc.ActiveDoc.InstanceDefinitions.Find(encodedName, true);
            return this.mBlockDefinition;
        }

        /// <summary>
        /// Replaces the parsed profile with one built from profile and switches off text parsing,
        /// so initSection keeps this object. The type checks run in a fixed order and the first
        /// match wins. Linear dimensions are multiplied by scale in the cases that apply it. With
        /// no match the method returns false, leaves mSectProps unchanged, and leaves mInitialised
        /// and mParseDef both false.
        /// </summary>
        internal bool setProfile(IStructProfile profile, string name, double scale)
        {
            this.mInitialised = false;
            this.mParseDef = false;
            StructWeldedBox structWeldedBox = profile as StructWeldedBox;
            if (structWeldedBox != null)
            {
                // A welded box is stored as the same object, not copied and not scaled, and its
                // text becomes the definition.
                this.mSectProps = structWeldedBox;
                this.mDef = this.mSectProps.ToString();
                return true;
            }
            bool flag3 = profile is IStructIProfile;
            if (flag3)
            {
                IStructIProfile structIProfile = (IStructIProfile)profile;
                bool flag4 = structIProfile != null;
                if (flag4)
                {
                    // For example scale 0.001 with h = 300 gives a depth of 0.3.
                    this.mSectProps = new StructIProperties("", structIProfile.h * scale, structIProfile.b * scale, structIProfile.tw * scale, structIProfile.tf * scale, structIProfile.r * scale);
                    this.mDef = this.mSectProps.ToString();
                    return true;
                }
            }
            bool flag5 = profile is IStructRHSProfile;
            if (flag5)
            {
                IStructRHSProfile structRHSProfile = (IStructRHSProfile)profile;
                bool flag6 = structRHSProfile != null;
                if (flag6)
                {
                    // The last argument is the difference r − tw, scaled. With r = 10, tw = 6 and
                    // scale 1 it is 4.
                    this.mSectProps = new StructRHSProperties("", structRHSProfile.h * scale, structRHSProfile.b * scale, structRHSProfile.tw * scale, structRHSProfile.tf * scale, structRHSProfile.r * scale, (structRHSProfile.r - structRHSProfile.tw) * scale);
                    this.mDef = this.mSectProps.ToString();
                    return true;
                }
            }
            bool flag7 = profile is IStructRectProfile;
            if (flag7)
            {
                IStructRectProfile structRectProfile = (IStructRectProfile)profile;
                if (structRectProfile != null)
                {
                    this.mSectProps = new StructRectProperties("", structRectProfile.h * scale, structRectProfile.b * scale);
                    this.mDef = this.mSectProps.ToString();
                    return true;
                }
            }
            // The double-angle class is tested before IStructAngleProfile, so it takes its own
            // case even where it would also match that interface. It is copied unscaled, and the
            // definition is set to a fixed table string.
            bool flag8 = profile is StructAngleDoubleProperties;
            if (flag8)
            {
                StructAngleDoubleProperties structAngleDoubleProperties = profile as StructAngleDoubleProperties;
                this.mSectProps = new StructAngleDoubleProperties(structAngleDoubleProperties);
                this.mDef = StringTable.Get(13231);
                this.mParseDef = false;
                return true;
            }
            bool flag9 = profile is IStructAngleProfile;
            if (flag9)
            {
                IStructAngleProfile structAngleProfile = (IStructAngleProfile)profile;
                bool flag10 = structAngleProfile != null;
                if (flag10)
                {
                    this.mSectProps = new StructAngleProperties("", structAngleProfile.h * scale, structAngleProfile.b * scale, structAngleProfile.tw * scale, structAngleProfile.tf * scale, structAngleProfile.r * scale, structAngleProfile.er * scale);
                    this.mDef = this.mSectProps.ToString();
                    return true;
                }
            }
            // The double channel is handled like the double angle: tested before the channel
            // interface, copied unscaled, and given a fixed definition string.
            bool flag11 = profile is StructChannelDoubleProperties;
            if (flag11)
            {
                StructChannelDoubleProperties structChannelDoubleProperties = profile as StructChannelDoubleProperties;
                this.mSectProps = new StructChannelDoubleProperties(structChannelDoubleProperties);
                this.mDef = StringTable.Get(13235);
                this.mParseDef = false;
                return true;
            }
            bool flag12 = profile is IStructChannelProfile;
            if (flag12)
            {
                IStructChannelProfile structChannelProfile = (IStructChannelProfile)profile;
                bool flag13 = structChannelProfile != null;
                if (flag13)
                {
                    this.mSectProps = new StructChannelProperties("", structChannelProfile.h * scale, structChannelProfile.b * scale, structChannelProfile.tw * scale, structChannelProfile.tf * scale, structChannelProfile.r * scale, structChannelProfile.er * scale);
                    this.mDef = this.mSectProps.ToString();
                    return true;
                }
            }
            bool flag14 = profile is IStructCHSProfile;
            if (flag14)
            {
                IStructCHSProfile structCHSProfile = (IStructCHSProfile)profile;
                bool flag15 = structCHSProfile != null;
                if (flag15)
                {
                    this.mSectProps = new StructCHSProperties("", structCHSProfile.d * scale, structCHSProfile.t * scale);
                    this.mDef = this.mSectProps.ToString();
                    return true;
                }
            }
            bool flag16 = profile is IStructCircProfile;
            if (flag16)
            {
                IStructCircProfile structCircProfile = (IStructCircProfile)profile;
                bool flag17 = structCircProfile != null;
                if (flag17)
                {
                    this.mSectProps = new StructCircProperties("", structCircProfile.d * scale);
                    this.mDef = this.mSectProps.ToString();
                    return true;
                }
            }
            bool flag18 = profile is StructTapTeeProperties;
            if (flag18)
            {
                StructTapTeeProperties structTapTeeProperties = profile as StructTapTeeProperties;
                bool flag19 = structTapTeeProperties != null;
                if (flag19)
                {
                    // The tapered tee is rebuilt from its raw dimensions; scale is not applied in
                    // this case.
                    this.mSectProps = new StructTapTeeProperties("", structTapTeeProperties.h, structTapTeeProperties.b, structTapTeeProperties.tw, structTapTeeProperties.mTw2, structTapTeeProperties.tf);
                    this.mDef = this.mSectProps.ToString();
                    return true;
                }
            }
            bool flag20 = profile is StructUserCurveProperties;
            if (flag20)
            {
                StructUserCurveProperties structUserCurveProperties = profile as StructUserCurveProperties;
                bool flag21 = structUserCurveProperties != null;
                if (flag21)
                {
                    // User-curve profiles are copied, and the definition is taken from the source
                    // profile's text, not from the copy.
                    this.mSectProps = new StructUserCurveProperties(structUserCurveProperties);
                    this.mDef = profile.ToString();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a section from a planar curve or from a single-face planar brep. Any other input
        /// returns false, but only after mInitialised and mParseDef have already been cleared.
        /// </summary>
        internal bool setProfile(GeometryBase geometry, double tol)
        {
            this.mInitialised = false;
            this.mParseDef = false;
            double angleTol = Rhino.RhinoDoc.ActiveDoc.ModelAngleToleranceRadians;
            bool flag = geometry is Curve;
            if (flag)
            {
                Curve curve = geometry as Curve;
                // Works on a duplicate so the caller's curve is not transformed.
                curve = curve.DuplicateCurve();
                Plane plane;
                bool flag2 = !curve.TryGetPlane(out plane);
                if (flag2)
                {
                    return false;
                }
                // A circle within tol becomes a solid circular section of the same diameter, and
                // no reorientation is needed.
                bool flag3 = curve.IsCircle(tol);
                if (flag3)
                {
                    Circle circle;
                    bool curve2 = curve.TryGetCircle(out circle);
                    if (curve2)
                    {
                        this.mSectProps = new StructCircProperties("", circle.Diameter);
                        this.mDef = this.mSectProps.ToString();
                        return true;
                    }
                }
                // IsParallelTo returns 0 when the vectors are neither parallel nor antiparallel.
                // The curve is reoriented unless its plane passes through X = 0 with a normal
                // along X.
                bool flag4 = Math.Abs(plane.OriginX) > tol || plane.ZAxis.IsParallelTo(Vector3d.XAxis, angleTol) == 0;
                if (flag4)
                {
                    // A curve lying in the world XY plane is mapped between WorldXY and WorldYZ.
                    // Other planes are mapped from their own plane, so the outline ends up in the
                    // YZ frame used for profiles.
                    bool flag5 = Math.Abs(plane.OriginZ) < tol && plane.ZAxis.IsParallelTo(Vector3d.ZAxis, angleTol) != 0;
                    if (flag5)
                    {
                        curve.Transform(Transform.ChangeBasis(Plane.WorldYZ, Plane.WorldXY));
                    }
                    else
                    {
                        curve.Transform(Transform.ChangeBasis(Plane.WorldYZ, plane));
                    }
                }
                // isRect returns Point2d.Unset when the curve is not a rectangle. Otherwise Y is
                // passed first and X second, the same order (h, b) used for rectangles in the
                // profile overload.
                Point2d pt2d = BasicOpenNurbs.isRect(curve, tol);
                bool flag6 = pt2d != Point2d.Unset;
                if (flag6)
                {
                    this.mSectProps = new StructRectProperties("", pt2d.Y, pt2d.X);
                    this.mDef = this.mSectProps.ToString();
                    return true;
                }
                // Any other outline becomes a polygon section built from its polyline
                // approximation, and the definition is set to that section's title.
                Polyline pl = ElementGeometry.toPolyline(curve, tol);
                this.mSectProps = new StructPolygonProperties(pl, 1.0);
                this.mDef = this.mSectProps.Title;
                return true;
            }
            else
            {
                if (geometry is Brep)
                {
                    Brep brep = geometry as Brep;
                    // Only single-face breps are handled; the duplicate keeps the caller's brep
                    // unchanged.
                    bool flag7 = brep.Faces.Count != 1;
                    if (!flag7)
                    {
                        brep = brep.DuplicateBrep();
                        // Shrinking the face trims its surface to the trimmed region before the
                        // planarity test.
                        brep.Faces.ShrinkFaces();
                        Plane plane2;
                        bool flag8 = !brep.Faces[0].TryGetPlane(out plane2, tol);
                        if (!flag8)
                        {
                            bool flag9 = Math.Abs(plane2.OriginX) > tol || plane2.ZAxis.IsParallelTo(Vector3d.XAxis, angleTol) == 0;
                            if (flag9)
                            {
                                bool flag10 = Math.Abs(plane2.OriginZ) < tol && plane2.ZAxis.IsParallelTo(Vector3d.ZAxis, angleTol) != 0;
                                if (flag10)
                                {
                                    brep.Transform(Transform.ChangeBasis(Plane.WorldYZ, Plane.WorldXY));
                                }
                                else
                                {
                                    brep.Transform(Transform.ChangeBasis(Plane.WorldYZ, plane2));
                                }
                            }
                            // The edges bounding the face are duplicated and joined into closed
                            // loops.
                            int[] dups = brep.Faces[0].AdjacentEdges();
                            List<Curve> crvs = new List<Curve>(dups.Length);
                            for (int i = 0; i < dups.Length; i++)
                            {
                                crvs.Add(brep.Edges[dups[i]].DuplicateCurve());
                            }
                            // The longest joined loop is taken as the outer boundary. For a plate
                            // with one hole, the perimeter is longer than the hole, so it goes
                            // first and the hole follows as a void.
                            Curve[] array = Curve.JoinCurves(crvs, tol);
                            int num = 0;
                            Curve curve2 = array[0];
                            double num2 = curve2.GetLength();
                            for (int i = 1; i < array.Length; i++)
                            {
                                curve2 = array[i];
                                double length = curve2.GetLength();
                                bool flag11 = length > num2;
                                if (flag11)
                                {
                                    num2 = length;
                                    num = i;
                                }
                            }
                            List<Polyline> pllVoid = new List<Polyline>();
                            pllVoid.Add(ElementGeometry.toPolyline(array[num], tol));
                            for (int i = 0; i < array.Length; i++)
                            {
                                bool flag12 = i != num;
                                if (flag12)
                                {
                                    pllVoid.Add(ElementGeometry.toPolyline(array[i], tol));
                                }
                            }
                            // The outer polyline is first in the list, followed by each void.
                            this.mSectProps = new StructPolygonProperties(pllVoid, tol, 1.0);
                            this.mDef = this.mSectProps.Title;
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Adds a straight extrusion of the section to the document and returns its id, or
        /// Guid.Empty when there is no profile, no curves or an invalid extrusion. In those cases
        /// existing is left in place.
        /// </summary>
        internal Guid addExtrusion(Line line, Point3d orientPoint, double orientAngle, Guid existing, ObjectAttributes attributes, InsertPoint ip)
        {
            if (!this.mInitialised)
            {
                this.initSection(true);
            }
            bool flag = this.mSectProps == null;
            Guid result;
            if (flag)
            {
                result = Guid.Empty;
            }
            else
            {
                LineCurve lineCurve = new LineCurve(line);
                // Line end points are scaled into document units. The up direction comes from the
                // orientation plane at the start of the line.
                double scaleToCAD = GGRhino.GGRhino.mScaleToCAD;
                Plane plane = ElementGeometry.planeAt(lineCurve.Domain.Min, orientPoint, orientAngle, lineCurve);
                List<Curve> list = this.getProfileCurves(ip);
                bool flag2 = list == null;
                if (flag2)
                {
                    result = Guid.Empty;
                }
                else
                {
                    Extrusion extrusion = new Extrusion();
                    Point3d from = line.From * scaleToCAD;
                    Point3d to = line.To * scaleToCAD;
                    extrusion.SetPathAndUp(from, to, plane.ZAxis);
                    // The product applies the change of basis first and then the scaling, so
                    // profiles are moved from the YZ frame into XY and then scaled to document
                    // units.
                    Transform transform = Transform.Scale(Point3d.Origin, scaleToCAD) * Transform.ChangeBasis(Plane.WorldXY, Plane.WorldYZ);
                    Curve curve = list[0];
                    curve.Transform(transform);
                    // The first curve is the outer profile; each later one is added as a hole.
                    extrusion.SetOuterProfile(curve, this.mCap);
                    for (int i = 1; i < list.Count; i++)
                    {
                        curve = list[i];
                        curve.Transform(transform);
                        extrusion.AddInnerProfile(curve);
                    }
                    bool flag3 = !extrusion.IsValid;
                    if (flag3)
                    {
                        result = Guid.Empty;
                    }
                    else
                    {
                        // The previous object is deleted only once a valid replacement exists.
                        bool flag4 = existing != Guid.Empty;
                        if (flag4)
                        {
                            Rhino.RhinoDoc.ActiveDoc.Objects.Delete(existing, true);
                        }
                        bool flag5 = attributes == null;
                        if (flag5)
                        {
                            result = Rhino.RhinoDoc.ActiveDoc.Objects.AddExtrusion(extrusion);
                        }
                        else
                        {
                            result = Rhino.RhinoDoc.ActiveDoc.Objects.AddExtrusion(extrusion, attributes);
                        }
                    }
                }
            }
            return result;
        }

        internal Brep sweepBrep(Curve pathCurve, Point3d orientPoint, double orientAngle, double tol)
        {
            if (!this.mInitialised)
            {
                this.initSection(true);
            }
            bool flag = this.mSectProps == null;
            Brep result;
            if (flag)
            {
                result = null;
            }
            else
            {
                // Sweeps using the section's own insertion point, cap and fillet settings.
                result = StructPropSec.sweepSection(this.mSectProps.mGeom, pathCurve, orientPoint, orientAngle, tol, this.mIP, this.mCap , this.Fillets);
            }
            return result;
        }

        /// <summary>
        /// Places one section at parameter t on curve. With outline true it returns the outer
        /// curve; otherwise it returns a planar brep, or null when props or the shape is missing.
        /// </summary>
        internal static GeometryBase getSectionAt(StructBaseProperties props, Curve curve, double t, Point3d orientPoint, double orientAngle, InsertPoint ip, bool outline, bool fillets)
        {
            bool flag = props == null;
            GeometryBase result;
            if (flag)
            {
                result = null;
            }
            else
            {
                Plane plane = ElementGeometry.planeAt(t, orientPoint, orientAngle, curve);
                Point3d midPoint = plane.Origin;
                // The plane origin is converted with the from-CAD transform so the section is
                // placed in its own frame; the whole result is converted back with the to-CAD
                // transform afterwards.
                midPoint.Transform(GGRhino.GGRhino.mXformFromCAD);
                plane = new Plane(midPoint, plane.XAxis, plane.YAxis);
                Transform xform = Transform.ChangeBasis(plane, Plane.WorldXY);
                if (outline)
                {
                    Curve profile = props.getOuterProfileCurveSI(ip, fillets);
                    bool flag3 = profile == null;
                    if (flag3)
                    {
                        result = null;
                    }
                    else
                    {
                        // The product applies the placement first and then the to-CAD conversion.
                        profile.Transform(GGRhino.GGRhino.mXformToCAD * xform);
                        result = profile;
                    }
                }
                else
                {
                    Brep brep = props.GetBrepSect(ip, fillets);
                    bool flag4 = brep == null;
                    if (flag4)
                    {
                        result = null;
                    }
                    else
                    {
                        brep.Transform(GGRhino.GGRhino.mXformToCAD * xform);
                        result = brep;
                    }
                }
            }
            return result;
        }

        internal Rhino.Geometry.Curve getOrientedProfile(Rhino.Geometry.Curve crv, Rhino.Geometry.Point3d orientPoint, double orientAngle)
        {
            if (!this.mInitialised)
            {
                this.initSection(true);
            }
            if (this.mSectProps == null)
            {
                return null;
            }
            // Fillets are always requested here, whatever the Fillets property says.
            Rhino.Geometry.Curve curve = this.mSectProps.getOuterProfileCurveSI(this.mIP, true);
            if (curve == null)
            {
                return null;
            }
            // Duplicating keeps the curve held by the parsed profile from being moved.
            curve = curve.DuplicateCurve();
            Rhino.Geometry.Plane plane = ElementGeometry.planeAt(crv.Domain.Min, orientPoint, orientAngle, crv);
            Rhino.Geometry.Transform transform = Rhino.Geometry.Transform.ChangeBasis(plane, Rhino.Geometry.Plane.WorldXY);
            curve.Transform(transform);
            return curve;
        }

        internal virtual GeometryBase sweepProfileSI(Curve pathCurve, Point3d orientPoint, double orientAngle, double dtol, bool accurate , InsertPoint ip)
        {
            if (!this.mInitialised)
            {
                this.initSection(true);
            }
            if (this.mSectProps == null)
            {
                return null;
            }
            // A mesh is used only when the Mesh flag is set and the path is straight within dtol.
            // Otherwise, or when no mesh is produced, the method falls through to a brep sweep.
            bool flag = pathCurve.IsLinear(dtol) && Mesh;
            if (flag)
            {
                Mesh mesh = this.mSectProps.getMesh( (ip == InsertPoint.UNKNOWN) ? mIP : ip , this.mCap , Fillets);
                bool flag3 = mesh != null;
                if (flag3)
                {
                    double length = pathCurve.GetLength();
                    // The mesh template has unit length along X, so stretching X by the path
                    // length gives the member length. A path 5 long scales X by 5 before the mesh
                    // is placed on the start plane.
                    Transform transform = Transform.Scale(Plane.WorldXY, length, 1.0, 1.0);
                    Plane plane = ElementGeometry.planeAt(pathCurve.Domain.Min, orientPoint, orientAngle, pathCurve);
                    Transform xform = Transform.ChangeBasis(plane, Plane.WorldXY);
                    transform = xform * transform;
                    mesh.Transform(transform);
                    return mesh;
                }
            }
            if (ip == InsertPoint.UNKNOWN) ip = mIP;
            return StructPropSec.sweepSection(this.mSectProps.mGeom, pathCurve, orientPoint, orientAngle, dtol, ip , this.mCap , this.Fillets);
        }

        /// <summary>
        /// Returns null for a missing section geometry or path. A straight path stretches the
        /// section brep; a curved path sweeps each section curve and optionally caps the ends.
        /// </summary>
        internal static Brep sweepSection(GeomXsect geom, Curve pathCurve, Point3d orientPoint, double orientAngle, double tol, InsertPoint ip, bool cap, bool fillets)
        {
            bool flag = geom == null;
            Brep result;
            if (flag)
            {
                result = null;
            }
            else
            {
                StructElem structElem = new StructElem();
                structElem.OrientAngle = orientAngle;
                bool flag2 = pathCurve == null;
                if (flag2)
                {
                    result = null;
                }
                else
                {
                    Plane plane = structElem.getPlaneAt(pathCurve.Domain.Min, orientPoint, pathCurve);
                    bool flag3 = pathCurve.IsLinear(tol);
                    if (flag3)
                    {
                        Brep brep = geom.GetBrep(ip, cap, fillets);
                        // As in sweepProfileSI, the brep is stretched along X to the path length
                        // and then mapped onto the start plane.
                        brep.Transform(Transform.ChangeBasis(plane, Plane.WorldXY) * Transform.Scale(Plane.WorldXY, pathCurve.GetLength(), 1.0, 1.0));
                        // Flipping makes the solid face outward.
                        bool flag4 = brep.SolidOrientation == BrepSolidOrientation.Inward;
                        if (flag4)
                        {
                            brep.Flip();
                        }
                        result = brep;
                    }
                    else
                    {
                        List<Curve> sectCurves = geom.GetSectCurves(ip, fillets);
                        bool flag5 = sectCurves == null || sectCurves.Count < 1;
                        if (flag5)
                        {
                            result = null;
                        }
                        else
                        {
                            bool flag6 = sectCurves[0] == null;
                            if (flag6)
                            {
                                result = null;
                            }
                            else
                            {
                                Brep brep2 = null;
                                Transform xform = Transform.ChangeBasis(plane, Plane.WorldXY);
                                List<Curve> list = new List<Curve>();
                                List<Curve> list2 = new List<Curve>();
                                List<Brep> list3 = new List<Brep>();
                                // The document tolerance is set to tol for the sweeps and restored
                                // before each return in this branch.
                                double modelAbsoluteTolerance = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
                                Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance = tol;
                                for (int i = 0; i < sectCurves.Count; i++)
                                {
                                    Curve curve = sectCurves[i];
                                    curve.Transform(xform);
                                    brep2 = GGRhino.GGRhino.mySweep1(pathCurve, curve, false, Vector3d.Unset, tol);
                                    bool flag7 = brep2 == null;
                                    if (flag7)
                                    {
                                        Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance = modelAbsoluteTolerance;
                                        result = null;
                                        return result;
                                    }
                                    list3.Add(brep2);
                                    // Each swept loop leaves naked edges at both ends. The first
                                    // two joined edge curves are taken as start and end loops, so
                                    // all start loops and all end loops can each be capped
                                    // together.
                                    if (cap)
                                    {
                                        List<Curve> nakedEdgeCurves = BasicOpenNurbs.GetNakedEdgeCurves(brep2);
                                        bool flag9 = nakedEdgeCurves != null;
                                        if (flag9)
                                        {
                                            Curve[] array = Curve.JoinCurves(nakedEdgeCurves, tol);
                                            int num = array.Length;
                                            bool flag10 = num >= 2;
                                            if (flag10)
                                            {
                                                list.Add(array[0]);
                                                list2.Add(array[1]);
                                            }
                                        }
                                    }
                                }
                                if (cap)
                                {
                                    // Capping each end with all its loops at once lets inner loops
                                    // become holes in the cap faces.
                                    Brep[] array2 = Brep.CreatePlanarBreps(new CurveList(list));
                                    bool flag12 = array2 != null;
                                    if (flag12)
                                    {
                                        bool flag13 = array2.GetUpperBound(0) >= 0;
                                        if (flag13)
                                        {
                                            list3.AddRange(array2);
                                        }
                                        array2 = Brep.CreatePlanarBreps(new CurveList(list2));
                                        bool flag14 = array2 != null && array2.GetUpperBound(0) >= 0;
                                        if (flag14)
                                        {
                                            list3.AddRange(array2);
                                        }
                                    }
                                }
                                // Pieces are joined with a tolerance of 2.1 × tol to close gaps
                                // left by the sweeps.
                                Brep[] array3 = Brep.JoinBreps(list3, 2.1 * tol);
                                bool flag15 = array3 != null && array3.Length > 0;
                                if (flag15)
                                {
                                    brep2 = array3[0];
                                }
                                else
                                {
                                    // When the join yields nothing, each piece is added to the
                                    // active document as its own object, and brep2 keeps the last
                                    // single sweep.
                                    foreach (Brep geometry in list3)
                                    {
                                        Rhino.RhinoDoc.ActiveDoc.Objects.AddBrep(geometry);
                                    }
                                }
                                bool flag16 = brep2 == null;
                                if (flag16)
                                {
                                    result = null;
                                }
                                else
                                {
                                    // Kinked faces are split before the orientation check.
                                    brep2.Faces.SplitKinkyFaces();
                                    bool flag17 = brep2.SolidOrientation == BrepSolidOrientation.Inward;
                                    if (flag17)
                                    {
                                        brep2.Flip();
                                    }
                                    Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance = modelAbsoluteTolerance;
                                    result = brep2;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

		/// <remarks/>
		public int get3DLayer()
		{
			// The layer index is computed once and cached in mInd3DLayer.
			if (mInd3DLayer < 0)
			{
				// r is one less than the digit count of the highest section number. For example,
				// Last = 250 gives log10 of about 2.40 and r = 2, which genName uses as the prefix
				// length.
				double d = Math.Log10 (Math.Max(ProjectContext.ModelRegistry.Sections.Last , 1));
				int r = (int) Math.Floor(d);
				
				// Two table strings are removed from the generated name. The layer is found or
				// created under the 3D parent layer with the section colour.
				mInd3DLayer = GGRhino.GGRhino.findLayer(genName(r).Replace(StringTable.Get(8303),  "").Replace(StringTable.Get(8298)  , "") , ProjectContext.layers.m_3d , true , mColor).LayerIndex;
			}
			return mInd3DLayer;
		}
        #endregion
        #region Static Utilities
        /// <summary>
        /// Returns the insertion point matching an IFC cardinal point
        /// </summary>
        internal static InsertPoint insertPointFromCardinal(ZenviNia.IFC.IfcCardinalPointReference cardinal)
        {
            // Values not listed fall back to MID.
            switch (cardinal)
            {
                case IfcCardinalPointReference.CENTROID:
                    {
                        return InsertPoint.CENTROID;
                    }
                case IfcCardinalPointReference.MID:
                    {
                        return InsertPoint.MID;
                    }
                case IfcCardinalPointReference.TOPMID:
                    {
                        return InsertPoint.TOPMID;
                    }
                case IfcCardinalPointReference.BOTLEFT:
                    {
                        return InsertPoint.BOTLEFT;
                    }
                case IfcCardinalPointReference.BOTMID:
                    {
                        return InsertPoint.BOTMID;
                    }
                case IfcCardinalPointReference.BOTRIGHT:
                    {
                        return InsertPoint.BOTRIGHT;
                    }
                case IfcCardinalPointReference.MIDLEFT:
                    {
                        return InsertPoint.MIDLEFT;
                    }
                case IfcCardinalPointReference.MIDRIGHT:
                    {
                        return InsertPoint.MIDRIGHT;
                    }
                case IfcCardinalPointReference.TOPLEFT:
                    {
                        return InsertPoint.TOPLEFT;
                    }
                case IfcCardinalPointReference.TOPRIGHT:
                    {
                        return InsertPoint.TOPRIGHT;
                    }
                default:
                    {
                        return InsertPoint.MID;
                    }
            }
        }

        /// <summary>
        /// Returns the IFC cardinal point matching an insertion point
        /// </summary>
        internal static IfcCardinalPointReference cardinalFromInsertPoint(ZenviNia.Structure.Props.InsertPoint ip)
        {
            // CENTROID maps in both directions, and any value not listed maps to MID.
            switch (ip)
            {
                case InsertPoint.BOTLEFT:
                    {
                        return IfcCardinalPointReference.BOTLEFT;
                    }
                case InsertPoint.BOTMID:
                    {
                        return IfcCardinalPointReference.BOTMID;
                    }
                case InsertPoint.BOTRIGHT:
                    {
                        return IfcCardinalPointReference.BOTRIGHT;
                    }
                case InsertPoint.MIDLEFT:
                    {
                        return IfcCardinalPointReference.MIDLEFT;
                    }
                case InsertPoint.MIDRIGHT:
                    {
                        return IfcCardinalPointReference.MIDRIGHT;
                    }
                case InsertPoint.TOPLEFT:
                    {
                        return IfcCardinalPointReference.TOPLEFT;
                    }
                case InsertPoint.TOPMID:
                    {
                        return IfcCardinalPointReference.TOPMID;
                    }
                case InsertPoint.TOPRIGHT:
                    {
                        return IfcCardinalPointReference.TOPRIGHT;
                    }
                case InsertPoint.CENTROID:
                    {
                        return IfcCardinalPointReference.CENTROID;
                    }
                default:
                    {
                        return IfcCardinalPointReference.MID;
                    }
            }
        }
        #endregion

        /// <summary>
        /// Lists every InsertPoint value in declaration order, for binding to list controls.
        /// </summary>
        public static BindingList<InsertPoint> findBindingList()
        {
            var bindingList = new BindingList<InsertPoint>();
            foreach (InsertPoint aLignment in Enum.GetValues(typeof(InsertPoint)).Cast<InsertPoint>())
                bindingList.Add(aLignment);
            return bindingList;
        }
    }
}
