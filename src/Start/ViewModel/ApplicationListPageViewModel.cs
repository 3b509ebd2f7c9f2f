/*
 * Backs a wizard page that lists account applications waiting for signature, pushes the customer
 * data the wizard collected to a management web service, and signs a chosen application with a
 * certificate. Load copies the shared model's fields into two customer-detail records. For each
 * selected product it then updates the customer application, creates the linked account
 * applications, writes prefixes and creates settings, before handling applications awaiting
 * deactivation and reloading the list. Every call goes through ManagementService with the model's
 * Token, and most replies are deserialized back into the shared model, so later runs update rather
 * than create. Signing runs on a BackgroundWorker that fetches an unsigned archive, signs it
 * through ServiceManager, uploads it and refreshes, with OnProgress set around the work.
 */
using System;
using System.IO;
using System.Net;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.Generic;
using Newtonsoft.Json;
using AccountApplication.Helper;
using AccountApplication.Model;
using AccountApplication.Command;
using AccountApplication.Services;
using System.ServiceModel;
using AccountApplication.Enums;

namespace AccountApplication.Start.ViewModel
{
    /// <summary>
    /// Page view model whose lasting state lives in the AccountApplication model handed to the base
    /// constructor; this class itself holds only the list selection, the progress flag and the
    /// background worker.
    /// </summary>
    public class ApplicationListPageViewModel : StartWizardPageViewModelBase
    {
        #region Fields
        /// <summary>
        /// Backing field checked by LoadCommand's getter; while it is null the getter builds a
        /// fresh RelayCommand on each read.
        /// </summary>
        private ICommand _loadCommand;
        /// <summary>
        /// Raw flag behind OnProgress; writing it directly skips the change notifications that
        /// Ready and ProgressInfoMessage depend on, so assign through the property instead.
        /// </summary>
        public bool onProgress;
        /// <summary>
        /// Row chosen in the waiting list; DoWork reads its Id, GenerateGb and GeneratePk, so it
        /// must be set before signing starts and left unchanged while signing runs.
        /// </summary>
        WaitingAccountApplication _selectedWaitingAccountApplication;
        /// <summary>
        /// Backing field checked by SignApplicaitionAccountCommand's getter, used the same way as
        /// the load command field.
        /// </summary>
        RelayCommand _signApplicaitionAccountCommand;
        /// <summary>
        /// Creates the ViewModel for the page and sets the AccountApplicationModel.
        /// </summary>
        /// <param name="accountApplicationModel">The AccountApplicationModel.</param>
        internal ApplicationListPageViewModel(AccountApplicationStartModel accountApplicationModel)
            : base(accountApplicationModel)
        {
            // Going through the setter raises the notifications for Ready and ProgressInfoMessage
            // as well, so bindings start in the idle state.
            OnProgress = false;
            backgroundWorker.WorkerReportsProgress = true;
            // The handler is attached once here; every later RunWorkerAsync on this worker then
            // runs DoWork on a thread-pool thread rather than the UI thread.
            backgroundWorker.DoWork += new DoWorkEventHandler(DoWork);
        }


        /// <summary>
        /// Field initializers run before the constructor body, so the worker already exists when
        /// the constructor wires up its handler.
        /// </summary>
        BackgroundWorker backgroundWorker = new BackgroundWorker();


        #endregion

        #region Implementation of IStartWizardPageViewModel

        /// <summary>
        /// Gets the name of the page as it will appear in the
        /// title bar of the application window.
        /// </summary>
        public override string DisplayName
        {
            // Fixed page title handed to the wizard; it does not depend on any model state.
            get { return "Başvurular"; }
        }

        #endregion

        #region Override

        /// <summary>
        /// Performs validation of the business logic for this page
        /// to be determine if the page is complete or not.
        /// This method does not require any user input controls that
        /// exist on the page, therefore always return true.
        /// </summary>
        /// <returns>Returns true if the page is complete.</returns>
        internal override bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// The page is initialized when it is shown by the wizard.
        /// </summary>
        internal override void OnLoad()
        {
            // Reloads the waiting list every time the page is shown, so coming back to the page
            // picks up changes made on the server since the last visit.
            Refresh();
        }

        /// <summary>
        /// Frm yuklenince calisir
        /// </summary>
        public ICommand LoadCommand
        {
            get
            {
                // Forwards the command parameter to Load, which then performs the whole save
                // sequence synchronously on the thread that executes the command.
                return _loadCommand ??
                    new RelayCommand<object>(param =>
                    {
                        Load(param);
                    });
            }
        }
        
