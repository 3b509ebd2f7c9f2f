/*
 * Dialog that edits an accountant record in place. The constructor fills the controls from the
 * passed model when it already has a name. SaveAccountant_Click copies every control into that
 * same model, then runs the required-field checks, then the phone, fax and email format checks. It
 * sets IsSaved and closes only when all of them pass. Because the values are written before
 * validation, the model holds the edited values even when the window ends without IsSaved.
 * Choosing title type "4" fills the engagement boxes with "-", which lets that record pass the
 * required checks.
 */
using AccountApplication.Helper;
using AccountApplication.Model;
using System;
using System.Windows;
using System.Windows.Controls;

namespace AccountApplication.Start
{
    /// <summary>
    /// Interaction logic for AccountantWindow.xaml
    /// </summary>
    public partial class AccountantWindow : Window
    {
        private bool _isEnabledTitle;
        /// <summary>
        /// The object given to the constructor; SaveAccountant_Click writes straight into it rather
        /// than into a copy.
        /// </summary>
        public EDefterCustomerAccountantModel AccountantModel { get; set; }
        /// <summary>
        /// Stays false (its default) unless every check in SaveAccountant_Click passes just before
        /// the window closes.
        /// </summary>
        public bool IsSaved { get; set; }

        public AccountantWindow(EDefterCustomerAccountantModel _accountantModel)
        {
            InitializeComponent();

            // Controls are filled only when AccountantName is non-null, so a fresh model leaves
            // the XAML defaults; an empty-string name still counts as existing and fills them.
            if (_accountantModel.AccountantName != null)
            {
                // Selection is set first so that any reset by AccountantTitle_SelectionChanged,
                // which clears Title and the engagement boxes, happens before the model's values
                // are written over them.
                this.TitleType.SelectedValue = _accountantModel.AccountantType.ToString();
                this.Title.Text = _accountantModel.AccountantTypeOther;
                this.Name.Text = _accountantModel.AccountantName;
                this.EngagementType.Text = _accountantModel.AccountantEngagementType;
                this.EngagementDescription.Text = _accountantModel.AccountantEngagementDescription;
                this.EngagementDate.SelectedDate = _accountantModel.AccountantEngagementDate;
                this.EngagementNumber.Text = _accountantModel.AccountantEngagementNumber;
                this.BuildingNumber.Text = _accountantModel.AccountantBuildingNumber;
                this.Address.Text = _accountantModel.AccountantStreet;
                this.Address2.Text = _accountantModel.AccountantAddressStreet2;
                this.City.Text = _accountantModel.AccountantCity;
                this.Country.Text = _accountantModel.AccountantCountry;
                this.PostalZone.Text = _accountantModel.AccountantZipOrPostalCode;
                this.PhoneType.Text = _accountantModel.AccountantContactPhoneNumberDescription;
                this.PhoneNumber.Text = _accountantModel.AccountantContactPhoneNumber;
                this.FaxNumber.Text = _accountantModel.AccountantContactFaxNumber;
                this.EMail.Text = _accountantModel.AccountantContactEmailAddress;
            }
            // Stored whether or not the controls were filled, so saving always targets the
            // caller's instance.
            this.AccountantModel = _accountantModel;
        }

