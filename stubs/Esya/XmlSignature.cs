// Stand-in for the e-signature SDK: XAdES counter-signatures, made with System.Security.Cryptography.Xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Xml;

using tr.gov.tubitak.uekae.esya.api.asn.x509;
using tr.gov.tubitak.uekae.esya.api.common.crypto;
using tr.gov.tubitak.uekae.esya.api.xmlsignature.config;
using tr.gov.tubitak.uekae.esya.api.xmlsignature.model;
using tr.gov.tubitak.uekae.esya.api.xmlsignature.model.keyinfo;
using tr.gov.tubitak.uekae.esya.api.xmlsignature.model.keyinfo.x509;
using tr.gov.tubitak.uekae.esya.api.xmlsignature.model.xades;
using Dsx = System.Security.Cryptography.Xml;

namespace tr.gov.tubitak.uekae.esya.api.xmlsignature.config
{
    /// <summary>Keeps the configuration file's path; the file is not read.</summary>
    public class Config
    {
        /// <summary>
        /// The SDK's Config loads its settings from the file at this path; here the path is only
        /// stored, so a missing or malformed file raises nothing.
        /// </summary>
        public Config(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }
}

namespace tr.gov.tubitak.uekae.esya.api.xmlsignature
{
    public class Context
    {
        public Context(string baseDirectory)
        {
            BaseDirectory = baseDirectory;
        }

        public string BaseDirectory { get; private set; }

        public Config Config { get; set; }

        public XmlDocument Document { get; set; }

        public bool ValidateTimeStamps { get; set; }
    }

    public class SignatureMethod
    {
        /// <summary>
        /// The only signature method offered here, where the SDK's SignatureMethod also names other
        /// algorithms; sign writes this URL into SignatureMethod while the signer decides how the
        /// bytes are actually signed.
        /// </summary>
        public static readonly SignatureMethod RSA_SHA256 = new SignatureMethod(Dsx.SignedXml.XmlDsigRSASHA256Url);

        private SignatureMethod(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }
    }

    public class TransformType
    {
        public static readonly TransformType ENVELOPED = new TransformType(Dsx.SignedXml.XmlDsigEnvelopedSignatureTransformUrl);

        private TransformType(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }
    }

    /// <summary>
    /// A ds:Signature read from a document, or a XAdES counter-signature of one, made by
    /// createCounterSignature and placed in the document by sign.
    /// </summary>
    public class XMLSignature
    {
        private const string CountersignedSignatureType = "http://uri.etsi.org/01903#CountersignedSignature";
        private const string SignedPropertiesType = "http://uri.etsi.org/01903#SignedProperties";

        private readonly XmlElement element;
        private readonly XMLSignature parent;
        private readonly string id;
        private readonly string signedPropertiesId;

        public XMLSignature(XmlElement element, Context context)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            this.element = element;
        }

        private XMLSignature(XMLSignature parent)
        {
            this.parent = parent;
            string suffix = Guid.NewGuid().ToString("N");
            id = "Signature-" + suffix;
            signedPropertiesId = "SignedProperties-" + suffix;
            SignedInfo = new SignedInfo();
            QualifyingProperties = new QualifyingProperties();
        }

        public SignedInfo SignedInfo { get; private set; }

        public KeyInfo KeyInfo { get; private set; }

        public QualifyingProperties QualifyingProperties { get; private set; }

        /// <summary>
        /// A counter-signature of this signature. Reference 0 is this signature's SignatureValue,
        /// which gets an Id when it has none; reference 1 is the counter-signature's own
        /// SignedProperties.
        /// </summary>
        public XMLSignature createCounterSignature()
        {
            XmlElement value = Dsig.Child(element, Dsig.Ns, "SignatureValue");
            if (value == null)
                throw new XmlException("The signature has no SignatureValue.");
            if (value.GetAttribute("Id").Length == 0)
                value.SetAttribute("Id", "SignatureValue-" + Guid.NewGuid().ToString("N"));
            var counterSignature = new XMLSignature(this);
            counterSignature.SignedInfo.References.Add(new Reference("#" + value.GetAttribute("Id"), CountersignedSignatureType));
            counterSignature.SignedInfo.References.Add(new Reference("#" + counterSignature.signedPropertiesId, SignedPropertiesType));
            return counterSignature;
        }

