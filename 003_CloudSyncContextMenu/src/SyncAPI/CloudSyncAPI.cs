using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace CloudSyncContextMenu.SyncAPI
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.cloudsync.example/")]
    public enum ApplicationType {
        
        /// <remarks/>
        Desktop=0,
        
        /// <remarks/>
        CloudSync=1,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.cloudsync.example/")]
    public enum AppPlatformType {
        
        /// <remarks/>
        Windows=0,
        
        /// <remarks/>
        OSX=1,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.cloudsync.example/")]
    public enum ProcessorArchitectureType {
        
        /// <remarks/>
        x64,
        
        /// <remarks/>
        x86,
    }    
}