        private void SaveAccountant_Click(object sender, RoutedEventArgs e)
        {
            this.AccountantModel.AccountantName = this.Name.Text;
            this.AccountantModel.AccountantEngagementType = this.EngagementType.Text;
            this.AccountantModel.AccountantEngagementDescription = this.EngagementDescription.Text;
            // With no date picked, the null SelectedDate makes Convert.ToDateTime return
            // DateTime.MinValue, and no check below looks at the date.
            this.AccountantModel.AccountantEngagementDate = Convert.ToDateTime(this.EngagementDate.SelectedDate);
            this.AccountantModel.AccountantEngagementNumber = this.EngagementNumber.Text;
            this.AccountantModel.AccountantBuildingNumber = this.BuildingNumber.Text;
            this.AccountantModel.AccountantStreet = this.Address.Text;
            this.AccountantModel.AccountantAddressStreet2 = this.Address2.Text;
            this.AccountantModel.AccountantCity = this.City.Text;
            this.AccountantModel.AccountantCountry = this.Country.Text;
            this.AccountantModel.AccountantZipOrPostalCode = this.PostalZone.Text;
            this.AccountantModel.AccountantContactPhoneNumberDescription = this.PhoneType.Text;
            this.AccountantModel.AccountantContactPhoneNumber = this.PhoneNumber.Text;
            this.AccountantModel.AccountantContactFaxNumber = this.FaxNumber.Text;
            this.AccountantModel.AccountantContactEmailAddress = this.EMail.Text;
            // A null selection converts to 0; a non-numeric SelectedValue would throw
            // FormatException here, before any validation runs.
            this.AccountantModel.AccountantType = Convert.ToInt32(this.TitleType.SelectedValue);
            this.AccountantModel.AccountantTypeOther = this.Title.Text;

            // Format checks run only after every required field is present; otherwise only the
            // general Warning text changes.
            if (RequiredIsValid() == true)
            {
                // Each format check returns an empty string when valid, so three empty results
                // mean all three passed.
                if (TelephoneIsValid() == "" && FaxNumberIsValid() == "" && EMailIsValid() == "")
                {
                    this.IsSaved = true;
                    this.Close();
                }
                else
                {
                    // All three warnings are rewritten together, so a field that is now valid gets
                    // "" and its earlier warning disappears.
                    WarningFaxNumber.Text = FaxNumberIsValid();
                    WarningPhone.Text = TelephoneIsValid();
                    WarningEmail.Text = EMailIsValid();
                }
            }
            else
            {
                Warning.Text = "Lütfen Tüm Alanları Doldurun";
            }

        }

