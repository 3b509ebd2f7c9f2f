// Stand-in for the e-signature SDK: the parts of an XML signature, written out by XMLSignature.sign.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml;

using tr.gov.tubitak.uekae.esya.api.xmlsignature;

namespace tr.gov.tubitak.uekae.esya.api.xmlsignature.model
{
    public class SignedInfo
    {
        internal SignedInfo()
        {
            SignatureMethod = SignatureMethod.RSA_SHA256;
            References = new List<Reference>();
        }

        public SignatureMethod SignatureMethod { get; set; }

        internal List<Reference> References { get; private set; }

        public Reference getReference(int index)
        {
            return References[index];
        }
    }

    public class Reference
    {
        internal Reference(string uri, string type)
        {
            Uri = uri;
            Type = type;
        }

        internal string Uri { get; private set; }

        internal string Type { get; private set; }

        internal Transforms Transforms { get; private set; }

        public void setTransforms(Transforms transforms)
        {
            Transforms = transforms;
        }
    }

    public class Transforms
    {
        public Transforms(Context context)
        {
            Items = new List<Transform>();
        }

        internal List<Transform> Items { get; private set; }

        public void addTransform(Transform transform)
        {
            Items.Add(transform);
        }
    }

    public class Transform
    {
        public Transform(Context context, string url)
        {
            Url = url;
        }

        internal string Url { get; private set; }
    }
}

namespace tr.gov.tubitak.uekae.esya.api.xmlsignature.model.keyinfo
{
    public class KeyInfo
    {
        private readonly List<KeyInfoElement> elements = new List<KeyInfoElement>();

        internal KeyInfo()
        {
        }

        public int ElementCount
        {
            get { return elements.Count; }
        }

        public KeyInfoElement get(int index)
        {
            return elements[index];
        }

        public void add(KeyInfoElement element)
        {
            elements.Add(element);
        }

        internal void writeTo(XmlElement signature)
        {
            XmlElement keyInfo = Dsig.Add(signature, "ds:KeyInfo", Dsig.Ns);
            foreach (KeyInfoElement element in elements)
                element.writeTo(keyInfo);
        }
    }

    public abstract class KeyInfoElement
    {
        internal abstract void writeTo(XmlElement keyInfo);
    }

    /// <summary>An RSA public key.</summary>
    public class KeyValue : KeyInfoElement
    {
        private readonly RSAParameters key;

        public KeyValue(Context context, AsymmetricAlgorithm key)
        {
            // The cast throws for any key that is not RSA; the library takes other key types as
            // well.
            this.key = ((RSA)key).ExportParameters(false);
        }

        internal override void writeTo(XmlElement keyInfo)
        {
            XmlElement rsaKeyValue = Dsig.Add(Dsig.Add(keyInfo, "ds:KeyValue", Dsig.Ns), "ds:RSAKeyValue", Dsig.Ns);
            Dsig.Add(rsaKeyValue, "ds:Modulus", Dsig.Ns, Convert.ToBase64String(key.Modulus));
            Dsig.Add(rsaKeyValue, "ds:Exponent", Dsig.Ns, Convert.ToBase64String(key.Exponent));
        }
    }
}

namespace tr.gov.tubitak.uekae.esya.api.xmlsignature.model.keyinfo.x509
{
    /// <summary>A certificate, then the subject names added to it.</summary>
    public class X509Data : KeyInfoElement
    {
        private readonly byte[] certificate;
        private readonly List<X509SubjectName> subjectNames = new List<X509SubjectName>();

        internal X509Data(byte[] certificate)
        {
            this.certificate = certificate;
        }

        public void add(X509SubjectName subjectName)
        {
            subjectNames.Add(subjectName);
        }

        internal override void writeTo(XmlElement keyInfo)
        {
            XmlElement data = Dsig.Add(keyInfo, "ds:X509Data", Dsig.Ns);
            Dsig.Add(data, "ds:X509Certificate", Dsig.Ns, Convert.ToBase64String(certificate));
            foreach (X509SubjectName subjectName in subjectNames)
                Dsig.Add(data, "ds:X509SubjectName", Dsig.Ns, subjectName.Name);
        }
    }

    public class X509SubjectName
    {
        public X509SubjectName(Context context, string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }
    }
}

namespace tr.gov.tubitak.uekae.esya.api.xmlsignature.model.xades
{
    public class QualifyingProperties
    {
        internal QualifyingProperties()
        {
            SignedSignatureProperties = new SignedSignatureProperties();
        }

        public SignedSignatureProperties SignedSignatureProperties { get; private set; }

        /// <summary>Writes the ds:Object holding these properties; the SignedProperties get the given Id.</summary>
        internal void writeTo(XmlElement signature, string signedPropertiesId)
        {
            XmlElement properties = Dsig.AddQualifyingProperties(signature);
            XmlElement signedProperties = Dsig.Add(properties, "xades:SignedProperties", Dsig.XadesNs);
            signedProperties.SetAttribute("Id", signedPropertiesId);
            XmlElement signatureProperties = Dsig.Add(signedProperties, "xades:SignedSignatureProperties", Dsig.XadesNs);
            if (SignedSignatureProperties.SigningTime.HasValue)
                Dsig.Add(signatureProperties, "xades:SigningTime", Dsig.XadesNs,
                    XmlConvert.ToString(SignedSignatureProperties.SigningTime.Value, XmlDateTimeSerializationMode.Local));
            if (SignedSignatureProperties.SignerRole != null)
            {
                XmlElement roles = Dsig.Add(Dsig.Add(signatureProperties, "xades:SignerRole", Dsig.XadesNs), "xades:ClaimedRoles", Dsig.XadesNs);
                foreach (ClaimedRole role in SignedSignatureProperties.SignerRole.Roles)
                    Dsig.Add(roles, "xades:ClaimedRole", Dsig.XadesNs, role.Role);
            }
        }
    }

    public class SignedSignatureProperties
    {
        internal SignedSignatureProperties()
        {
        }

        public DateTime? SigningTime { get; set; }

        public SignerRole SignerRole { get; set; }
    }

    public class SignerRole
    {
        public SignerRole(Context context, ClaimedRole[] roles)
        {
            Roles = roles;
        }

        internal ClaimedRole[] Roles { get; private set; }
    }

    public class ClaimedRole
    {
        public ClaimedRole(Context context, string role)
        {
            Role = role;
        }

        internal string Role { get; private set; }
    }
}
