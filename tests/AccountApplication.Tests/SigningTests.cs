/*
 * Runs ServiceManager.SignFile with the PKCS#11 sample card through the ESYA smart card library.
 * One test zips a small application document, counter-signs it, reads the zip back and checks the
 * counter-signature with SignedXml, then changes one bit and expects the check to fail. The other
 * test leaves the named mutex "DalsaNor" abandoned, then checks that signing still runs and that
 * the mutex is free afterwards. Each test opens its own card session and logs in before it asks
 * for the signer.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading;
using System.Xml;

using tr.gov.tubitak.uekae.esya.api.asn.x509;
using tr.gov.tubitak.uekae.esya.api.common.crypto;
using tr.gov.tubitak.uekae.esya.api.smartcard.pkcs11;
using Xunit;

namespace AccountApplication.Tests
{
    /// <summary>
    /// Counter-signing an application file with the sample card of stubs/cards (PIN 123456).
    /// </summary>
    public class SigningTests
    {
        /// <summary>
        /// Only the content of ds:SignatureValue matters here, because Verify checks the
        /// counter-signature alone, so the empty SignedInfo is never validated.
        /// </summary>
        private const string Application =
            "<Application xmlns:oa=\"http://www.openapplications.org/oagis/9\"><oa:ApplicationArea><oa:Signature>" +
            "<ds:Signature xmlns:ds=\"http://www.w3.org/2000/09/xmldsig#\"><ds:SignedInfo/><ds:SignatureValue>AAECAwQFBgcICQ==</ds:SignatureValue></ds:Signature>" +
            "</oa:Signature></oa:ApplicationArea></Application>";

        [Fact]
        public void SignFileCounterSignsTheSignatureValueWithTheCardKey()
        {
            IBaseSmartCard card = OpenCard();
            card.login("123456");
            var certificate = new ECertificate(card.getSignatureCertificates()[0]);

            byte[] signed = ServiceManager.SignFile(Zip(Application), "oa:ApplicationArea/oa:Signature", certificate,
                card.getSigner(certificate, Algorithms.SIGNATURE_RSA_SHA256));

            XmlDocument document = Unzip(signed);
            Assert.True(Verify(document, certificate));
            XmlNode signatureValue = document.GetElementsByTagName("ds:SignatureValue")[0];
            byte[] value = Convert.FromBase64String(signatureValue.InnerText);
            // This flips the lowest bit of the first byte in the first ds:SignatureValue. The
            // failed check that follows shows that the counter-signature covers that value.
            value[0] ^= 1;
            signatureValue.InnerText = Convert.ToBase64String(value);
            Assert.False(Verify(document, certificate));
        }

        [Fact]
        public void SignFileTakesOverTheLockOfAHolderThatExitedWithoutReleasing()
        {
            Mutex abandoned = null;
            // The thread takes the named mutex and ends without calling ReleaseMutex, so the next
            // waiter finds the mutex abandoned.
            var holder = new Thread(() => (abandoned = new Mutex(false, "DalsaNor")).WaitOne());
            holder.Start();
            holder.Join();
            IBaseSmartCard card = OpenCard();
            card.login("123456");
            var certificate = new ECertificate(card.getSignatureCertificates()[0]);

            ServiceManager.SignFile(Zip(Application), "oa:ApplicationArea/oa:Signature", certificate,
                card.getSigner(certificate, Algorithms.SIGNATURE_RSA_SHA256));

            bool free = false;
            // The probe runs on its own thread because a mutex is reentrant for its owner: on the
            // test thread, WaitOne would succeed even if SignFile had kept the mutex. Releasing it
            // at once leaves it free for later tests.
            var next = new Thread(() => { var mutex = Mutex.OpenExisting("DalsaNor"); free = mutex.WaitOne(0); if (free) mutex.ReleaseMutex(); });
            next.Start();
            next.Join();
            Assert.True(free);
            // Keeps the first handle alive up to this point, so the named mutex still exists when
            // OpenExisting looks for it.
            GC.KeepAlive(abandoned);
        }

        /// <summary>A session on the sample card, not logged in yet.</summary>
        internal static IBaseSmartCard OpenCard()
        {
            var card = new P11SmartCard(CardType.UNKNOWN);
            card.openSession(new SmartCard(CardType.UNKNOWN).getTokenPresentSlotList()[0]);
            return card;
        }

        private static byte[] Zip(string xml)
        {
            using (var output = new MemoryStream())
            {
                // leaveOpen keeps output usable after the archive closes. ToArray comes after
                // disposal because the archive's central directory is written only then.
                using (var zip = new ZipArchive(output, ZipArchiveMode.Create, true))
                using (Stream entry = zip.CreateEntry("application.xml").Open())
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(xml);
                    entry.Write(bytes, 0, bytes.Length);
                }
                return output.ToArray();
            }
        }

        private static XmlDocument Unzip(byte[] zip)
        {
            using (var archive = new ZipArchive(new MemoryStream(zip)))
            using (Stream entry = archive.GetEntry("application.xml").Open())
            {
                var document = new XmlDocument { PreserveWhitespace = true };
                document.Load(entry);
                return document;
            }
        }

        /// <summary>Checks the counter-signature's ds:Signature against the certificate's key.</summary>
        private static bool Verify(XmlDocument document, ECertificate certificate)
        {
            var signedXml = new SignedXml(document);
            signedXml.LoadXml((XmlElement)document.GetElementsByTagName("CounterSignature", "http://uri.etsi.org/01903/v1.3.2#")[0].FirstChild);
            // With verifySignatureOnly set to true, the check uses the certificate's key and does
            // not build or check its chain.
            return signedXml.CheckSignature(certificate.asX509Certificate2(), true);
        }
    }
}
