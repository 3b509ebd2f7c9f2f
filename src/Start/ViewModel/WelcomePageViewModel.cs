/*
 * Drives the sign-in step of a start wizard. The view binds UserName and passes its PasswordBox to
 * LoginCommand, and Login sends the pair to CoreService.OTP and records the outcome on the shared
 * AccountApplication model. The view-model keeps no state of its own: its properties forward to
 * that model and raise change notices. IsValid lets the page pass only once a user name the
 * RequiredValidator accepts and a successful sign-in are both recorded.
 */
using AccountApplication.Command;
using AccountApplication.Model;
using AccountApplication.Services;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AccountApplication.Start.ViewModel
{
    public class WelcomePageViewModel : StartWizardPageViewModelBase
    {
        ICommand _loginCommand;
        public WelcomePageViewModel(AccountApplicationStartModel accountApplicationModel)
            : base(accountApplicationModel)
        {
        }

        public override string DisplayName
        {
            get { return "Giriş"; }
        }

        /// <summary>
        /// Both conditions must hold. A name rejected by RequiredValidator fails at once, and an
        /// accepted name still fails until a sign-in has set IsLogin to true.
        /// </summary>
        internal override bool IsValid()
        {
            if (new RequiredValidator().Validate(UserName, CultureInfo.CurrentCulture) != ValidationResult.ValidResult)
            {
                return false;
            }
            return IsLogin;
        }
        public ICommand LoginCommand
        {
            get
            {
                if (_loginCommand == null)
                {
                    return new RelayCommand<object>(param => Login(param));
                }
                return _loginCommand;
            }
        }
        /// <summary>
        /// Expects the view to pass its PasswordBox as the command parameter. The password is read
        /// from it here rather than bound, and is stored on the model only after OTP returns true.
        /// </summary>
        public void Login(object parameter)
        {
            var password = (parameter as PasswordBox).Password;
            TokenModel model = new TokenModel()
            {
                username = UserName,
                password = password,
                client_id = "homeApp"
            };
            bool login = false;
            try
            {
                login = CoreService.OTP(model);
            }
            catch (NotificationException ex)
            {
                MessageBox.Show(ex.Message);
                // A rejected sign-in clears the stored credentials and the sign-in flag so a later
                // page never sees a half-valid pair; the name is cleared through UserName so the
                // view shows it too.
                UserName = string.Empty;
                AccountApplication.Password = string.Empty;
                IsLogin = false;
                return;
            }

            // A false result from OTP clears the same state as a thrown NotificationException, but
            // shows a fixed message instead of the exception's text.
            if (login == true)
            {
                AccountApplication.Password = password;
                IsLogin = true;
            }
            else
            {
                MessageBox.Show("Kullanıcı Adı/Şifre Bulunmadı.");
                UserName = string.Empty;
                AccountApplication.Password = string.Empty;
                IsLogin = false;
            }
        }
        internal override void OnLoad()
        {

        }

        /// <summary>
        /// Setting this also raises IsNotLogin, since that property is derived from the same model
        /// flag and has no setter of its own.
        /// </summary>
        public bool IsLogin
        {
            get
            {
                return AccountApplication.IsLogin;
            }
            set
            {
                AccountApplication.IsLogin = value;
                OnPropertyChanged("IsLogin");
                OnPropertyChanged("IsNotLogin");
            }
        }
        public bool IsNotLogin
        {
            get { return !AccountApplication.IsLogin; }
        }

        /// <summary>
        /// Writes go to the shared model and raise a change notice, which is how the resets in
        /// Login reach the bound view.
        /// </summary>
        public string UserName
        {
            get
            {
                return AccountApplication.UserName;
            }
            set
            {
                AccountApplication.UserName = value;
                OnPropertyChanged("UserName");
            }
        }
    }
}
