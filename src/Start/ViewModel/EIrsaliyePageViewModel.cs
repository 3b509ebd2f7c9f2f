/*
 * Backs the e-İrsaliye page of the start wizard by binding sender and receiver boxes, despatch and
 * receipt prefixes, the start date and the company fields shared with other service pages to the
 * AccountApplicationStartModel, read and written on every access. Box and prefix strings are
 * trimmed both when stored and when read. Load, reached through LoadCommand, fills empty sender
 * and receiver boxes from the model's WebSite. IsValid checks the page only while
 * EIrsaliyeSelected is true and stops at the first failing check. Message gets text only when the
 * start date lies outside the certificate window.
 */
using AccountApplication.Command;
using AccountApplication.Model;
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Input;

namespace AccountApplication.Start.ViewModel
{
    public class EIrsaliyePageViewModel : StartWizardPageViewModelBase
    {
        public EIrsaliyePageViewModel(AccountApplicationStartModel accountApplicationModel) : base(accountApplicationModel)
        {
        }

        public override string DisplayName => "e-İrsaliye Bilgileri";

        /// <summary>
        /// The value is trimmed on store and on read, so surrounding spaces neither reach the model
        /// through this setter nor leave it through the getter. A null value passes through as
        /// null.
        /// </summary>
        public string EIrsaliyeReceiverbox
        {
            get
            {
                return AccountApplication.EFaturaCustomerDetail.EIrsaliyeReceiverbox?.Trim();
            } 
            set
            {
				AccountApplication.EFaturaCustomerDetail.EIrsaliyeReceiverbox = value?.Trim();
                OnPropertyChanged("EIrsaliyeReceiverbox");
            }
        }

        public string EIrsaliyeSenderbox
        {
            get
            {
                return AccountApplication.EFaturaCustomerDetail.EIrsaliyeSenderbox?.Trim();
            } 
            set
            {
				AccountApplication.EFaturaCustomerDetail.EIrsaliyeSenderbox = value?.Trim();
                OnPropertyChanged("EIrsaliyeSenderbox");
            }
        }

        /// <summary>
        /// DespatchPrefix is the only prefix IsValid checks on this page.
        /// </summary>
        public string DespatchPrefix
        {
            get
            {
                return AccountApplication.DespatchPrefix.Prefix?.Trim();
            } 
            set
            {
				AccountApplication.DespatchPrefix.Prefix = value?.Trim();
                OnPropertyChanged("DespatchPrefix");
            }
        }
        /// <summary>
        /// IsValid does not check this prefix, so the receipt prefix never decides whether the page
        /// passes.
        /// </summary>
        public string ReceiptPrefix
        {
            get
            {
                return AccountApplication.ReceiptPrefix.Prefix?.Trim();
            }
            set
            {
                AccountApplication.ReceiptPrefix.Prefix = value?.Trim();
                OnPropertyChanged("ReceiptPrefix");
            }
        }

        /// <summary>
        /// The setter also raises EIrsaliyeNotSelected so that bindings to the negated flag refresh
        /// with it.
        /// </summary>
        public bool EIrsaliyeSelected
        {
            get
            {
                return AccountApplication.EIrsaliyeSelected;
            }
            set
            {
                AccountApplication.EIrsaliyeSelected = value;
                OnPropertyChanged("EIrsaliyeSelected");
                OnPropertyChanged("EIrsaliyeNotSelected");
            }
        }

        public bool EIrsaliyeNotSelected
        {
            get { return !AccountApplication.EIrsaliyeSelected; }
        }

        /// <summary>
        /// The value comes straight from the model, and an assignment through this property leaves
        /// the model unchanged.
        /// </summary>
        public DateTime? DespatchStartDate
        {
            get
            {
                return AccountApplication.DespatchStartDate;
            }
            set
            {
            }
        }

        /// <summary>
        /// This property and the two after it write the same model properties as the other service
        /// pages, so an edit here changes what those pages validate.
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
            // The message is cleared first so text from an earlier run disappears. Every failure
            // before the date-range check leaves it empty.
            Message = "";
            if (EIrsaliyeSelected)
            {
                // The first failing check returns false. For each text field the required check
                // runs before its prefix or length check.
                if (required.Validate(DespatchPrefix, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                {
                    return false;
                }

                if (prefix.Validate(DespatchPrefix, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                {
                    return false;
                }

                if (required.Validate(MersisNo, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                {
                    return false;
                }

                if (maxLengthValidator.Validate(MersisNo, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                {
                    return false;
                }

                if (required.Validate(RegisterNumber, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                {
                    return false;
                }

                if (maxLengthValidator.Validate(RegisterNumber, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                {
                    return false;
                }

                if (required.Validate(TaxOffice, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                {
                    return false;
                }

                if (maxLengthValidator.Validate(TaxOffice, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                {
                    return false;
                }
                // A date with no value turns into an empty string here, because Nullable.ToString
                // returns empty when HasValue is false.
                if (required.Validate(DespatchStartDate.ToString(), CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                {
                    return false;
                }

                // The accepted window runs from one day after CertificateBeginDate to one day
                // before CertificateEndDate, inclusive. For a certificate valid from the 1st to
                // the 31st, start dates from the 2nd to the 30th pass. A null date makes both
                // lifted comparisons false, so only the required check above can reject it.
                if (DespatchStartDate < AccountApplication.CertificateBeginDate.AddDays(1) ||
                    DespatchStartDate > AccountApplication.CertificateEndDate.AddDays(-1))
                {
                    Message = "Başvuru tarihi mali mühür geçelilik tarih aralığı dışındadır!";
                    return false;
                }
            }

            return true;
        }


        ICommand _loadCommand;
        public ICommand LoadCommand
        {
            get
            {
                // Returns a RelayCommand whose execution calls Load with the command parameter.
                return _loadCommand ??
                    new RelayCommand<Object>(param => Load(param));
            }
        }

        public void Load(object param)
        {
            if (string.IsNullOrEmpty(AccountApplication.EFaturaCustomerDetail.EIrsaliyeSenderbox))
            {
                // The model is written directly, not through the property setter, so the value is
                // not trimmed on store and the change notice is raised by hand on the next line.
                AccountApplication.EFaturaCustomerDetail.EIrsaliyeSenderbox = "urn:mail:eirsaliyegb@" + AccountApplication.WebSite.Substring(4);
                OnPropertyChanged("EIrsaliyeSenderbox");
            }
            if (string.IsNullOrEmpty(AccountApplication.EFaturaCustomerDetail.EIrsaliyeReceiverbox))
            {
                AccountApplication.EFaturaCustomerDetail.EIrsaliyeReceiverbox = "urn:mail:eirsaliyepk@" + AccountApplication.WebSite.Substring(4);
                OnPropertyChanged("EIrsaliyeReceiverbox");
            }
        }

        internal override void OnLoad()
        {
            
        }
    }
}
