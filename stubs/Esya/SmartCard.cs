// Stand-in for the e-signature SDK's smart cards: each PKCS#12 file of one folder is a card in its own slot.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using tr.gov.tubitak.uekae.esya.api.asn.x509;
using tr.gov.tubitak.uekae.esya.api.common.crypto;
using tr.gov.tubitak.uekae.esya.api.common.util.bag;
using tr.gov.tubitak.uekae.esya.api.crypto;
using tr.gov.tubitak.uekae.esya.asn.x509;

namespace tr.gov.tubitak.uekae.esya.api.smartcard.pkcs11
{
    public enum CardType
    {
        AEPKEYPER, AKIS, AKIS_KK, ALADDIN, CARDOS, DATAKEY, GEMPLUS, KEYCORP, NCIPHER, SAFESIGN, SEFIROT, TKART, UNKNOWN, UTIMACO
    }

    public interface IBaseSmartCard
    {
        void openSession(long slot);
        void closeSession();
        List<byte[]> getSignatureCertificates();
        /// <summary>Throws when the PIN is wrong.</summary>
        void login(string pin);
        /// <summary>Throws before login.</summary>
        BaseSigner getSigner(ECertificate certificate, string algorithm);
    }

    public class SmartCard
    {
        public SmartCard(CardType cardType)
        {
        }

        public long[] getTokenPresentSlotList()
        {
            return Enumerable.Range(0, CardFolder.Files().Length).Select(slot => (long)slot).ToArray();
        }
    }

    public static class SmartOp
    {
        /// <summary>The card files' names.</summary>
        public static string[] getCardTerminals()
        {
            return CardFolder.Files().Select(Path.GetFileName).ToArray();
        }

        /// <summary>Every file is a card of unknown type.</summary>
        public static Pair<long, CardType> getSlotAndCardType(string terminal)
        {
            int slot = Array.IndexOf(getCardTerminals(), terminal);
            if (slot < 0)
                throw new ArgumentException("No card file named " + terminal + ".", "terminal");
            return new Pair<long, CardType>(slot, CardType.UNKNOWN);
        }
    }

    public class P11SmartCard : IBaseSmartCard
    {
        private const string DataOid = "1.2.840.113549.1.7.1";
        private const string CertBagOid = "1.2.840.113549.1.12.10.1.3";

        private string file;
        private X509Certificate2 loggedIn;

        public P11SmartCard(CardType cardType)
        {
        }

        public void openSession(long slot)
        {
            string[] files = CardFolder.Files();
            if (slot < 0 || slot >= files.Length)
                throw new ArgumentOutOfRangeException("slot", slot, "No card in this slot.");
            file = files[slot];
            loggedIn = null;
        }

        public void closeSession()
        {
            file = null;
            loggedIn = null;
        }

        /// <summary>
        /// The certificates the file holds unencrypted, as a card shows them before login.
        /// </summary>
        public List<byte[]> getSignatureCertificates()
        {
            // PFX ::= SEQUENCE { version, authSafe ContentInfo, macData }; the safe contents and
            // bags are walked down to each certificate bag.
            var certificates = new List<byte[]>();
            byte[] authenticatedSafe = DataContent(Der.Read(Der.Read(File.ReadAllBytes(SessionFile()))[0].Value)[1]);
            foreach (Der.Item contentInfo in Der.Read(authenticatedSafe))
            {
                byte[] safeContents = DataContent(contentInfo);
                if (safeContents == null)
                    continue;
                foreach (Der.Item bag in Der.Read(safeContents))
                {
                    List<Der.Item> bagParts = Der.Read(bag.Value);
                    if (Der.Oid(bagParts[0].Value) != CertBagOid)
                        continue;
                    List<Der.Item> certBag = Der.Read(Der.Read(bagParts[1].Value)[0].Value);
                    certificates.Add(Der.Read(certBag[1].Value)[0].Value);
                }
            }
            return certificates;
        }

        public void login(string pin)
        {
            loggedIn = new X509Certificate2(File.ReadAllBytes(SessionFile()), pin);
        }

        /// <summary>A signer with the card's private key; the certificate is the card's own.</summary>
        public BaseSigner getSigner(ECertificate certificate, string algorithm)
        {
            if (loggedIn == null)
                throw new InvalidOperationException("Log in to the card first.");
            if (algorithm != Algorithms.SIGNATURE_RSA_SHA256)
                throw new NotSupportedException("The card signs with " + Algorithms.SIGNATURE_RSA_SHA256 + " only.");
            return new RsaSigner(loggedIn.GetRSAPrivateKey());
        }

        private string SessionFile()
        {
            if (file == null)
                throw new InvalidOperationException("No session is open.");
            return file;
        }

        /// <summary>The inner sequence's content of a plain data ContentInfo, null for any other type.</summary>
        private static byte[] DataContent(Der.Item contentInfo)
        {
            List<Der.Item> parts = Der.Read(contentInfo.Value);
            if (Der.Oid(parts[0].Value) != DataOid)
                return null;
            return Der.Read(Der.Read(parts[1].Value)[0].Value)[0].Value;
        }
    }

    /// <summary>
    /// The card files: *.p12 and *.pfx in the folder of the appSettings key "SmartCardFolder",
    /// else in the first "stubs/cards" found from the current directory up.
    /// </summary>
    internal static class CardFolder
    {
        internal static string[] Files()
        {
            string folder = ConfigurationManager.AppSettings["SmartCardFolder"];
            for (var directory = new DirectoryInfo(Directory.GetCurrentDirectory()); string.IsNullOrEmpty(folder) && directory != null; directory = directory.Parent)
            {
                string candidate = Path.Combine(directory.FullName, "stubs", "cards");
                if (Directory.Exists(candidate))
                    folder = candidate;
            }
            if (string.IsNullOrEmpty(folder))
                return new string[0];
            return Directory.GetFiles(folder)
                .Where(path => path.EndsWith(".p12", StringComparison.OrdinalIgnoreCase) || path.EndsWith(".pfx", StringComparison.OrdinalIgnoreCase))
                .OrderBy(path => path, StringComparer.Ordinal)
                .ToArray();
        }
    }
}
