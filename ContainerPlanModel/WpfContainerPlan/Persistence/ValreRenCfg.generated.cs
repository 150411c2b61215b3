namespace WpfContainerPlan.Persistence {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="RCC", IsNullable=false)]
    public class ValreRenCfgProject {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BayTool", typeof(ValreRenCfgProjectBayTool))]
        [System.Xml.Serialization.XmlElementAttribute("ProjectProduction", typeof(ValreRenCfgProjectProjectProduction))]
        [System.Xml.Serialization.XmlElementAttribute("productionparameters", typeof(productionparameters))]
        [System.Xml.Serialization.XmlElementAttribute("Documentation", typeof(ValreRenCfgProjectDocumentation))]
        [System.Xml.Serialization.XmlElementAttribute("Configuration", typeof(ValreRenCfgProjectConfiguration))]
        [System.Xml.Serialization.XmlElementAttribute("Installation", typeof(ValreRenCfgProjectInstallation))]
        [System.Xml.Serialization.XmlElementAttribute("ProjectControl", typeof(ValreRenCfgProjectProjectControl))]
        [System.Xml.Serialization.XmlElementAttribute("status", typeof(status))]
        public object[] Items;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="RCC", IsNullable=false)]
    public class status {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string newbayplanstatus;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string newterminalstatus;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string newareastatus;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string newstackstatus;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string newoverviewstatus;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string configsystem;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string configserver;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string configrmm;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string configrcclient;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string configts;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string configrdc;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string configweb;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string configtif;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string configrs2lan;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string installcfgstatus;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string doccfgstatus;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="RCC", IsNullable=false)]
    public class productionparameters {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string reffile;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string posfile;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string tovfile;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bapliefile;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string iolistinput;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string iolistoutput;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string iofmulistinput;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bindeffolder;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bindefoptfolder;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string binspecfolder;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pcgenfolder;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string installoutput;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    public class ValreRenCfgProjectBayTool {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("baydata")]
        public ValreRenCfgProjectBayToolBaydata[] baydata;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    public class ValreRenCfgProjectBayToolBaydata {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("status")]
        public status[] status;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("productionparameters")]
        public productionparameters[] productionparameters;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("area", IsNullable=false)]
        public ValreRenCfgProjectBayToolBaydataAreasArea[] areas;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("terminalformat")]
        public ValreRenCfgProjectBayToolBaydataTerminalformat[] terminalformat;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("bayplan", IsNullable=false)]
        public ValreRenCfgProjectBayToolBaydataBayplansBayplan[] bayplans;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("terminaloverview", IsNullable=false)]
        public ValreRenCfgProjectBayToolBaydataTerminaloverviewsTerminaloverview[] terminaloverviews;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string projecttype;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    public class ValreRenCfgProjectBayToolBaydataAreasArea {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string areaid;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string areaname;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    public class ValreRenCfgProjectBayToolBaydataTerminalformat {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string delimiter1;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string delimiter2;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string delimiter3;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string formatfield1;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string formatfield2;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string formatfield3;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string formatfield4;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string formatzerosinrow;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string formatzerosintier;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string formatmaxrowlength;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string formatmaxtierlength;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    public class ValreRenCfgProjectBayToolBaydataBayplansBayplan {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("bay", IsNullable=false)]
        public ValreRenCfgProjectBayToolBaydataBayplansBayplanBaysBay[] bays;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cargoholds;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bayplanid;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bayplantype;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bayplanpresentation;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string areaid;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string first40foot;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string defrowsondeck;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string defrowsinhold;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string deftiersondeck;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string deftiersinhold;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    public class ValreRenCfgProjectBayToolBaydataBayplansBayplanBaysBay {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("baydescriptions")]
        public ValreRenCfgProjectBayToolBaydataBayplansBayplanBaysBayBaydescriptions[] baydescriptions;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("container", IsNullable=false)]
        public ValreRenCfgProjectBayToolBaydataBayplansBayplanBaysBayContainersContainer[] containers;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string isobayname;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string isobaynumber;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string cargoholdnumber;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string customname;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string customnumber;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string baytype;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string visible;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string rowsondeck;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string rowsinhold;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string tiersondeck;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string tiersinhold;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    public class ValreRenCfgProjectBayToolBaydataBayplansBayplanBaysBayBaydescriptions {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string rowsondeckdescription;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string rowsinholddescription;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string tiersondeckdescription;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string tiersinholddescription;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    public class ValreRenCfgProjectBayToolBaydataBayplansBayplanBaysBayContainersContainer {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string selected;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bay;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string row;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string tier;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="RCC")]
    public class ValreRenCfgProjectBayToolBaydataTerminaloverviewsTerminaloverview {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("terminaloverviewitem", IsNullable=false)]
        public ValreRenCfgProjectBayToolBaydataTerminaloverviewsTerminaloverviewTerminaloverviewitemsTerminaloverviewitem[] terminaloverviewitems;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string overviewid;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string overviewname;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string resolution;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string picturepath;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string defaultitemwidth;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string defaultitemheight;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string adjusttopicture;
    }
}
