/*
 * Holds a server change-list reply for data-contract serialization. Each private field backs one
 * DataMember property. Each setter stores the value and raises a property-change notification only
 * when the new value differs from the stored one. Strings and arrays are compared by reference,
 * while the date, double and bool are compared with Equals. The OptionalField marks let serialized
 * data that lacks a field still be read, and that field then keeps its default.
 */
namespace CloudSync.CloudSync_SyncAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <summary>
    /// The change list members of ChangeListResult: the folders and files changed on the server since the
    /// device last synced, when that pass ended, the server's clock offset and whether sync folder headers changed.
    /// </summary>
    public partial class ChangeListResult {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;
        
        /// <summary>
        /// When the reply has no end date, this stays at DateTime's default, which is
        /// DateTime.MinValue.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime SyncEndDateField;
        
        /// <summary>
        /// Because double.Equals treats NaN as equal to NaN, assigning NaN a second time raises no
        /// notification.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double OffsetDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HeaderChangedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ChangeItem[] ChangedFolderListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ChangeFileItem[] ChangedFileListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                // ReferenceEquals treats two separate strings with the same text as different, so
                // assigning an equal but distinct string still notifies.
                if ((object.ReferenceEquals(this.ErrorMessageField, value) != true)) {
                    this.ErrorMessageField = value;
                    this.RaisePropertyChanged("ErrorMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime SyncEndDate {
            get {
                return this.SyncEndDateField;
            }
            set {
                // DateTime.Equals compares only ticks and ignores Kind, so a Utc value and a Local
                // value with the same ticks count as unchanged and raise no notification.
                if ((this.SyncEndDateField.Equals(value) != true)) {
                    this.SyncEndDateField = value;
                    this.RaisePropertyChanged("SyncEndDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double OffsetDate {
            get {
                return this.OffsetDateField;
            }
            set {
                if ((this.OffsetDateField.Equals(value) != true)) {
                    this.OffsetDateField = value;
                    this.RaisePropertyChanged("OffsetDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HeaderChanged {
            get {
                return this.HeaderChangedField;
            }
            set {
                if ((this.HeaderChangedField.Equals(value) != true)) {
                    this.HeaderChangedField = value;
                    this.RaisePropertyChanged("HeaderChanged");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ChangeItem[] ChangedFolderList {
            get {
                return this.ChangedFolderListField;
            }
            set {
                // Only replacing the array counts as a change; changing elements inside the
                // current array raises nothing.
                if ((object.ReferenceEquals(this.ChangedFolderListField, value) != true)) {
                    this.ChangedFolderListField = value;
                    this.RaisePropertyChanged("ChangedFolderList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ChangeFileItem[] ChangedFileList {
            get {
                return this.ChangedFileListField;
            }
            set {
                // As with the folder list, a new array holding the same items still notifies,
                // because only the reference is compared.
                if ((object.ReferenceEquals(this.ChangedFileListField, value) != true)) {
                    this.ChangedFileListField = value;
                    this.RaisePropertyChanged("ChangedFileList");
                }
            }
        }
    }
}
