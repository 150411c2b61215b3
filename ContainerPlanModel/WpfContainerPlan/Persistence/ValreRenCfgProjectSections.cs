namespace WpfContainerPlan.Persistence {
    using System.Xml.Serialization;

    // The sections of the project configuration that ValreRenCfg.generated.cs names but does not
    // hold: only the parts the import reads carry members, the other sections are read past.

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    public class ValreRenCfgProjectProjectControl {
        
        /// <remarks/>
        public ValreRenCfgProjectProjectControlProjectdata projectdata;
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    public class ValreRenCfgProjectProjectControlProjectdata {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string projectinfoname;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string projectinfonumber;
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    public class ValreRenCfgProjectProjectProduction {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    public class ValreRenCfgProjectDocumentation {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    public class ValreRenCfgProjectConfiguration {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    public class ValreRenCfgProjectInstallation {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    public class ValreRenCfgProjectBayToolBaydataTerminaloverviewsTerminaloverviewTerminaloverviewitemsTerminaloverviewitem {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bayplanid;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string xposition;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string yposition;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string angle;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string scalepercent;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string taborder;
    }
}
