/*
 * Backs the e-Bilet page of the start wizard by binding its prefix, start date and company fields
 * to the AccountApplicationStartModel, which is read and written on every access. Each setter
 * raises PropertyChanged under its own name. MersisNo, RegisterNumber and TaxOffice are the same
 * model properties the other service pages expose, so a value entered here is what those pages
 * validate too. IsValid inspects fields only while EBiletSelected is true, and it returns false at
 * the first failing check.
 */
using AccountApplication.Model;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace AccountApplication.Start.ViewModel
{
    public class EBiletPageViewModel : StartWizardPageViewModelBase
    {
        public EBiletPageViewModel(AccountApplicationStartModel accountApplicationModel) : base(accountApplicationModel)
        {
        }

        public override string DisplayName =>  "e-Bilet Bilgileri" ;

        /// <summary>
        /// The setter also raises EBiletNotSelected, because that property has no setter of its own
        /// and bindings to it would otherwise never refresh.
        /// </summary>
        public bool EBiletSelected
        {
            get
            {
                return AccountApplication.EBiletSelected;
            }
            set
            {
                AccountApplication.EBiletSelected = value;
                OnPropertyChanged("EBiletSelected");
                OnPropertyChanged("EBiletNotSelected");
            }
        }

        /// <summary>
        /// Computed from the model and raised together with EBiletSelected.
        /// </summary>
        public bool EBiletNotSelected
        {
            get
            {
                return !AccountApplication.EBiletSelected;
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

		/// <summary>
		/// The value is stored trimmed, and the getter trims again so a prefix placed in the model
		/// by other code is still shown and validated without surrounding spaces. A null value
		/// stays null through the ?. operators.
		/// </summary>
		public string TicketPrefix
        {
            get
            {
                return AccountApplication.TicketPrefix.Prefix?.Trim();
            } 
            set
            {
				AccountApplication.TicketPrefix.Prefix = value?.Trim();
                OnPropertyChanged("TicketPrefix");
            }
        }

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


        /// <summary>
        /// The value is read from the model only, and an assignment through this property stores
        /// nothing, so the date has to be set on the model.
        /// </summary>
        public DateTime? TicketStartDate
        {
            get
            {
                return AccountApplication.TicketStartDate;
            }
            set
            {
            }
        }

        internal override bool IsValid()
        {
            RequiredValidator required = new RequiredValidator();
            PrefixValidator prefix = new PrefixValidator();
            MaxLengthValidator maxLengthValidator = new MaxLengthValidator();

            // When the service is not selected, the page always passes, whatever the fields hold.
            // Message is cleared on every run. The failure returns above the date-range check
            // leave it empty, so only the range failure shows text.
            Message = "";
            if (EBiletSelected)
            {

                // Checks run in a fixed order. For each text field the required check comes before
                // its prefix or length check, so a field failing both reports the required result.
                if (required.Validate(TicketPrefix, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                {
                    return false;
                }

                if (prefix.Validate(TicketPrefix, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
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

                // Nullable.ToString returns an empty string when there is no value, so an unset
                // date reaches the required check as empty text.
                if (required.Validate(TicketStartDate.ToString(), CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                {
                    return false;
                }

                // Both certificate boundary days are excluded. With a begin date on the 1st and an
                // end date on the 31st, only start dates from the 2nd through the 30th pass.
                // AddDays keeps the time of day, so a begin time of 10:00 on the 1st makes
                // midnight on the 2nd still too early. On a null date both lifted comparisons are
                // false, so rejecting an unset date rests on the required check above.
                if (TicketStartDate < AccountApplication.CertificateBeginDate.AddDays(1) ||
                    TicketStartDate > AccountApplication.CertificateEndDate.AddDays(-1))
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
