/*
 * Drives the wizard page where the user picks a smart-card type, lists the signing certificates on
 * the attached tokens, logs in with a PIN and checks the certificate against the customer fetched
 * from the management service. Almost all state lives in the shared AccountApplicationStartModel,
 * so choices and results made here are read by later wizard pages. Load should run before Login,
 * because Login reads the customer and customer setting that Load stores. GetCertificates must
 * also run before Login so that a certificate with an open card session can be selected. IsValid
 * lets the wizard advance only after a matching login, and it copies the identifier and the parts
 * of the name into the customer models.
 */
using AccountApplication.Command;
using AccountApplication.Model;
using System;
using tr.gov.tubitak.uekae.esya.api.smartcard.pkcs11;
using tr.gov.tubitak.uekae.esya.asn.x509;
using tr.gov.tubitak.uekae.esya.api.asn.x509;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using tr.gov.tubitak.uekae.esya.api.common.crypto;
using tr.gov.tubitak.uekae.esya.api.common.util;
using tr.gov.tubitak.uekae.esya.api.common.util.bag;
using System.Windows;
using Newtonsoft.Json;

namespace AccountApplication.Start.ViewModel
{
    public class CertificatePageViewModel : StartWizardPageViewModelBase
    {
        ICommand _loadCommand;

        /// <summary>
        /// Text shown after a login attempt: either a success note or the details of an identifier
        /// mismatch.
        /// </summary>
        string message;

        /// <summary>
        /// Validity range of the logged-in certificate, formatted "dd.MM.yyyy - dd.MM.yyyy". It is
        /// set only on a matching login.
        /// </summary>
        string expireDate;

        private ICommand _loginCommand;

        public CertificatePageViewModel(AccountApplicationStartModel accountApplicationModel)
           : base(accountApplicationModel)
        {
            // The license is read from lisans.xml in the folder of the application's resource
            // assembly. Any failure only shows a message, and the page is still built.
            try
            {
                LicenseUtil.setLicenseXml(System.IO.File.OpenRead(string.Format("{0}\\{1}", System.IO.Path.GetDirectoryName(Application.ResourceAssembly.Location), "lisans.xml")));
            }
            catch (Exception)
            {
                MessageBox.Show("Lisans dosyası bulunmadı.");
            }

            // Holds every card whose session GetCertificates opened, so CloseCertficates can close
            // them before the next scan.
            CardList = new List<IBaseSmartCard>();

            // Stays disabled until a scan finds at least one certificate.
            IsCertificateComboboxEnabled = false;

            // Card type names offered in the selector. A name without a matching case in
            // GetCardType maps to CardType.UNKNOWN.
            Settings.Add("AKIS");
            Settings.Add("AKIS_KK");
            Settings.Add("ALADDIN");
            Settings.Add("CARDOS");
            Settings.Add("DATAKEY");
            Settings.Add("GEMPLUS");
            Settings.Add("KEYCORP");
            Settings.Add("NCIPHER");
            Settings.Add("SAFESIGN");
            Settings.Add("SEFIROT");
            Settings.Add("TKART");
            Settings.Add("UTIMACO");
            Settings.Add("UNKNOWN");

            // This writes through to AccountApplication.CardType, so the default overwrites any
            // card type already stored in the shared model.
            SelectedSetting = "AKIS";
        }

        private ObservableCollection<string> settings = new ObservableCollection<string>();

        private ObservableCollection<ComboboxCertificate> certificates = new ObservableCollection<ComboboxCertificate>();

        /// <summary>
        /// Backing store for IsCertificateComboboxEnabled.
        /// </summary>
        private bool isCertificateComboboxEnabled { get; set; }

        public override string DisplayName { get { return "Sertifika Bilgileri"; } }

