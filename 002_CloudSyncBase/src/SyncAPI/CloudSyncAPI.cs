using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace CloudSync.CloudSync_SyncAPI
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public enum ApplicationType {
        
        /// <remarks/>
        Desktop=0,
        
        /// <remarks/>
        CloudSync=1,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public enum AppPlatformType {
        
        /// <remarks/>
        Windows=0,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("OSX")]
        Mac=1,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.syncvault.example/")]
    public enum ProcessorArchitectureType {
        
        /// <remarks/>
        x64,
        
        /// <remarks/>
        x86,
    }    
}