        /// <summary>
        /// Saves everything the wizard collected in a fixed order: the e-invoice customer detail,
        /// the customer detail, each selected product, then pending deactivations, and finally
        /// reloads the waiting list. Each step posts JSON and usually replaces the local object
        /// with the server's reply, so a repeated run sees non-zero Ids and takes update paths. A
        /// failure stops the sequence where it happened; steps already posted stay posted and
        /// Refresh is not reached.
        /// </summary>
        public void Load(object param)
        {
            // Both catch blocks below only show a message box; nothing already sent is undone, and
            // the caller gets no signal that the save stopped partway.
            try
            {
                // The e-invoice detail takes its CustomerId from the customer record's UniqueId as
                // it stands now, before that record is itself posted further down.
                AccountApplication.EFaturaCustomerDetail.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                AccountApplication.EFaturaCustomerDetail.TaxOffice = AccountApplication.TaxOffice;
                AccountApplication.EFaturaCustomerDetail.WebSite = "http://" + AccountApplication.WebSite;
                AccountApplication.EFaturaCustomerDetail.AddressCountry = AccountApplication.AddressCountry;
                AccountApplication.EFaturaCustomerDetail.AddressCity = AccountApplication.AddressCity;
                AccountApplication.EFaturaCustomerDetail.AddressSubDivisionName = AccountApplication.AddressSubDivisionName;
                AccountApplication.EFaturaCustomerDetail.AddressStreetName = AccountApplication.AddressStreetName;
                AccountApplication.EFaturaCustomerDetail.AddressBuildingNumber = AccountApplication.AddressBuildingNumber;
                AccountApplication.EFaturaCustomerDetail.AddressBuildingName = AccountApplication.AddressBuildingName;
                AccountApplication.EFaturaCustomerDetail.AddressRoom = AccountApplication.AddressRoom;
                AccountApplication.EFaturaCustomerDetail.AddressPostalZone = AccountApplication.AddressPostalZone;
                AccountApplication.EFaturaCustomerDetail.AddressRegion = AccountApplication.AddressRegion;
                AccountApplication.EFaturaCustomerDetail.Surname = AccountApplication.Surname;
                AccountApplication.EFaturaCustomerDetail.MiddleName = AccountApplication.MiddleName;
                AccountApplication.EFaturaCustomerDetail.MersisNo = AccountApplication.MersisNo;
                AccountApplication.EFaturaCustomerDetail.RegisterNumber = AccountApplication.RegisterNumber;
                AccountApplication.EFaturaCustomerDetail.PhoneNumber = AccountApplication.PhoneNumber;
                AccountApplication.EFaturaCustomerDetail.FaxNumber = AccountApplication.FaxNumber;
                AccountApplication.EFaturaCustomerDetail.EmailAddress = AccountApplication.CompanyEMail;
                // Serialized only after every field has been copied, so the JSON carries the
                // current wizard values.
                var value = JsonConvert.SerializeObject(AccountApplication.EFaturaCustomerDetail);
                string text;
                // Id 0 marks a detail the server has not stored yet; deserializing the reply
                // replaces the local object, which gives it the server-assigned Id for later runs.
                if (AccountApplication.EFaturaCustomerDetail.Id == 0)
                {
                    text = ManagementService.Post("v1/approve/addefaturacustomerdetail", value, AccountApplication.Token);
                    AccountApplication.EFaturaCustomerDetail = JsonConvert.DeserializeObject<EFaturaCustomerDetailModel>(text);
                }
                else
                {
                    // An existing detail is re-sent only while at least one customer application
                    // is in one of the listed activation statuses; otherwise the copied values
                    // stay local. The update reply is not read back.
                    if (AccountApplication.CustomerApplications.Count(e => e.Status == (int)CustomerApplicationStatus.ActWaiting || e.Status == (int)CustomerApplicationStatus.ActFailed || e.Status == 6 || e.Status == (int)CustomerApplicationStatus.ActCallbackWaiting) > 0)
                        text = ManagementService.Post("v1/approve/updateefaturacustomerdetail", value, AccountApplication.Token);
                }

                AccountApplication.CustomerWithDetail.TaxOffice = AccountApplication.TaxOffice;
                AccountApplication.CustomerWithDetail.WebSite = "http://" + AccountApplication.WebSite;
                AccountApplication.CustomerWithDetail.AddressCountry = AccountApplication.AddressCountry;
                AccountApplication.CustomerWithDetail.AddressCity = AccountApplication.AddressCity;
                AccountApplication.CustomerWithDetail.AddressSubDivisionName = AccountApplication.AddressSubDivisionName;
                AccountApplication.CustomerWithDetail.AddressStreetName = AccountApplication.AddressStreetName;
                AccountApplication.CustomerWithDetail.AddressBuildingNumber = AccountApplication.AddressBuildingNumber;
                AccountApplication.CustomerWithDetail.AddressBuildingName = AccountApplication.AddressBuildingName;
                AccountApplication.CustomerWithDetail.AddressRoom = AccountApplication.AddressRoom;
                AccountApplication.CustomerWithDetail.AddressPostalZone = AccountApplication.AddressPostalZone;
                AccountApplication.CustomerWithDetail.AddressRegion = AccountApplication.AddressRegion;
                AccountApplication.CustomerWithDetail.Surname = AccountApplication.Surname;
                AccountApplication.CustomerWithDetail.MiddleName = AccountApplication.MiddleName;
                AccountApplication.CustomerWithDetail.MersisNo = AccountApplication.MersisNo;
                AccountApplication.CustomerWithDetail.RegisterNumber = AccountApplication.RegisterNumber;
                AccountApplication.CustomerWithDetail.PhoneNumber = AccountApplication.PhoneNumber;
                AccountApplication.CustomerWithDetail.FaxNumber = AccountApplication.FaxNumber;
                AccountApplication.CustomerWithDetail.EmailAddress = AccountApplication.CompanyEMail;
                // The mailbox values come from the e-invoice detail, which may just have been
                // replaced by the server reply above, so this copy must stay after that post.
                AccountApplication.CustomerWithDetail.Senderbox = AccountApplication.EFaturaCustomerDetail.Senderbox;
                AccountApplication.CustomerWithDetail.Receiverbox = AccountApplication.EFaturaCustomerDetail.Receiverbox;
                value = JsonConvert.SerializeObject(AccountApplication.CustomerWithDetail);

                // Same create-or-update rule as for the e-invoice detail. After a create,
                // CustomerWithDetail is the server's copy, and its UniqueId is the CustomerId used
                // by every later record in this method.
                if (AccountApplication.CustomerWithDetail.Id == 0)
                {
                    text = ManagementService.Post("v1/approve/addcustomerdetail", value, AccountApplication.Token);
                    AccountApplication.CustomerWithDetail = JsonConvert.DeserializeObject<CustomerWithDetailsModel>(text);
                }
                else
                {
                    // Same status gate as for the e-invoice detail; the response text is
                    // discarded.
                    if (AccountApplication.CustomerApplications.Count(e => e.Status == (int)CustomerApplicationStatus.ActWaiting || e.Status == (int)CustomerApplicationStatus.ActFailed || e.Status == 6 || e.Status == (int)CustomerApplicationStatus.ActCallbackWaiting) > 0)
                        text = ManagementService.Post("v1/approve/updatecustomerdetail", value, AccountApplication.Token);
                }

                #region Fatura Trafik
                // Runs only when e-invoice was chosen, in this order: mark the customer
                // application as waiting for callback, create the two linked account applications
                // if they are not stored yet, write the prefix, and create the settings record
                // once.
                if (AccountApplication.EFaturaSelected)
                {
                    // Finds the first customer application whose ApplicationId equals the EFatura
                    // enum value. If no entry is found, the status update and the account
                    // applications that would link to it are skipped.
                    var entry = AccountApplication.CustomerApplications.Find(u => u.ApplicationId == (int)ApplicationType.EFatura);
                    if (entry != null)
                    {
                        // The entry is stamped with the invoice start date and set to
                        // ActCallbackWaiting locally before posting. Because this happens before
                        // the deactivation query near the end of Load, an entry changed here no
                        // longer matches that query's deactivation statuses.
                        entry.ActivationDate = AccountApplication.InvoiceStartDate;
                        entry.Status = (byte)CustomerApplicationStatus.ActCallbackWaiting;
                        text = ManagementService.Post("v1/approve/updatecustomerapplication", JsonConvert.SerializeObject(entry), AccountApplication.Token);
                    }

                    // Guid.Empty means this account application has never been stored; once the
                    // reply is deserialized into it, it holds a real Id and this block is skipped
                    // on later runs.
                    if (entry != null && AccountApplication.InvoiceApplication.Id == Guid.Empty)
                    {
                        AccountApplication.InvoiceApplication.CustomerApplicationId = entry.Id;
                        AccountApplication.InvoiceApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                        AccountApplication.InvoiceApplication.ApplicationDate = AccountApplication.InvoiceStartDate;
                        // IsCreateOperation true marks an activation request; the deactivation
                        // branch at the end posts the same shape with false.
                        AccountApplication.InvoiceApplication.IsCreateOperation = true;
                        value = JsonConvert.SerializeObject(AccountApplication.InvoiceApplication);
                        text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                        AccountApplication.InvoiceApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                    }

                    // A second account application linked to the same customer application Id and
                    // built the same way. Each of the two is checked for Guid.Empty on its own, so
                    // if one was stored on an earlier run only the other is created now.
                    if (entry != null && AccountApplication.InvoiceArchiveApplication.Id == Guid.Empty)
                    {
                        AccountApplication.InvoiceArchiveApplication.CustomerApplicationId = entry.Id;
                        AccountApplication.InvoiceArchiveApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                        AccountApplication.InvoiceArchiveApplication.ApplicationDate = AccountApplication.InvoiceStartDate;
                        AccountApplication.InvoiceArchiveApplication.IsCreateOperation = true;
                        value = JsonConvert.SerializeObject(AccountApplication.InvoiceArchiveApplication);
                        text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                        AccountApplication.InvoiceArchiveApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                    }

                    // The prefix is serialized before the Id check, so the same JSON goes to
                    // either addprefix or updateprefix, and both replies replace the local prefix.
                    value = JsonConvert.SerializeObject(AccountApplication.InvoicePrefix);
                    if (AccountApplication.InvoicePrefix.Id == 0)
                    {
                        text = ManagementService.Post("v1/approve/addprefix", value, AccountApplication.Token);
                        AccountApplication.InvoicePrefix = JsonConvert.DeserializeObject<SimplePrefixModel>(text);
                    }
                    else
                    {
                        text = ManagementService.Post("v1/approve/updateprefix", value, AccountApplication.Token);
                        AccountApplication.InvoicePrefix = JsonConvert.DeserializeObject<SimplePrefixModel>(text); 
                    }

                    // The settings record is created once, carrying the customer's UniqueId. When
                    // its Id is already non-zero nothing is sent, so later edits to it are not
                    // posted from here.
                    if (AccountApplication.EFaturaCustomerSetting.Id == 0)
                    {
                        AccountApplication.EFaturaCustomerSetting.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                        text = ManagementService.Post("v1/approve/addefaturacustomersetting", JsonConvert.SerializeObject(AccountApplication.EFaturaCustomerSetting), AccountApplication.Token);
                        AccountApplication.EFaturaCustomerSetting = JsonConvert.DeserializeObject<EFaturaCustomerSettingModel>(text);
                    }

                }//Fatura Trafik
                #endregion

                #region EArsiv Trafik
                // Same sequence as the e-invoice section, keyed to the e-archive application type
                // and ArchiveStartDate, but with two prefixes instead of one.
                if (AccountApplication.EArsivSelected)
                {

                    var entry = AccountApplication.CustomerApplications.Find(u => u.ApplicationId == (int)ApplicationType.EArsiv);
                    if (entry != null)
                    {
                        entry.ActivationDate = AccountApplication.ArchiveStartDate;
                        entry.Status = (byte)CustomerApplicationStatus.ActCallbackWaiting;
                        text = ManagementService.Post("v1/approve/updatecustomerapplication", JsonConvert.SerializeObject(entry), AccountApplication.Token);
                    }
                   
                    // Both e-archive account applications take ArchiveStartDate as their
                    // application date and link to the same customer application Id.
                    if (entry != null && AccountApplication.EArchiveApplication.Id == Guid.Empty)
                    {
                        AccountApplication.EArchiveApplication.CustomerApplicationId = entry.Id;
                        AccountApplication.EArchiveApplication.ApplicationDate = AccountApplication.ArchiveStartDate;
                        AccountApplication.EArchiveApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                        AccountApplication.EArchiveApplication.IsCreateOperation = true;
                        value = JsonConvert.SerializeObject(AccountApplication.EArchiveApplication);
                        text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                        AccountApplication.EArchiveApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                    }

                    if (entry != null && AccountApplication.EArchiveArchiveApplication.Id == Guid.Empty)
                    {
                        AccountApplication.EArchiveArchiveApplication.CustomerApplicationId = entry.Id;
                        AccountApplication.EArchiveArchiveApplication.ApplicationDate = AccountApplication.ArchiveStartDate;
                        AccountApplication.EArchiveArchiveApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                        AccountApplication.EArchiveArchiveApplication.IsCreateOperation = true;
                        value = JsonConvert.SerializeObject(AccountApplication.EArchiveArchiveApplication);
                        text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                        AccountApplication.EArchiveArchiveApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                    }

                    // Two prefixes are written for e-archive, the general one and the internet
                    // sales one; each chooses add or update by its own Id.
                    value = JsonConvert.SerializeObject(AccountApplication.EarchivePrefix);
                    if (AccountApplication.EarchivePrefix.Id == 0)
                    {
                        text = ManagementService.Post("v1/approve/addprefix", value, AccountApplication.Token);
                        AccountApplication.EarchivePrefix = JsonConvert.DeserializeObject<SimplePrefixModel>(text);
                    }
                    else
                    {
                        text = ManagementService.Post("v1/approve/updateprefix", value, AccountApplication.Token);
                        AccountApplication.EarchivePrefix = JsonConvert.DeserializeObject<SimplePrefixModel>(text);
                    }

                    value = JsonConvert.SerializeObject(AccountApplication.EarchiveInternetSalesPrefix);
                    if (AccountApplication.EarchiveInternetSalesPrefix.Id == 0)
                    {
                        text = ManagementService.Post("v1/approve/addprefix", value, AccountApplication.Token);
                        AccountApplication.EarchiveInternetSalesPrefix = JsonConvert.DeserializeObject<SimplePrefixModel>(text);
                    }
                    else
                    {
                        text = ManagementService.Post("v1/approve/updateprefix", value, AccountApplication.Token);
                        AccountApplication.EarchiveInternetSalesPrefix = JsonConvert.DeserializeObject<SimplePrefixModel>(text);
                    }

                    if (AccountApplication.EArsivCustomerSetting.Id == 0)
                    {
                        AccountApplication.EArsivCustomerSetting.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                        // Unlike the e-invoice settings, the e-archive settings also carry the
                        // start date, and it is set only when the record is created.
                        AccountApplication.EArsivCustomerSetting.EarsivStartDate = AccountApplication.ArchiveStartDate;
                        text = ManagementService.Post("v1/approve/addearsivcustomersetting", JsonConvert.SerializeObject(AccountApplication.EArsivCustomerSetting), AccountApplication.Token);
                        AccountApplication.EArsivCustomerSetting = JsonConvert.DeserializeObject<EArsivCustomerSettingModel>(text);
                    }


                }//EArsiv Trafik
                #endregion

                #region EDefter Trafik
                // Ledger setup differs from the other products. Settings and details are created
                // or updated on every run, and accountants are posted one by one. The customer
                // application status is updated last rather than first, and no account
                // applications or prefixes are created.
                if (AccountApplication.EDefterSelected)
                {
                    if (AccountApplication.EDefterCustomerSetting.Id == 0)
                    {
                        // A new settings record starts with its counters at zero and IsLiquidation
                        // false; only the dates, the fiscal-year month and IsJavaAppletSign come
                        // from the wizard.
                        var ledgerSetting = new EDefterCustomerSettingModel
                        {
                            CustomerId = AccountApplication.CustomerWithDetail.UniqueId,
                            EdefterStartDate = AccountApplication.LedgerStartDate,
                            FiscalYearStart = AccountApplication.FiscalYearMonth,
                            IsJavaAppletSign = true,
                            LastEntryNumberEnd = 0,
                            LastLineNumberEnd = 0,
                            LastYearIndex = 0,
                            IsLiquidation = false,
                            IncorporationDate = AccountApplication.IncorporationDate
                        };
                        // The reply replaces EDefterCustomerSetting, so the next run finds a
                        // non-zero Id and takes the update branch.
                        text = ManagementService.Post("v1/approve/addedeftercustomersetting", JsonConvert.SerializeObject(ledgerSetting), AccountApplication.Token);
                        AccountApplication.EDefterCustomerSetting = JsonConvert.DeserializeObject<EDefterCustomerSettingModel>(text);
                    }
                    else
                    {
                        // For an existing record only these four fields are overwritten, so the
                        // counters and liquidation flag returned earlier by the server are sent
                        // back unchanged.
                        AccountApplication.EDefterCustomerSetting.IsJavaAppletSign = true;
                        AccountApplication.EDefterCustomerSetting.EdefterStartDate = AccountApplication.LedgerStartDate;
                        AccountApplication.EDefterCustomerSetting.FiscalYearStart = AccountApplication.FiscalYearMonth;
                        AccountApplication.EDefterCustomerSetting.IncorporationDate = AccountApplication.IncorporationDate;
                        text = ManagementService.Post("v1/approve/updateedeftercustomersetting", JsonConvert.SerializeObject(AccountApplication.EDefterCustomerSetting), AccountApplication.Token);
                        AccountApplication.EDefterCustomerSetting = JsonConvert.DeserializeObject<EDefterCustomerSettingModel>(text);
                    }

                    if (AccountApplication.EDefterCustomerDetail.Id == 0)
                    {
                        // Several fields are joined from parts with single spaces. For example,
                        // SubDivisionName "A", Region "B" and PostalZone "10" give the street "A B
                        // 10"; the organization name joins Name, MiddleName and Surname the same
                        // way. The phone description is the converted form of the model's
                        // PhoneType.
                        var ledgerDetail = new EDefterCustomerDetailModel
                        {
                            CustomerId = AccountApplication.CustomerWithDetail.UniqueId,
                            PhoneNumberDescription = AccountApplication.PhoneType.PhoneTypeConverter(true),
                            EntityPhoneNumber = AccountApplication.PhoneNumber,
                            EntityFaxNumber = AccountApplication.FaxNumber,
                            EntityEmailAddress = AccountApplication.CompanyEMail,
                            OrganizationIdentifier = AccountApplication.EFaturaCustomerDetail.Name + " " + AccountApplication.EFaturaCustomerDetail.MiddleName + " " + AccountApplication.EFaturaCustomerDetail.Surname,
                            OrganizationBuildingNumber = AccountApplication.AddressBuildingNumber,
                            OrganizationAddressStreet = AccountApplication.AddressSubDivisionName + " " + AccountApplication.AddressRegion + " " + AccountApplication.AddressPostalZone,
                            OrganizationAddressStreet2 = AccountApplication.AddressStreetName + " " + AccountApplication.AddressBuildingName + " " + AccountApplication.AddressRoom,                            
                            OrganizationAddressCity = AccountApplication.AddressCity,
                            OrganizationAddressZipOrPostalCode = AccountApplication.AddressPostalZone,
                            OrganizationAddressCountry = AccountApplication.AddressCountry,
                            EntityWebSiteUrl = AccountApplication.WebSite,
                            BusinessDescription = AccountApplication.BusinessDescription
                        };
                        value = JsonConvert.SerializeObject(ledgerDetail);
                        text = ManagementService.Post("v1/approve/addedeftercustomerdetail", value, AccountApplication.Token);
                        AccountApplication.EDefterCustomerDetail = JsonConvert.DeserializeObject<EDefterCustomerDetailModel>(text);
                    }
                    else
                    {
                        // Same fields as in the create path, recomputed from the current wizard
                        // values, so each update carries the latest address and contact data.
                        AccountApplication.EDefterCustomerDetail.PhoneNumberDescription = AccountApplication.PhoneType.PhoneTypeConverter(true);
                        AccountApplication.EDefterCustomerDetail.EntityPhoneNumber = AccountApplication.PhoneNumber;
                        AccountApplication.EDefterCustomerDetail.EntityFaxNumber = AccountApplication.FaxNumber;
                        AccountApplication.EDefterCustomerDetail.EntityEmailAddress = AccountApplication.CompanyEMail;
                        AccountApplication.EDefterCustomerDetail.OrganizationIdentifier = AccountApplication.EFaturaCustomerDetail.Name + " " + AccountApplication.EFaturaCustomerDetail.MiddleName + " " + AccountApplication.EFaturaCustomerDetail.Surname;
                        AccountApplication.EDefterCustomerDetail.OrganizationBuildingNumber = AccountApplication.AddressBuildingNumber;
                        AccountApplication.EDefterCustomerDetail.OrganizationAddressStreet = AccountApplication.AddressSubDivisionName + " " + AccountApplication.AddressRegion + " " + AccountApplication.AddressPostalZone;
                        AccountApplication.EDefterCustomerDetail.OrganizationAddressStreet2 = AccountApplication.AddressStreetName + " " + AccountApplication.AddressBuildingName + " " + AccountApplication.AddressRoom;
                        AccountApplication.EDefterCustomerDetail.OrganizationAddressCity = AccountApplication.AddressCity;
                        AccountApplication.EDefterCustomerDetail.OrganizationAddressZipOrPostalCode = AccountApplication.AddressPostalZone;
                        AccountApplication.EDefterCustomerDetail.OrganizationAddressCountry = AccountApplication.AddressCountry;
                        AccountApplication.EDefterCustomerDetail.EntityWebSiteUrl = AccountApplication.WebSite;
                        AccountApplication.EDefterCustomerDetail.BusinessDescription = AccountApplication.BusinessDescription;
                        value = JsonConvert.SerializeObject(AccountApplication.EDefterCustomerDetail);
                        text = ManagementService.Post("v1/approve/updateedeftercustomerdetail", value, AccountApplication.Token);
                        AccountApplication.EDefterCustomerDetail = JsonConvert.DeserializeObject<EDefterCustomerDetailModel>(text);
                    }

                    // Accountants with Id 0 are posted as new records with Status 1 and the
                    // current customer's UniqueId. The response is read back into the item, so
                    // running Load again updates them instead.
                    foreach (EDefterCustomerAccountantModel item in AccountApplication.AccountantList)
                    {
                        // The service takes the phone type as a label; the item keeps its code.
                        string phoneType = item.AccountantContactPhoneNumberDescription;
                        // For a new accountant a separate object is posted, with the converted
                        // phone description and Status 1, so the item itself is untouched until
                        // the reply arrives.
                        if (item.Id == 0)
                        {
                            value = JsonConvert.SerializeObject(new EDefterCustomerAccountantModel {
                                CustomerId = AccountApplication.CustomerWithDetail.UniqueId,
                                AccountantName = item.AccountantName,
                                AccountantType = item.AccountantType,
                                AccountantTypeOther = item.AccountantTypeOther,
                                AccountantBuildingNumber = item.AccountantBuildingNumber,
                                AccountantStreet = item.AccountantStreet,
                                AccountantAddressStreet2 = item.AccountantAddressStreet2,
                                AccountantCity = item.AccountantCity,
                                AccountantCountry = item.AccountantCountry,
                                AccountantZipOrPostalCode = item.AccountantZipOrPostalCode,
                                AccountantEngagementType = item.AccountantEngagementType,
                                AccountantEngagementDescription = item.AccountantEngagementDescription,
                                AccountantEngagementDate = item.AccountantEngagementDate,
                                AccountantEngagementNumber = item.AccountantEngagementNumber,
                                AccountantContactPhoneNumber = item.AccountantContactPhoneNumber,
                                AccountantContactPhoneNumberDescription = item.AccountantContactPhoneNumberDescription.PhoneTypeConverter(true),
                                AccountantContactEmailAddress = item.AccountantContactEmailAddress,
                                AccountantContactFaxNumber = item.AccountantContactFaxNumber,
                                Status = 1
                            });
                            
                            text = ManagementService.Post("v1/approve/addedeftercustomeraccountant", value, AccountApplication.Token);
                            // PopulateObject copies the reply's values, including the server Id,
                            // onto the same instance held in AccountantList, so the next run sends
                            // this accountant down the update branch.
                            JsonConvert.PopulateObject(text, item);
                            // The reply may overwrite the phone description; restoring the saved
                            // value keeps the item in the form it had before the post.
                            item.AccountantContactPhoneNumberDescription = phoneType;
                        }
                        else
                        {
                            // The item holds the converted description only while it is serialized
                            // and is restored before the post, so the JSON has the converted form
                            // while the item keeps its own. The update reply is not read back.
                            item.AccountantContactPhoneNumberDescription = phoneType.PhoneTypeConverter(true);
                            value = JsonConvert.SerializeObject(item);
                            item.AccountantContactPhoneNumberDescription = phoneType;
                            text = ManagementService.Post("v1/approve/updateedeftercustomeraccountant", value, AccountApplication.Token);
                        }
                    }

                    {
                        // The ledger customer application is updated after its records, with
                        // LedgerStartDate as the activation date; the inner braces only scope this
                        // entry variable.
                        var entry = AccountApplication.CustomerApplications.Find(u => u.ApplicationId == (int)ApplicationType.EDefter);
                        if (entry != null)
                        {
                            entry.ActivationDate = AccountApplication.LedgerStartDate;
                            entry.Status = (byte)CustomerApplicationStatus.ActCallbackWaiting;
                            text = ManagementService.Post("v1/approve/updatecustomerapplication", JsonConvert.SerializeObject(entry), AccountApplication.Token);
                        }
                    }

                }//EDefter Trafik
                #endregion

                #region EIrsaliye Trafik
                // Same pattern as e-invoice using DespatchStartDate: two account applications,
                // then two prefixes for despatch and receipt.
                if (AccountApplication.EIrsaliyeSelected)
                {
                    var entry = AccountApplication.CustomerApplications.Find(u => u.ApplicationId == (int)ApplicationType.EIrsaliye);
                    if (entry != null)
                    {
                        // Marked with DespatchStartDate and ActCallbackWaiting before the account
                        // applications are created, as in the other product sections.
                        entry.ActivationDate = AccountApplication.DespatchStartDate;
                        entry.Status = (byte)CustomerApplicationStatus.ActCallbackWaiting;
                        text = ManagementService.Post("v1/approve/updatecustomerapplication", JsonConvert.SerializeObject(entry), AccountApplication.Token);
                    }
                    if (entry != null && AccountApplication.DespatchApplication.Id == Guid.Empty)
                    {
                        AccountApplication.DespatchApplication.CustomerApplicationId = entry.Id;
                        AccountApplication.DespatchApplication.ApplicationDate = AccountApplication.DespatchStartDate;
                        AccountApplication.DespatchApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                        AccountApplication.DespatchApplication.IsCreateOperation = true;
                        value = JsonConvert.SerializeObject(AccountApplication.DespatchApplication);
                        text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                        AccountApplication.DespatchApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                    }

                    if (entry != null && AccountApplication.DespatchArchiveApplication.Id == Guid.Empty)
                    {
                        AccountApplication.DespatchArchiveApplication.CustomerApplicationId = entry.Id;
                        AccountApplication.DespatchArchiveApplication.ApplicationDate = AccountApplication.DespatchStartDate;
                        AccountApplication.DespatchArchiveApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                        AccountApplication.DespatchArchiveApplication.IsCreateOperation = true;
                        value = JsonConvert.SerializeObject(AccountApplication.DespatchArchiveApplication);
                        text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                        AccountApplication.DespatchArchiveApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                    }

                    value = JsonConvert.SerializeObject(AccountApplication.DespatchPrefix);
                    if (AccountApplication.DespatchPrefix.Id == 0)
                    {
                        text = ManagementService.Post("v1/approve/addprefix", value, AccountApplication.Token);
                        AccountApplication.DespatchPrefix = JsonConvert.DeserializeObject<SimplePrefixModel>(text);
                    }
                    else
                    {
                        text = ManagementService.Post("v1/approve/updateprefix", value, AccountApplication.Token);
                        AccountApplication.DespatchPrefix = JsonConvert.DeserializeObject<SimplePrefixModel>(text);
                    }

                    // The receipt prefix is written next to the despatch prefix, each choosing add
                    // or update by its own Id.
                    value = JsonConvert.SerializeObject(AccountApplication.ReceiptPrefix);
                    if (AccountApplication.ReceiptPrefix.Id == 0)
                    {
                        text = ManagementService.Post("v1/approve/addprefix", value, AccountApplication.Token);
                        AccountApplication.ReceiptPrefix = JsonConvert.DeserializeObject<SimplePrefixModel>(text);
                    }
                    else
                    {
                        text = ManagementService.Post("v1/approve/updateprefix", value, AccountApplication.Token);
                        AccountApplication.ReceiptPrefix = JsonConvert.DeserializeObject<SimplePrefixModel>(text);
                    }

                    // Created once like the other settings records; an existing record is not
                    // re-posted.
                    if (AccountApplication.EIrsaliyeCustomerSetting.Id == 0)
                    {
                        AccountApplication.EIrsaliyeCustomerSetting.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                        text = ManagementService.Post("v1/approve/addeirsaliyecustomersetting", JsonConvert.SerializeObject(AccountApplication.EIrsaliyeCustomerSetting), AccountApplication.Token);
                        AccountApplication.EIrsaliyeCustomerSetting = JsonConvert.DeserializeObject<EIrsaliyeCustomerSettingModel>(text);
                    }
                }//EIrsaliye Trafik
                #endregion

                #region ETicket Trafik
                // Ticket setup creates just one account application and one prefix, and no
                // settings record.
                if (AccountApplication.EBiletSelected)
                {
                    var entry = AccountApplication.CustomerApplications.Find(u => u.ApplicationId == (int)ApplicationType.EBilet);
                    if (entry != null)
                    {
                        entry.ActivationDate = AccountApplication.TicketStartDate;
                        entry.Status = (byte)CustomerApplicationStatus.ActCallbackWaiting;
                        text = ManagementService.Post("v1/approve/updatecustomerapplication", JsonConvert.SerializeObject(entry), AccountApplication.Token);
                    }
                    if (entry != null && AccountApplication.ETicketApplication.Id == Guid.Empty)
                    {
                        AccountApplication.ETicketApplication.CustomerApplicationId = entry.Id;
                        AccountApplication.ETicketApplication.ApplicationDate = AccountApplication.TicketStartDate;
                        AccountApplication.ETicketApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                        AccountApplication.ETicketApplication.IsCreateOperation = true;
                        value = JsonConvert.SerializeObject(AccountApplication.ETicketApplication);
                        text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                        AccountApplication.ETicketApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                    }

                    // The ticket prefix follows the same add-or-update rule as the other prefixes,
                    // with the reply replacing the local copy.
                    value = JsonConvert.SerializeObject(AccountApplication.TicketPrefix);
                    if (AccountApplication.TicketPrefix.Id == 0)
                    {
                        text = ManagementService.Post("v1/approve/addprefix", value, AccountApplication.Token);
                        AccountApplication.TicketPrefix = JsonConvert.DeserializeObject<SimplePrefixModel>(text);
                    }
                    else
                    {
                        text = ManagementService.Post("v1/approve/updateprefix", value, AccountApplication.Token);
                        AccountApplication.TicketPrefix = JsonConvert.DeserializeObject<SimplePrefixModel>(text);
                    }
                }//ETicket Trafik
                #endregion

                #region ESMM Trafik
                // Same pattern as e-invoice using SMMStartDate: two account applications and one
                // prefix, with no settings record.
                if (AccountApplication.ESMMSelected)
                {
                    var entry = AccountApplication.CustomerApplications.Find(u => u.ApplicationId == (int)ApplicationType.ESMM);
                    if (entry != null)
                    {
                        entry.ActivationDate = AccountApplication.SMMStartDate;
                        entry.Status = (byte)CustomerApplicationStatus.ActCallbackWaiting;
                        text = ManagementService.Post("v1/approve/updatecustomerapplication", JsonConvert.SerializeObject(entry), AccountApplication.Token);
                    }
                    if (entry != null && AccountApplication.ESMMApplication.Id == Guid.Empty)
                    {
                        AccountApplication.ESMMApplication.CustomerApplicationId = entry.Id;

                        AccountApplication.ESMMApplication.ApplicationDate = AccountApplication.SMMStartDate;
                        AccountApplication.ESMMApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                        AccountApplication.ESMMApplication.IsCreateOperation = true;
                        value = JsonConvert.SerializeObject(AccountApplication.ESMMApplication);
                        text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                        AccountApplication.ESMMApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                    }

                    if (entry != null && AccountApplication.ESMMArchiveApplication.Id == Guid.Empty)
                    {
                        AccountApplication.ESMMArchiveApplication.CustomerApplicationId = entry.Id;
                        AccountApplication.ESMMArchiveApplication.ApplicationDate = AccountApplication.SMMStartDate;
                        AccountApplication.ESMMArchiveApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                        AccountApplication.ESMMArchiveApplication.IsCreateOperation = true;
                        value = JsonConvert.SerializeObject(AccountApplication.ESMMArchiveApplication);
                        text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                        AccountApplication.ESMMArchiveApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                    }

                    value = JsonConvert.SerializeObject(AccountApplication.ESMMPrefix);
                    if (AccountApplication.ESMMPrefix.Id == 0)
                    {
                        text = ManagementService.Post("v1/approve/addprefix", value, AccountApplication.Token);
                        AccountApplication.ESMMPrefix = JsonConvert.DeserializeObject<SimplePrefixModel>(text);
                    }
                    else
                    {
                        text = ManagementService.Post("v1/approve/updateprefix", value, AccountApplication.Token);
                        AccountApplication.ESMMPrefix = JsonConvert.DeserializeObject<SimplePrefixModel>(text);
                    }
                }//ESMM Trafik
                #endregion

                #region EMM Trafik
                // Same pattern as the previous section using MMStartDate: two account applications
                // and one prefix, with no settings record.
                if (AccountApplication.EMMSelected)
                {
                    var entry = AccountApplication.CustomerApplications.Find(u => u.ApplicationId == (int)ApplicationType.EMM);
                    if (entry != null)
                    {
                        entry.ActivationDate = AccountApplication.MMStartDate;
                        entry.Status = (byte)CustomerApplicationStatus.ActCallbackWaiting;
                        text = ManagementService.Post("v1/approve/updatecustomerapplication", JsonConvert.SerializeObject(entry), AccountApplication.Token);
                    }
                    if (entry != null && AccountApplication.EMMApplication.Id == Guid.Empty)
                    {
                        AccountApplication.EMMApplication.CustomerApplicationId = entry.Id;

                        AccountApplication.EMMApplication.ApplicationDate = AccountApplication.MMStartDate;
                        AccountApplication.EMMApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                        AccountApplication.EMMApplication.IsCreateOperation = true;
                        value = JsonConvert.SerializeObject(AccountApplication.EMMApplication);
                        text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                        AccountApplication.EMMApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                    }

                    if (entry != null && AccountApplication.EMMArchiveApplication.Id == Guid.Empty)
                    {
                        AccountApplication.EMMArchiveApplication.CustomerApplicationId = entry.Id;
                        AccountApplication.EMMArchiveApplication.ApplicationDate = AccountApplication.MMStartDate;
                        AccountApplication.EMMArchiveApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                        AccountApplication.EMMArchiveApplication.IsCreateOperation = true;
                        value = JsonConvert.SerializeObject(AccountApplication.EMMArchiveApplication);
                        text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                        AccountApplication.EMMArchiveApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                    }

                    value = JsonConvert.SerializeObject(AccountApplication.EMMPrefix);
                    if (AccountApplication.EMMPrefix.Id == 0)
                    {
                        text = ManagementService.Post("v1/approve/addprefix", value, AccountApplication.Token);
                        AccountApplication.EMMPrefix = JsonConvert.DeserializeObject<SimplePrefixModel>(text);
                    }
                    else
                    {
                        text = ManagementService.Post("v1/approve/updateprefix", value, AccountApplication.Token);
                        AccountApplication.EMMPrefix = JsonConvert.DeserializeObject<SimplePrefixModel>(text);
                    }
                }
                #endregion

                // Customer applications in any of the three deactivation statuses are collected
                // only after all activation steps. The query is lazy, so Count and the loop below
                // each enumerate CustomerApplications again.
                var list = AccountApplication.CustomerApplications.Where(e => e.Status == (int)CustomerApplicationStatus.DeactCallbackWaiting || e.Status == (int)CustomerApplicationStatus.DeactWaiting || e.Status == (int)CustomerApplicationStatus.DeactFailed);
                if (list.Count() > 0)
                {
                    foreach (CustomerApplicationModel item in list)
                    {
                        // The ApplicationId is cast to the enum to choose which account
                        // applications to create. EDefter and any unknown id fall to default and
                        // get only the status update after the switch.
                        switch ((ApplicationType)item.ApplicationId)
                        {
                            case ApplicationType.EFatura:
                                // Same Guid.Empty check as the activation path but with
                                // IsCreateOperation false. If the account application already has
                                // an Id, including one stored on an earlier run, no deactivation
                                // request is posted for it.
                                if (AccountApplication.InvoiceApplication.Id == Guid.Empty)
                                {
                                    AccountApplication.InvoiceApplication.CustomerApplicationId = item.Id;
                                    AccountApplication.InvoiceApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                                    AccountApplication.InvoiceApplication.ApplicationDate = AccountApplication.InvoiceStartDate;
                                    AccountApplication.InvoiceApplication.IsCreateOperation = false;
                                    value = JsonConvert.SerializeObject(AccountApplication.InvoiceApplication);
                                    text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                                    AccountApplication.InvoiceApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                                }

                                if (AccountApplication.InvoiceArchiveApplication.Id == Guid.Empty)
                                {
                                    AccountApplication.InvoiceArchiveApplication.CustomerApplicationId = item.Id;
                                    AccountApplication.InvoiceArchiveApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                                    AccountApplication.InvoiceArchiveApplication.ApplicationDate = AccountApplication.InvoiceStartDate;
                                    AccountApplication.InvoiceArchiveApplication.IsCreateOperation = false;
                                    value = JsonConvert.SerializeObject(AccountApplication.InvoiceArchiveApplication);
                                    text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                                    AccountApplication.InvoiceArchiveApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                                }
                                break;
                            // The application dates come from each product's start date, the same
                            // values the activation sections use.
                            case ApplicationType.EArsiv:
                                if (AccountApplication.EArchiveApplication.Id == Guid.Empty)
                                {
                                    AccountApplication.EArchiveApplication.CustomerApplicationId = item.Id;
                                    AccountApplication.EArchiveApplication.ApplicationDate = AccountApplication.ArchiveStartDate;
                                    AccountApplication.EArchiveApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                                    AccountApplication.EArchiveApplication.IsCreateOperation = false;
                                    value = JsonConvert.SerializeObject(AccountApplication.EArchiveApplication);
                                    text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                                    AccountApplication.EArchiveApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                                }

                                if (AccountApplication.EArchiveArchiveApplication.Id == Guid.Empty)
                                {
                                    AccountApplication.EArchiveArchiveApplication.CustomerApplicationId = item.Id;
                                    AccountApplication.EArchiveArchiveApplication.ApplicationDate = AccountApplication.ArchiveStartDate;
                                    AccountApplication.EArchiveArchiveApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                                    AccountApplication.EArchiveArchiveApplication.IsCreateOperation = false;
                                    value = JsonConvert.SerializeObject(AccountApplication.EArchiveArchiveApplication);
                                    text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                                    AccountApplication.EArchiveArchiveApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                                }
                                break;
                            // Tickets have only one account application, matching the activation
                            // path.
                            case ApplicationType.EBilet:
                                if (AccountApplication.ETicketApplication.Id == Guid.Empty)
                                {
                                    AccountApplication.ETicketApplication.CustomerApplicationId = item.Id;
                                    AccountApplication.ETicketApplication.ApplicationDate = AccountApplication.TicketStartDate;
                                    AccountApplication.ETicketApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                                    AccountApplication.ETicketApplication.IsCreateOperation = false;
                                    value = JsonConvert.SerializeObject(AccountApplication.ETicketApplication);
                                    text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                                    AccountApplication.ETicketApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                                }
                                break;
                            case ApplicationType.EIrsaliye:
                                if (AccountApplication.DespatchApplication.Id == Guid.Empty)
                                {
                                    AccountApplication.DespatchApplication.CustomerApplicationId = item.Id;
                                    AccountApplication.DespatchApplication.ApplicationDate = AccountApplication.DespatchStartDate;
                                    AccountApplication.DespatchApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                                    AccountApplication.DespatchApplication.IsCreateOperation = false;
                                    value = JsonConvert.SerializeObject(AccountApplication.DespatchApplication);
                                    text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                                    AccountApplication.DespatchApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                                }

                                if (AccountApplication.DespatchArchiveApplication.Id == Guid.Empty)
                                {
                                    AccountApplication.DespatchArchiveApplication.CustomerApplicationId = item.Id;
                                    AccountApplication.DespatchArchiveApplication.ApplicationDate = AccountApplication.DespatchStartDate;
                                    AccountApplication.DespatchArchiveApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                                    AccountApplication.DespatchArchiveApplication.IsCreateOperation = false;
                                    value = JsonConvert.SerializeObject(AccountApplication.DespatchArchiveApplication);
                                    text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                                    AccountApplication.DespatchArchiveApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                                }
                                break;
                            case ApplicationType.ESMM:
                                if (AccountApplication.ESMMApplication.Id == Guid.Empty)
                                {
                                    AccountApplication.ESMMApplication.CustomerApplicationId = item.Id;
                                    AccountApplication.ESMMApplication.ApplicationDate = AccountApplication.SMMStartDate;
                                    AccountApplication.ESMMApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                                    AccountApplication.ESMMApplication.IsCreateOperation = false;
                                    value = JsonConvert.SerializeObject(AccountApplication.ESMMApplication);
                                    text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                                    AccountApplication.ESMMApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                                }

                                if (AccountApplication.ESMMArchiveApplication.Id == Guid.Empty)
                                {
                                    AccountApplication.ESMMArchiveApplication.CustomerApplicationId = item.Id;
                                    AccountApplication.ESMMArchiveApplication.ApplicationDate = AccountApplication.SMMStartDate;
                                    AccountApplication.ESMMArchiveApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                                    AccountApplication.ESMMArchiveApplication.IsCreateOperation = false;
                                    value = JsonConvert.SerializeObject(AccountApplication.ESMMArchiveApplication);
                                    text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                                    AccountApplication.ESMMArchiveApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                                }
                                break;
                            case ApplicationType.EMM:
                                if (AccountApplication.EMMApplication.Id == Guid.Empty)
                                {
                                    AccountApplication.EMMApplication.CustomerApplicationId = item.Id;
                                    AccountApplication.EMMApplication.ApplicationDate = AccountApplication.MMStartDate;
                                    AccountApplication.EMMApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                                    AccountApplication.EMMApplication.IsCreateOperation = false;
                                    value = JsonConvert.SerializeObject(AccountApplication.EMMApplication);
                                    text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                                    AccountApplication.EMMApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                                }

                                if (AccountApplication.EMMArchiveApplication.Id == Guid.Empty)
                                {
                                    AccountApplication.EMMArchiveApplication.CustomerApplicationId = item.Id;
                                    AccountApplication.EMMArchiveApplication.ApplicationDate = AccountApplication.MMStartDate;
                                    AccountApplication.EMMArchiveApplication.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                                    AccountApplication.EMMArchiveApplication.IsCreateOperation = false;
                                    value = JsonConvert.SerializeObject(AccountApplication.EMMArchiveApplication);
                                    text = ManagementService.Post("v1/approve/addaccountapplication", value, AccountApplication.Token);
                                    AccountApplication.EMMArchiveApplication = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(text);
                                }
                                break;
                            default:
                                break;
                        }

                        // Every listed item, whatever its type, is set to DeactCallbackWaiting and
                        // posted. Since that status is itself one of the query's filters, the item
                        // matches again on the next Load.
                        item.Status = (byte)CustomerApplicationStatus.DeactCallbackWaiting;
                        text = ManagementService.Post("v1/approve/updatecustomerapplication", JsonConvert.SerializeObject(item), AccountApplication.Token);

                    }
                }

                // Reached only when every step succeeded, so the list then shows the server state
                // after all the posts.
                Refresh();
            }
            catch (WebException ex)
            {
                // A WebException that carries a response is an HTTP error reply; the using block
                // disposes the response once its body has been read.
                using (WebResponse response = ex.Response)
                {
                    // A null response means no reply was received at all, so only the exception
                    // message can be shown.
                    if (response == null)
                    {
                        MessageBox.Show("Hata: " + ex.Message);
                        return;
                    }
                    using (Stream data = response.GetResponseStream())
                    using (var reader = new StreamReader(data))
                    {
                        // The server's error body is shown together with the X-Correlation-Id
                        // response header, so the message includes the identifier the server
                        // returned for the failed request.
                        MessageBox.Show(reader.ReadToEnd() + " \r\nHataId: " + response.Headers["X-Correlation-Id"]);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure, such as a JSON error or a null model member, shows only the
                // exception message.
                MessageBox.Show("Hata: " + ex.Message);
            }
        }

        /// <summary>
        /// Setting the flag raises change notifications for itself and for the two properties
        /// derived from it; DoWork sets it from the worker thread.
        /// </summary>
        public bool OnProgress
        {
            get { return onProgress; }
            set
            {
                onProgress = value;
                OnPropertyChanged("OnProgress");
                OnPropertyChanged("Ready");
                OnPropertyChanged("ProgressInfoMessage");
            }
        }

        /// <summary>
        /// Returns true while no signing is in progress
        /// </summary>
        public bool Ready
        {
            // Computed from the field on each read, so it changes in the view only when OnProgress
            // raises its notifications.
            get { return !onProgress; }
        }

        /// <summary>
        /// Shows the signing text while OnProgress is true and no text otherwise; it has no backing
        /// field and updates only through OnProgress's notifications.
        /// </summary>
        public string ProgressInfoMessage
        {
            get
            {
                if (OnProgress)
                {
                    return "İmzalanıyor...";
                }
                else
                {
                    return "";
                }
            }

        }
    

        
        /// <summary>
        /// The list lives in the shared model, not in this view model, so any code holding the
        /// model sees the same list; the setter notifies the view. Refresh assigns through here.
        /// </summary>
        public List<WaitingAccountApplication> WaitingAccountApplications
        {
            get { return AccountApplication.WaitingAccountApplications; }
            set
            {
                AccountApplication.WaitingAccountApplications = value;
                OnPropertyChanged("WaitingAccountApplications");
            }
        }
        
        
        /// <summary>
        /// DoWork reads this once when requesting the archive and again when uploading, so changing
        /// the selection mid-signing changes the Id used by the later step.
        /// </summary>
        public WaitingAccountApplication SelectedWaitingAccountApplication
        {
            get
            {
                return _selectedWaitingAccountApplication;
            }
            set
            {
                _selectedWaitingAccountApplication = value;
                OnPropertyChanged("SelectedWaitingAccountApplication");
            }
        }

        /// <summary>
        /// Fetches the waiting applications with the model's Token and replaces the list; on any
        /// failure the old list stays and a message box appears. Called from OnLoad, at the end of
        /// Load and after a successful upload in DoWork.
        /// </summary>
        public void Refresh()
        {
            try
            {
                var value = ManagementService.Get("v1/approve/getwaitingaccountapplications", AccountApplication.Token);
                // Assigning through the property rather than the model raises the change
                // notification that refreshes the view.
                WaitingAccountApplications = JsonConvert.DeserializeObject<List<WaitingAccountApplication>>(value);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Hata oluştu." + ex.Message);
            }
                
        }

        public ICommand SignApplicaitionAccountCommand
        {
            get
            {
                // Each run of the command starts background signing; no CanExecute condition is
                // passed, so the command's availability does not follow OnProgress.
                return _signApplicaitionAccountCommand ?? new RelayCommand(() =>
                {
                    SignApplicaitionAccount();
                });
            }
        }

        void SignApplicaitionAccount()
        {
            // RunWorkerAsync throws InvalidOperationException while the worker is still busy, so a
            // second request during signing fails here instead of queueing.
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Signing pipeline on the worker thread: request the unsigned archive for the selected
        /// application, sign it with the chosen certificate, upload the signed bytes, then refresh
        /// the list. Each stage rethrows its error with the stage name prefixed, so the final
        /// message shows where it stopped.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            // Without a certificate the method returns before OnProgress is set, so the view never
            // enters the signing state.
            if (AccountApplication.SelectedCetrificate == null)
            {
                MessageBox.Show("Sertifka Seçilmedi.");
                return;
            }
            // Set before any network call and cleared by the final assignment on both success and
            // failure, since the outer catch falls through to it.
            OnProgress = true;

            try
            {
                byte[] UnsignedFileContents;
                try
                {
                    // Identifies the application by the selected row's Id and the customer by the
                    // e-invoice detail's CustomerId, passing the row's GenerateGb and GeneratePk
                    // flags through unchanged. A null selection throws here and is reported as a
                    // failure of this first stage.
                    SignUserAccountCommand signUserAccountCommand = new SignUserAccountCommand
                    {
                        UserAccountId = SelectedWaitingAccountApplication.Id,
                        CustomerId = AccountApplication.EFaturaCustomerDetail.CustomerId,
                        GenerateGb = SelectedWaitingAccountApplication.GenerateGb,
                        GeneratePk = SelectedWaitingAccountApplication.GeneratePk
                    };

                    // The reply is a Base64 string decoded into the archive bytes; a reply that is
                    // not valid Base64 throws FormatException, which is relabeled below. The bytes
                    // are also written to unsignedFile.zip in the current working directory,
                    // overwriting any earlier copy.
                    UnsignedFileContents = Convert.FromBase64String(ManagementService.Post("v1/approve/signuseraccount", JsonConvert.SerializeObject(signUserAccountCommand), AccountApplication.Token));
                    File.WriteAllBytes("unsignedFile.zip", UnsignedFileContents);
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata: GetUnSignedWaitingAccountApplicaionFile " + ex.Message);
                }

                byte[] signedFileContents;

                try
                {
                    // The signature is placed at the element path given as the second argument,
                    // using the certificate and signer from the model's selected certificate.
                    signedFileContents = ServiceManager.SignFile(
                UnsignedFileContents,
                "oa:ApplicationArea/oa:Signature",
                AccountApplication.SelectedCetrificate.Cer,
                AccountApplication.SelectedCetrificate.Signer
                 );

                    // The signed archive is likewise saved to SignFile.zip in the working
                    // directory and replaced on every run.
                    File.WriteAllBytes("SignFile.zip", signedFileContents);
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata: SignFile "+ ex.Message);
                }


                try
                {
                    // Uploads the signed bytes under the selected row's Id as read at this moment,
                    // with the model's Token.
                    ServiceManager.SendSignedAccountApplicaionFile("jwt", AccountApplication.Token, SelectedWaitingAccountApplication.Id, signedFileContents);
                }
                catch (Exception ex)
                {
                    throw new Exception("Hata: SendSignedAccountApplicaionFile " + ex.Message);
                }

                // Refresh runs on the worker thread here, and the confirmation appears only after
                // the upload succeeded.
                Refresh();
                MessageBox.Show("Başvurunuz GİB'e iletilecektir.");
            }

            catch (Exception ex)
            {
                // The stage-prefixed messages from the inner catches arrive here; only their text
                // is shown, since the rethrown exceptions do not keep the original exception type.
                MessageBox.Show("Hata oluştu." + ex.Message);
            }

            OnProgress = false;
        }

        #endregion
    }
}
