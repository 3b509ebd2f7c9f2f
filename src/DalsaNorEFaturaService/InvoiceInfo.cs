namespace AccountApplication.DalsaNorEFaturaService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class InvoiceInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Guid uUIDField;
        
        private System.Nullable<System.Guid> envelopeIdField;
        
        private string idField;
        
        private System.Nullable<System.DateTime> invoiceDateField;
        
        private int statusField;
        
        private int typeField;
        
        private System.Nullable<int> tipTypeField;
        
        private string targetTitleField;
        
        private string targetVknTcknField;
        
        private string targetAliasField;
        
        private int envelopeStatusField;
        
        private int envelopeSummaryStatusField;
        
        private string messsageField;
        
        private System.DateTime createdDateField;
        
        private bool isArchivedField;
        
        private decimal totalAmountField;
        
        private decimal payableAmountField;
        
        private string currencyField;
        
        private System.Nullable<decimal> taxTotalField;
        
        private string localReferenceIdField;
        
        private System.Nullable<int> appTypeField;
        
        private System.Nullable<bool> isReadField;
        
        private EArsivInvoiceInfo eArsivInvoiceInfoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.Guid UUID {
            get {
                return this.uUIDField;
            }
            set {
                this.uUIDField = value;
                this.RaisePropertyChanged("UUID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public System.Nullable<System.Guid> EnvelopeId {
            get {
                return this.envelopeIdField;
            }
            set {
                this.envelopeIdField = value;
                this.RaisePropertyChanged("EnvelopeId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("Id");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public System.Nullable<System.DateTime> InvoiceDate {
            get {
                return this.invoiceDateField;
            }
            set {
                this.invoiceDateField = value;
                this.RaisePropertyChanged("InvoiceDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("Status");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("Type");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public System.Nullable<int> TipType {
            get {
                return this.tipTypeField;
            }
            set {
                this.tipTypeField = value;
                this.RaisePropertyChanged("TipType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string TargetTitle {
            get {
                return this.targetTitleField;
            }
            set {
                this.targetTitleField = value;
                this.RaisePropertyChanged("TargetTitle");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string TargetVknTckn {
            get {
                return this.targetVknTcknField;
            }
            set {
                this.targetVknTcknField = value;
                this.RaisePropertyChanged("TargetVknTckn");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string TargetAlias {
            get {
                return this.targetAliasField;
            }
            set {
                this.targetAliasField = value;
                this.RaisePropertyChanged("TargetAlias");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public int EnvelopeStatus {
            get {
                return this.envelopeStatusField;
            }
            set {
                this.envelopeStatusField = value;
                this.RaisePropertyChanged("EnvelopeStatus");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public int EnvelopeSummaryStatus {
            get {
                return this.envelopeSummaryStatusField;
            }
            set {
                this.envelopeSummaryStatusField = value;
                this.RaisePropertyChanged("EnvelopeSummaryStatus");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string Messsage {
            get {
                return this.messsageField;
            }
            set {
                this.messsageField = value;
                this.RaisePropertyChanged("Messsage");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public System.DateTime CreatedDate {
            get {
                return this.createdDateField;
            }
            set {
                this.createdDateField = value;
                this.RaisePropertyChanged("CreatedDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public bool IsArchived {
            get {
                return this.isArchivedField;
            }
            set {
                this.isArchivedField = value;
                this.RaisePropertyChanged("IsArchived");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public decimal TotalAmount {
            get {
                return this.totalAmountField;
            }
            set {
                this.totalAmountField = value;
                this.RaisePropertyChanged("TotalAmount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public decimal PayableAmount {
            get {
                return this.payableAmountField;
            }
            set {
                this.payableAmountField = value;
                this.RaisePropertyChanged("PayableAmount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string Currency {
            get {
                return this.currencyField;
            }
            set {
                this.currencyField = value;
                this.RaisePropertyChanged("Currency");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=18)]
        public System.Nullable<decimal> TaxTotal {
            get {
                return this.taxTotalField;
            }
            set {
                this.taxTotalField = value;
                this.RaisePropertyChanged("TaxTotal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string LocalReferenceId {
            get {
                return this.localReferenceIdField;
            }
            set {
                this.localReferenceIdField = value;
                this.RaisePropertyChanged("LocalReferenceId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=20)]
        public System.Nullable<int> AppType {
            get {
                return this.appTypeField;
            }
            set {
                this.appTypeField = value;
                this.RaisePropertyChanged("AppType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=21)]
        public System.Nullable<bool> IsRead {
            get {
                return this.isReadField;
            }
            set {
                this.isReadField = value;
                this.RaisePropertyChanged("IsRead");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=22)]
        public EArsivInvoiceInfo EArsivInvoiceInfo {
            get {
                return this.eArsivInvoiceInfoField;
            }
            set {
                this.eArsivInvoiceInfoField = value;
                this.RaisePropertyChanged("EArsivInvoiceInfo");
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