        /// <summary>
        /// Any result other than ValidResult from TelephoneValidator yields the message; otherwise
        /// it returns an empty string. From the save path, the number has already passed the
        /// required check.
        /// </summary>
        public string TelephoneIsValid()
        {
            var validator = new TelephoneValidator();
            var validationResult = validator.Validate(this.AccountantModel.AccountantContactPhoneNumber, System.Globalization.CultureInfo.CurrentCulture);
            if (validationResult != ValidationResult.ValidResult)
            {
                return "Lütfen Uygun Bir Telefon Numarası Giriniz. ";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Uses the same TelephoneValidator as the phone number, so a fax must meet the same format
        /// rules.
        /// </summary>
        public string FaxNumberIsValid()
        {
            var validator = new TelephoneValidator();
            var validationResult = validator.Validate(this.AccountantModel.AccountantContactFaxNumber, System.Globalization.CultureInfo.CurrentCulture);
            if (validationResult != ValidationResult.ValidResult)
            {
                return "Uygun Uygun Bir Fax Numarası Giriniz. ";
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Same pattern as the phone check, using EMailValidator on the stored address.
        /// </summary>
        public string EMailIsValid()
        {
            var validator = new EMailValidator();
            var validationResult = validator.Validate(this.AccountantModel.AccountantContactEmailAddress, System.Globalization.CultureInfo.CurrentCulture);
            if (validationResult != ValidationResult.ValidResult)
            {
                return "Lütfen Uygun Bir EPosta Giriniz.";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Applies RequiredValidator to 13 model fields in order and returns false at the first
        /// failure. BuildingNumber, EngagementDate, AccountantType and AccountantTypeOther are not
        /// checked.
        /// </summary>
        public bool RequiredIsValid()
        {
            var validator = new RequiredValidator();
            var validationResult = validator.Validate(this.AccountantModel.AccountantName, System.Globalization.CultureInfo.CurrentCulture);
            if (validationResult != ValidationResult.ValidResult)
            {
                return false;
            }
            validationResult = validator.Validate(this.AccountantModel.AccountantEngagementType, System.Globalization.CultureInfo.CurrentCulture);
            if (validationResult != ValidationResult.ValidResult)
            {
                return false;
            }
            validationResult = validator.Validate(this.AccountantModel.AccountantEngagementDescription, System.Globalization.CultureInfo.CurrentCulture);
            if (validationResult != ValidationResult.ValidResult)
            {
                return false;
            }
            validationResult = validator.Validate(this.AccountantModel.AccountantEngagementNumber, System.Globalization.CultureInfo.CurrentCulture);
            if (validationResult != ValidationResult.ValidResult)
            {
                return false;
            }
            validationResult = validator.Validate(this.AccountantModel.AccountantStreet, System.Globalization.CultureInfo.CurrentCulture);
            if (validationResult != ValidationResult.ValidResult)
            {
                return false;
            }
            validationResult = validator.Validate(this.AccountantModel.AccountantAddressStreet2, System.Globalization.CultureInfo.CurrentCulture);
            if (validationResult != ValidationResult.ValidResult)
            {
                return false;
            }
            validationResult = validator.Validate(this.AccountantModel.AccountantCity, System.Globalization.CultureInfo.CurrentCulture);
            if (validationResult != ValidationResult.ValidResult)
            {
                return false;
            }
            validationResult = validator.Validate(this.AccountantModel.AccountantCountry, System.Globalization.CultureInfo.CurrentCulture);
            if (validationResult != ValidationResult.ValidResult)
            {
                return false;
            }
            validationResult = validator.Validate(this.AccountantModel.AccountantZipOrPostalCode, System.Globalization.CultureInfo.CurrentCulture);
            if (validationResult != ValidationResult.ValidResult)
            {
                return false;
            }
            validationResult = validator.Validate(this.AccountantModel.AccountantContactPhoneNumberDescription, System.Globalization.CultureInfo.CurrentCulture);
            if (validationResult != ValidationResult.ValidResult)
            {
                return false;
            }
            validationResult = validator.Validate(this.AccountantModel.AccountantContactPhoneNumber, System.Globalization.CultureInfo.CurrentCulture);
            if (validationResult != ValidationResult.ValidResult)
            {
                return false;
            }
            validationResult = validator.Validate(this.AccountantModel.AccountantContactFaxNumber, System.Globalization.CultureInfo.CurrentCulture);
            if (validationResult != ValidationResult.ValidResult)
            {
                return false;
            }
            validationResult = validator.Validate(this.AccountantModel.AccountantContactEmailAddress, System.Globalization.CultureInfo.CurrentCulture);
            if (validationResult != ValidationResult.ValidResult)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// When the value is "4", Title is enabled and the three engagement text boxes are set to
        /// "-" and locked, so RequiredIsValid passes them. Any other value, including a null
        /// selection, disables Title and clears it, and clears and re-enables those boxes. The date
        /// picker is only enabled or disabled; its date is never cleared.
        /// </summary>
        private void AccountantTitle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.TitleType.SelectedValue?.ToString() == "4")
            {
                this.Title.IsEnabled = true;
                this.EngagementType.Text = "-";
                this.EngagementType.IsEnabled = false;
                this.EngagementDescription.Text = "-";
                this.EngagementDescription.IsEnabled = false;
                this.EngagementDate.IsEnabled = false;
                this.EngagementNumber.Text = "-";
                this.EngagementNumber.IsEnabled = false;
            }
            else
            {
                // Clearing Title here means AccountantTypeOther is saved as "" for every type
                // except "4".
                this.Title.IsEnabled = false;
                this.Title.Text = "";
                this.EngagementType.Text = "";
                this.EngagementType.IsEnabled = true;
                this.EngagementDescription.Text = "";
                this.EngagementDescription.IsEnabled = true;
                this.EngagementDate.IsEnabled = true;
                this.EngagementNumber.Text = "";
                this.EngagementNumber.IsEnabled = true;
                
            }
        }
        /// <summary>
        /// Plain get and set over _isEnabledTitle with no change notification; the selection
        /// handler enables Title directly instead of through this property.
        /// </summary>
        public bool IsEnabledTitle
        {
            get
            {
                return _isEnabledTitle;
            }
            set
            {
                _isEnabledTitle = value;
            }
        }
    }
}
