/*
 * Backs the e-MM page of the start wizard by binding its prefix, start date and the company fields
 * shared with other service pages to the AccountApplicationStartModel, read and written on every
 * access. IsValid runs a fixed chain of checks only while EMMSelected is true and stops at the
 * first failure. Unlike the e-Bilet and e-İrsaliye pages, every failing check also writes Message.
 * That text names the failing property and the validator's error content, so the view can show why
 * the page was rejected.
 */
using AccountApplication.Model;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace AccountApplication.Start.ViewModel
{
    public class EMMPageViewModel : StartWizardPageViewModelBase
    {
        public EMMPageViewModel(AccountApplicationStartModel accountApplicationModel) : base(accountApplicationModel)
        {
        }

        public override string DisplayName => "e-MM Bilgileri";

        /// <summary>
        /// The setter raises EMMNotSelected as well, since that computed flag has no setter to
        /// announce its own change.
        /// </summary>
        public bool EMMSelected
        {
            get
            {
                return AccountApplication.EMMSelected;
            }
            set
            {
                AccountApplication.EMMSelected = value;
                OnPropertyChanged("EMMSelected");
                OnPropertyChanged("EMMNotSelected");
            }
        }

        public bool EMMNotSelected
        {
            get { return !AccountApplication.EMMSelected; }
        }

        /// <summary>
        /// The value is read from the model only, and assignments through this property are
        /// dropped.
        /// </summary>
        public DateTime? MMStartDate
        {
            get
            {
                return AccountApplication.MMStartDate;
            }
            set
            {
            }
        }

		/// <summary>
		/// Trimming happens both in the setter and in the getter, so a value put into the model
		/// elsewhere is still shown and validated without outer spaces. A null value stays null.
		/// </summary>
		public string EMMPrefix
        {
            get
            {
				return AccountApplication.EMMPrefix.Prefix?.Trim();
            } 
            set
            {
				AccountApplication.EMMPrefix.Prefix = value?.Trim();
                OnPropertyChanged("EMMPrefix");
            }
        }

        /// <summary>
        /// The same model property is exposed on the other service pages, so a value entered on any
        /// of them is what this page checks.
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

            // An unselected service is always valid, even when its fields are empty.
            // Message is cleared at the start so a stale error disappears once the fields are
            // fixed.
            Message = "";
            if (EMMSelected)
            {
                // Each result is kept so its ErrorContent can go into Message. The label comes
                // from nameof and is the C# property name, not a display text. For example, a
                // failing RegisterNumber check gives "RegisterNumber" followed by a space and the
                // error content.
                var result = required.Validate(EMMPrefix, CultureInfo.CurrentCulture);
                if (result != ValidationResult.ValidResult)
                {
                    Message = $"{nameof(EMMPrefix)} {result.ErrorContent}";
                    return false;
                }

                // For each field the required check runs first, so a missing prefix reports the
                // required result instead of the prefix result.
                result = prefix.Validate(EMMPrefix, CultureInfo.CurrentCulture);
                if (result != ValidationResult.ValidResult)
                {
                    Message = $"{nameof(EMMPrefix)} {result.ErrorContent}";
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

                result = maxLengthValidator.Validate(TaxOffice, CultureInfo.CurrentCulture);
                if (result != ValidationResult.ValidResult)
                {
                    Message = $"{nameof(TaxOffice)} {result.ErrorContent}";
                    return false;
                }

                // Nullable.ToString yields an empty string when no date is set, which is how an
                // unset date reaches the required check. The message then names MMStartDate.
                result = required.Validate(MMStartDate.ToString(), CultureInfo.CurrentCulture);
                if (result != ValidationResult.ValidResult)
                {
                    Message = $"{nameof(MMStartDate)} {result.ErrorContent}";
                    return false;
                }

                // Both boundary days are excluded. With a certificate running from the 1st to the
                // 31st, only the 2nd through the 30th are accepted. AddDays keeps the time of day,
                // so a begin time of 09:00 on the 1st rejects midnight on the 2nd. A null date
                // compares false both ways and would pass this test. This branch uses a fixed text
                // without a property name, unlike the checks above.
                if (MMStartDate < AccountApplication.CertificateBeginDate.AddDays(1) ||
                    MMStartDate > AccountApplication.CertificateEndDate.AddDays(-1))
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