        /// <summary>
        /// Requires a selected certificate and a set IsLoginCertificate flag. Login sets that flag
        /// true only when the certificate's serial number equals the customer's identifier.
        /// </summary>
        internal override bool IsValid()
        {
            if (!IsCertificateSelected) return false;
            if (!IsLoginCertificate) return false;

            // The serial number attribute of the certificate subject becomes the application
            // identifier, and its length decides how the common name is stored.
            AccountApplication.Identifier = AccountApplication.SelectedCetrificate.Cer.getSubject().getSerialNumberAttribute();
            string name = AccountApplication.SelectedCetrificate.Cer.getSubject().getCommonNameAttribute();
            // Double spaces are collapsed once and the ends are trimmed, so that Split(' ') below
            // yields one word per element for a normally spaced name.
            name = name.Replace("  ", " ").Trim();
            // A 10-character identifier sets the company and customer type to 0 and stores the
            // whole common name as the name in all three models.
            if (AccountApplication.Identifier.Length == 10)
            {
                AccountApplication.CompanyType = 0;
                AccountApplication.CustomerWithDetail.CustomerType = 0;
                AccountApplication.EFaturaCustomerDetail.Name = name;
                AccountApplication.CustomerWithDetail.Name = name;
                AccountApplication.Name = name;
            }
            else
            {
                // Any other length sets type 1 and splits the common name into words; the first
                // word is always the name.
                AccountApplication.CompanyType = 1;
                AccountApplication.CustomerWithDetail.CustomerType = 1;
                string[] splitted = name.Split(' ');
                AccountApplication.EFaturaCustomerDetail.Name = splitted[0];
                AccountApplication.CustomerWithDetail.Name = splitted[0];
                AccountApplication.Name = splitted[0];
                // Three words fill name, middle name and surname in all three models; for example,
                // "X Y Z" gives name X, middle name Y and surname Z.
                if (splitted.Length == 3)
                {
                    AccountApplication.EFaturaCustomerDetail.MiddleName = splitted[1];
                    AccountApplication.EFaturaCustomerDetail.Surname = splitted[2];
                    AccountApplication.MiddleName = splitted[1];
                    AccountApplication.Surname = splitted[2];
                    AccountApplication.CustomerWithDetail.MiddleName = splitted[1];
                    AccountApplication.CustomerWithDetail.Surname = splitted[2];
                }
                else if (splitted.Length == 2)
                {
                    // Two words: the second becomes the surname, and the middle name is left as it
                    // was.
                    AccountApplication.Surname = splitted[1];
                    AccountApplication.EFaturaCustomerDetail.Surname = splitted[1];
                    AccountApplication.CustomerWithDetail.Surname = splitted[1];
                }
                else
                {
                    // One word, or four or more: the last word is the surname, and any words
                    // between the first and last are dropped. For example, "W X Y Z" gives name W
                    // and surname Z, and a single word is both name and surname.
                    AccountApplication.Surname = splitted[splitted.Length - 1];
                    AccountApplication.EFaturaCustomerDetail.Surname = splitted[splitted.Length - 1];
                    AccountApplication.CustomerWithDetail.Surname = splitted[splitted.Length - 1];
                }
            }
            return true;
        }

        public ICommand LoadCommand
        {
            get
            {
                // While the field is null, each read builds a new RelayCommand that only passes
                // its parameter on to Load.
                return _loadCommand ??
                    new RelayCommand<object>((param) =>
                    {
                        Load(param);
                    });
            }
        }

