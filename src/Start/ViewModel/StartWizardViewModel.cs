/*
 * Drives the start wizard: it creates one AccountApplicationStartModel, hands that same instance
 * to each page view model in a fixed order, and tracks which page is current. MoveNextCommand
 * advances only when the current page's IsValid returns true, and on the last page it raises
 * RequestClose instead. MovePreviousCommand steps back without any validation. Changing
 * CurrentPage flips IsCurrentPage on the old and new pages, calls OnLoad on the new one and
 * notifies bindings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

using AccountApplication.Command;
using AccountApplication.Model;

namespace AccountApplication.Start.ViewModel
{
    public class StartWizardViewModel : INotifyPropertyChanged
    {

        #region Fields

        AccountApplicationStartModel _startApplicationModel;
        StartWizardPageViewModelBase _currentPage;
        RelayCommand _moveNextCommand;
        RelayCommand _movePreviousCommand;
        ReadOnlyCollection<StartWizardPageViewModelBase> _pages;
        #endregion

        /// <summary>
        /// The accountant list is set before Pages is first read; that first read builds the page
        /// list, so the wizard opens on the first page in CreatePages.
        /// </summary>
        public StartWizardViewModel()
        {
            this._startApplicationModel = new AccountApplicationStartModel();
            this._startApplicationModel.AccountantList =new List<EDefterCustomerAccountantModel>();
            this.CurrentPage = this.Pages[0];

        }

        #region Commands

        public ICommand MovePreviousCommand
        {
            get
            {
                if (_movePreviousCommand == null)
                {
                    _movePreviousCommand = new RelayCommand(
                        () => this.MoveToPreviousPage(),
                        () => this.CanMoveToPreviousPage);
                }
                return _movePreviousCommand;
            }
        }

        Boolean CanMoveToPreviousPage
        {
            // Going back is blocked at index 0 and at the -1 returned when no page is current.
            get { return 0 < this.CurrentPageIndex; }
        }

        void MoveToPreviousPage()
        {
            if (this.CanMoveToPreviousPage)
                this.CurrentPage = this.Pages[this.CurrentPageIndex - 1];
        }

        public ICommand MoveNextCommand
        {
            get
            {
                if (_moveNextCommand == null)
                {
                    _moveNextCommand = new RelayCommand(
                        () => this.MoveToNextPage(),
                        () => this.CanMoveToNextPage);
                }
                return _moveNextCommand;
            }
        }

        Boolean CanMoveToNextPage
        {
            // IsValid runs on every read, both as the command's can-execute check and again inside
            // MoveToNextPage, so it has to tolerate repeated calls; EArsivPageViewModel, for
            // instance, resets its Message each time.
            get { return this.CurrentPage != null && this.CurrentPage.IsValid(); }
        }

        void MoveToNextPage()
        {
            if (!this.CanMoveToNextPage)
                return;

            // With 13 pages the last index is 12; Next on index 12 closes the wizard through
            // RequestClose instead of moving.
            if (this.CurrentPageIndex < this.Pages.Count - 1)
                this.CurrentPage = this.Pages[this.CurrentPageIndex + 1];
            else
                this.OnRequestClose();
        }

        #endregion

        #region Properties

        public AccountApplicationStartModel StartApplicationModel
        {
            get { return _startApplicationModel; }
        }

        /// <summary>
        /// The year is taken from the clock on each read.
        /// </summary>
        public String Copyright
        {
            get { return String.Format("Ralrovan e-Şirket © {0} v.1.1.7", DateTime.Now.Year); }
        }

        public StartWizardPageViewModelBase CurrentPage
        {
            get { return _currentPage; }
            private set
            {
                //Recognize changes only on different page
                if (value == _currentPage)
                    return;
                //Set IsCurrentPage false on old page
                if (_currentPage != null)
                    _currentPage.IsCurrentPage = false;
                //New current page
                _currentPage = value;
                //Set IsCurrentPage true on new page
                if (_currentPage != null)
                    _currentPage.IsCurrentPage = true;
                // OnLoad runs after IsCurrentPage is set and before the change notifications, so a
                // page can prepare its values before bindings re-read CurrentPage.
                _currentPage?.OnLoad();

                OnPropertyChanged("CurrentPage");
                OnPropertyChanged("IsOnLastPage");
            }
        }

        public Boolean IsOnLastPage
        {
            // False when no page is current, because the index is then -1.
            get { return this.CurrentPageIndex == this.Pages.Count - 1; }
        }

        public ReadOnlyCollection<StartWizardPageViewModelBase> Pages
        {
            get
            {
                if (_pages == null)
                    this.CreatePages();

                return _pages;
            }
        }

        public event EventHandler RequestClose;

        /// <summary>
        /// This order is the order of the wizard steps. Every page receives the same model
        /// instance, which is how values entered on one page reach the others.
        /// </summary>
        void CreatePages()
        {
            var pages = new List<StartWizardPageViewModelBase>
            {
                new WelcomePageViewModel(this.StartApplicationModel),
                new OtpPageViewModel(this.StartApplicationModel),
                new CertificatePageViewModel(this.StartApplicationModel),
                new CompanyInfoPageViewModel(this.StartApplicationModel),
                new AddressInfoPageViewModel(this.StartApplicationModel),
                new EDefterPageViewModel(this.StartApplicationModel),
                new EFaturaPageViewModel(this.StartApplicationModel),
                new EIrsaliyePageViewModel(this.StartApplicationModel),
                  new ESMMPageViewModel(this.StartApplicationModel),
                new EMMPageViewModel(this.StartApplicationModel),
                new EBiletPageViewModel(this.StartApplicationModel),
                new EArsivPageViewModel(this.StartApplicationModel),
                new ApplicationListPageViewModel(this.StartApplicationModel),
            };

            _pages = new ReadOnlyCollection<StartWizardPageViewModelBase>(pages);
        }


        int CurrentPageIndex
        {
            get
            {
                if (this.CurrentPage == null)
                    return -1;

                // IndexOf returns -1 for a page that is not in the list; pages are matched with
                // the collection's default equality.
                return this.Pages.IndexOf(this.CurrentPage);
            }
        }

        void OnRequestClose()
        {
            var handler = this.RequestClose;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
