/*
 * Plain data classes with auto-properties and no behaviour, one per kind of customer record:
 * customer details, e-invoice and e-ledger details, accountant, account application, per-product
 * settings and document prefixes. Every type but CustomerWithDetailsModel and SimplePrefixModel
 * carries a CustomerId Guid, while CustomerWithDetailsModel has both a long Id and a Guid
 * UniqueId. Nothing here checks a value, so every length, format or range rule is left to the
 * callers and the validators.
 */
using System;

namespace AccountApplication.Model
{
    /// <summary>
    /// The customer record of the management service; Id 0 means it is not created there yet.
    /// </summary>
    public class CustomerWithDetailsModel
    {
        public long Id { get; set; }
        public Guid UniqueId { get; set; }
        /// <summary>
        /// Nullable, so it stays null until set, unlike the plain int fields of the other models,
        /// which read 0 when never assigned.
        /// </summary>
        public int? CustomerType { get; set; }
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string TaxOffice { get; set; }
        public string WebSite { get; set; }
        public string AddressCountry { get; set; }
        public string AddressCity { get; set; }
        public string AddressSubDivisionName { get; set; }
        public string AddressStreetName { get; set; }
        public string AddressBuildingNumber { get; set; }
        public string AddressBuildingName { get; set; }
        public string AddressRoom { get; set; }
        public string AddressPostalZone { get; set; }
        public string AddressRegion { get; set; }
        public string MersisNo { get; set; }
        public string RegisterNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string FaxNumber { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>
        /// Plain strings. Nothing in this class ties them to the aliases that
        /// ServiceManager.GetAliases answers.
        /// </summary>
        public string Senderbox { get; set; }
        public string Receiverbox { get; set; }
    }

    public class EFaturaCustomerDetailModel
    {
        public int Id { get; set; }
        public Guid CustomerId { get; set; }
        public string Name { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string TaxOffice { get; set; }
        public string WebSite { get; set; }
        public string AddressCountry { get; set; }
        public string AddressCity { get; set; }
        public string AddressSubDivisionName { get; set; }
        public string AddressStreetName { get; set; }
        public string AddressBuildingNumber { get; set; }
        public string AddressBuildingName { get; set; }
        public string AddressRoom { get; set; }
        public string AddressPostalZone { get; set; }
        public string AddressRegion { get; set; }
        public string MersisNo { get; set; }
        public string RegisterNumber { get; set; }
        public string PhoneNumber { get; set; }
        /// <summary>
        /// Free text with no enum behind it, unlike the numeric codes elsewhere in this file.
        /// </summary>
        public string PhoneType { get; set; }
        public string FaxNumber { get; set; }
        public string EmailAddress { get; set; }
        public string Senderbox { get; set; }
        public string Receiverbox { get; set; }
        /// <summary>
        /// A second sender and receiver box pair, kept apart from Senderbox and Receiverbox above.
        /// </summary>
        public string EIrsaliyeSenderbox { get; set; }
        public string EIrsaliyeReceiverbox { get; set; }
    }

    public class EDefterCustomerDetailModel
    {
        public int Id { get; set; }
        public Guid CustomerId { get; set; }
        public string BusinessDescription { get; set; }
        public string PhoneNumberDescription { get; set; }
        public string EntityPhoneNumber { get; set; }
        public string EntityFaxNumber { get; set; }
        public string EntityEmailAddress { get; set; }
        public string EntityWebSiteUrl { get; set; }
        public string OrganizationIdentifier { get; set; }
        public string OrganizationBuildingNumber { get; set; }
        public string OrganizationAddressStreet { get; set; }
        public string OrganizationAddressStreet2 { get; set; }
        public string OrganizationAddressCity { get; set; }
        public string OrganizationAddressZipOrPostalCode { get; set; }
        public string OrganizationAddressCountry { get; set; }
    }

    public class EDefterCustomerAccountantModel
    {
        public int Id { get; set; }
        public Guid CustomerId { get; set; }
        /// <summary>
        /// Status and AccountantType are bare ints. Any number survives here, and no enum limits
        /// them.
        /// </summary>
        public int Status { get; set; }
        public int AccountantType { get; set; }
        /// <summary>
        /// Not nullable, so a record built without a date carries DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime AccountantEngagementDate { get; set; }
        public string AccountantTypeOther { get; set; }
        public string AccountantName { get; set; }
        public string AccountantEngagementType { get; set; }
        public string AccountantEngagementDescription { get; set; }
        public string AccountantEngagementNumber { get; set; }
        public string AccountantBuildingNumber { get; set; }
        public string AccountantStreet { get; set; }
        public string AccountantAddressStreet2 { get; set; }
        public string AccountantCity { get; set; }
        public string AccountantCountry { get; set; }
        public string AccountantZipOrPostalCode { get; set; }
        public string AccountantContactPhoneNumberDescription { get; set; }
        public string AccountantContactPhoneNumber { get; set; }
        public string AccountantContactFaxNumber { get; set; }
        public string AccountantContactEmailAddress { get; set; }
    }

    /// <summary>
    /// An account application; Id Guid.Empty means it is not created on the management service yet.
    /// </summary>
    public class EFaturaAccountApplicationViewModel
    {
        public Guid Id { get; set; }
        public long CustomerApplicationId { get; set; }
        public Guid CustomerId { get; set; }
        /// <summary>
        /// Nullable, unlike AccountantEngagementDate, so an application without a date keeps null.
        /// </summary>
        public DateTime? ApplicationDate { get; set; }
        public int ApplicationStatus { get; set; }
        /// <summary>
        /// Held as an int, so an unset value reads 0. If this is compared with ApplicationTypeEnum
        /// numbers, 0 is also EFatura's number, so an unset value cannot be told apart from
        /// EFatura.
        /// </summary>
        public int ApplicationType { get; set; }
        /// <summary>
        /// Defaults to false when never assigned.
        /// </summary>
        public bool IsCreateOperation { get; set; }
    }

    public class EFaturaCustomerSettingModel
    {
        public int Id { get; set; }
        public Guid CustomerId { get; set; }
        /// <summary>
        /// Bare int status codes. An unset record reads 0 for both.
        /// </summary>
        public int EfaturaUserStatus { get; set; }
        public int ArsivUserStatus { get; set; }
    }

    public class EIrsaliyeCustomerSettingModel
    {
        public int Id { get; set; }
        public Guid CustomerId { get; set; }
        /// <summary>
        /// Like the EFatura settings, two int codes that read 0 when unset.
        /// </summary>
        public int EirsaliyeUserStatus { get; set; }
        public int EirsaliyeArsivStatus { get; set; }
    }

    public class SimplePrefixModel
    {
        public int Id { get; set; }
        /// <summary>
        /// If this is read as a PrefixTypeEnum number, an unset 0 matches no member, because that
        /// enum starts at 1 and skips 4 and 5.
        /// </summary>
        public int Type { get; set; }
        public bool IsDefault { get; set; }
        /// <summary>
        /// PrefixValidator accepts exactly three letters or digits, but this property takes any
        /// string, so a value set in code skips that rule.
        /// </summary>
        public string Prefix { get; set; }
    }
}
