/*
 * Handles the OTP login step. Token takes the one-time code from a PasswordBox, combines it with
 * the user name and password already on the shared model, and exchanges them for an access token
 * through CoreService. With a token it tests the service connection and fetches the customer's
 * applications from ManagementService. For a pending or failed activation it preselects that
 * product, copies its activation date and links the application id; pending or failed
 * deactivations are kept without selecting anything. The kept list is stored on the model, and
 * IsWaitingOtp, which every failure path sets back to true, decides whether the wizard may move
 * on.
 */
using System;
using System.Windows;
using System.Windows.Input;
using AccountApplication.Command;
using AccountApplication.Enums;
using AccountApplication.Model;
using AccountApplication.Services;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace AccountApplication.Start.ViewModel
{
    public class OtpPageViewModel : StartWizardPageViewModelBase
    {
        public OtpPageViewModel(AccountApplicationStartModel accountApplicationModel):base(accountApplicationModel)
        {
        }
        #region Display

        public override String DisplayName => "OTP";

        /// <summary>
        /// The page is done only after Token has stored a non-empty application list and cleared
        /// IsWaitingOtp.
        /// </summary>
        internal override Boolean IsValid()
        {
            //Validation
            return !IsWaitingOtp;
        }
        #endregion

        private ICommand _tokenCommand;

        /// <summary>
        /// Returns a RelayCommand that passes its parameter to Token, so the view must bind the
        /// PasswordBox itself as the command parameter; Token reads Password from it.
        /// </summary>
        public ICommand TokenCommand
        {
            get
            {
                return _tokenCommand ?? new RelayCommand<Object>(param =>
                {
                    Token(param);
                });

            }
        }

        /// <summary>
        /// Errors are reported by MessageBox and never rethrown, so the command always returns
        /// normally with IsWaitingOtp set to reflect the outcome.
        /// </summary>
        public void Token(Object parameter)
        {
            try
            {
                // If the parameter isn't a PasswordBox, passwordBox is null and reading Password
                // throws, which lands in the general catch and clears the stored credentials.
                var passwordBox = parameter as System.Windows.Controls.PasswordBox;
                var otp = passwordBox.Password;
                // User name and password are taken from the model; only the OTP comes from this
                // page.
                var token = new TokenModel
                {
                    username = AccountApplication.UserName,
                    password = AccountApplication.Password,
                    client_id = "YOUR_CLIENT_ID",
                    otp = otp
                };

                // GetToken returns raw JSON; a response that deserializes to null is handled below
                // as a wrong OTP rather than as an exception.
                var tokenResponse =
                    JsonConvert.DeserializeObject<TokenResponseModel>(CoreService.GetToken(token));

                if (tokenResponse != null)
                {
                    // Stored on the shared model; the service calls below read the token back from
                    // there.
                    AccountApplication.Token = tokenResponse.access_token;
                    OnPropertyChanged("Token");

                    // A failed "jwt" test throws a plain Exception, so it takes the general catch
                    // path, which also wipes the stored user name and password.
                    if (!ServiceManager.Test("jwt", AccountApplication.Token))
                    {
                        throw new Exception("e-Dönüşüm Servis bağlantı hatası. Sistem saatinizi doğru olduğundan emin olunuz.");
                    }
                    #region GetCustomerApplications
                    // Uses the new token to list the customer's applications; each entry supplies
                    // the ApplicationId, Status, ActivationDate and Id used below.
                    var json = ManagementService.Get("v1/approve/getcustomerapplications", AccountApplication.Token);
                    var customerApplicationList =
                     JsonConvert.DeserializeObject<List<CustomerApplicationModel>>(json);
                    // Only entries with an activation or deactivation in one of the six handled
                    // statuses are copied here; any other status, or an ApplicationId outside the
                    // seven handled types, is dropped.
                    var customerApplications = new List<CustomerApplicationModel>();
                    // Model flags, dates and ids are written as each entry is processed, so an
                    // exception partway through leaves earlier products already selected on the
                    // model.
                    foreach (var customerApplication in customerApplicationList)
                    {
                        // ApplicationId and Status arrive as integers cast to enums; a value
                        // without a matching case falls through both switches with no effect.
                        var type = (ApplicationType)customerApplication.ApplicationId;
                        switch (type)
                        {
                            case ApplicationType.EDefter:
                                // For e-Defter only the selection flag and LedgerStartDate are
                                // set; no CustomerApplicationId is linked, unlike the other
                                // products.
                                switch ((CustomerApplicationStatus)customerApplication.Status)
                                {
                                    // For the three activation statuses the product is preselected
                                    // with the server's ActivationDate as its start date, which
                                    // its later wizard page then shows and validates.
                                    case CustomerApplicationStatus.ActWaiting:
                                    case CustomerApplicationStatus.ActFailed:
                                    case CustomerApplicationStatus.ActCallbackWaiting:
                                        AccountApplication.EDefterSelected = true;
                                        OnPropertyChanged("EDefterSelected");
                                        AccountApplication.LedgerStartDate = customerApplication.ActivationDate;
                                        OnPropertyChanged("LedgerStartDate");
                                        customerApplications.Add(customerApplication);
                                        break;
                                    // Deactivation statuses count toward the non-empty check below
                                    // but select nothing and set no dates.
                                    case CustomerApplicationStatus.DeactWaiting:
                                    case CustomerApplicationStatus.DeactFailed:
                                    case CustomerApplicationStatus.DeactCallbackWaiting:
                                        customerApplications.Add(customerApplication);
                                        break;
                                }

                                break;
                            case ApplicationType.EFatura:
                                switch ((CustomerApplicationStatus)customerApplication.Status)
                                {
                                    case CustomerApplicationStatus.ActWaiting:
                                    case CustomerApplicationStatus.ActFailed:
                                    case CustomerApplicationStatus.ActCallbackWaiting:
                                        AccountApplication.EFaturaSelected = true;
                                        OnPropertyChanged("EFaturaSelected");
                                        AccountApplication.InvoiceStartDate = customerApplication.ActivationDate;
                                        OnPropertyChanged("InvoiceStartDate");

                                        // The invoice application and its archive application both
                                        // receive the same server Id.
                                        AccountApplication.InvoiceApplication.CustomerApplicationId =
                                            customerApplication.Id;
                                        AccountApplication.InvoiceArchiveApplication.CustomerApplicationId =
                                            customerApplication.Id;
                                        customerApplications.Add(customerApplication);

                                        break;
                                    case CustomerApplicationStatus.DeactWaiting:
                                    case CustomerApplicationStatus.DeactFailed:
                                    case CustomerApplicationStatus.DeactCallbackWaiting:
                                        customerApplications.Add(customerApplication);
                                        break;
                                }
                                break;
                            case ApplicationType.EArsiv:
                                switch ((CustomerApplicationStatus)customerApplication.Status)
                                {
                                    case CustomerApplicationStatus.ActWaiting:
                                    case CustomerApplicationStatus.ActFailed:
                                    case CustomerApplicationStatus.ActCallbackWaiting:
                                        AccountApplication.EArsivSelected = true;
                                        OnPropertyChanged("EArsivSelected");
                                        // This is the value EArsivPageViewModel.ArchiveStartDate
                                        // reads and checks against the certificate dates.
                                        AccountApplication.ArchiveStartDate = customerApplication.ActivationDate;
                                        OnPropertyChanged("ArchiveStartDate");
                                        AccountApplication.EArchiveApplication.CustomerApplicationId =
                                            customerApplication.Id;
                                        AccountApplication.EArchiveArchiveApplication.CustomerApplicationId =
                                            customerApplication.Id;
                                        customerApplications.Add(customerApplication);
                                        break;
                                    case CustomerApplicationStatus.DeactWaiting:
                                    case CustomerApplicationStatus.DeactFailed:
                                    case CustomerApplicationStatus.DeactCallbackWaiting:
                                        customerApplications.Add(customerApplication);
                                        break;
                                }
                                break;
                            case ApplicationType.EBilet:
                                switch ((CustomerApplicationStatus)customerApplication.Status)
                                {
                                    case CustomerApplicationStatus.ActWaiting:
                                    case CustomerApplicationStatus.ActFailed:
                                    case CustomerApplicationStatus.ActCallbackWaiting:
                                        AccountApplication.EBiletSelected = true;
                                        OnPropertyChanged("EBiletSelected");
                                        AccountApplication.TicketStartDate = customerApplication.ActivationDate;
                                        OnPropertyChanged("TicketStartDate");
                                        // e-Bilet links only ETicketApplication; no archive
                                        // application is set for it.
                                        AccountApplication.ETicketApplication.CustomerApplicationId =
                                            customerApplication.Id;
                                        customerApplications.Add(customerApplication);
                                        break;
                                    case CustomerApplicationStatus.DeactWaiting:
                                    case CustomerApplicationStatus.DeactFailed:
                                    case CustomerApplicationStatus.DeactCallbackWaiting:
                                        customerApplications.Add(customerApplication);
                                        break;
                                }
                                break;
                            case ApplicationType.EIrsaliye:
                                switch ((CustomerApplicationStatus)customerApplication.Status)
                                {
                                    case CustomerApplicationStatus.ActWaiting:
                                    case CustomerApplicationStatus.ActFailed:
                                    case CustomerApplicationStatus.ActCallbackWaiting:
                                        AccountApplication.EIrsaliyeSelected = true;
                                        OnPropertyChanged("EIrsaliyeSelected");
                                        AccountApplication.DespatchStartDate = customerApplication.ActivationDate;
                                        OnPropertyChanged("DespatchStartDate");
                                        AccountApplication.DespatchApplication.CustomerApplicationId =
                                            customerApplication.Id;
                                        AccountApplication.DespatchArchiveApplication.CustomerApplicationId =
                                            customerApplication.Id;
                                        customerApplications.Add(customerApplication);
                                        break;
                                    case CustomerApplicationStatus.DeactWaiting:
                                    case CustomerApplicationStatus.DeactFailed:
                                    case CustomerApplicationStatus.DeactCallbackWaiting:
                                        customerApplications.Add(customerApplication);
                                        break;
                                }
                                break;
                            case ApplicationType.ESMM:
                                switch ((CustomerApplicationStatus)customerApplication.Status)
                                {
                                    case CustomerApplicationStatus.ActWaiting:
                                    case CustomerApplicationStatus.ActFailed:
                                    case CustomerApplicationStatus.ActCallbackWaiting:
                                        AccountApplication.ESMMSelected = true;
                                        OnPropertyChanged("ESMMSelected");
                                        AccountApplication.SMMStartDate = customerApplication.ActivationDate;
                                        OnPropertyChanged("SMMStartDate");
                                        AccountApplication.ESMMApplication.CustomerApplicationId =
                                            customerApplication.Id;
                                        AccountApplication.ESMMArchiveApplication.CustomerApplicationId =
                                            customerApplication.Id;
                                        customerApplications.Add(customerApplication);
                                        break;
                                    case CustomerApplicationStatus.DeactWaiting:
                                    case CustomerApplicationStatus.DeactFailed:
                                    case CustomerApplicationStatus.DeactCallbackWaiting:
                                        customerApplications.Add(customerApplication);
                                        break;
                                }
                                break;
                            case ApplicationType.EMM:
                                switch ((CustomerApplicationStatus)customerApplication.Status)
                                {
                                    case CustomerApplicationStatus.ActWaiting:
                                    case CustomerApplicationStatus.ActFailed:
                                    case CustomerApplicationStatus.ActCallbackWaiting:
                                        AccountApplication.EMMSelected = true;
                                        OnPropertyChanged("EMMSelected");
                                        AccountApplication.MMStartDate = customerApplication.ActivationDate;
                                        OnPropertyChanged("MMStartDate");
                                        AccountApplication.EMMApplication.CustomerApplicationId =
                                            customerApplication.Id;
                                        AccountApplication.EMMArchiveApplication.CustomerApplicationId =
                                            customerApplication.Id;
                                        customerApplications.Add(customerApplication);
                                        break;
                                    case CustomerApplicationStatus.DeactWaiting:
                                    case CustomerApplicationStatus.DeactFailed:
                                    case CustomerApplicationStatus.DeactCallbackWaiting:
                                        customerApplications.Add(customerApplication);
                                        break;
                                }

                                break;
                        }
                    }

                    // An empty list, for example when every entry has an unhandled status, keeps
                    // the user on this page. The model's CustomerApplications is not replaced in
                    // that case, so an earlier list remains.
                    if (customerApplications.Count == 0)
                    {
                        MessageBox.Show("Aktivasyon bekleyen e-Dönüşüm ürününüz bulunmamaktadır.");
                        IsWaitingOtp = true;
                    }
                    else
                    {
                        // Storing the list and clearing IsWaitingOtp together is what lets IsValid
                        // pass and the Next command proceed.
                        AccountApplication.CustomerApplications = customerApplications;
                        IsWaitingOtp = false;
                    }

                    #endregion
                }
                else
                {
                    // A null token response keeps the stored credentials but marks the user as
                    // logged out.
                    MessageBox.Show("Otp Şifresi Hatalı");
                    AccountApplication.IsLogin = false;
                    IsWaitingOtp = true;
                }
            }
            catch (NotificationException ex)
            {
                // NotificationException messages are shown as they are, and the credentials are
                // kept, unlike in the general catch below.
                MessageBox.Show(ex.Message);
                AccountApplication.IsLogin = false;
                IsWaitingOtp = true;
            }
            catch (Exception ex)
            {
                // Any other failure, including the service test above, clears the stored user name
                // and password as well as the login flag.
                MessageBox.Show("Hata:"+ex.Message);
                AccountApplication.UserName = string.Empty;
                AccountApplication.Password = string.Empty;
                AccountApplication.IsLogin = false;
                IsWaitingOtp = true;

            }
        }

        /// <summary>
        /// No setup on entering this page; all work happens when TokenCommand runs.
        /// </summary>
        internal override void OnLoad()
        {
        }

        /// <summary>
        /// Stored on the shared model rather than in this class; the setter raises notifications
        /// for several login-related names so bindings on any of them re-read the model.
        /// </summary>
        public Boolean IsWaitingOtp
        {
            get { return AccountApplication.IsWaitingOtp; }
            set
            {
                this.AccountApplication.IsWaitingOtp = value;
                OnPropertyChanged("IsLogin");
                OnPropertyChanged("IsNotLogin");
                OnPropertyChanged("IsWaitingOtp");
                OnPropertyChanged("Token");
                OnPropertyChanged("User");
            }
        }
    }
}
