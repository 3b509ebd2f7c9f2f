/*
 * Drives the company-information step of the start wizard. It pulls customer settings, company
 * details, accountants, default document prefixes and pending application records from the
 * management service, copies them into the shared AccountApplication model, and checks the entered
 * company fields before the wizard moves on. Load runs a fixed sequence of sections, each calling
 * ManagementService.Get with the shared token and deserializing the JSON with Newtonsoft; each
 * section sits in its own try/catch, so a failure ends only that section. The public properties
 * read and write the same model, so what Load stores is what IsValid later checks. Later sections
 * can overwrite fields set by earlier ones, so their order decides the final values.
 */
using AccountApplication.Command;
using AccountApplication.Enums;
using AccountApplication.Helper;
using AccountApplication.Model;
using AccountApplication.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Globalization;
using System.Text.RegularExpressions;

namespace AccountApplication.Start.ViewModel
{
    /// <summary>
    /// Wizard page view model whose only working state is the AccountApplication model it shares
    /// with the other wizard pages through the base class; it overrides DisplayName, IsValid and
    /// OnLoad from that base.
    /// </summary>
    public class CompanyInfoPageViewModel : StartWizardPageViewModelBase
    {
        private ICommand _loadCommand;

        /// <summary>
        /// Passes the shared start model to the base class; this class declares no field of its own
        /// for it, so every property below goes through AccountApplication.
        /// </summary>
        public CompanyInfoPageViewModel(Model.AccountApplicationStartModel accountApplicationModel) : base(accountApplicationModel)
        {
        }

