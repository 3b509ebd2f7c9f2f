/*
 * Adds a counter signature to the first ds:Signature element of an XML document. CreateSign loads
 * a Config and a Context from fixed paths on the C: drive, binds the document to the context,
 * wraps the existing signature in an XMLSignature and asks it for a counter signature. It then
 * sets RSA-SHA256, the certificate key info, the subject name, the public key, a claimed signer
 * role and the signing time, and attaches an enveloped transform. Signing with the caller's
 * BaseSigner comes last.
 */
using System;
using System.Xml;

using tr.gov.tubitak.uekae.esya.api.asn.x509;
using tr.gov.tubitak.uekae.esya.api.common.crypto;
using tr.gov.tubitak.uekae.esya.api.crypto;
using tr.gov.tubitak.uekae.esya.api.xmlsignature;
using tr.gov.tubitak.uekae.esya.api.xmlsignature.config;
using tr.gov.tubitak.uekae.esya.api.xmlsignature.model;
using tr.gov.tubitak.uekae.esya.api.xmlsignature.model.keyinfo;
using tr.gov.tubitak.uekae.esya.api.xmlsignature.model.keyinfo.x509;
using tr.gov.tubitak.uekae.esya.api.xmlsignature.model.xades;

namespace AccountApplication.Manager
{
    internal class CounterSigner : IDisposable
    {
        internal CounterSigner()
        {
            SignatureValue = string.Empty;
        }

        internal string SignatureValue { get; set; }
        public XmlDocument CreateSign(XmlDocument doc, string contentName, ECertificate cert, BaseSigner baseSigner)
        {
            String xsDosyasi = "C:\\Ralrovan_e-Sirket\\Config\\xmlsignature-config.xml";
            String srmDosyalarininKokDizini = "C:\\Ralrovan_e-Sirket\\Config";
            Config config = new Config(xsDosyasi);
            // Xmlsignature Context nesnesi yaratılıyor.
            Context context = new Context(srmDosyalarininKokDizini)
            {
                Config = config
            };
            //Document nesnesi context e set edilir.
            context.Document = doc;
            // Timestamp checking is switched off for this context, so the existing signature is
            // read without validating its timestamps.
            context.ValidateTimeStamps = false;

            XMLSignature signature = readSignature(doc, context).createCounterSignature();
            Transforms transforms = new Transforms(context);
            transforms.addTransform(new Transform(context, TransformType.ENVELOPED.Url));
            signature.SignedInfo.SignatureMethod = SignatureMethod.RSA_SHA256;
            signature.addKeyInfo(cert);
            KeyInfo keyInfo = signature.createOrGetKeyInfo();
            // Only the first KeyInfo element that passes the type check receives the certificate
            // subject name; break ends the scan there.
            for (int i = 0, n = keyInfo.ElementCount; i < n; i++)
            {
                KeyInfoElement item = keyInfo.get(i);
                if (item.GetType().IsAssignableFrom(typeof(X509Data)))
                {
                    X509Data data = (X509Data)item;
                    X509SubjectName subject = new X509SubjectName(context, cert.getSubject().stringValue());
                    data.add(subject);
                    break;
                }
            }

            SignerRole role = new SignerRole(context, new ClaimedRole[] { new ClaimedRole(context, "Supplier") });
            signature.QualifyingProperties.SignedSignatureProperties.SignerRole = role;
            signature.KeyInfo.add(new KeyValue(context, cert.asX509Certificate2().PublicKey.Key));
            signature.QualifyingProperties.SignedSignatureProperties.SigningTime = DateTime.Now;
            /* uyum ile ilgili degisiklikler icin bu satiri ekledik */
            signature.SignedInfo.getReference(1).setTransforms(transforms);
            // Signing comes last because the signature value is computed over the SignedInfo and
            // signed properties set above, so a change made after this call is not covered.
            signature.sign(baseSigner);
            return doc;
        }

        private XMLSignature readSignature(XmlDocument aDocument, Context aContext)
        {
            // GetElementsByTagName matches the qualified name, so only an element written with the
            // ds prefix is found, and only the first match in document order is used.
            XmlElement aSignatureElement = (XmlElement)aDocument.GetElementsByTagName("ds:Signature").Item(0);
            return new XMLSignature(aSignatureElement, aContext);
        }

        public void Dispose()
        {
        }
    }
}