        /// <summary>Adds an X509Data holding the certificate.</summary>
        public void addKeyInfo(ECertificate certificate)
        {
            createOrGetKeyInfo().add(new X509Data(certificate.getBytes()));
        }

        public KeyInfo createOrGetKeyInfo()
        {
            if (KeyInfo == null)
                KeyInfo = new KeyInfo();
            return KeyInfo;
        }

        /// <summary>
        /// Writes the counter-signature into the signed signature's
        /// QualifyingProperties/UnsignedProperties/UnsignedSignatureProperties/CounterSignature and
        /// signs it: SignedInfo in exclusive canonical form, signed by the signer.
        /// </summary>
        public void sign(BaseSigner signer)
        {
            // Unlike the SDK, whose sign also signs a new ordinary signature, sign here works only
            // on a counter-signature from createCounterSignature and throws for any other,
            // including one read from a document.
            if (parent == null)
                throw new InvalidOperationException("Only a counter-signature made by createCounterSignature is signed.");
            XmlElement home = parent.UnsignedSignatureProperties();
            XmlElement signature = Dsig.Add(Dsig.Add(home, Dsig.Name(home, "CounterSignature"), Dsig.XadesNs), "ds:Signature", Dsig.Ns);
            signature.SetAttribute("xmlns:ds", Dsig.Ns);
            signature.SetAttribute("Id", id);
            XmlElement signedInfo = Dsig.Add(signature, "ds:SignedInfo", Dsig.Ns);
            Dsig.Add(signedInfo, "ds:CanonicalizationMethod", Dsig.Ns).SetAttribute("Algorithm", Dsx.SignedXml.XmlDsigExcC14NTransformUrl);
            Dsig.Add(signedInfo, "ds:SignatureMethod", Dsig.Ns).SetAttribute("Algorithm", SignedInfo.SignatureMethod.Url);

            // The digests are computed by SignedXml itself once the whole signature stands in the
            // document, so they match what SignedXml computes when it verifies.
            var probe = new Dsx.SignedXml(signature.OwnerDocument);
            var digestValues = new List<XmlElement>();
            foreach (Reference reference in SignedInfo.References)
            {
                XmlElement referenceElement = Dsig.Add(signedInfo, "ds:Reference", Dsig.Ns);
                referenceElement.SetAttribute("URI", reference.Uri);
                referenceElement.SetAttribute("Type", reference.Type);
                var probeReference = new Dsx.Reference(reference.Uri) { DigestMethod = Dsx.SignedXml.XmlDsigSHA256Url };
                if (reference.Transforms != null)
                {
                    XmlElement transforms = Dsig.Add(referenceElement, "ds:Transforms", Dsig.Ns);
                    foreach (Transform transform in reference.Transforms.Items)
                    {
                        Dsig.Add(transforms, "ds:Transform", Dsig.Ns).SetAttribute("Algorithm", transform.Url);
                        probeReference.AddTransform((Dsx.Transform)CryptoConfig.CreateFromName(transform.Url));
                    }
                }
                Dsig.Add(referenceElement, "ds:DigestMethod", Dsig.Ns).SetAttribute("Algorithm", Dsx.SignedXml.XmlDsigSHA256Url);
                digestValues.Add(Dsig.Add(referenceElement, "ds:DigestValue", Dsig.Ns));
                probe.AddReference(probeReference);
            }
            XmlElement signatureValue = Dsig.Add(signature, "ds:SignatureValue", Dsig.Ns);
            if (KeyInfo != null)
                KeyInfo.writeTo(signature);
            QualifyingProperties.writeTo(signature, signedPropertiesId);

            // Only the reference digests of this throwaway MAC signature are kept.
            using (var mac = new HMACSHA256())
                probe.ComputeSignature(mac);
            for (int i = 0; i < digestValues.Count; i++)
                digestValues[i].InnerText = Convert.ToBase64String(((Dsx.Reference)probe.SignedInfo.References[i]).DigestValue);

            var canonical = new Dsx.XmlDsigExcC14NTransform();
            var signedInfoDocument = new XmlDocument { PreserveWhitespace = true };
            signedInfoDocument.AppendChild(signedInfoDocument.ImportNode(signedInfo, true));
            canonical.LoadInput(signedInfoDocument);
            using (var bytes = new MemoryStream())
            {
                ((Stream)canonical.GetOutput(typeof(Stream))).CopyTo(bytes);
                signatureValue.InnerText = Convert.ToBase64String(signer.sign(bytes.ToArray()));
            }
        }

