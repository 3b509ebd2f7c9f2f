/*
 * Backs the e-Arşiv step of the wizard: the e-Arşiv selection, two invoice prefixes, MersisNo,
 * RegisterNumber, TaxOffice and the archive start date, all stored on the shared
 * AccountApplicationStartModel. IsValid lets the page pass outright when e-Arşiv is not selected.
 * Otherwise it runs required, prefix and length checks and then requires the archive start date to
 * fall inside the certificate's validity window, reporting that one failure through Message.
 * OtpPageViewModel copies the start date into the model from the activation date of a pending
 * e-Arşiv application.
 */
using System;
using System.Windows.Controls;
using System.Globalization;
using AccountApplication.Command;
using AccountApplication.Model;

namespace AccountApplication.Start.ViewModel
{
    public class EArsivPageViewModel : StartWizardPageViewModelBase
    {
        public EArsivPageViewModel(AccountApplicationStartModel accountApplicationModel) : base(accountApplicationModel)
        {
        }

        #region Display
        /// <summary>
        /// Backing field for Message; it is set to a text only when the date range check fails.
        /// </summary>
        private string message;

        public override String DisplayName => "e-Arşiv Fatura Bilgileri";

        internal override Boolean IsValid()
        {
            var requiredValidator = new RequiredValidator();
            var prefixValidator = new PrefixValidator();
            var maxLengthValidator = new MaxLengthValidator();

            // When e-Arşiv is not selected none of its fields matter, so the page counts as valid
            // and Message is left as it was.
            if (!this.EArsivSelected)
                return true;

            // Cleared before the checks, so a range message from an earlier call disappears on the
            // next pass, even when a different check now fails first.
            Message = "";

            if (requiredValidator.Validate(EarchivePrefix, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            if (prefixValidator.Validate(EarchivePrefix, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;

            if (requiredValidator.Validate(EarchiveInternetSalesPrefix, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            if (prefixValidator.Validate(EarchiveInternetSalesPrefix, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;


            if (requiredValidator.Validate(MersisNo, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            if (maxLengthValidator.Validate(MersisNo, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            if (requiredValidator.Validate(RegisterNumber, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            if (maxLengthValidator.Validate(RegisterNumber, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            if (requiredValidator.Validate(TaxOffice, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            if (maxLengthValidator.Validate(TaxOffice, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;

            // A null date gives an requiredValidator string here, which the required check rejects before the
            // range check compares against it.
            if (requiredValidator.Validate(ArchiveStartDate.ToString(), CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            // Accepted dates run inclusively from one day after CertificateBeginDate to one day
            // before CertificateEndDate. Example, with all values at the same time of day: a
            // certificate valid from day 10 to day 100 accepts day 11 through day 99, and day 10
            // or day 100 takes this branch.
            if (ArchiveStartDate < AccountApplication.CertificateBeginDate.AddDays(1) || ArchiveStartDate > AccountApplication.CertificateEndDate.AddDays(-1))
            {
                Message = "Başvuru tarihi mali mühür geçelilik tarih aralığı dışındadır!";
                return false;
            }
            return true;
        }
        #endregion

        internal override void OnLoad()
        {
        }

        /// <summary>
        /// The setter notifies both this name and EArsivNotSelected, because the latter is computed
        /// from the same model flag and bindings to it would otherwise not refresh.
        /// </summary>
        public Boolean EArsivSelected
        {
            get { return AccountApplication.EArsivSelected; }
            set
            {
                this.AccountApplication.EArsivSelected = value;
                OnPropertyChanged("EArsivSelected");
                OnPropertyChanged("EArsivNotSelected");
            }
        }

        public Boolean EArsivNotSelected
        {
            get { return !AccountApplication.EArsivSelected; }
        }

        /// <summary>
        /// Read from the model, where OtpPageViewModel writes the server's activation date for a
        /// pending e-Arşiv application.
        /// </summary>
        public DateTime? ArchiveStartDate
        {
            get
            {
                return this.AccountApplication.ArchiveStartDate;
            }
            set
            {
            }
        }

        /// <summary>
        /// Trimmed both when read and when written, so spaces around a prefix typed here never
        /// reach the validators or the model. A null prefix stays null through the ?. operator.
        /// </summary>
        public String EarchivePrefix
        {
            get { return this.AccountApplication.EarchivePrefix.Prefix?.Trim(); }
            set
            {
                this.AccountApplication.EarchivePrefix.Prefix = value?.Trim();
                OnPropertyChanged("EarchivePrefix");
            }
        }

        public String EarchiveInternetSalesPrefix
        {
            get { return this.AccountApplication.EarchiveInternetSalesPrefix.Prefix?.Trim(); }
            set
            {
                this.AccountApplication.EarchiveInternetSalesPrefix.Prefix = value?.Trim();
                OnPropertyChanged("EarchiveInternetSalesPrefix");
            }
        }

        public String MersisNo
        {
            get { return this.AccountApplication.MersisNo; }
            set
            {
                this.AccountApplication.MersisNo = value;
                OnPropertyChanged("MersisNo");
            }
        }
        public String RegisterNumber
        {
            get { return this.AccountApplication.RegisterNumber; }
            set
            {
                this.AccountApplication.RegisterNumber = value;
                OnPropertyChanged("RegisterNumber");
            }
        }
        public String TaxOffice
        {
            get { return this.AccountApplication.TaxOffice; }
            set
            {
                this.AccountApplication.TaxOffice = value;
                OnPropertyChanged("TaxOffice");
            }
        }

        /// <summary>
        /// Text shown for the date range failure; it raises PropertyChanged so the bound text
        /// follows each set or clear done by IsValid.
        /// </summary>
        public string Message
        {
            get => message;
            set
            {
                message = value;
                OnPropertyChanged("Message");
            }
        }
    }
}
