using System;
using System.Xml.Serialization;
using System.Xml;
using System.Diagnostics;
using Newtonsoft.Json;
namespace ZenviNia.Structure.SAP.LibrarySection
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.csiamerica.com")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.csiamerica.com", IsNullable=false)]
    public class CONTROL
    {
        private string fILE_IDField;
        
        private string vERSIONField;
        
        private string dESCRIPTIONField;
        
        private string lENGTH_UNITSField;
        
        private string fORCE_UNITSField;
        
        public string FILE_ID
        {
            get
            {
                return this.fILE_IDField;
            }
            set
            {
                this.fILE_IDField = value;
            }
        }
        
        public string VERSION
        {
            get
            {
                return this.vERSIONField;
            }
            set
            {
                this.vERSIONField = value;
            }
        }
        
        public string DESCRIPTION
        {
            get
            {
                return this.dESCRIPTIONField;
            }
            set
            {
                this.dESCRIPTIONField = value;
            }
        }
        
        public string LENGTH_UNITS
        {
            get
            {
                return this.lENGTH_UNITSField;
            }
            set
            {
                this.lENGTH_UNITSField = value;
            }
        }
        
        public string FORCE_UNITS
        {
            get
            {
                return this.fORCE_UNITSField;
            }
            set
            {
                this.fORCE_UNITSField = value;
            }
        }
        
        public SAPLibrarySections convertCollection()
        {
            SAPLibrarySections result = new SAPLibrarySections(SAPLibrarySections.Nature.standard);
            return result;
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.csiamerica.com")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.csiamerica.com", IsNullable=false)]
    public class REBAR_SET
    {
        private string lABELField;
        
        public string LABEL
        {
            get
            {
                return this.lABELField;
            }
            set
            {
                this.lABELField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.csiamerica.com")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.csiamerica.com", IsNullable=false)]
    public class SECTION_MATERIAL
    {
        private string aLUMINUM_CHANNEL_MATERIALField;
        
        private string aLUMINUM_I_SECTION_MATERIALField;
        
        private string cOLDFORMED_C_SECTION_MATERIALField;
        
        private string cOLDFORMED_HAT_MATERIALField;
        
        private string cOLDFORMED_Z_SECTION_MATERIALField;
        
        private string cONCRETE_CIRCLE_MATERIALField;
        
        private string cONCRETE_CIRCLE_LONGITUDINAL_REBAR_MATERIALField;
        
        private string cONCRETE_CIRCLE_CONFINEMENT_REBAR_MATERIALField;
        
        private string cONCRETE_L_SECTION_MATERIALField;
        
        private string cONCRETE_RECTANGLE_MATERIALField;
        
        private string cONCRETE_RECTANGLE_LONGITUDINAL_REBAR_MATERIALField;
        
        private string cONCRETE_RECTANGLE_CONFINEMENT_REBAR_MATERIALField;
        
        private string cONCRETE_TEE_MATERIALField;
        
        private string cONCRETE_TRAPEZOID_MATERIALField;
        
        private string sTEEL_ANGLE_MATERIALField;
        
        private string sTEEL_BOX_MATERIALField;
        
        private string sTEEL_BOX_FILL_MATERIALField;
        
        private string sTEEL_CHANNEL_MATERIALField;
        
        private string sTEEL_DOUBLE_ANGLE_MATERIALField;
        
        private string sTEEL_DOUBLE_CHANNEL_MATERIALField;
        
        private string sTEEL_I_SECTION_MATERIALField;
        
        private string sTEEL_PIPE_MATERIALField;
        
        private string sTEEL_PIPE_FILL_MATERIALField;
        
        private string sTEEL_TEE_MATERIALField;
        
        private string jOIST_MATERIALField;
        
        private string gENERAL_MATERIALField;
        
        private string bUCKLING_RESTRAINED_BRACE_MATERIALField;
        
        private string cOREBRACE_BRB_MATERIALField;
        
        public string ALUMINUM_CHANNEL_MATERIAL
        {
            get
            {
                return this.aLUMINUM_CHANNEL_MATERIALField;
            }
            set
            {
                this.aLUMINUM_CHANNEL_MATERIALField = value;
            }
        }
        
        public string ALUMINUM_I_SECTION_MATERIAL
        {
            get
            {
                return this.aLUMINUM_I_SECTION_MATERIALField;
            }
            set
            {
                this.aLUMINUM_I_SECTION_MATERIALField = value;
            }
        }
        
        public string COLDFORMED_C_SECTION_MATERIAL
        {
            get
            {
                return this.cOLDFORMED_C_SECTION_MATERIALField;
            }
            set
            {
                this.cOLDFORMED_C_SECTION_MATERIALField = value;
            }
        }
        
        public string COLDFORMED_HAT_MATERIAL
        {
            get
            {
                return this.cOLDFORMED_HAT_MATERIALField;
            }
            set
            {
                this.cOLDFORMED_HAT_MATERIALField = value;
            }
        }
        
        public string COLDFORMED_Z_SECTION_MATERIAL
        {
            get
            {
                return this.cOLDFORMED_Z_SECTION_MATERIALField;
            }
            set
            {
                this.cOLDFORMED_Z_SECTION_MATERIALField = value;
            }
        }
        
        public string CONCRETE_CIRCLE_MATERIAL
        {
            get
            {
                return this.cONCRETE_CIRCLE_MATERIALField;
            }
            set
            {
                this.cONCRETE_CIRCLE_MATERIALField = value;
            }
        }
        
        public string CONCRETE_CIRCLE_LONGITUDINAL_REBAR_MATERIAL
        {
            get
            {
                return this.cONCRETE_CIRCLE_LONGITUDINAL_REBAR_MATERIALField;
            }
            set
            {
                this.cONCRETE_CIRCLE_LONGITUDINAL_REBAR_MATERIALField = value;
            }
        }
        
        public string CONCRETE_CIRCLE_CONFINEMENT_REBAR_MATERIAL
        {
            get
            {
                return this.cONCRETE_CIRCLE_CONFINEMENT_REBAR_MATERIALField;
            }
            set
            {
                this.cONCRETE_CIRCLE_CONFINEMENT_REBAR_MATERIALField = value;
            }
        }
        
        public string CONCRETE_L_SECTION_MATERIAL
        {
            get
            {
                return this.cONCRETE_L_SECTION_MATERIALField;
            }
            set
            {
                this.cONCRETE_L_SECTION_MATERIALField = value;
            }
        }
        
        public string CONCRETE_RECTANGLE_MATERIAL
        {
            get
            {
                return this.cONCRETE_RECTANGLE_MATERIALField;
            }
            set
            {
                this.cONCRETE_RECTANGLE_MATERIALField = value;
            }
        }
        
        public string CONCRETE_RECTANGLE_LONGITUDINAL_REBAR_MATERIAL
        {
            get
            {
                return this.cONCRETE_RECTANGLE_LONGITUDINAL_REBAR_MATERIALField;
            }
            set
            {
                this.cONCRETE_RECTANGLE_LONGITUDINAL_REBAR_MATERIALField = value;
            }
        }
        
        public string CONCRETE_RECTANGLE_CONFINEMENT_REBAR_MATERIAL
        {
            get
            {
                return this.cONCRETE_RECTANGLE_CONFINEMENT_REBAR_MATERIALField;
            }
            set
            {
                this.cONCRETE_RECTANGLE_CONFINEMENT_REBAR_MATERIALField = value;
            }
        }
        
        public string CONCRETE_TEE_MATERIAL
        {
            get
            {
                return this.cONCRETE_TEE_MATERIALField;
            }
            set
            {
                this.cONCRETE_TEE_MATERIALField = value;
            }
        }
        
        public string CONCRETE_TRAPEZOID_MATERIAL
        {
            get
            {
                return this.cONCRETE_TRAPEZOID_MATERIALField;
            }
            set
            {
                this.cONCRETE_TRAPEZOID_MATERIALField = value;
            }
        }
        
        public string STEEL_ANGLE_MATERIAL
        {
            get
            {
                return this.sTEEL_ANGLE_MATERIALField;
            }
            set
            {
                this.sTEEL_ANGLE_MATERIALField = value;
            }
        }
        
        public string STEEL_BOX_MATERIAL
        {
            get
            {
                return this.sTEEL_BOX_MATERIALField;
            }
            set
            {
                this.sTEEL_BOX_MATERIALField = value;
            }
        }
        
        public string STEEL_BOX_FILL_MATERIAL
        {
            get
            {
                return this.sTEEL_BOX_FILL_MATERIALField;
            }
            set
            {
                this.sTEEL_BOX_FILL_MATERIALField = value;
            }
        }
        
        public string STEEL_CHANNEL_MATERIAL
        {
            get
            {
                return this.sTEEL_CHANNEL_MATERIALField;
            }
            set
            {
                this.sTEEL_CHANNEL_MATERIALField = value;
            }
        }
        
        public string STEEL_DOUBLE_ANGLE_MATERIAL
        {
            get
            {
                return this.sTEEL_DOUBLE_ANGLE_MATERIALField;
            }
            set
            {
                this.sTEEL_DOUBLE_ANGLE_MATERIALField = value;
            }
        }
        
        public string STEEL_DOUBLE_CHANNEL_MATERIAL
        {
            get
            {
                return this.sTEEL_DOUBLE_CHANNEL_MATERIALField;
            }
            set
            {
                this.sTEEL_DOUBLE_CHANNEL_MATERIALField = value;
            }
        }
        
        public string STEEL_I_SECTION_MATERIAL
        {
            get
            {
                return this.sTEEL_I_SECTION_MATERIALField;
            }
            set
            {
                this.sTEEL_I_SECTION_MATERIALField = value;
            }
        }
        
        public string STEEL_PIPE_MATERIAL
        {
            get
            {
                return this.sTEEL_PIPE_MATERIALField;
            }
            set
            {
                this.sTEEL_PIPE_MATERIALField = value;
            }
        }
        
        public string STEEL_PIPE_FILL_MATERIAL
        {
            get
            {
                return this.sTEEL_PIPE_FILL_MATERIALField;
            }
            set
            {
                this.sTEEL_PIPE_FILL_MATERIALField = value;
            }
        }
        
        public string STEEL_TEE_MATERIAL
        {
            get
            {
                return this.sTEEL_TEE_MATERIALField;
            }
            set
            {
                this.sTEEL_TEE_MATERIALField = value;
            }
        }
        
        public string JOIST_MATERIAL
        {
            get
            {
                return this.jOIST_MATERIALField;
            }
            set
            {
                this.jOIST_MATERIALField = value;
            }
        }
        
        public string GENERAL_MATERIAL
        {
            get
            {
                return this.gENERAL_MATERIALField;
            }
            set
            {
                this.gENERAL_MATERIALField = value;
            }
        }

        public string BUCKLING_RESTRAINED_BRACE_MATERIAL
        {
            get
            {
                return this.bUCKLING_RESTRAINED_BRACE_MATERIALField;
            }
            set
            {
                this.bUCKLING_RESTRAINED_BRACE_MATERIALField = value;
            }
        }
        
        public string COREBRACE_BRB_MATERIAL
        {
            get
            {
                return this.cOREBRACE_BRB_MATERIALField;
            }
            set
            {
                this.cOREBRACE_BRB_MATERIALField = value;
            }
        }
    }
}
