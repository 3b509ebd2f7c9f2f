/*
 * Backs the e-SMM page of the start wizard by binding its prefix, start date and the company
 * fields shared with other service pages to the AccountApplicationStartModel, read and written on
 * every access. Each setter raises PropertyChanged with its own name. IsValid walks a fixed chain
 * of checks only while ESMMSelected is true and returns false at the first failure. Each failure
 * puts an explanation into Message, made of the property name and the validator's error content,
 * or a fixed text when the date lies outside the certificate window.
 */
using AccountApplication.Model;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace AccountApplication.Start.ViewModel
{
    public class ESMMPageViewModel : StartWizardPageViewModelBase
    {
        public ESMMPageViewModel(AccountApplicationStartModel accountApplicationModel) : base(accountApplicationModel)
        {
        }

        public override string DisplayName => "e-SMM Bilgileri";

        public bool ESMMSelected
        {
            get
            {
                return AccountApplication.ESMMSelected;
            }
            set
            {
                AccountApplication.ESMMSelected = value;
                OnPropertyChanged("ESMMSelected");
                OnPropertyChanged("ESMMNotSelected");
            }
        }

        /// <summary>
        /// Its change is raised by the ESMMSelected setter.
        /// </summary>
        public bool ESMMNotSelected
        {
            get { return !AccountApplication.ESMMSelected; }
        }

        /// <summary>
        /// The getter reads the model directly, and the setter discards the assigned value, so this
        /// date changes only through the model.
        /// </summary>
        public DateTime? SMMStartDate
        {
            get
            {
                return AccountApplication.SMMStartDate;
            }
            set
            {
            }
        }

		/// <summary>
		/// The value is trimmed when stored and trimmed again when read, which covers prefixes
		/// written to the model by other code. A null value passes through unchanged.
		/// </summary>
		public string ESMMPrefix
        {
            get
            {
				return AccountApplication.ESMMPrefix.Prefix?.Trim();
            } 
            set
            {
				AccountApplication.ESMMPrefix.Prefix = value?.Trim();
                OnPropertyChanged("ESMMPrefix");
            }
        }

        /// <summary>
        /// This and the next two properties write model values shared with the other service pages,
        /// so changing one here changes it there too.
        /// </summary>
        public string MersisNo
        {
            get
            {
                return AccountApplication.MersisNo;
            }
            set
            {
                AccountApplication.MersisNo = value;
                OnPropertyChanged("MersisNo");
            }
        }

        public string RegisterNumber
        {
            get
            {
                return AccountApplication.RegisterNumber;
            }
            set
            {
                AccountApplication.RegisterNumber = value;
                OnPropertyChanged("RegisterNumber");
            }
        }

        public string TaxOffice
        {
            get
            {
                return AccountApplication.TaxOffice;
            }
            set
            {
                AccountApplication.TaxOffice = value;
                OnPropertyChanged("TaxOffice");
            }
        }

        
        private string message;
        public string Message
        {
            get => message;
            set
            {
                message = value;
                OnPropertyChanged("Message");
            }
        }

        internal override bool IsValid()
        {
            RequiredValidator required = new RequiredValidator();
            PrefixValidator prefix = new PrefixValidator();
            MaxLengthValidator maxLengthValidator = new MaxLengthValidator();

            // When the service is unselected, validation passes without looking at any field.
            // Message is reset before checking, so an earlier error does not stay on screen
            // after a later pass.
            Message = "";
            if (ESMMSelected)
            {
                // A failure writes the property's nameof label and the validator's ErrorContent
                // into Message. A failing TaxOffice length check, for example, shows "TaxOffice"
                // followed by the error content.
                var result = required.Validate(ESMMPrefix, CultureInfo.CurrentCulture);
                if (result != ValidationResult.ValidResult)
                {
                    Message = $"{nameof(ESMMPrefix)} {result.ErrorContent}";
                    return false;
                }

                // The prefix format is checked only after the required check has passed, so an
                // empty prefix reports the required result.
                result = prefix.Validate(ESMMPrefix, CultureInfo.CurrentCulture);
                if (result != ValidationResult.ValidResult)
                {
                    Message = $"{nameof(ESMMPrefix)} {result.ErrorContent}";
                    return false;
                }

                result = required.Validate(MersisNo, CultureInfo.CurrentCulture);
                if (result != ValidationResult.ValidResult)
                {
                    Message = $"{nameof(MersisNo)} {result.ErrorContent}";
                    return false;
                }

                result = maxLengthValidator.Validate(MersisNo, CultureInfo.CurrentCulture);
                if (result != ValidationResult.ValidResult)
                {
                    Message = $"{nameof(MersisNo)} {result.ErrorContent}";
                    return false;
                }

                result = required.Validate(RegisterNumber, CultureInfo.CurrentCulture);
                if (result != ValidationResult.ValidResult)
                {
                    Message = $"{nameof(RegisterNumber)} {result.ErrorContent}";
                    return false;
                }

                result = maxLengthValidator.Validate(RegisterNumber, CultureInfo.CurrentCulture);
                if (result != ValidationResult.ValidResult)
                {
                    Message = $"{nameof(RegisterNumber)} {result.ErrorContent}";
                    return false;
                }

                result = required.Validate(TaxOffice, CultureInfo.CurrentCulture);
                if (result != ValidationResult.ValidResult)
                {
                    Message = $"{nameof(TaxOffice)} {result.ErrorContent}";
                    return false;
                }

                // Each text field gets a required check first and then a length check, in the
                // order prefix, MersisNo, RegisterNumber, TaxOffice. That order decides which
                // message appears when several fields are wrong.
                result = maxLengthValidator.Validate(TaxOffice, CultureInfo.CurrentCulture);
                if (result != ValidationResult.ValidResult)
                {
                    Message = $"{nameof(TaxOffice)} {result.ErrorContent}";
                    return false;
                }

                // An unset date becomes an empty string here, because Nullable.ToString returns
                // empty when HasValue is false.
                result = required.Validate(SMMStartDate.ToString(), CultureInfo.CurrentCulture);
                if (result != ValidationResult.ValidResult)
                {
                    Message = $"{nameof(SMMStartDate)} {result.ErrorContent}";
                    return false;
                }

                // The accepted range is one day inside each certificate boundary. A certificate
                // running from the 10th to the 20th admits start dates from the 11th to the 19th.
                // AddDays keeps the time of day, so a begin time in the afternoon also excludes
                // the morning of the next day. A null date makes both comparisons false, so only
                // the required check above keeps it out.
                if (SMMStartDate < AccountApplication.CertificateBeginDate.AddDays(1) ||
                    SMMStartDate > AccountApplication.CertificateEndDate.AddDays(-1))
                {
                    Message = "Başvuru tarihi mali mühür geçelilik tarih aralığı dışındadır!";
                    return false;
                }
            }

            return true;
        }

        internal override void OnLoad()
        {
            
        }
    }
}