        /// <summary>
        /// Fixed page title shown by the wizard for this step; it does not depend on any loaded
        /// data.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                // Turkish for "Company Information", kept as a literal rather than looked up.
                return "Şirket Bilgileri";
            }
        }

        /// <summary>
        /// Runs the field checks in a fixed order and returns false at the first one that fails, so
        /// later fields are not examined once one is invalid. For example, an empty Name returns
        /// false before the phone, web site or e-mail rules are run. Returning true means every
        /// required field is present and every checked format and length rule passed.
        /// </summary>
        internal override bool IsValid()
        {
            // New validator instances are created on every call; each result is compared with
            // ValidationResult.ValidResult, so any result that is not the valid one fails the
            // whole page.
            RequiredValidator requiredValidator = new RequiredValidator();
            EMailValidator eMailValidator = new EMailValidator();
            TelephoneValidator telephoneValidator = new TelephoneValidator();
            WebSiteValidator webSiteValidator = new WebSiteValidator();
            MaxLengthValidator maxLengthValidator = new MaxLengthValidator();

            // Unvan bilgisi
            if (requiredValidator.Validate(Name, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            // Name must also fit the maximum length; its value comes from
            // EFaturaCustomerDetail.Name, which Load sets from AccountApplication.Name.
            if (maxLengthValidator.Validate(Name, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;

            // Firma sahibi bilgileri
            if (maxLengthValidator.Validate(MiddleName, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;

            // MiddleName and Surname get only a length check, so null or empty values pass.
            if (maxLengthValidator.Validate(Surname, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;

            // The phone number only has to be present; no telephone format check is applied to it
            // here, unlike the fax number below.
            if (requiredValidator.Validate(PhoneNumber, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;

            // A phone type must also be present; Load sets it through PhoneTypeConverter from the
            // E-Fatura detail and, when available, again from the E-Defter detail.
            if (requiredValidator.Validate(PhoneType, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;

            // Web Sitesi
            if (requiredValidator.Validate(WebSite, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            if (webSiteValidator.Validate(WebSite, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            // Length is checked last, so an over-long but well-formed address fails only at this
            // step.
            if (maxLengthValidator.Validate(WebSite, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;

            // Firma E-posta
            if (requiredValidator.Validate(CompanyEMail, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            // Company e-mail follows the same required, format, length sequence as the web site;
            // Load fills it from the E-Fatura detail's EmailAddress.
            if (eMailValidator.Validate(CompanyEMail, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            // Length limit for the e-mail, applied only after the address already passed the
            // format check.
            if (maxLengthValidator.Validate(CompanyEMail, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;

            // Faks, bu alan opsiyoneldir
            if (!string.IsNullOrEmpty(FaxNumber))
                if (telephoneValidator.Validate(FaxNumber, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                    return false;

            // Reached only when every check passed; a null or empty fax number skips its telephone
            // format check entirely, so the fax field may be left blank.
            return true;

        }

        /// <summary>
        /// Exposes Load to the view as a command.
        /// </summary>
        public ICommand LoadCommand
        {
            // Wraps Load in a RelayCommand and passes the command parameter through unchanged;
            // Load does not use that parameter.
            get { return _loadCommand ?? new RelayCommand<object>(param => this.Load(param)); }
        }

        /// <summary>
        /// Fills the shared model from the management service in sections: general, E-Defter,
        /// E-Fatura, E-Arşiv and E-İrsaliye settings, E-Fatura and E-Defter company details, the
        /// accountant list, default prefixes and finally pending application records. Each section
        /// makes its own call with AccountApplication.Token and has its own catch, so a network,
        /// parse or null-value failure in one section leaves the earlier results in place and still
        /// runs the next section. A null or empty response skips a section's assignments, except in
        /// the last section.
        /// </summary>
        public void Load(object param)
        {

            #region Çağrı Merkezinde tanımlanan müşteri ayarları

            // Holds the raw JSON of the current call; it is cleared before each section so that a
            // section never reads the response of the one before it.
            String result = null;

            // Any exception from the call or from deserialization is swallowed, leaving
            // CustomerSetting as it was.
            try
            {
                // General customer settings; a null or empty response leaves CustomerSetting
                // unchanged.
                result = ManagementService.Get("v1/approve/getcustomersetting", AccountApplication.Token);
                if (!string.IsNullOrEmpty(result))
                {
                    AccountApplication.CustomerSetting = JsonConvert.DeserializeObject<CustomerSettingModel>(result);
                }
            }
            catch
            {
            }

            #endregion Çağrı Merkezinde tanımlanan müşteri ayarları

            #region Çağrı Merkezinde tanımlanan E-Defter müşteri ayarları

            // Cleared again so the E-Defter section works only with its own response.
            result = null;

            try
            {
                // E-Defter settings supply the ledger start date, the incorporation date and the
                // fiscal year start for the model.
                result = ManagementService.Get("v1/approve/getedeftercustomersetting", AccountApplication.Token);
                if (!string.IsNullOrEmpty(result))
                {
                    // The deserialized settings are stored first, and the fields below are copied
                    // out of that stored object.
                    AccountApplication.EDefterCustomerSetting = JsonConvert.DeserializeObject<EDefterCustomerSettingModel>(result);
                    // Ledger start and incorporation dates are copied before the fiscal year, so
                    // they are already set if the fiscal year step fails.
                    AccountApplication.LedgerStartDate = AccountApplication.EDefterCustomerSetting.EdefterStartDate;
                    OnPropertyChanged("LedgerStartDate");

                    AccountApplication.IncorporationDate = AccountApplication.EDefterCustomerSetting.IncorporationDate;
                    OnPropertyChanged("IncorporationDate");

                    // FiscalYearStart is read through .Value; when it is null, the exception lands
                    // in the catch below and the fiscal-year fields keep their previous values,
                    // while the two dates copied above remain updated.
                    AccountApplication.FiscalYearMonth = AccountApplication.EDefterCustomerSetting.FiscalYearStart.Value;
                    OnPropertyChanged("FiscalYearMonth");

                    // The day and month are stored as plain number strings; for a fiscal year
                    // starting on the 1st of July, FiscalYearDate becomes "1" and
                    // FiscalYearDateMonth becomes "7".
                    AccountApplication.FiscalYearDate = AccountApplication.FiscalYearMonth.Day.ToString();
                    OnPropertyChanged("FiscalYearDate");

                    // Month comes from the same date, so the day and month strings always describe
                    // one date.
                    AccountApplication.FiscalYearDateMonth = AccountApplication.FiscalYearMonth.Month.ToString();
                    OnPropertyChanged("FiscalYearDateMonth");
                }
            }
            catch
            {
            }

            #endregion Çağrı Merkezinde tanımlanan E-Defter müşteri ayarları

            #region Çağrı Merkezinde tanımlanan E-Fatura müşteri ayarları

            // Cleared before the E-Fatura settings call.
            result = null;

            try
            {
                // E-Fatura settings are stored as received; nothing else in the model is derived
                // from them here.
                result = ManagementService.Get("v1/approve/getefaturacustomersetting", AccountApplication.Token);
                if (!string.IsNullOrEmpty(result))
                {
                    AccountApplication.EFaturaCustomerSetting = JsonConvert.DeserializeObject<EFaturaCustomerSettingModel>(result);
                }
            }
            catch
            {
            }

            #endregion Çağrı Merkezinde tanımlanan E-Fatura müşteri ayarları

            #region Çağrı Merkezinde tanımlanan E-Arşiv müşteri ayarları

            // Cleared before the E-Arşiv settings call.
            result = null;

            try
            {
                // E-Arşiv settings are stored as received when the response is not empty.
                result = ManagementService.Get("v1/approve/getearsivcustomersetting", AccountApplication.Token);
                if (!string.IsNullOrEmpty(result))
                {
                    AccountApplication.EArsivCustomerSetting = JsonConvert.DeserializeObject<EArsivCustomerSettingModel>(result);
                }
            }
            catch
            {
            }

            #endregion Çağrı Merkezinde tanımlanan E-Arşiv müşteri ayarları

            #region Çağrı Merkezinde tanımlanan E-İrsaliye müşteri ayarları

            // Cleared before the E-İrsaliye settings call.
            result = null;

            try
            {
                // E-İrsaliye settings are stored as received when the response is not empty.
                result = ManagementService.Get("v1/approve/geteirsaliyecustomersetting", AccountApplication.Token);
                if (!string.IsNullOrEmpty(result))
                {
                    AccountApplication.EIrsaliyeCustomerSetting = JsonConvert.DeserializeObject<EIrsaliyeCustomerSettingModel>(result);
                }
            }
            catch
            {
            }

            #endregion Çağrı Merkezinde tanımlanan E-İrsaliye müşteri ayarları

            #region Çağrı Merkezinde tanımlanan E-Fatura firma kayıt bilgileri

            // Cleared before the E-Fatura company detail call, which fills most of the fields
            // IsValid checks.
            result = null;

            try
            {
                // E-Fatura company registration details; they supply address, contact, tax and
                // registry fields of the model.
                result = ManagementService.Get("v1/approve/getefaturacustomerdetail", AccountApplication.Token);
                if (!string.IsNullOrEmpty(result))
                {
                    EFaturaCustomerDetailModel model = JsonConvert.DeserializeObject<EFaturaCustomerDetailModel>(result);
                    // model and AccountApplication.EFaturaCustomerDetail are now the same object,
                    // so any change through either name is seen through both.
                    AccountApplication.EFaturaCustomerDetail = model;

                    // The server's Name, MiddleName and Surname on the detail are replaced by the
                    // values already held in AccountApplication. Because model is the same object,
                    // the MiddleName and Surname assignments further down read these local values
                    // back, so the names held in AccountApplication stay as they were before this
                    // section.
                    AccountApplication.EFaturaCustomerDetail.Name = AccountApplication.Name;
                    AccountApplication.EFaturaCustomerDetail.MiddleName = AccountApplication.MiddleName;
                    AccountApplication.EFaturaCustomerDetail.Surname = AccountApplication.Surname;
                    // Raises a change notification for the whole detail object, which is where the
                    // Name property of this page reads from.
                    OnPropertyChanged("EFaturaCustomerDetail");

                    // Address fields are copied one to one from the detail into top-level fields
                    // of the model, each followed by its own change notification.
                    AccountApplication.AddressBuildingName = model.AddressBuildingName;
                    OnPropertyChanged("AddressBuildingName");

                    AccountApplication.AddressBuildingNumber = model.AddressBuildingNumber;
                    OnPropertyChanged("AddressBuildingNumber");

                    AccountApplication.AddressCity = model.AddressCity;
                    OnPropertyChanged("AddressCity");

                    AccountApplication.AddressCountry = model.AddressCountry;
                    OnPropertyChanged("AddressCountry");

                    AccountApplication.AddressPostalZone = model.AddressPostalZone;
                    OnPropertyChanged("AddressPostalZone");

                    AccountApplication.AddressRegion = model.AddressRegion;
                    OnPropertyChanged("AddressRegion");

                    AccountApplication.AddressRoom = model.AddressRoom;
                    OnPropertyChanged("AddressRoom");

                    AccountApplication.AddressStreetName = model.AddressStreetName;
                    OnPropertyChanged("AddressStreetName");

                    AccountApplication.AddressSubDivisionName = model.AddressSubDivisionName;
                    OnPropertyChanged("AddressSubDivisionName");

                    // The detail's EmailAddress becomes CompanyEMail, which IsValid requires and
                    // checks for format and length.
                    AccountApplication.CompanyEMail = model.EmailAddress;
                    OnPropertyChanged("CompanyEMail");

                    // A null or empty fax from the server is allowed; IsValid only checks the fax
                    // when it has a value.
                    AccountApplication.FaxNumber = model.FaxNumber;
                    OnPropertyChanged("FaxNumber");

                    AccountApplication.MersisNo = model.MersisNo;
                    OnPropertyChanged("MersisNo");

                    // model.MiddleName already holds the local value written above, so this keeps
                    // the name the model had before this section.
                    AccountApplication.MiddleName = model.MiddleName;
                    OnPropertyChanged("MiddleName");

                    // Same as MiddleName: the surname written back here is the local one copied
                    // onto the detail earlier in this section.
                    AccountApplication.Surname = model.Surname;
                    OnPropertyChanged("Surname");

                    AccountApplication.TaxOffice = model.TaxOffice;
                    OnPropertyChanged("TaxOffice");

                    AccountApplication.WebSite = model.WebSite == null ? null : Regex.Replace(model.WebSite, "^https?://", "");
                    OnPropertyChanged("WebSite");

                    AccountApplication.RegisterNumber = model.RegisterNumber;
                    OnPropertyChanged("RegisterNumber");

                    // The phone number is stored unchanged; IsValid only requires that it is
                    // present.
                    AccountApplication.PhoneNumber = model.PhoneNumber;
                    OnPropertyChanged("PhoneNumber");

                    // The phone type text from the detail is passed through
                    // Helper.Extensions.PhoneTypeConverter before storing; the E-Defter section
                    // below sets PhoneType again from its own field when it returns data, and that
                    // later value is the one kept.
                    AccountApplication.PhoneType = Helper.Extensions.PhoneTypeConverter(model.PhoneType, false);
                    OnPropertyChanged("PhoneType");

                    AccountApplication.MersisNo = model.MersisNo;
                    OnPropertyChanged("MersisNo");

                    AccountApplication.TaxOffice = model.TaxOffice;
                    OnPropertyChanged("TaxOffice");

                    AccountApplication.RegisterNumber = model.RegisterNumber;
                    OnPropertyChanged("RegisterNumber");
                }
            }
            catch
            {
            }

            #endregion Çağrı Merkezinde tanımlanan E-Fatura firma kayıt bilgileri

            #region Çağrı Merkezinde tanımlanan E-Defter firma kayıt bilgileri

            // Cleared before the E-Defter company detail call.
            result = null;
            // The E-Defter detail and accountant list share one try block, so a failure in the
            // detail part also skips the accountant list.
            try
            {
                // E-Defter company details supply the business description and a second source for
                // the phone type.
                result = ManagementService.Get("v1/approve/getedeftercustomerdetail", AccountApplication.Token);
                if (!string.IsNullOrEmpty(result))
                {
                    EDefterCustomerDetailModel model = JsonConvert.DeserializeObject<EDefterCustomerDetailModel>(result);
                    AccountApplication.EDefterCustomerDetail = model;
                    // Notification raised for the stored detail object before the fields copied
                    // from it.
                    OnPropertyChanged("EDefterCustomerDetail");

                    AccountApplication.BusinessDescription = model.BusinessDescription;
                    OnPropertyChanged("BusinessDescription");

                    // Overwrites the PhoneType set from the E-Fatura detail, because this section
                    // runs later; PhoneNumberDescription is converted through the same
                    // PhoneTypeConverter call.
                    AccountApplication.PhoneType = Helper.Extensions.PhoneTypeConverter(model.PhoneNumberDescription, false);
                    OnPropertyChanged("PhoneType");
                }

                // Cleared so the accountant list call starts without the detail response.
                result = null;
                // List of accountants attached to the E-Defter customer.
                result = ManagementService.Get("v1/approve/getlistedeftercustomeraccountant", AccountApplication.Token);
                if (!string.IsNullOrEmpty(result))
                {
                    List<EDefterCustomerAccountantModel> items = JsonConvert.DeserializeObject<List<EDefterCustomerAccountantModel>>(result);
                    // Each accountant's phone description is converted in place, using the same
                    // converter as the company phone type, before the list is stored.
                    foreach (EDefterCustomerAccountantModel item in items)
                    {
                        item.AccountantContactPhoneNumberDescription = Helper.Extensions.PhoneTypeConverter(item.AccountantContactPhoneNumberDescription, false);
                    }
                    // The converted list replaces AccountantList as a whole; an empty JSON array
                    // stores an empty list.
                    AccountApplication.AccountantList = items;
                    OnPropertyChanged("AccountantList");
                }
            }
            catch
            {
            }

            #endregion Çağrı Merkezinde tanımlanan E-Defter firma kayıt bilgileri

            #region Çağrı Merkezinde tanımlanan ön tanımlı belge ön ek listesi

            // Cleared before the document prefix call.
            result = null;
            try
            {
                // Prefix list defined for the customer; only entries marked IsDefault are used.
                result = ManagementService.Get("v1/approve/getprefixlist", AccountApplication.Token);
                if (!string.IsNullOrEmpty(result))
                {
                    List<SimplePrefixModel> items = JsonConvert.DeserializeObject<List<SimplePrefixModel>>(result);
                    // An empty list leaves every prefix unchanged.
                    if (items.Count > 0)
                    {
                        // Find returns the first default entry of the given type, so if several
                        // defaults share a type, the earliest one in the response wins; a type
                        // with no default keeps its previous prefix.
                        SimplePrefixModel Invoice = items.Find(e => e.IsDefault && e.Type == (int)PrefixTypeEnum.Fatura);
                        if (Invoice != null)
                        {
                            AccountApplication.InvoicePrefix = Invoice;
                            OnPropertyChanged("InvoicePrefix");
                        }

                        // E-Arşiv prefix, chosen by the same first-default rule.
                        SimplePrefixModel Earchive = items.Find(e => e.IsDefault && e.Type == (int)PrefixTypeEnum.Earchive);
                        if (Earchive != null)
                        {
                            AccountApplication.EarchivePrefix = Earchive;
                            OnPropertyChanged("EarchivePrefix");
                        }

                        // Separate default prefix for E-Arşiv internet sales, chosen by the same
                        // first-default rule.
                        SimplePrefixModel EarchiveInternetSales = items.Find(e => e.IsDefault && e.Type == (int)PrefixTypeEnum.EarchiveInternetSales);
                        if (EarchiveInternetSales != null)
                        {
                            AccountApplication.EarchiveInternetSalesPrefix = EarchiveInternetSales;
                            OnPropertyChanged("EarchiveInternetSalesPrefix");
                        }

                        // Default despatch prefix, matched by the IRSALIYE prefix type.
                        SimplePrefixModel Despatch = items.Find(e => e.IsDefault && e.Type == (int)PrefixTypeEnum.IRSALIYE);
                        if (Despatch != null)
                        {
                            AccountApplication.DespatchPrefix = Despatch;
                            OnPropertyChanged("DespatchPrefix");
                        }

                        // Default receipt prefix, matched by the MAKBUZ prefix type.
                        SimplePrefixModel Receipt = items.Find(e => e.IsDefault && e.Type == (int)PrefixTypeEnum.MAKBUZ);
                        if (Receipt != null)
                        {
                            AccountApplication.ReceiptPrefix = Receipt;
                            OnPropertyChanged("ReceiptPrefix");
                        }
                        // ESMM and EMM prefixes follow the same rule, each assigned only when a
                        // default of its type exists.
                        SimplePrefixModel ESMM = items.Find(e => e.IsDefault && e.Type == (int)PrefixTypeEnum.ESMM);
                        if (ESMM != null)
                        {
                            AccountApplication.ESMMPrefix = ESMM;
                            OnPropertyChanged("ESMMPrefix");
                        }
                        SimplePrefixModel EMM = items.Find(e => e.IsDefault && e.Type == (int)PrefixTypeEnum.EMM);
                        if (EMM != null)
                        {
                            AccountApplication.EMMPrefix = EMM;
                            OnPropertyChanged("EMMPrefix");
                        }

                    }
                }
            }
            catch
            {
            }

            #endregion Çağrı Merkezinde tanımlanan ön tanımlı belge ön ek listesi

            #region Çağrı merkezindeki hesaplardaki önceki kayıtlar varsa çağrı merkezindeki firma ile ilgili bilgiler listelenecektir.

            // Cleared before the call for earlier application records.
            result = null;
            try
            {
                // Earlier application records for the customer; they are matched against the local
                // CustomerApplications to restore the record that matches each product's current
                // status.
                result = ManagementService.Get("v1/approve/getaccountapplicationlist", AccountApplication.Token);
                // The response is deserialized without an emptiness check; when no usable list
                // comes back, the exception that follows is absorbed by the catch and no
                // application record changes.
                List<EFaturaAccountApplicationViewModel> items = JsonConvert.DeserializeObject<List<EFaturaAccountApplicationViewModel>>(result);

                // With no records from the server, the local application records are left
                // untouched.
                if (items.Count > 0)
                {
                    // Each locally known product application is examined; its ApplicationId
                    // decides which record kinds are searched, and its Status decides whether
                    // creation or removal records are used.
                    foreach (CustomerApplicationModel customerApplication in AccountApplication.CustomerApplications)
                    {
                        // ApplicationId values that match none of the cases below fall out of the
                        // switch and change nothing.
                        switch ((ApplicationType)customerApplication.ApplicationId)
                        {
                            case ApplicationType.EFatura:

                                // Activation statuses look for records with IsCreateOperation
                                // true; deactivation statuses look for records with
                                // IsCreateOperation false; any other status changes nothing for
                                // this product.
                                switch ((CustomerApplicationStatus)customerApplication.Status)
                                {
                                    case CustomerApplicationStatus.ActWaiting:
                                    case CustomerApplicationStatus.ActFailed:
                                    case CustomerApplicationStatus.ActCallbackWaiting:

                                        // Records whose ApplicationStatus is 6 are skipped, and
                                        // Find returns the first match, so with several eligible
                                        // records the earliest in the response is used.
                                        EFaturaAccountApplicationViewModel invoice = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.EFatura && e.IsCreateOperation == true && e.ApplicationStatus != 6);
                                        if (invoice != null)
                                        {
                                            AccountApplication.InvoiceApplication = invoice;
                                            OnPropertyChanged("InvoiceApplication");
                                        }

                                        // The archive record of the same product is matched
                                        // separately, so one of the pair can be found while the
                                        // other keeps its previous value.
                                        EFaturaAccountApplicationViewModel invoiceArchive = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.EFaturaArchive && e.IsCreateOperation == true && e.ApplicationStatus != 6);
                                        if (invoiceArchive != null)
                                        {
                                            AccountApplication.InvoiceArchiveApplication = invoiceArchive;
                                            OnPropertyChanged("InvoiceArchiveApplication");
                                        }
                                        break;
                                    case CustomerApplicationStatus.DeactWaiting:
                                    case CustomerApplicationStatus.DeactFailed:
                                    case CustomerApplicationStatus.DeactCallbackWaiting:

                                        // Deactivation looks for a removal record of the same type
                                        // under the same status-6 exclusion.
                                        EFaturaAccountApplicationViewModel invoiceDB = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.EFatura && e.IsCreateOperation == false && e.ApplicationStatus != 6);
                                        if (invoiceDB != null)
                                        {
                                            AccountApplication.InvoiceApplication = invoiceDB;
                                            OnPropertyChanged("InvoiceApplication");
                                        }
                                        else
                                        {
                                            // With no matching removal record, the record already
                                            // held in the model is kept but marked as a removal by
                                            // setting IsCreateOperation to false in place.
                                            AccountApplication.InvoiceApplication.IsCreateOperation = false;
                                            OnPropertyChanged("InvoiceApplication");
                                        }

                                        // The archive record goes through the same
                                        // search-then-mark-in-place steps as the main record.
                                        EFaturaAccountApplicationViewModel invoiceArchiveDB = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.EFaturaArchive && e.IsCreateOperation == false && e.ApplicationStatus != 6);
                                        if (invoiceArchiveDB != null)
                                        {
                                            AccountApplication.InvoiceArchiveApplication = invoiceArchiveDB;
                                            OnPropertyChanged("InvoiceArchiveApplication");
                                        }
                                        else
                                        {
                                            AccountApplication.InvoiceArchiveApplication.IsCreateOperation = false;
                                            OnPropertyChanged("InvoiceArchiveApplication");
                                        }
                                        break;

                                }

                                break;

                            // E-Arşiv uses the same activation and deactivation split, against
                            // EArchive and EArchiveArchive records.
                            case ApplicationType.EArsiv:

                                switch ((CustomerApplicationStatus)customerApplication.Status)
                                {
                                    case CustomerApplicationStatus.ActWaiting:
                                    case CustomerApplicationStatus.ActFailed:
                                    case CustomerApplicationStatus.ActCallbackWaiting:

                                        // First eligible E-Arşiv creation record, excluding
                                        // ApplicationStatus 6.
                                        EFaturaAccountApplicationViewModel earchive = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.EArchive && e.IsCreateOperation == true && e.ApplicationStatus != 6);
                                        if (earchive != null)
                                        {
                                            AccountApplication.EArchiveApplication = earchive;
                                            OnPropertyChanged("EArchiveApplication");
                                        }

                                        EFaturaAccountApplicationViewModel earchiveArchive = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.EArchiveArchive && e.IsCreateOperation == true && e.ApplicationStatus != 6);
                                        if (earchiveArchive != null)
                                        {
                                            AccountApplication.EArchiveArchiveApplication = earchiveArchive;
                                            OnPropertyChanged("EArchiveArchiveApplication");
                                        }
                                        break;
                                    case CustomerApplicationStatus.DeactWaiting:
                                    case CustomerApplicationStatus.DeactFailed:
                                    case CustomerApplicationStatus.DeactCallbackWaiting:

                                        // Removal record for E-Arşiv; when none is found, the held
                                        // record is marked as a removal instead.
                                        EFaturaAccountApplicationViewModel earchiveDB = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.EArchive && e.IsCreateOperation == false && e.ApplicationStatus != 6);
                                        if (earchiveDB != null)
                                        {
                                            AccountApplication.EArchiveApplication = earchiveDB;
                                            OnPropertyChanged("EArchiveApplication");
                                        }
                                        else
                                        {
                                            AccountApplication.EArchiveApplication.IsCreateOperation = false;
                                            OnPropertyChanged("EArchiveApplication");
                                        }

                                        // Archive counterpart of E-Arşiv, handled in the same two
                                        // ways.
                                        EFaturaAccountApplicationViewModel earchiveArchiveDB = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.EArchiveArchive && e.IsCreateOperation == false && e.ApplicationStatus != 6);
                                        if (earchiveArchiveDB != null)
                                        {
                                            AccountApplication.EArchiveArchiveApplication = earchiveArchiveDB;
                                            OnPropertyChanged("EArchiveArchiveApplication");
                                        }
                                        else
                                        {
                                            AccountApplication.EArchiveArchiveApplication.IsCreateOperation = false;
                                            OnPropertyChanged("EArchiveArchiveApplication");
                                        }

                                        break;

                                }


                                break;

                            // E-Bilet has a single record kind with no archive counterpart, so
                            // only ETicketApplication is set or marked.
                            case ApplicationType.EBilet:

                                switch ((CustomerApplicationStatus)customerApplication.Status)
                                {
                                    case CustomerApplicationStatus.ActWaiting:
                                    case CustomerApplicationStatus.ActFailed:
                                    case CustomerApplicationStatus.ActCallbackWaiting:

                                        // First eligible E-Bilet creation record, excluding
                                        // ApplicationStatus 6.
                                        EFaturaAccountApplicationViewModel eticket = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.ETicket && e.IsCreateOperation == true && e.ApplicationStatus != 6);
                                        if (eticket != null)
                                        {
                                            AccountApplication.ETicketApplication = eticket;
                                            OnPropertyChanged("ETicketApplication");
                                        }
                                        break;
                                    case CustomerApplicationStatus.DeactWaiting:
                                    case CustomerApplicationStatus.DeactFailed:
                                    case CustomerApplicationStatus.DeactCallbackWaiting:

                                        // Removal record for E-Bilet; when none is found, the held
                                        // ETicketApplication is marked as a removal in place.
                                        EFaturaAccountApplicationViewModel eticketDB = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.ETicket && e.IsCreateOperation == false && e.ApplicationStatus != 6);
                                        if (eticketDB != null)
                                        {
                                            AccountApplication.ETicketApplication = eticketDB;
                                            OnPropertyChanged("ETicketApplication");
                                        }
                                        else
                                        {
                                            AccountApplication.ETicketApplication.IsCreateOperation = false;
                                            OnPropertyChanged("ETicketApplication");
                                        }
                                        break;
                                }


                                break;

                            // E-İrsaliye is matched against Despatch and DespatchArchive records
                            // with the same status split.
                            case ApplicationType.EIrsaliye:
                                switch ((CustomerApplicationStatus)customerApplication.Status)
                                {
                                    case CustomerApplicationStatus.ActWaiting:
                                    case CustomerApplicationStatus.ActFailed:
                                    case CustomerApplicationStatus.ActCallbackWaiting:

                                        // First eligible despatch creation record, excluding
                                        // ApplicationStatus 6.
                                        EFaturaAccountApplicationViewModel despatch = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.Despatch && e.IsCreateOperation == true && e.ApplicationStatus != 6);
                                        if (despatch != null)
                                        {
                                            AccountApplication.DespatchApplication = despatch;
                                            OnPropertyChanged("DespatchApplication");
                                        }

                                        EFaturaAccountApplicationViewModel despatchArchive = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.DespatchArchive && e.IsCreateOperation == true && e.ApplicationStatus != 6);
                                        if (despatchArchive != null)
                                        {
                                            AccountApplication.DespatchArchiveApplication = despatchArchive;
                                            OnPropertyChanged("DespatchArchiveApplication");
                                        }
                                        break;
                                    case CustomerApplicationStatus.DeactWaiting:
                                    case CustomerApplicationStatus.DeactFailed:
                                    case CustomerApplicationStatus.DeactCallbackWaiting:

                                        // Removal record for despatch; when none is found, the
                                        // held record is marked as a removal in place.
                                        EFaturaAccountApplicationViewModel despatchDB = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.Despatch && e.IsCreateOperation == false && e.ApplicationStatus != 6);
                                        if (despatchDB != null)
                                        {

                                            AccountApplication.DespatchApplication = despatchDB;
                                            OnPropertyChanged("DespatchApplication");
                                        }
                                        else
                                        {
                                            AccountApplication.DespatchApplication.IsCreateOperation = false;
                                            OnPropertyChanged("DespatchApplication");
                                        }

                                        // Despatch archive removal, handled the same way as the
                                        // main despatch record.
                                        EFaturaAccountApplicationViewModel despatchArchiveDB = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.DespatchArchive && e.IsCreateOperation == false && e.ApplicationStatus != 6);
                                        if (despatchArchiveDB != null)
                                        {
                                            AccountApplication.DespatchArchiveApplication = despatchArchiveDB;
                                            OnPropertyChanged("DespatchArchiveApplication");
                                        }
                                        else
                                        {
                                            AccountApplication.DespatchArchiveApplication.IsCreateOperation = false;
                                            OnPropertyChanged("DespatchArchiveApplication");
                                        }


                                        break;
                                }

                                break;

                            // ESMM is matched against ESMM and ESMMArchive records with the same
                            // status split.
                            case ApplicationType.ESMM:

                                switch ((CustomerApplicationStatus)customerApplication.Status)
                                {
                                    case CustomerApplicationStatus.ActWaiting:
                                    case CustomerApplicationStatus.ActFailed:
                                    case CustomerApplicationStatus.ActCallbackWaiting:

                                        // First eligible ESMM creation record; the local name
                                        // shadows nothing outside this case block.
                                        EFaturaAccountApplicationViewModel ESMM = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.ESMM && e.IsCreateOperation == true && e.ApplicationStatus != 6);
                                        if (ESMM != null)
                                        {
                                            AccountApplication.ESMMApplication = ESMM;
                                            OnPropertyChanged("ESMMApplication");
                                        }

                                        EFaturaAccountApplicationViewModel ESMMArchive = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.ESMMArchive && e.IsCreateOperation == true && e.ApplicationStatus != 6);
                                        if (ESMMArchive != null)
                                        {
                                            AccountApplication.ESMMArchiveApplication = ESMMArchive;
                                            OnPropertyChanged("ESMMArchiveApplication");
                                        }
                                        break;
                                    case CustomerApplicationStatus.DeactWaiting:
                                    case CustomerApplicationStatus.DeactFailed:
                                    case CustomerApplicationStatus.DeactCallbackWaiting:

                                        // Removal record for ESMM; when none is found, the held
                                        // record is marked as a removal in place.
                                        EFaturaAccountApplicationViewModel ESMMDB = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.ESMM && e.IsCreateOperation == false && e.ApplicationStatus != 6);
                                        if (ESMMDB != null)
                                        {
                                            AccountApplication.ESMMApplication = ESMMDB;
                                            OnPropertyChanged("ESMMApplication");
                                        }
                                        else
                                        {
                                            AccountApplication.ESMMApplication.IsCreateOperation = false;
                                            OnPropertyChanged("ESMMApplication");
                                        }

                                        // ESMM archive removal, handled the same way as the main
                                        // ESMM record.
                                        EFaturaAccountApplicationViewModel ESMMArchiveDB = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.ESMMArchive && e.IsCreateOperation == false && e.ApplicationStatus != 6);
                                        if (ESMMArchiveDB != null)
                                        {
                                            AccountApplication.ESMMArchiveApplication = ESMMArchiveDB;
                                            OnPropertyChanged("ESMMArchiveApplication");
                                        }
                                        else
                                        {
                                            AccountApplication.ESMMArchiveApplication.IsCreateOperation = false;
                                            OnPropertyChanged("ESMMArchiveApplication");
                                        }

                                        break;
                                }

                                break;
                            // EMM is matched against EMM and EMMArchive records with the same
                            // status split.
                            case ApplicationType.EMM:

                                switch ((CustomerApplicationStatus)customerApplication.Status)
                                {
                                    case CustomerApplicationStatus.ActWaiting:
                                    case CustomerApplicationStatus.ActFailed:
                                    case CustomerApplicationStatus.ActCallbackWaiting:

                                        // First eligible EMM creation record, excluding
                                        // ApplicationStatus 6.
                                        EFaturaAccountApplicationViewModel EMM = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.EMM && e.IsCreateOperation == true && e.ApplicationStatus != 6);
                                        if (EMM != null)
                                        {
                                            AccountApplication.EMMApplication = EMM;
                                            OnPropertyChanged("EMMApplication");
                                        }

                                        EFaturaAccountApplicationViewModel EMMArchive = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.EMMArchive && e.IsCreateOperation == true && e.ApplicationStatus != 6);
                                        if (EMMArchive != null)
                                        {
                                            AccountApplication.EMMArchiveApplication = EMMArchive;
                                            OnPropertyChanged("EMMArchiveApplication");
                                        }
                                        break;
                                    case CustomerApplicationStatus.DeactWaiting:
                                    case CustomerApplicationStatus.DeactFailed:
                                    case CustomerApplicationStatus.DeactCallbackWaiting:

                                        // Removal record for EMM; when none is found, the held
                                        // record is marked as a removal in place.
                                        EFaturaAccountApplicationViewModel EMMDB = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.EMM && e.IsCreateOperation == false && e.ApplicationStatus != 6);
                                        if (EMMDB != null)
                                        {
                                            AccountApplication.EMMApplication = EMMDB;
                                            OnPropertyChanged("EMMApplication");
                                        }
                                        else
                                        {
                                            AccountApplication.EMMApplication.IsCreateOperation = false;
                                            OnPropertyChanged("EMMApplication");
                                        }

                                        // EMM archive removal, handled the same way as the main
                                        // EMM record.
                                        EFaturaAccountApplicationViewModel EMMArchiveDB = items.Find(e => e.ApplicationType == (int)ApplicationTypeEnum.EMMArchive && e.IsCreateOperation == false && e.ApplicationStatus != 6);
                                        if (EMMArchiveDB != null)
                                        {
                                            AccountApplication.EMMArchiveApplication = EMMArchiveDB;
                                            OnPropertyChanged("EMMArchiveApplication");
                                        }
                                        else
                                        {
                                            AccountApplication.EMMArchiveApplication.IsCreateOperation = false;
                                            OnPropertyChanged("EMMArchiveApplication");
                                        }

                                        break;
                                }

                                break;
                        }

                    }
                }
            }
            catch
            {
            }

            #endregion Çağrı merkezindeki hesaplardaki önceki kayıtlar varsa çağrı merkezindeki firma ile ilgili bilgiler listelenecektir.
        }

        /// <summary>
        /// Has an empty body on this page; the data shown here is filled by Load.
        /// </summary>
        internal override void OnLoad()
        {
        }

        /// <summary>
        /// Company type stored on the shared model; IsPerson compares it with 1.
        /// </summary>
        public int CompanyType
        {
            get { return this.AccountApplication.CompanyType; }
            set
            {
                this.AccountApplication.CompanyType = value;
            }
        }

        /// <summary>
        /// Read and written straight through to the shared model with no checks.
        /// </summary>
        public int CompanyEnterpriseType
        {
            get { return this.AccountApplication.CompanyEnterpriseType; }
            set
            {
                this.AccountApplication.CompanyEnterpriseType = value;
            }
        }

        /// <summary>
        /// Read and written straight through to the shared model; nothing on this page validates
        /// it.
        /// </summary>
        public string Identifier
        {
            get { return this.AccountApplication.Identifier; }
            set
            {
                this.AccountApplication.Identifier = value;
            }
        }

        // GIB'e gönderilen ünvanı temsil etmektedir.
        public string Name
        {
            // Read from EFaturaCustomerDetail rather than a top-level field of the model; Load
            // fills that object's Name from AccountApplication.Name.
            get { return this.AccountApplication.EFaturaCustomerDetail.Name; }
            set
            {
            }
        }
        // Firma Sahibi 2. Adı (Orta adı)
        public string MiddleName
        {
            // Load ends up keeping the value already held here, because the E-Fatura detail is
            // given this value before it is copied back.
            get { return this.AccountApplication.MiddleName; }
            set
            {
                this.AccountApplication.MiddleName = value;
            }
        }
        // Firma Sahibi Soyadı
        public string Surname
        {
            // Kept through Load in the same way as MiddleName; IsValid checks only its length.
            get { return this.AccountApplication.Surname; }
            set
            {
                this.AccountApplication.Surname = value;
            }
        }
        // Firma Telefon Numarası
        public string PhoneNumber
        {
            // Filled by Load from the E-Fatura detail; IsValid requires it but checks no format.
            get { return this.AccountApplication.PhoneNumber; }
            set
            {
                this.AccountApplication.PhoneNumber = value;
            }
        }
        // Firma Telefon Tipi
        public string PhoneType
        {
            // The last value written by Load comes from the E-Defter detail when that call
            // succeeds, otherwise from the E-Fatura detail.
            get { return this.AccountApplication.PhoneType; }
            set
            {
                this.AccountApplication.PhoneType = value;
            }
        }
        // Firma Faks Numarası, Bu Alan Opsiyoneldir.
        public string FaxNumber
        {
            // A null or empty value passes IsValid; any other value must pass the telephone check.
            get { return this.AccountApplication.FaxNumber; }
            set
            {
                this.AccountApplication.FaxNumber = value;
            }
        }
        // Firma E-Posta
        public string CompanyEMail
        {
            // Filled by Load from the E-Fatura detail's EmailAddress.
            get { return this.AccountApplication.CompanyEMail; }
            set
            {
                this.AccountApplication.CompanyEMail = value;
            }
        }


        // Firmanın Web Sitesi
        public string WebSite
        {
            get { return this.AccountApplication.WebSite; }
            set
            {
                this.AccountApplication.WebSite = value;
            }
        }

        /// <summary>
        /// True only when CompanyType is 1 and IsEnabled holds; for example, type 1 with every
        /// application in a callback-waiting status gives false.
        /// </summary>
        public bool IsPerson
        {
            get
            {
                return CompanyType == 1 && IsEnabled;
            }
        }

        public bool IsEnabled
        {
            get
            {
                // Counts applications in an activation or deactivation failed or waiting status
                // and tests the count above zero, so one such application is enough;
                // callback-waiting statuses do not count, and an empty CustomerApplications
                // collection gives false.
                return this.AccountApplication.CustomerApplications.Count(e => e.Status == (int)CustomerApplicationStatus.ActFailed || e.Status == (int)CustomerApplicationStatus.DeactFailed ||
             e.Status == (int)CustomerApplicationStatus.ActWaiting || e.Status == (int)CustomerApplicationStatus.DeactWaiting) > 0;
            }
        }
    }
}
