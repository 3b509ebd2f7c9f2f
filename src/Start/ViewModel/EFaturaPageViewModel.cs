/*
 * Backs the e-Fatura step of the start wizard: it exposes fields of the shared AccountApplication
 * model for binding, fills in default mailbox labels and decides whether the step may be left.
 * Each property reads and writes straight through to AccountApplication, its EFaturaCustomerDetail
 * or its InvoicePrefix, and most setters raise a change notification, so the model rather than
 * this class holds the data. Load fills an empty Senderbox or Receiverbox from WebSite. IsValid
 * runs its checks in order and reports date and alias failures through Message and HasAlias.
 */
using AccountApplication.Command;
using AccountApplication.Model;
using AccountApplication.DalsaNorEFaturaService;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Input;

namespace AccountApplication.Start.ViewModel
{
    public class EFaturaPageViewModel : StartWizardPageViewModelBase
    {
        private ICommand _loadCommand;
        private bool _hasAlias;
        /// <summary>
        /// Backing store for Message; it stays null until IsValid or the setter writes it.
        /// </summary>
        private String message;
        public EFaturaPageViewModel(AccountApplicationStartModel accountApplicationModel) : base(accountApplicationModel)
        {

        }
        public override string DisplayName
        {
            get { return "e-Fatura Bilgileri"; }
        }

        /// <summary>
        /// Returns false at the first failing check, so later checks are skipped. When
        /// EFaturaSelected is false, no check runs and the step is always valid. The validator
        /// checks fail without setting Message, which leaves it empty because it is cleared first.
        /// </summary>
        override internal bool IsValid()
        {
            var requiredValidator = new RequiredValidator();
            var prefixValidator = new PrefixValidator();
            var maxLengthValidator = new MaxLengthValidator();

            if (EFaturaSelected)
            {
                // Clears any earlier reason so that a pass, or a failure from the plain validators
                // below, shows no stale message.
                Message = "";
                if (requiredValidator.Validate(InvoicePrefix, CultureInfo.CurrentCulture) != System.Windows.Controls.ValidationResult.ValidResult)
                    return false;

                if (prefixValidator.Validate(InvoicePrefix, CultureInfo.CurrentCulture) != System.Windows.Controls.ValidationResult.ValidResult)
                    return false;

                if (requiredValidator.Validate(MersisNo, CultureInfo.CurrentCulture) != System.Windows.Controls.ValidationResult.ValidResult)
                    return false;

                if (maxLengthValidator.Validate(MersisNo, CultureInfo.CurrentCulture) != System.Windows.Controls.ValidationResult.ValidResult)
                    return false;

                if (requiredValidator.Validate(RegisterNumber, CultureInfo.CurrentCulture) != System.Windows.Controls.ValidationResult.ValidResult)
                    return false;

                if (maxLengthValidator.Validate(RegisterNumber, CultureInfo.CurrentCulture) != System.Windows.Controls.ValidationResult.ValidResult)
                    return false;

                if (requiredValidator.Validate(TaxOffice, CultureInfo.CurrentCulture) != System.Windows.Controls.ValidationResult.ValidResult)
                    return false;

                if (maxLengthValidator.Validate(TaxOffice, CultureInfo.CurrentCulture) != System.Windows.Controls.ValidationResult.ValidResult)
                    return false;

                // Nullable ToString gives an empty string when no date is set, so an unset date
                // reaches the required check as empty text.
                if (requiredValidator.Validate(InvoiceStartDate.ToString(), CultureInfo.CurrentCulture) != System.Windows.Controls.ValidationResult.ValidResult)
                    return false;
                    
                // The date must be at least one day after the certificate begin and at least one
                // day before its end; for a begin at midnight of day D, the earliest accepted
                // value is midnight of D+1. A null InvoiceStartDate makes both lifted comparisons
                // false and passes this test.
                if (InvoiceStartDate < AccountApplication.CertificateBeginDate.AddDays(1) || InvoiceStartDate > AccountApplication.CertificateEndDate.AddDays(-1))
                {
                    Message = "Başvuru tarihi mali mühür geçelilik tarih aralığı dışındadır!";
                    return false;
                }

                if (AccountApplication.Aliases != null)
                {
                    // The ?. chain yields null when a list or label is missing, and comparing with
                    // true counts that as no match. The label is trimmed to match the form the
                    // Senderbox property stores.
                    if (AccountApplication.Aliases.SenderboxAliases?.Any(e => e.Alias == AccountApplication.EFaturaCustomerDetail?.Senderbox?.Trim()) == true)
                    {
                        // IsValid only ever sets HasAlias to true, never back to false.
                        HasAlias = true;
                        Message = "Gönderici Birimi Etiketi GİB tarafında zaten aktif.";
                        return false;
                    }

                    if (AccountApplication.Aliases.ReceiverboxAliases?.Any(e => e.Alias == AccountApplication.EFaturaCustomerDetail?.Receiverbox?.Trim()) == true)
                    {
                        HasAlias = true;
                        Message = "Alıcı Birimi Etiketi GİB tarafında zaten aktif.";
                        return false;
                    }
                }
            }

            return true;
        }