        /// <summary>
        /// E-defter müşteri bilgileri için müşteri bilgileri arayüze gönderilir. Eğer müşteri bilgileri var ise bu adıma geldiğimizde müşteri bilgileri gösterilir.
        /// </summary>
        public void Load(object param)
        {
            // Fetches the customer for the current token and replaces the shared
            // CustomerWithDetail. CustomerType must have a value, since Nullable.Value throws on
            // null and that exception leaves this method.
            string customerValue = Services.ManagementService.Get("v1/approve/getcustomer", AccountApplication.Token);
            CustomerWithDetailsModel customer = JsonConvert.DeserializeObject<CustomerWithDetailsModel>(customerValue);
            AccountApplication.CustomerWithDetail = customer;
            AccountApplication.CompanyType = customer.CustomerType.Value;
            OnPropertyChanged("CompanyType");
            OnPropertyChanged("Customer");
            // Errors while fetching the setting are swallowed, and an empty response keeps the
            // earlier CustomerSetting. Login later reads CustomerSetting.Id to choose between
            // updating and adding.
            customerValue = null;
            try
            {
                customerValue = Services.ManagementService.Get("v1/approve/getcustomersetting", AccountApplication.Token);
                if (!string.IsNullOrEmpty(customerValue))
                {
                    AccountApplication.CustomerSetting = JsonConvert.DeserializeObject<CustomerSettingModel>(customerValue);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Bound text that raises its own change notification when set.
        /// </summary>
        public string Message { get { return message; } set { message = value; OnPropertyChanged("Message"); } }

        public string ExpireDate { get { return expireDate; } set { expireDate = value; OnPropertyChanged("ExpireDate"); } }

        /// <summary>
        /// Wraps the shared flag. The setter raises both notifications so that views bound to
        /// either form refresh.
        /// </summary>
        public bool IsLoginCertificate { get { return AccountApplication.IsLoginCertificate; } set { AccountApplication.IsLoginCertificate = value; OnPropertyChanged("IsLoginCertificate"); OnPropertyChanged("IsNotLoginCertificate"); } }

        public bool IsNotLoginCertificate { get { return !AccountApplication.IsLoginCertificate; } }

        public ICommand LoginCommand
        {
            get
            {
                return _loginCommand ??
                    new RelayCommand<object>((param) =>
                    {
                        Login(param);
                    });
            }
        }

        /// <summary>
        /// Expects the PasswordBox holding the PIN as the command parameter. The card login comes
        /// first. Any exception that is not caught inside, from the login or from the later steps,
        /// lands in the final catch, which reports a wrong PIN and clears IsLoginCertificate.
        /// </summary>
        public async void Login(object parameter)
        {
            string pinInformation = (parameter as PasswordBox).Password;
            try
            {
                SelectedCetrificate.Card.login(pinInformation);
                DateTime notAfterValue = SelectedCetrificate.Cer.getNotAfter().Value;
                DateTime notBeforeValue = SelectedCetrificate.Cer.getNotBefore().Value;
                // The certificate is stored as the Base64 of its bytes and is sent with the
                // customer setting below.
                AccountApplication.Certificate = Convert.ToBase64String(SelectedCetrificate.Cer.getBytes());
                // Failures while saving the setting are only shown to the user; the login
                // continues to the signer and the identifier check below.
                try
                {
                    string customerSettingResult;
                    // A nonzero Id means the setting already exists and is updated; otherwise it
                    // is created for the customer's UniqueId. In both cases the server's reply
                    // replaces the local setting.
                    if (AccountApplication.CustomerSetting.Id != 0)
                    {
                        AccountApplication.CustomerSetting.Certificate = AccountApplication.Certificate;
                        customerSettingResult = Services.ManagementService.Post("v1/approve/updatecustomersetting", JsonConvert.SerializeObject(AccountApplication.CustomerSetting), AccountApplication.Token);
                        AccountApplication.CustomerSetting = JsonConvert.DeserializeObject<CustomerSettingModel>(customerSettingResult);
                    }
                    else
                    {
                        AccountApplication.CustomerSetting.CustomerId = AccountApplication.CustomerWithDetail.UniqueId;
                        AccountApplication.CustomerSetting.Certificate = AccountApplication.Certificate;
                        customerSettingResult = Services.ManagementService.Post("v1/approve/addcustomersetting", JsonConvert.SerializeObject(AccountApplication.CustomerSetting), AccountApplication.Token);
                        AccountApplication.CustomerSetting = JsonConvert.DeserializeObject<CustomerSettingModel>(customerSettingResult);
                    }
                }
                catch (System.Net.WebException webex)
                {
                    // The body and correlation id are read from the error response so the user can
                    // quote them. A WebException with no response, such as a connection failure,
                    // shows its own message.
                    if (webex.Response == null)
                        MessageBox.Show("Hata: " + webex.Message);
                    else
                    using (var httpResponse = (System.Net.HttpWebResponse)webex.Response)
                    {
                        using (var data = httpResponse.GetResponseStream())
                        using (var reader = new System.IO.StreamReader(data))
                        {
                            string responsemessage = reader.ReadToEnd();
                            MessageBox.Show(responsemessage + " \r\nHataId: " + httpResponse.Headers["X-Correlation-Id"]);
                        }
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show("Hata: " + exc.Message);
                }
                // The signer uses RSA with SHA-256 for the selected certificate on the logged-in
                // card.
                SelectedCetrificate.Signer = SelectedCetrificate.Card.getSigner(SelectedCetrificate.Cer, Algorithms.SIGNATURE_RSA_SHA256);
                AccountApplication.Identifier = AccountApplication.SelectedCetrificate.Cer.getSubject().getSerialNumberAttribute();
                OnPropertyChanged("Identifier");
                // The page becomes valid only when the serial number on the certificate equals the
                // customer's identifier. A mismatch clears an earlier successful login.
                if (AccountApplication.CustomerWithDetail.Identifier != AccountApplication.Identifier)
                {
                    IsLoginCertificate = false;
                    Message = "Mali mühürün " + AccountApplication.Identifier + " - " + AccountApplication.SelectedCetrificate.Cer.getSubject().getCommonNameAttribute() + " VKN/TCKN'si " + AccountApplication.CustomerWithDetail.Identifier + " - " + AccountApplication.CustomerWithDetail.Name + " ile uyuşmuyor.";
                }
                else
                {
                    Message = "Karta Giriş Başarılı";
                    // The display uses dd.MM.yyyy, and the stored begin and end dates keep only
                    // the calendar day, dropping the time.
                    ExpireDate = notBeforeValue.ToString("dd.MM.yyyy") + " - " + notAfterValue.ToString("dd.MM.yyyy");
                    AccountApplication.CertificateBeginDate = new DateTime(notBeforeValue.Year, notBeforeValue.Month, notBeforeValue.Day);
                    AccountApplication.CertificateEndDate = new DateTime(notAfterValue.Year, notAfterValue.Month, notAfterValue.Day);
                    IsLoginCertificate = true;
                }
                // Aliases are fetched only when e-Fatura was chosen, and they are fetched even
                // when the identifier did not match.
                if (AccountApplication.EFaturaSelected)
                {
                    AccountApplication.Aliases = ServiceManager.GetAliases("jwt", AccountApplication.Token, AccountApplication.Identifier);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("Hatalı PIN: Hata:" + exc.Message);
                IsLoginCertificate = false;
            }
        }

        /// <summary>
        /// Backs the combo box's enabled state and raises a notification on every set.
        /// </summary>
        public bool IsCertificateComboboxEnabled { get { return isCertificateComboboxEnabled; } set { isCertificateComboboxEnabled = value; OnPropertyChanged("IsCertificateComboboxEnabled"); } }

        private ICommand _getCertificatesCommand;

        public ICommand GetCertificatesCommand
        {
            get
            {
                return _getCertificatesCommand ??
                   new RelayCommand(() =>
                   {
                       GetCertificates();
                   });
            }
        }

        /// <summary>
        /// Closes earlier sessions, then opens a session on each token and adds each of its
        /// signature certificates, paired with its card, to Certificates. A scan error shows a
        /// message and keeps whatever had been collected before it.
        /// </summary>
        public void GetCertificates()
        {
            try
            {
                CloseCertficates();

                String[] terminals = SmartOp.getCardTerminals();

                IBaseSmartCard card = null;

                // "Tümü" scans every reader and asks the library for each reader's slot and card
                // type. Any other choice uses that single card type and its slots that hold a
                // token.
                if (SelectedSetting == "Tümü")
                {
                    if (terminals.Length == 0)
                    {
                        MessageBox.Show("Bilgisayara takılı usb cihaz bulunamadı.");
                        return;
                    }
                    foreach (String terminal in terminals)
                    {
                        Pair<long, CardType> slotCardType = SmartOp.getSlotAndCardType(terminal);
                        // getmObj2 supplies the card type and getmObj1 the slot, as the
                        // constructor and openSession calls show.
                        card = new P11SmartCard(slotCardType.getmObj2());
                        card.openSession(slotCardType.getmObj1());
                        // The card is recorded before its certificates are read, so its session is
                        // closed on the next scan even if reading fails.
                        CardList.Add(card);

                        foreach (byte[] signatureCertificate in card.getSignatureCertificates())
                        {
                            ECertificate certificate = new ECertificate(signatureCertificate);
                            Certificates.Add(new ComboboxCertificate() { Cer = certificate, Card = card });
                        }
                    }
                }
                else
                {
                    long[] slots = new SmartCard(GetCardType()).getTokenPresentSlotList();
                    if (slots.Length == 0)
                    {
                        MessageBox.Show("Bilgisayara takılı usb cihaz bulunamadı.");
                        return;
                    }
                    foreach (long slot in slots)
                    {
                        card = new P11SmartCard(GetCardType());
                        card.openSession(slot);
                        CardList.Add(card);

                        foreach (byte[] signatureCertificate in card.getSignatureCertificates())
                        {
                            ECertificate certificate = new ECertificate(signatureCertificate);
                            Certificates.Add(new ComboboxCertificate() { Cer = certificate, Card = card });
                        }
                    }
                }

                // The combo box is enabled only when the scan found certificates. An empty result
                // shows a message and keeps it disabled.
                if (Certificates.Count > 0)
                    IsCertificateComboboxEnabled = true;
                else
                {
                    MessageBox.Show("Bilgisayara takılı usb içinde sertifika bulunamadı.");
                    IsCertificateComboboxEnabled = false;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("Hata oluştu: " + exc.Message);
            }
        }

        /// <summary>
        /// Maps the selector text to the library enum. Names without a case fall back to UNKNOWN.
        /// </summary>
        private CardType GetCardType()
        {
            switch (SelectedSetting)
            {
                case "AEPKEYPER":
                    return CardType.AEPKEYPER;
                case "AKIS":
                    return CardType.AKIS;
                case "AKIS_KK":
                    return CardType.AKIS_KK;
                case "ALADDIN":
                    return CardType.ALADDIN;
                case "CARDOS":
                    return CardType.CARDOS;
                case "DATAKEY":
                    return CardType.DATAKEY;
                case "GEMPLUS":
                    return CardType.GEMPLUS;
                case "KEYCORP":
                    return CardType.KEYCORP;
                case "NCIPHER":
                    return CardType.NCIPHER;
                case "SAFESIGN":
                    return CardType.SAFESIGN;
                case "SEFIROT":
                    return CardType.SEFIROT;
                case "TKART":
                    return CardType.TKART;
                case "UNKNOWN":
                    return CardType.UNKNOWN;
                case "UTIMACO":
                    return CardType.UTIMACO;
                default:
                    return CardType.UNKNOWN;
            }
        }

        /// <summary>
        /// Clears the certificate list, closes every open card session and replaces the selection
        /// with a new, empty ComboboxCertificate rather than null.
        /// </summary>
        private void CloseCertficates()
        {
            certificates.Clear();
            foreach (IBaseSmartCard card in CardList)
                card.closeSession();
            CardList.Clear();

            SelectedCetrificate = new ComboboxCertificate();
        }

        /// <summary>
        /// True only when the selection holds a certificate, so a placeholder without Cer counts as
        /// not selected.
        /// </summary>
        public bool IsCertificateSelected { get { return SelectedCetrificate != null && SelectedCetrificate.Cer != null; } }

        public bool IsLogin { get { return AccountApplication.IsLogin; } set { AccountApplication.IsLogin = value; OnPropertyChanged("IsLogin"); OnPropertyChanged("IsNotLogin"); } }

        public bool IsNotLogin { get { return !AccountApplication.IsLogin; } }

        internal override void OnLoad()
        {
        }

        public ObservableCollection<string> Settings { get { return settings; } set { settings = value; } }

        /// <summary>
        /// The chosen card type is kept in the shared model as AccountApplication.CardType.
        /// </summary>
        public string SelectedSetting { get { return AccountApplication.CardType; } set { AccountApplication.CardType = value; OnPropertyChanged("SelectedSetting"); } }

        public ObservableCollection<ComboboxCertificate> Certificates { get { return certificates; } set { certificates = value; } }

        /// <summary>
        /// Stored in the shared model. The setter also raises IsCertificateSelected so that
        /// controls bound to it re-evaluate.
        /// </summary>
        public ComboboxCertificate SelectedCetrificate { get { return AccountApplication.SelectedCetrificate; } set { AccountApplication.SelectedCetrificate = value; OnPropertyChanged("SelectedCetrificate"); OnPropertyChanged("IsCertificateSelected"); } }

        /// <summary>
        /// Cards with open sessions from the latest scan, kept so they can be closed.
        /// </summary>
        public List<IBaseSmartCard> CardList { get; set; }
    }
}
