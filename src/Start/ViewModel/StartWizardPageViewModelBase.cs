/*
 * Common base for the start-wizard pages: it holds the one AccountApplicationStartModel that all
 * pages share, tracks whether the page is current, and declares DisplayName, IsValid and OnLoad
 * for each page to supply. StartWizardViewModel calls IsValid to gate Next and calls OnLoad when a
 * page is entered.
 */
using System;
using System.ComponentModel;
using AccountApplication.Model;

namespace AccountApplication.Start.ViewModel
{
    public abstract class StartWizardPageViewModelBase : INotifyPropertyChanged
    {
        #region Fields

        readonly AccountApplicationStartModel _accountApplicationModel;
        Boolean _isCurrentPage;
        #endregion

        #region Ctor

        #region Display

        public abstract String DisplayName { get; }
        internal abstract Boolean IsValid();
        #endregion

        internal abstract void OnLoad();
        protected StartWizardPageViewModelBase(AccountApplicationStartModel accountApplicationModel)
        {
            _accountApplicationModel = accountApplicationModel;
        }

        #endregion

        public AccountApplicationStartModel AccountApplication
        {
            get { return _accountApplicationModel; }
        }


        public Boolean IsCurrentPage
        {
            get { return _isCurrentPage; }
            set
            {
                // Setting the same value again raises no PropertyChanged.
                if (value == _isCurrentPage)  return;

                _isCurrentPage = value;

                OnPropertyChanged("IsCurrentPage");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(String propertyName)
        {
            // The delegate is copied to a local first, so an unsubscribe between the null check
            // and the call cannot leave it null.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
