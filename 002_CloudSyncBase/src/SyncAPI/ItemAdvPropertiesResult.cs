using CloudSync.CloudSync_SyncAPI;
using System;
using System.Timers;
using System.Windows;
using RegistryManager = CloudSyncBase.RegistryHelper;

namespace CloudSync.CloudSync_SyncAPI
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://api.syncvault.example/")]
    public class ItemAdvPropertiesResult : CloudSync.CloudSync_SyncAPI.ItemPropertiesResult
    {
        private string vC_CommentsField;
        private string vC_CheckoutCommentsField;
        private string vC_CheckoutStatusDateField;
        private string vC_CheckoutStatusByNameField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string VC_Comments
        {
            get
            {
                return this.vC_CommentsField;
            }
            set
            {
                this.vC_CommentsField = value;
                this.RaisePropertyChanged("VC_Comments");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string VC_CheckoutComments
        {
            get
            {
                return this.vC_CheckoutCommentsField;
            }
            set
            {
                this.vC_CheckoutCommentsField = value;
                this.RaisePropertyChanged("VC_CheckoutComments");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string VC_CheckoutStatusDate
        {
            get
            {
                return this.vC_CheckoutStatusDateField;
            }
            set
            {
                this.vC_CheckoutStatusDateField = value;
                this.RaisePropertyChanged("VC_CheckoutStatusDate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string VC_CheckoutStatusByName
        {
            get
            {
                return this.vC_CheckoutStatusByNameField;
            }
            set
            {
                this.vC_CheckoutStatusByNameField = value;
                this.RaisePropertyChanged("VC_CheckoutStatusByName");
            }
        }

        public ItemAdvPropertiesResult()
        {
        }
    }
}
