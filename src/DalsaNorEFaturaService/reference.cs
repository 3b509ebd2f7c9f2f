namespace AccountApplication.DalsaNorEFaturaService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class StatusResponseList : Response {
        
        private StatusResponse[] resultField;
        
        [System.Xml.Serialization.XmlElementAttribute("Result", Order=0)]
        public StatusResponse[] Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
                this.RaisePropertyChanged("Result");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class InvoicePreviewResponse : Response {
        
        private ViewResult resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ViewResult Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
                this.RaisePropertyChanged("Result");
            }
        }
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AllUserWithAliasses))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InvoiceInfoList))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class PagedResponse : Response {
        
        private int pageIndexField;
        
        private int pageSizeField;
        
        private int totalCountField;
        
        private int totalPagesField;
        
        private bool hasNextPageField;
        
        private bool hasPreviousPageField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PageIndex {
            get {
                return this.pageIndexField;
            }
            set {
                this.pageIndexField = value;
                this.RaisePropertyChanged("PageIndex");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PageSize {
            get {
                return this.pageSizeField;
            }
            set {
                this.pageSizeField = value;
                this.RaisePropertyChanged("PageSize");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int TotalCount {
            get {
                return this.totalCountField;
            }
            set {
                this.totalCountField = value;
                this.RaisePropertyChanged("TotalCount");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int TotalPages {
            get {
                return this.totalPagesField;
            }
            set {
                this.totalPagesField = value;
                this.RaisePropertyChanged("TotalPages");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool HasNextPage {
            get {
                return this.hasNextPageField;
            }
            set {
                this.hasNextPageField = value;
                this.RaisePropertyChanged("HasNextPage");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool HasPreviousPage {
            get {
                return this.hasPreviousPageField;
            }
            set {
                this.hasPreviousPageField = value;
                this.RaisePropertyChanged("HasPreviousPage");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class AllUserWithAliasses : PagedResponse {
        
        private GibUserWithAlias[] resultField;
        
        [System.Xml.Serialization.XmlElementAttribute("Result", Order=0)]
        public GibUserWithAlias[] Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
                this.RaisePropertyChanged("Result");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class InvoiceInfoList : PagedResponse {
        
        private InvoiceInfo[] resultField;
        
        [System.Xml.Serialization.XmlElementAttribute("Result", Order=0)]
        public InvoiceInfo[] Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
                this.RaisePropertyChanged("Result");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class FileResponse : Response {
        
        private string fileNameField;
        
        private byte[] fileSourceField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
                this.RaisePropertyChanged("FileName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", Order=1)]
        public byte[] FileSource {
            get {
                return this.fileSourceField;
            }
            set {
                this.fileSourceField = value;
                this.RaisePropertyChanged("FileSource");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class InvoiceResponse : Response {
        
        private InvoiceModel invoiceModelField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public InvoiceModel InvoiceModel {
            get {
                return this.invoiceModelField;
            }
            set {
                this.invoiceModelField = value;
                this.RaisePropertyChanged("InvoiceModel");
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class EFaturaServiceClient : System.ServiceModel.ClientBase<IEFaturaService>, IEFaturaService {

        public EFaturaServiceClient() {
        }
        
        public EFaturaServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public EFaturaServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EFaturaServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EFaturaServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Response Test() {
            return base.Channel.Test();
        }
        
        public System.Threading.Tasks.Task<Response> TestAsync() {
            return base.Channel.TestAsync();
        }
        
        public InvoiceResponse GetInboxInvoice(string invoiceId) {
            return base.Channel.GetInboxInvoice(invoiceId);
        }
        
        public System.Threading.Tasks.Task<InvoiceResponse> GetInboxInvoiceAsync(string invoiceId) {
            return base.Channel.GetInboxInvoiceAsync(invoiceId);
        }
        
        public FileResponse GetInboxInvoiceFile(string invoiceId) {
            return base.Channel.GetInboxInvoiceFile(invoiceId);
        }
        
        public System.Threading.Tasks.Task<FileResponse> GetInboxInvoiceFileAsync(string invoiceId) {
            return base.Channel.GetInboxInvoiceFileAsync(invoiceId);
        }
        
        public FileResponse GetInboxInvoicePdf(string invoiceId) {
            return base.Channel.GetInboxInvoicePdf(invoiceId);
        }
        
        public System.Threading.Tasks.Task<FileResponse> GetInboxInvoicePdfAsync(string invoiceId) {
            return base.Channel.GetInboxInvoicePdfAsync(invoiceId);
        }
        
        public InvoiceInfoList GetInboxList(InboxInvoiceQueryModel query) {
            return base.Channel.GetInboxList(query);
        }
        
        public System.Threading.Tasks.Task<InvoiceInfoList> GetInboxListAsync(InboxInvoiceQueryModel query) {
            return base.Channel.GetInboxListAsync(query);
        }
        
        public InvoicePreviewResponse GetInboxInvoicePreview(string invoiceId) {
            return base.Channel.GetInboxInvoicePreview(invoiceId);
        }
        
        public System.Threading.Tasks.Task<InvoicePreviewResponse> GetInboxInvoicePreviewAsync(string invoiceId) {
            return base.Channel.GetInboxInvoicePreviewAsync(invoiceId);
        }
        
        public StatusResponseList GetInboxInvoiceStatus(string[] InvoiceIds) {
            return base.Channel.GetInboxInvoiceStatus(InvoiceIds);
        }
        
        public System.Threading.Tasks.Task<StatusResponseList> GetInboxInvoiceStatusAsync(string[] InvoiceIds) {
            return base.Channel.GetInboxInvoiceStatusAsync(InvoiceIds);
        }
        
        public FlagResponseList InboxInvoiceMarkAsRead(InboxInvoiceReadModel[] invoices) {
            return base.Channel.InboxInvoiceMarkAsRead(invoices);
        }
        
        public System.Threading.Tasks.Task<FlagResponseList> InboxInvoiceMarkAsReadAsync(InboxInvoiceReadModel[] invoices) {
            return base.Channel.InboxInvoiceMarkAsReadAsync(invoices);
        }
        
        public FlagResponseList InboxInvoiceChangeArchiveStatus(InvoiceArchiveModel[] invoices) {
            return base.Channel.InboxInvoiceChangeArchiveStatus(invoices);
        }
        
        public System.Threading.Tasks.Task<FlagResponseList> InboxInvoiceChangeArchiveStatusAsync(InvoiceArchiveModel[] invoices) {
            return base.Channel.InboxInvoiceChangeArchiveStatusAsync(invoices);
        }
        
        public InvoiceResponse GetOutboxInvoice(string invoiceId) {
            return base.Channel.GetOutboxInvoice(invoiceId);
        }
        
        public System.Threading.Tasks.Task<InvoiceResponse> GetOutboxInvoiceAsync(string invoiceId) {
            return base.Channel.GetOutboxInvoiceAsync(invoiceId);
        }
        
        public FileResponse GetOutboxInvoiceFile(string invoiceId) {
            return base.Channel.GetOutboxInvoiceFile(invoiceId);
        }
        
        public System.Threading.Tasks.Task<FileResponse> GetOutboxInvoiceFileAsync(string invoiceId) {
            return base.Channel.GetOutboxInvoiceFileAsync(invoiceId);
        }
        
        public FileResponse GetOutboxInvoicePdf(string invoiceId) {
            return base.Channel.GetOutboxInvoicePdf(invoiceId);
        }
        
        public System.Threading.Tasks.Task<FileResponse> GetOutboxInvoicePdfAsync(string invoiceId) {
            return base.Channel.GetOutboxInvoicePdfAsync(invoiceId);
        }
        
        public InvoiceInfoList GetOutboxList(OutboxInvoiceQueryModel query) {
            return base.Channel.GetOutboxList(query);
        }
        
        public System.Threading.Tasks.Task<InvoiceInfoList> GetOutboxListAsync(OutboxInvoiceQueryModel query) {
            return base.Channel.GetOutboxListAsync(query);
        }
        
        public InvoicePreviewResponse GetOutboxInvoicePreview(string invoiceId) {
            return base.Channel.GetOutboxInvoicePreview(invoiceId);
        }
        
        public System.Threading.Tasks.Task<InvoicePreviewResponse> GetOutboxInvoicePreviewAsync(string invoiceId) {
            return base.Channel.GetOutboxInvoicePreviewAsync(invoiceId);
        }
        
        public StatusResponseList GetOutboxInvoiceStatus(string[] InvoiceIds) {
            return base.Channel.GetOutboxInvoiceStatus(InvoiceIds);
        }
        
        public System.Threading.Tasks.Task<StatusResponseList> GetOutboxInvoiceStatusAsync(string[] InvoiceIds) {
            return base.Channel.GetOutboxInvoiceStatusAsync(InvoiceIds);
        }
        
        public FlagResponseList OutboxInvoiceChangeArchiveStatus(InvoiceArchiveModel[] invoices) {
            return base.Channel.OutboxInvoiceChangeArchiveStatus(invoices);
        }
        
        public System.Threading.Tasks.Task<FlagResponseList> OutboxInvoiceChangeArchiveStatusAsync(InvoiceArchiveModel[] invoices) {
            return base.Channel.OutboxInvoiceChangeArchiveStatusAsync(invoices);
        }
        
        public FlagResponseList SendDocumentResponse(DocumentResponseInfo[] responses) {
            return base.Channel.SendDocumentResponse(responses);
        }
        
        public System.Threading.Tasks.Task<FlagResponseList> SendDocumentResponseAsync(DocumentResponseInfo[] responses) {
            return base.Channel.SendDocumentResponseAsync(responses);
        }
        
        public DocumentPreviewResponse GetDocumentResponsePreview(string invoiceId) {
            return base.Channel.GetDocumentResponsePreview(invoiceId);
        }
        
        public System.Threading.Tasks.Task<DocumentPreviewResponse> GetDocumentResponsePreviewAsync(string invoiceId) {
            return base.Channel.GetDocumentResponsePreviewAsync(invoiceId);
        }
        
        public StatusResponseList GetDocumentResponseStatus(string[] InvoiceIds) {
            return base.Channel.GetDocumentResponseStatus(InvoiceIds);
        }
        
        public System.Threading.Tasks.Task<StatusResponseList> GetDocumentResponseStatusAsync(string[] InvoiceIds) {
            return base.Channel.GetDocumentResponseStatusAsync(InvoiceIds);
        }
        
        public SendInvoiceResponseList SendInvoice(InvoiceModel[] invoices) {
            return base.Channel.SendInvoice(invoices);
        }
        
        public System.Threading.Tasks.Task<SendInvoiceResponseList> SendInvoiceAsync(InvoiceModel[] invoices) {
            return base.Channel.SendInvoiceAsync(invoices);
        }
        
        public SendInvoiceResponseList SendInvoiceZip(InvoiceZipModel[] invoices) {
            return base.Channel.SendInvoiceZip(invoices);
        }
        
        public System.Threading.Tasks.Task<SendInvoiceResponseList> SendInvoiceZipAsync(InvoiceZipModel[] invoices) {
            return base.Channel.SendInvoiceZipAsync(invoices);
        }
        
        public SendInvoiceResponseList SaveAsDraft(InvoiceModel[] invoices) {
            return base.Channel.SaveAsDraft(invoices);
        }
        
        public System.Threading.Tasks.Task<SendInvoiceResponseList> SaveAsDraftAsync(InvoiceModel[] invoices) {
            return base.Channel.SaveAsDraftAsync(invoices);
        }
        
        public FlagResponseList SendDraft(string[] invoiceIds) {
            return base.Channel.SendDraft(invoiceIds);
        }
        
        public System.Threading.Tasks.Task<FlagResponseList> SendDraftAsync(string[] invoiceIds) {
            return base.Channel.SendDraftAsync(invoiceIds);
        }
        
        public FlagResponseList DeleteDraft(string[] invoiceIds) {
            return base.Channel.DeleteDraft(invoiceIds);
        }
        
        public System.Threading.Tasks.Task<FlagResponseList> DeleteDraftAsync(string[] invoiceIds) {
            return base.Channel.DeleteDraftAsync(invoiceIds);
        }
        
        public FlagResponseList InvoiceTakenSucceeded(string[] invoices) {
            return base.Channel.InvoiceTakenSucceeded(invoices);
        }
        
        public System.Threading.Tasks.Task<FlagResponseList> InvoiceTakenSucceededAsync(string[] invoices) {
            return base.Channel.InvoiceTakenSucceededAsync(invoices);
        }
        
        public FlagResponseList CancelEArsivInvoice(CancelEArsivModel[] invoices) {
            return base.Channel.CancelEArsivInvoice(invoices);
        }
        
        public System.Threading.Tasks.Task<FlagResponseList> CancelEArsivInvoiceAsync(CancelEArsivModel[] invoices) {
            return base.Channel.CancelEArsivInvoiceAsync(invoices);
        }
        
        public FlagResponse TryAgainSendInvoice(string invoiceId) {
            return base.Channel.TryAgainSendInvoice(invoiceId);
        }
        
        public System.Threading.Tasks.Task<FlagResponse> TryAgainSendInvoiceAsync(string invoiceId) {
            return base.Channel.TryAgainSendInvoiceAsync(invoiceId);
        }
        
        public CustomerModelResponse GetCustomerDetail() {
            return base.Channel.GetCustomerDetail();
        }
        
        public System.Threading.Tasks.Task<CustomerModelResponse> GetCustomerDetailAsync() {
            return base.Channel.GetCustomerDetailAsync();
        }
        
        public FlagResponse Validate(InvoiceValidateModel invoice) {
            return base.Channel.Validate(invoice);
        }
        
        public System.Threading.Tasks.Task<FlagResponse> ValidateAsync(InvoiceValidateModel invoice) {
            return base.Channel.ValidateAsync(invoice);
        }
        
        public FlagResponse InvoiceAddPrefix(int prefixType, string prefix, bool isDefault) {
            return base.Channel.InvoiceAddPrefix(prefixType, prefix, isDefault);
        }
        
        public System.Threading.Tasks.Task<FlagResponse> InvoiceAddPrefixAsync(int prefixType, string prefix, bool isDefault) {
            return base.Channel.InvoiceAddPrefixAsync(prefixType, prefix, isDefault);
        }
        
        public PrefixCounterResponse GetPrefixCounter(int prefixType, string prefix, int year) {
            return base.Channel.GetPrefixCounter(prefixType, prefix, year);
        }
        
        public System.Threading.Tasks.Task<PrefixCounterResponse> GetPrefixCounterAsync(int prefixType, string prefix, int year) {
            return base.Channel.GetPrefixCounterAsync(prefixType, prefix, year);
        }
        
        public FlagResponse IsUser(string vknTckn, string alias) {
            return base.Channel.IsUser(vknTckn, alias);
        }
        
        public System.Threading.Tasks.Task<FlagResponse> IsUserAsync(string vknTckn, string alias) {
            return base.Channel.IsUserAsync(vknTckn, alias);
        }
        
        public AllUserWithAliasses GetUsers(UserQueryModel query) {
            return base.Channel.GetUsers(query);
        }
        
        public System.Threading.Tasks.Task<AllUserWithAliasses> GetUsersAsync(UserQueryModel query) {
            return base.Channel.GetUsersAsync(query);
        }
        
        public UserAliasses GetUser(string VknTckn, int UserAliasType) {
            return base.Channel.GetUser(VknTckn, UserAliasType);
        }
        
        public System.Threading.Tasks.Task<UserAliasses> GetUserAsync(string VknTckn, int UserAliasType) {
            return base.Channel.GetUserAsync(VknTckn, UserAliasType);
        }
        
        public AccountApplicationResponse GetWaitingAccountApplicaions() {
            return base.Channel.GetWaitingAccountApplicaions();
        }
        
        public System.Threading.Tasks.Task<AccountApplicationResponse> GetWaitingAccountApplicaionsAsync() {
            return base.Channel.GetWaitingAccountApplicaionsAsync();
        }
        
        public EFaturaServiceFileModel GetUnSignedWaitingAccountApplicaionFile(System.Guid id) {
            return base.Channel.GetUnSignedWaitingAccountApplicaionFile(id);
        }
        
        public System.Threading.Tasks.Task<EFaturaServiceFileModel> GetUnSignedWaitingAccountApplicaionFileAsync(System.Guid id) {
            return base.Channel.GetUnSignedWaitingAccountApplicaionFileAsync(id);
        }
        
        public Response SendSignedAccountApplicaionFile(System.Guid id, EFaturaServiceFileModel file) {
            return base.Channel.SendSignedAccountApplicaionFile(id, file);
        }
        
        public System.Threading.Tasks.Task<Response> SendSignedAccountApplicaionFileAsync(System.Guid id, EFaturaServiceFileModel file) {
            return base.Channel.SendSignedAccountApplicaionFileAsync(id, file);
        }
    }
}