        public ICommand LoadCommand
        {
            get
            {
                // Wraps Load in a RelayCommand so the view can trigger default filling, passing
                // the command parameter through.
                return _loadCommand ??
                    new RelayCommand<Object>((param) =>
                    {
                        Load(param);
                    });
            }
        }

        /// <summary>
        /// Fills only empty labels, so a value typed or loaded earlier is kept. WebSite must be at
        /// least four characters long or Substring throws. Its first four characters are dropped
        /// and the rest follows the @ in both labels.
        /// </summary>
        public void Load(object param)
        {
            if (string.IsNullOrEmpty(AccountApplication.EFaturaCustomerDetail.Senderbox))
            {
                AccountApplication.EFaturaCustomerDetail.Senderbox = "urn:mail:efaturagb@" + AccountApplication.WebSite.Substring(4);
                OnPropertyChanged("Senderbox");
            }
            if (string.IsNullOrEmpty(AccountApplication.EFaturaCustomerDetail.Receiverbox))
            {
                AccountApplication.EFaturaCustomerDetail.Receiverbox = "urn:mail:efaturapk@" + AccountApplication.WebSite.Substring(4);
                OnPropertyChanged("Receiverbox");
            }
        }

        internal override void OnLoad()
        {
        }

        public bool HasAlias
        {
            get
            {
                return _hasAlias;
            }
            set
            {
                _hasAlias = value;
                OnPropertyChanged("HasAlias");
            }
        }

        /// <summary>
        /// Trimmed on both read and write, so the stored value matches the trimmed form IsValid
        /// compares against the receiver aliases.
        /// </summary>
        public String Receiverbox
        {
            get
            {
                return AccountApplication.EFaturaCustomerDetail.Receiverbox?.Trim();
            }
            set
            {
                AccountApplication.EFaturaCustomerDetail.Receiverbox = value?.Trim();
                OnPropertyChanged("Receiverbox");
            }
        }

        public String Senderbox
        {
            get
            {
                return AccountApplication.EFaturaCustomerDetail.Senderbox?.Trim();
            }
            set
            {
                AccountApplication.EFaturaCustomerDetail.Senderbox = value?.Trim();
                OnPropertyChanged("Senderbox");
            }
        }

        /// <summary>
        /// Writes into the model's InvoicePrefix object, which must be non-null. The value is
        /// trimmed before the required and prefix validators see it.
        /// </summary>
        public String InvoicePrefix
        {
            get
            {
                return AccountApplication.InvoicePrefix.Prefix?.Trim();
            }
            set
            {
                AccountApplication.InvoicePrefix.Prefix = value?.Trim();
                OnPropertyChanged("InvoicePrefix");
            }
        }

        public Boolean EFaturaSelected
        {
            get
            {
                return AccountApplication.EFaturaSelected;
            }
            set
            {
                // The change notification for EFaturaNotSelected is raised here because that
                // property is computed from the same flag.
                AccountApplication.EFaturaSelected = value;
                OnPropertyChanged("EFaturaSelected");
                OnPropertyChanged("EFaturaNotSelected");
            }
        }

        /// <summary>
        /// This is derived from EFaturaSelected, and its change is raised by that setter.
        /// </summary>
        public Boolean EFaturaNotSelected
        {
            get
            {
                return !AccountApplication.EFaturaSelected;
            }
        }

        /// <summary>
        /// Returns the model's date, which IsValid checks against the certificate validity range.
        /// </summary>
        public DateTime? InvoiceStartDate
        {
            get
            {
                return AccountApplication.InvoiceStartDate;
            }
            set
            {
            }
        }

        /// <summary>
        /// MersisNo, RegisterNumber and TaxOffice pass values through untrimmed, unlike the mailbox
        /// and prefix properties.
        /// </summary>
        public String MersisNo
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

        public String RegisterNumber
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

        public String TaxOffice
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

        /// <summary>
        /// Bound text for the last validation failure; IsValid sets it only for date and alias
        /// failures and clears it at the start of each e-Fatura validation.
        /// </summary>
        public string Message 
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
                OnPropertyChanged("Message");
            }
        }
    }
}
