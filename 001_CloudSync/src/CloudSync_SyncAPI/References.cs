namespace CloudSync.CloudSync_SyncAPI {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.renvatia.com/")]
    public enum AppPlatformType {
        
        /// <remarks/>
        Windows,
        
        /// <remarks/>
        OSX,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.renvatia.com/")]
    public enum ApplicationType {
        
        /// <remarks/>
        Desktop,
        
        /// <remarks/>
        CloudSync,
        
        /// <remarks/>
        OnPremise,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.renvatia.com/")]
    public enum ProcessorArchitectureType {
        
        /// <remarks/>
        x64,
        
        /// <remarks/>
        x86,
    }
}
