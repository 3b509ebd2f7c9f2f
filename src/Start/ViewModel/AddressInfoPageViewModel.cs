/*
 * Backs the address step of the start wizard. Its nine string properties read and write address
 * fields directly on the shared AccountApplicationStartModel, so values entered here are the ones
 * every other page sees. IsValid runs required and max-length checks over those fields, and the
 * wizard consults it before allowing Next. IsEnabled reports whether any customer application
 * loaded at OTP login is in one of three listed statuses.
 */
using System;
using System.Windows.Controls;
using System.Globalization;
using System.Linq;
using AccountApplication.Enums;
using AccountApplication.Model;

namespace AccountApplication.Start.ViewModel
{
    public class AddressInfoPageViewModel : StartWizardPageViewModelBase
    {
        public AddressInfoPageViewModel(AccountApplicationStartModel accountApplicationModel): base(accountApplicationModel)
        {
        }

        #region Fields

        #endregion

        #region Display

        public override String DisplayName => "Adres Bilgileri";

        /// <summary>
        /// Returns false at the first failing check, in field order. Country, City, SubDivisionName
        /// and PostalZone must be present and within length. Region, StreetName, BuildingName,
        /// BuildingNumber and Room are only length-checked. Each call creates fresh validator
        /// instances, so no state carries over between calls.
        /// </summary>
        internal override Boolean IsValid()
        {
            var requiredValidator = new RequiredValidator();
            var maxLengthValidator = new MaxLengthValidator();

            if (requiredValidator.Validate(AddressCountry, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            if (maxLengthValidator.Validate(AddressCountry, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;

            if (requiredValidator.Validate(AddressCity, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            if (maxLengthValidator.Validate(AddressCity, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;

            if (requiredValidator.Validate(AddressSubDivisionName, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            if (maxLengthValidator.Validate(AddressSubDivisionName, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;

            // Region has no required check, so a blank region is not rejected here for being
            // empty.
            if (maxLengthValidator.Validate(AddressRegion, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;

            if (maxLengthValidator.Validate(AddressStreetName, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            if (requiredValidator.Validate(AddressPostalZone, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            if (maxLengthValidator.Validate(AddressPostalZone, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            if (maxLengthValidator.Validate(AddressBuildingName, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            if (maxLengthValidator.Validate(AddressBuildingNumber, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            if (maxLengthValidator.Validate(AddressRoom, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
                return false;
            return true;
        }
        #endregion

        /// <summary>
        /// Nothing to prepare on entering this page, because every value is read live from the
        /// model.
        /// </summary>
        internal override void OnLoad()
        {
        }

        /// <summary>
        /// Pass-through to the shared model: the getter returns whatever is stored there, and the
        /// setter writes straight back without raising PropertyChanged.
        /// </summary>
        public String AddressCountry
        {
            get { return AccountApplication.AddressCountry; }
            set
            {
                this.AccountApplication.AddressCountry = value;
            }
        }
        public String AddressCity
        {
            get { return AccountApplication.AddressCity; }
            set
            {
                this.AccountApplication.AddressCity = value;
            }
        }
        public String AddressSubDivisionName
        {
            get { return AccountApplication.AddressSubDivisionName; }
            set
            {
                this.AccountApplication.AddressSubDivisionName = value;
            }
        }
        public String AddressRegion
        {
            get { return AccountApplication.AddressRegion; }
            set
            {
                this.AccountApplication.AddressRegion = value;
            }
        }
        public String AddressStreetName
        {
            get { return AccountApplication.AddressStreetName; }
            set
            {
                this.AccountApplication.AddressStreetName = value;
            }
        }
        public String AddressPostalZone
        {
            get { return AccountApplication.AddressPostalZone; }
            set
            {
                this.AccountApplication.AddressPostalZone = value;
            }
        }
        public String AddressBuildingName
        {
            get { return AccountApplication.AddressBuildingName; }
            set
            {
                this.AccountApplication.AddressBuildingName = value;
            }
        }
        public String AddressBuildingNumber
        {
            get { return AccountApplication.AddressBuildingNumber; }
            set
            {
                this.AccountApplication.AddressBuildingNumber = value;
            }
        }
        public String AddressRoom
        {
            get { return AccountApplication.AddressRoom; }
            set
            {
                this.AccountApplication.AddressRoom = value;
            }
        }

        /// <summary>
        /// True when at least one entry in the model's CustomerApplications list has status
        /// ActWaiting, ActFailed or 6, so an empty list gives false. OtpPageViewModel.Token stores
        /// that list, and no change notification is raised for this property.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return AccountApplication.CustomerApplications.Count(e => e.Status == (int)CustomerApplicationStatus.ActWaiting || e.Status == (int)CustomerApplicationStatus.ActFailed || e.Status == 6) > 0;
            }
        }
    }
}