        /// <summary>
        /// This signature's xades:UnsignedSignatureProperties, made with the elements above it when
        /// missing (QualifyingProperties in a new ds:Object).
        /// </summary>
        private XmlElement UnsignedSignatureProperties()
        {
            XmlElement properties = null;
            foreach (XmlNode node in element.ChildNodes)
                if (properties == null && node is XmlElement && node.LocalName == "Object" && node.NamespaceURI == Dsig.Ns)
                    properties = Dsig.Child((XmlElement)node, Dsig.XadesNs, "QualifyingProperties");
            if (properties == null)
            {
                properties = Dsig.AddQualifyingProperties(element);
            }
            XmlElement unsigned = Dsig.Child(properties, Dsig.XadesNs, "UnsignedProperties")
                ?? Dsig.Add(properties, Dsig.Name(properties, "UnsignedProperties"), Dsig.XadesNs);
            XmlElement signatureProperties = Dsig.Child(unsigned, Dsig.XadesNs, "UnsignedSignatureProperties");
            if (signatureProperties == null)
            {
                // UnsignedSignatureProperties comes before UnsignedDataObjectProperties.
                signatureProperties = Dsig.Add(unsigned, Dsig.Name(unsigned, "UnsignedSignatureProperties"), Dsig.XadesNs);
                unsigned.PrependChild(signatureProperties);
            }
            return signatureProperties;
        }
    }

    /// <summary>Names and element helpers of the XML signature stand-in.</summary>
    internal static class Dsig
    {
        internal const string Ns = Dsx.SignedXml.XmlDsigNamespaceUrl;
        internal const string XadesNs = "http://uri.etsi.org/01903/v1.3.2#";

        /// <summary>Appends a new element, with the text when given, and returns it.</summary>
        internal static XmlElement Add(XmlElement parent, string qualifiedName, string ns, string text = null)
        {
            XmlElement child = parent.OwnerDocument.CreateElement(qualifiedName, ns);
            if (text != null)
                child.InnerText = text;
            parent.AppendChild(child);
            return child;
        }

        /// <summary>
        /// A new ds:Object of the signature holding xades:QualifyingProperties that target it, when
        /// it has an Id.
        /// </summary>
        internal static XmlElement AddQualifyingProperties(XmlElement signature)
        {
            XmlElement properties = Add(Add(signature, Name(signature, "Object"), Ns), "xades:QualifyingProperties", XadesNs);
            properties.SetAttribute("xmlns:xades", XadesNs);
            if (signature.HasAttribute("Id"))
                properties.SetAttribute("Target", "#" + signature.GetAttribute("Id"));
            return properties;
        }

        internal static XmlElement Child(XmlElement parent, string ns, string localName)
        {
            foreach (XmlNode node in parent.ChildNodes)
                if (node is XmlElement && node.LocalName == localName && node.NamespaceURI == ns)
                    return (XmlElement)node;
            return null;
        }

        /// <summary>The local name with the prefix of the given element.</summary>
        internal static string Name(XmlElement sibling, string localName)
        {
            return sibling.Prefix.Length == 0 ? localName : sibling.Prefix + ":" + localName;
        }
    }
}
