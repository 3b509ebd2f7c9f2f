/*
 * Bundles one certificate with the smart card and signer it came from, so a list of them can fill
 * a ComboBox and the chosen item carries everything needed to sign. Each property setter stores a
 * new value only when it differs by != and then raises PropertyChanged. ToString builds the text
 * shown for the item.
 */
using tr.gov.tubitak.uekae.esya.api.asn.x509;
using tr.gov.tubitak.uekae.esya.api.common.crypto;
using tr.gov.tubitak.uekae.esya.api.smartcard.pkcs11;

namespace AccountApplication.Model
{
    public class ComboboxCertificate
    {
        #region Öz nitellikler
        private ECertificate cer;
        /// <summary>
        /// Sertifika.
        /// </summary>
        public ECertificate Cer
        {
            get { return cer; }
            set
            {
                if (cer != value)
                {
                    cer = value;
                    this.NotifyPropertyChanged("Cer");
                }
            }
        }

        private IBaseSmartCard card;
        /// <summary>
        /// Kart.
        /// </summary>
        public IBaseSmartCard Card
        {
            get { return card; }
            set
            {
                if (card != value)
                {
                    card = value;
                    this.NotifyPropertyChanged("Card");
                }
            }
        }

        private BaseSigner signer;
        /// <summary>
        /// Signature Provider.
        /// </summary>
        internal BaseSigner Signer
        {
            get { return signer; }
            set
            {
                if (signer != value)
                {
                    signer = value;
                    this.NotifyPropertyChanged("Signer");
                }
            }
        }
        #endregion

        /// <summary>
        /// Composite stringler döndürür.
        /// </summary>
        /// <returns>Ekranda gösterilmek üzere kullanılan string.</returns>
        public override string ToString()
        {
            string _gosterilecek_ad = string.Empty;
            // Requires Cer to be set. Qualified certificates get the "Nitelikli Elektronik
            // Sertifika" label and all others the "Mali Mühür" label. For example, a qualified
            // certificate whose subject common name is X shows as "Nitelikli Elektronik Sertifika
            // - X".
            if (this.cer.isQualifiedCertificate())
                _gosterilecek_ad = "Nitelikli Elektronik Sertifika - ";
            else
                _gosterilecek_ad = "Mali Mühür Sertifika - ";

            _gosterilecek_ad += this.Cer.getSubject().getCommonNameAttribute();

            return _gosterilecek_ad;
        }

        public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void NotifyPropertyChanged(params string[] propertyNames)
        {
            if (this.PropertyChanged != null)
            {
                foreach (string item in propertyNames)
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(item));

                // After the named properties, HasError is always raised too, so bindings to it
                // refresh on every change. Nothing is raised when no handler is subscribed.
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("HasError"));
            }
        }
    }
}
