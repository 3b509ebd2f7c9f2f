/*
 * Holds the data gathered for a company's account application: identity, address, fiscal and
 * certificate data, per-service selections, start dates and number prefixes. It also holds
 * internal session fields such as login state and token. The constructor pre-builds the nested
 * settings, detail, prefix and application objects so they are non-null after construction, marks
 * the service statuses as RalrovanUserStatusEnum.Build, and marks each application as Open and as
 * a create operation. For XmlSerializer, only the public read/write properties are written; the
 * internal ones and SelectedCetrificate, which carries XmlIgnore, are not. The smaller classes
 * below are flat data holders, and two of them add read-only display strings.
 */
using AccountApplication.DalsaNorEFaturaService;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace AccountApplication.Model
{
    [Serializable]
    public class AccountApplicationStartModel
    {
        /// <summary>
        /// Members not set here keep CLR defaults: the three lists and the strings are null, and
        /// non-nullable dates such as FiscalYearMonth and IncorporationDate are DateTime.MinValue.
        /// </summary>
        public AccountApplicationStartModel()
        {
            CompanyType = 0;
            CompanyEnterpriseType = 2;
            SelectedCetrificate = new ComboboxCertificate();
            VersionNumber = "2.0";
            IsLoginCertificate = false;
            // A new model starts with certificate login off and IsWaitingOtp on; IsLogin keeps its
            // default false.
            IsWaitingOtp = true;
            CustomerWithDetail = new CustomerWithDetailsModel();
            // The customer setting defaults to integrator signing with CertificateId 1; its other
            // members keep type defaults.
            CustomerSetting = new CustomerSettingModel
            {
                IsEntegratorSign = true,
                CertificateId = 1
            };
            EFaturaCustomerSetting = new EFaturaCustomerSettingModel
            {
                ArsivUserStatus = (int)RalrovanUserStatusEnum.Build,
                EfaturaUserStatus = (int)RalrovanUserStatusEnum.Build
            };

            EArsivCustomerSetting = new EArsivCustomerSettingModel
            {
                EarsivArchiveUserStatus = (int)RalrovanUserStatusEnum.Build,
                EarsivUserStatus = (int)RalrovanUserStatusEnum.Build
            };
            // The e-İrsaliye settings are built and then assigned member by member, with the same
            // Build status given to the e-Fatura and e-Arşiv settings above.
            EIrsaliyeCustomerSetting = new EIrsaliyeCustomerSettingModel();
            EIrsaliyeCustomerSetting.EirsaliyeUserStatus = (int)RalrovanUserStatusEnum.Build;
            EIrsaliyeCustomerSetting.EirsaliyeArsivStatus = (int)RalrovanUserStatusEnum.Build;

            // These three objects are created empty, so their members start at type defaults, for
            // example LastYearIndex 0 and FiscalYearStart null.
            EDefterCustomerSetting = new EDefterCustomerSettingModel();
            EFaturaCustomerDetail = new EFaturaCustomerDetailModel();
            EDefterCustomerDetail = new EDefterCustomerDetailModel();

            // Each of the eight prefixes gets its own PrefixTypeEnum value and IsDefault true; a
            // caller that replaces one of them must set Type itself.
            InvoicePrefix = new SimplePrefixModel { Type = (int)PrefixTypeEnum.Fatura, IsDefault = true, };
            EarchivePrefix = new SimplePrefixModel { Type = (int)PrefixTypeEnum.Earchive, IsDefault = true, };
            EarchiveInternetSalesPrefix = new SimplePrefixModel { Type = (int)PrefixTypeEnum.EarchiveInternetSales, IsDefault = true, };
            DespatchPrefix = new SimplePrefixModel { Type = (int)PrefixTypeEnum.IRSALIYE, IsDefault = true, };
            ReceiptPrefix = new SimplePrefixModel { Type = (int)PrefixTypeEnum.MAKBUZ, IsDefault = true, };
            TicketPrefix = new SimplePrefixModel { Type = (int)PrefixTypeEnum.ETicket, IsDefault = true, };
            ESMMPrefix = new SimplePrefixModel { Type = (int)PrefixTypeEnum.ESMM, IsDefault = true, };
            EMMPrefix = new SimplePrefixModel { Type = (int)PrefixTypeEnum.EMM, IsDefault = true, };

            // Eleven application view models are created, each with a distinct ApplicationTypeEnum
            // value, status Open and IsCreateOperation true.
            InvoiceApplication = new EFaturaAccountApplicationViewModel
                {
                    ApplicationStatus = (int)ApplicationStatusEnum.Open,
                    ApplicationType = (int)ApplicationTypeEnum.EFatura,
                    IsCreateOperation = true
                };
            InvoiceArchiveApplication = new EFaturaAccountApplicationViewModel
                {
                    ApplicationStatus = (int)ApplicationStatusEnum.Open,
                    ApplicationType = (int)ApplicationTypeEnum.EFaturaArchive,
                    IsCreateOperation = true
                };
            EArchiveApplication = new EFaturaAccountApplicationViewModel
                {
                    ApplicationStatus = (int)ApplicationStatusEnum.Open,
                    ApplicationType = (int)ApplicationTypeEnum.EArchive,
                    IsCreateOperation = true
                };
            EArchiveArchiveApplication = new EFaturaAccountApplicationViewModel
                {
                    ApplicationStatus = (int)ApplicationStatusEnum.Open,
                    ApplicationType = (int)ApplicationTypeEnum.EArchiveArchive,
                    IsCreateOperation = true
                };
            DespatchApplication = new EFaturaAccountApplicationViewModel
                {
                    ApplicationStatus = (int)ApplicationStatusEnum.Open,
                    ApplicationType = (int)ApplicationTypeEnum.Despatch,
                    IsCreateOperation = true
                };

            DespatchArchiveApplication = new EFaturaAccountApplicationViewModel
                {
                    ApplicationStatus = (int)ApplicationStatusEnum.Open,
                    ApplicationType = (int)ApplicationTypeEnum.DespatchArchive,
                    IsCreateOperation = true
                };
            ETicketApplication = new EFaturaAccountApplicationViewModel
                {
                    ApplicationStatus = (int)ApplicationStatusEnum.Open,
                    ApplicationType = (int)ApplicationTypeEnum.ETicket,
                    IsCreateOperation = true
                };
            ESMMApplication = new EFaturaAccountApplicationViewModel
                {
                    ApplicationStatus = (int)ApplicationStatusEnum.Open,
                    ApplicationType = (int)ApplicationTypeEnum.ESMM,
                    IsCreateOperation = true
                };
            ESMMArchiveApplication = new EFaturaAccountApplicationViewModel
                {
                    ApplicationStatus = (int)ApplicationStatusEnum.Open,
                    ApplicationType = (int)ApplicationTypeEnum.ESMMArchive,
                    IsCreateOperation = true
                };
            EMMApplication = new EFaturaAccountApplicationViewModel
            {
                ApplicationStatus = (int)ApplicationStatusEnum.Open,
                ApplicationType = (int)ApplicationTypeEnum.EMM,
                IsCreateOperation = true
            };
            EMMArchiveApplication = new EFaturaAccountApplicationViewModel
            {
                ApplicationStatus = (int)ApplicationStatusEnum.Open,
                ApplicationType = (int)ApplicationTypeEnum.EMMArchive,
                IsCreateOperation = true
            };
            // new DateTime() is DateTime.MinValue, not null, so LedgerStartDate.HasValue is true
            // right after construction; the other nullable start dates stay null.
            LedgerStartDate = new DateTime();
            // Aliases starts as an empty GibUserWithAlias rather than null.
            Aliases = new GibUserWithAlias();
        }

        /// <summary>
        /// Internal properties like these are not written by XmlSerializer, so only in-memory
        /// instances carry them.
        /// </summary>
        internal CustomerWithDetailsModel CustomerWithDetail { get; set; }
        internal CustomerSettingModel CustomerSetting { get; set; }
        internal EFaturaCustomerSettingModel EFaturaCustomerSetting { get; set; }
        internal EArsivCustomerSettingModel EArsivCustomerSetting { get; set; }
        internal EDefterCustomerSettingModel EDefterCustomerSetting { get; set; }

        internal EIrsaliyeCustomerSettingModel EIrsaliyeCustomerSetting { get; set; }
        internal EFaturaCustomerDetailModel EFaturaCustomerDetail { get; set; }
        internal EDefterCustomerDetailModel EDefterCustomerDetail { get; set; }
        internal EFaturaAccountApplicationViewModel InvoiceApplication { get; set; }
        internal EFaturaAccountApplicationViewModel InvoiceArchiveApplication { get; set; }
        internal EFaturaAccountApplicationViewModel EArchiveApplication { get; set; }
        internal EFaturaAccountApplicationViewModel EArchiveArchiveApplication { get; set; }
        internal EFaturaAccountApplicationViewModel DespatchApplication { get; set; }
        internal EFaturaAccountApplicationViewModel DespatchArchiveApplication { get; set; }
        internal EFaturaAccountApplicationViewModel ETicketApplication { get; set; }
        internal EFaturaAccountApplicationViewModel ESMMApplication { get; set; }
        internal EFaturaAccountApplicationViewModel ESMMArchiveApplication { get; set; }
        internal EFaturaAccountApplicationViewModel EMMApplication { get; set; }
        internal EFaturaAccountApplicationViewModel EMMArchiveApplication { get; set; }
        /// <summary>
        /// The constructor does not create this list, so it stays null until assigned.
        /// </summary>
        internal List<WaitingAccountApplication> WaitingAccountApplications { get; set; }
        internal bool IsWaitingOtp { get; set; }
        internal bool IsLogin { get; set; }

        internal bool IsLoginCertificate { get; set; }
        /// <summary>
        /// UserName, Password and Token are internal, so XmlSerializer leaves them out.
        /// </summary>
        internal string UserName { get; set; }
        internal string Password { get; set; }
        internal string Token { get; set; }

        /// <summary>
        /// CompanyType and CompanyEnterpriseType are plain ints; the constructor sets them to 0 and
        /// 2.
        /// </summary>
        public int CompanyType { get; set; }
        public int CompanyEnterpriseType { get; set; }
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string CompanyEMail { get; set; }
        public string WebSite { get; set; }
        public string PhoneNumber { get; set; }
        public string PhoneType { get; set; }
        public string AddressCountry { get; set; }
        public string AddressCity { get; set; }
        public string AddressSubDivisionName { get; set; }
        public string AddressRegion { get; set; }
        public string AddressStreetName { get; set; }
        public string AddressPostalZone { get; set; }
        public string AddressBuildingName { get; set; }
        public string AddressBuildingNumber { get; set; }
        public string AddressRoom { get; set; }

        /// <summary>
        /// Null until assigned, like WaitingAccountApplications.
        /// </summary>
        internal List<CustomerApplicationModel> CustomerApplications { get; set; }

        public bool EDefterSelected { get; set; }
        public string BusinessDescription { get; set; }
        public string FaxNumber { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime FiscalYearMonth { get; set; }

        public DateTime? LedgerStartDate { get; set; }
        /// <summary>
        /// The constructor never creates AccountantList, so it starts null.
        /// </summary>
        public List<EDefterCustomerAccountantModel> AccountantList { get; set; }
        /// <summary>
        /// NotMapped keeps these two strings out of Entity Framework mapping, while XmlSerializer
        /// still writes them because they are public.
        /// </summary>
        [NotMapped]
        public string FiscalYearDate { get; set; }
        [NotMapped]
        public string FiscalYearDateMonth { get; set; }
        public DateTime IncorporationDate { get; set; }
        public bool EFaturaSelected { get; set; }
        public DateTime? InvoiceStartDate { get; set; }
        public SimplePrefixModel InvoicePrefix { get; set; }
        public GibUserWithAlias Aliases { get; set; }
        public bool EIrsaliyeSelected { get; set; }
        public DateTime? DespatchStartDate { get; set; }
        public SimplePrefixModel DespatchPrefix { get; set; }
        public SimplePrefixModel ReceiptPrefix { get; set; }
        public bool EArsivSelected { get; set; }
        public DateTime? ArchiveStartDate { get; set; }
        public SimplePrefixModel EarchivePrefix { get; set; }
        public SimplePrefixModel EarchiveInternetSalesPrefix { get; set; }
        /// <summary>
        /// EBiletSelected is internal, unlike the other service flags, so XmlSerializer omits it
        /// while still writing TicketStartDate and TicketPrefix.
        /// </summary>
        internal bool EBiletSelected { get; set; }
        public DateTime? TicketStartDate { get; set; }
        public SimplePrefixModel TicketPrefix { get; set; }
        public bool ESMMSelected { get; set; }
        public DateTime? SMMStartDate { get; set; }
        public SimplePrefixModel ESMMPrefix { get; set; }
        public bool EMMSelected { get; set; }
        public DateTime? MMStartDate { get; set; }
        public SimplePrefixModel EMMPrefix { get; set; }
        public string MersisNo { get; set; }
        public string RegisterNumber { get; set; }
        public string TaxOffice { get; set; }
        public string Certificate { get; set; }
        public string VersionNumber { get; set; }
        public string CardType { get; set; }
        public DateTime CertificateBeginDate { get; set; }
        public DateTime CertificateEndDate { get; set; }
        /// <summary>
        /// XmlIgnore keeps the selected certificate out of XML output and NotMapped keeps it out of
        /// Entity Framework mapping; the constructor still gives it a fresh ComboboxCertificate.
        /// </summary>
        [NotMapped]
        [XmlIgnore]
        public ComboboxCertificate SelectedCetrificate { get; set; }
    }

    /// <summary>
    /// Flat record of one customer-application link; nothing here checks values, so FavoriteIndex,
    /// LastCheckDate, ActivationDate and Source may be null.
    /// </summary>
    public class CustomerApplicationModel
    {
        public long Id { get; set; }
        public long CustomerId { get; set; }
        public long ApplicationId { get; set; }
        public bool IsFavorite { get; set; }
        public int? FavoriteIndex { get; set; }
        public DateTime? LastCheckDate { get; set; }

        public string ContactPersonFullName { get; set; }

        public string ContactPersonEmailName { get; set; }

        public string ContactPersonPhoneNumber { get; set; }

        public DateTime? ActivationDate { get; set; }

        public int? Source { get; set; }

        public string ContractDetailId { get; set; }

        public string ContractId { get; set; }

        public string BillingAccountId { get; set; }

        /// <summary>
        /// Status is a byte, so it holds values from 0 to 255.
        /// </summary>
        public byte Status { get; set; }

        public string ApplicationName { get; set; }
        public string ApplicationDescription { get; set; }
    }

    /// <summary>
    /// CertificateId is nullable here, but the start model's constructor sets it to 1.
    /// </summary>
    public class CustomerSettingModel
    {
        public int Id { get; set; }
        public Guid CustomerId { get; set; }
        public bool IsEntegratorSign { get; set; }
        public int? CertificateId { get; set; }

        public string Certificate { get; set; }

        public DateTime CreatedDate { get; set; }

        public int CreatedBy { get; set; }
    }

    /// <summary>
    /// The two status members hold RalrovanUserStatusEnum values cast to int, as the start model's
    /// constructor assigns them.
    /// </summary>
    public class EArsivCustomerSettingModel
    {

        public int Id { get; set; }
        public Guid CustomerId { get; set; }
        public int EarsivUserStatus { get; set; }
        public int EarsivArchiveUserStatus { get; set; }
        public DateTime? EarsivStartDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public int CreatedBy { get; set; }
    }

    public class EDefterCustomerSettingModel
    {
        public int Id { get; set; }
        public Guid CustomerId { get; set; }
        public DateTime? EdefterStartDate { get; set; }
        public DateTime? FiscalYearStart { get; set; }
        public bool IsJavaAppletSign { get; set; }
        public int LastEntryNumberEnd { get; set; }
        public int LastLineNumberEnd { get; set; }
        public int LastYearIndex { get; set; }

        public string CreatorFullName { get; set; }

        /// <summary>
        /// Returns null when FiscalYearStart is null; otherwise it gives the day and month
        /// separated by a literal dot and drops the year, so 5 March gives "05.03".
        /// </summary>
        public string S_FiscalYearStart { get { return FiscalYearStart?.ToString("dd.MM"); } }


        public bool IsLiquidation { get; set; }

        public DateTime IncorporationDate { get; set; }
        public DateTime? LiquidationStartDate { get; set; }
    }

    /// <summary>
    /// GeneratePk and GenerateGb default to false here, whereas WaitingAccountApplication starts
    /// both as true.
    /// </summary>
    public class SignUserAccountCommand
    {
        public Guid CustomerId { get; set; }

        public Guid UserAccountId { get; set; }

        public bool GeneratePk { get; set; }
        public bool GenerateGb { get; set; }
    }

    public class WaitingAccountApplication
    {
        public Guid Id { get; set; }
        public int ApplicationType { get; set; }
        public bool IsCreateOperation { get; set; }
        /// <summary>
        /// Both flags start true through property initializers, so they are set on every new
        /// instance unless a caller clears them.
        /// </summary>
        public bool GeneratePk { get; set; } = true;
        public bool GenerateGb { get; set; } = true;

        /// <summary>
        /// Maps ApplicationType to a display label by comparing it with ApplicationTypeEnum values
        /// cast to int; any int that matches none of the twelve cases returns "Tanımsız".
        /// </summary>
        public string ApplicationTypeString
        {
            get
            {
                switch (ApplicationType)
                {
                    case (int)ApplicationTypeEnum.EFatura:
                        return "e-Fatura";
                    case (int)ApplicationTypeEnum.EFaturaArchive:
                        return "e-Fatura Saklama";
                    case (int)ApplicationTypeEnum.EArchive:
                        return "e-Arşiv";
                    case (int)ApplicationTypeEnum.EArchiveArchive:
                        return "e-Arşiv Saklama";
                    case (int)ApplicationTypeEnum.ETicket:
                        return "e-Bilet";
                    case (int)ApplicationTypeEnum.Despatch:
                        return "e-İrsaliye";
                    case (int)ApplicationTypeEnum.DespatchArchive:
                        return "e-İrsaliye Saklama";
                    case (int)ApplicationTypeEnum.ÖKC:
                        return "ÖKC Raporu";
                    case (int)ApplicationTypeEnum.ESMM:
                        return "e-SMM";
                    case (int)ApplicationTypeEnum.ESMMArchive:
                        return "e-SMM Saklama";
                    case (int)ApplicationTypeEnum.EMM:
                        return "e-MM";
                    case (int)ApplicationTypeEnum.EMMArchive:
                        return "e-MM Saklama";
                    default:
                        return "Tanımsız";
                }
            }
        }
        /// <summary>
        /// True gives "Açma" and false gives "Kapama"; as a plain bool the flag has no third state.
        /// </summary>
        public string IsCreateOperationString
        {
            get
            {
                return IsCreateOperation ? "Açma" : "Kapama";
            }
        }
    }
}
