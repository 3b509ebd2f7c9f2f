/*
 * Backs the e-Defter step of the start wizard: its fields read and write the shared
 * AccountApplicationStartModel, and IsValid decides whether the wizard may move on. When e-Defter
 * is chosen, validation checks the business description, fax number, ledger start date, accountant
 * list and date order, and it derives the fiscal year start. When e-Defter is not chosen, the
 * accountant list is emptied. Accountants are added, edited and removed through an
 * AccountantWindow dialog. Every change replaces the list instance so that the AccountantList
 * binding is notified.
 */
using AccountApplication.Command;
using AccountApplication.Model;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;

namespace AccountApplication.Start.ViewModel
{
    public class EDefterPageViewModel : StartWizardPageViewModelBase
    {
        private RelayCommand _addAccountantCommand;

        private RelayCommand _editAccountantCommand;

        private RelayCommand _deleteAccountantCommand;

        EDefterCustomerAccountantModel _selectedAccountant;

        private string message;

        public EDefterPageViewModel(AccountApplicationStartModel accountApplicationModel)
            : base(accountApplicationModel)
        {
        }

        public override string DisplayName { get { return "e-Defter Bilgileri"; } }

        /// <summary>
        /// Message is cleared first, so a date-order error from an earlier attempt disappears. Only
        /// that check sets a message; every other failure returns false silently.
        /// </summary>
        internal override bool IsValid()
        {
            var requiredValitator = new RequiredValidator();
            var telValidator = new TelephoneValidator();
            MaxLengthValidator maxLengthValidator = new MaxLengthValidator();
            Message = "";
            if (EDefterSelected)
            {
                if (requiredValitator.Validate(BusinessDescription, System.Globalization.CultureInfo.CurrentCulture) != ValidationResult.ValidResult) return false;
                if (maxLengthValidator.Validate(BusinessDescription, System.Globalization.CultureInfo.CurrentCulture) != ValidationResult.ValidResult) return false;
                if (requiredValitator.Validate(FaxNumber, System.Globalization.CultureInfo.CurrentCulture) != ValidationResult.ValidResult) return false;
                if (telValidator.Validate(FaxNumber, System.Globalization.CultureInfo.CurrentCulture) != ValidationResult.ValidResult) return false;
                if (requiredValitator.Validate(LedgerStartDate.ToString(), System.Globalization.CultureInfo.CurrentCulture) != ValidationResult.ValidResult) return false;

                // At least one accountant is required.
                if (AccountApplication.AccountantList.Count < 1) return false;

                // LedgerStartDate has already passed the required check, so this nullable
                // comparison compares two real dates.
                if (AccountApplication.IncorporationDate > AccountApplication.LedgerStartDate)
                {
                    Message = "Kuruluş tarihi e-Defter Başlangıç tarihinden büyük olamaz.";
                    return false;
                }

                // Builds day/month/current year from the two fiscal fields; for example, "1" and
                // "1" give "1/1/" followed by the current year. The string is parsed with the
                // current culture, so the day and month order depends on it. A failed parse
                // rejects the page without a message.
                DateTime start;
                if (!DateTime.TryParse(AccountApplication.FiscalYearDate + "/" + AccountApplication.FiscalYearDateMonth + "/" + DateTime.Now.Year.ToString(), out start)) return false;

                AccountApplication.FiscalYearMonth = start;
            }
            else
            {
                // Turning e-Defter off discards any accountants entered earlier.
                AccountApplication.AccountantList = new List<EDefterCustomerAccountantModel>();
            }

            return true;
        }

        public ICommand AddAccountantCommand
        {
            get
            {
                return _addAccountantCommand ??
                    new RelayCommand(() =>
                    {
                        CreateWindow();
                    });
            }
        }

        /// <summary>
        /// The dialog edits a fresh model, which is appended only when the dialog reports IsSaved.
        /// </summary>
        private void CreateWindow()
        {
            AccountantWindow accountantWindow = new AccountantWindow(new EDefterCustomerAccountantModel());
            accountantWindow.ShowDialog();
            if (accountantWindow.IsSaved)
            {
                // AccountantList is a plain List that raises no collection events, so assigning a
                // new instance is what calls OnPropertyChanged and refreshes the view.
                List<EDefterCustomerAccountantModel> list = new List<EDefterCustomerAccountantModel>();
                list.AddRange(AccountantList);
                list.Add(accountantWindow.AccountantModel);
                AccountantList = list;
            }
        }

        public ICommand EditAccountantCommand
        {
            get
            {
                return _editAccountantCommand ??
                    new RelayCommand(() =>
                    {
                        EditWindow();
                    });
            }
        }

        /// <summary>
        /// The dialog receives the selected accountant object itself. On save the list therefore
        /// holds the same entries and is only copied to raise the change notification.
        /// </summary>
        private void EditWindow()
        {
            AccountantWindow accountantWindow = new AccountantWindow(SelectedAccountant);
            accountantWindow.ShowDialog();
            if (accountantWindow.IsSaved)
            {
                List<EDefterCustomerAccountantModel> list = new List<EDefterCustomerAccountantModel>();
                list.AddRange(AccountantList);
                AccountantList = list;
            }
        }

        public ICommand DeleteAccountantCommand
        {
            get
            {
                return _deleteAccountantCommand ??
                    new RelayCommand(() =>
                    {
                        DeleteAccountant();
                    });
            }
        }

        /// <summary>
        /// Removes the item from the current list, then swaps in a copy to notify the view. With
        /// nothing selected, Remove finds no match and the list is only reassigned.
        /// </summary>
        private void DeleteAccountant()
        {
            AccountantList.Remove(SelectedAccountant);
            List<EDefterCustomerAccountantModel> list = new List<EDefterCustomerAccountantModel>();
            list.AddRange(AccountantList);
            AccountantList = list;
        }

        internal override void OnLoad()
        {

        }

        /// <summary>
        /// The two fiscal fields raise no change notifications; IsValid reads them when it builds
        /// FiscalYearMonth.
        /// </summary>
        public string FiscalYearDate { get { return AccountApplication.FiscalYearDate; } set { AccountApplication.FiscalYearDate = value; } }

        public string FiscalYearDateMonth { get { return AccountApplication.FiscalYearDateMonth; } set { AccountApplication.FiscalYearDateMonth = value; } }

        public string BusinessDescription { get { return AccountApplication.BusinessDescription; } set { AccountApplication.BusinessDescription = value; OnPropertyChanged("BusinessDescription"); } }

        public string FaxNumber { get { return AccountApplication.FaxNumber; } set { AccountApplication.FaxNumber = value; OnPropertyChanged("FaxNumber"); } }

        /// <summary>
        /// The setter also raises EDefterNotSelected so that both forms of the flag refresh.
        /// </summary>
        public bool EDefterSelected { get { return AccountApplication.EDefterSelected; } set { AccountApplication.EDefterSelected = value; OnPropertyChanged("EDefterSelected"); OnPropertyChanged("EDefterNotSelected"); } }

        public bool EDefterNotSelected { get { return !AccountApplication.EDefterSelected; } }

        /// <summary>
        /// Read-only in practice: the setter discards the value. A missing date formats as an empty
        /// string, so the required check in IsValid rejects the page.
        /// </summary>
        public DateTime? LedgerStartDate { get { return AccountApplication.LedgerStartDate; } set { } }

        /// <summary>
        /// Compared with LedgerStartDate in IsValid; a later incorporation date blocks the page
        /// with a message.
        /// </summary>
        public DateTime IncorporationDate { get { return AccountApplication.IncorporationDate; } set { AccountApplication.IncorporationDate = value; OnPropertyChanged("IncorporationDate"); } }

        public List<EDefterCustomerAccountantModel> AccountantList { get { return AccountApplication.AccountantList; } set { AccountApplication.AccountantList = value; OnPropertyChanged("AccountantList"); } }

        /// <summary>
        /// Held only on this view model, not in the shared model. Edit and delete act on it.
        /// </summary>
        public EDefterCustomerAccountantModel SelectedAccountant { get { return _selectedAccountant; } set { _selectedAccountant = value; OnPropertyChanged("SelectedAccountant"); } }

        public string Message { get { return message; } set { message = value; OnPropertyChanged("Message"); } }

    }
}
