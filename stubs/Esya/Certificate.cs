// Stand-in for the e-signature SDK: certificates, read with X509Certificate2.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;

using tr.gov.tubitak.uekae.esya.asn.x509;

namespace tr.gov.tubitak.uekae.esya.api.asn.x509
{
    public class ECertificate
    {
        private const string QcStatementsOid = "1.3.6.1.5.5.7.1.3";

        private readonly X509Certificate2 certificate;

        public ECertificate(byte[] encoded)
        {
            certificate = new X509Certificate2(encoded);
        }

        public CertificateName getSubject()
        {
            return new CertificateName(certificate.SubjectName);
        }

        public DateTime? getNotBefore()
        {
            return certificate.NotBefore;
        }

        public DateTime? getNotAfter()
        {
            return certificate.NotAfter;
        }

        public byte[] getBytes()
        {
            return certificate.RawData;
        }

        public X509Certificate2 asX509Certificate2()
        {
            return certificate;
        }

        /// <summary>True when the certificate carries the qualified-certificate statements extension.</summary>
        public bool isQualifiedCertificate()
        {
            return certificate.Extensions[QcStatementsOid] != null;
        }
    }
}

namespace tr.gov.tubitak.uekae.esya.asn.x509
{
    /// <summary>
    /// A distinguished name. An attribute the name does not carry reads as null.
    /// </summary>
    public class CertificateName
    {
        private readonly X500DistinguishedName name;

        internal CertificateName(X500DistinguishedName name)
        {
            this.name = name;
        }

        public string getSerialNumberAttribute()
        {
            return attribute("2.5.4.5");
        }

        public string getCommonNameAttribute()
        {
            return attribute("2.5.4.3");
        }

        public string stringValue()
        {
            return name.Name;
        }

        private string attribute(string oid)
        {
            // Name ::= SEQUENCE OF SET OF SEQUENCE { type OID, value string }
            foreach (Der.Item set in Der.Read(Der.Read(name.RawData)[0].Value))
                foreach (Der.Item pair in Der.Read(set.Value))
                {
                    List<Der.Item> typeAndValue = Der.Read(pair.Value);
                    if (Der.Oid(typeAndValue[0].Value) == oid)
                        return typeAndValue[1].Tag == Der.BmpString
                            ? Encoding.BigEndianUnicode.GetString(typeAndValue[1].Value)
                            : Encoding.UTF8.GetString(typeAndValue[1].Value);
                }
            return null;
        }
    }

    /// <summary>Reads DER: definite lengths, one level at a time.</summary>
    internal static class Der
    {
        internal const byte BmpString = 0x1E;

        internal struct Item
        {
            internal byte Tag;
            internal byte[] Value;
        }

        internal static List<Item> Read(byte[] data)
        {
            var items = new List<Item>();
            int position = 0;
            while (position < data.Length)
            {
                byte tag = data[position++];
                int length = data[position++];
                if (length > 0x80)
                {
                    int count = length & 0x7F;
                    length = 0;
                    while (count-- > 0)
                        length = (length << 8) | data[position++];
                }
                var value = new byte[length];
                Array.Copy(data, position, value, 0, length);
                position += length;
                items.Add(new Item { Tag = tag, Value = value });
            }
            return items;
        }

        internal static string Oid(byte[] value)
        {
            var text = new StringBuilder().Append(value[0] / 40).Append('.').Append(value[0] % 40);
            long arc = 0;
            for (int i = 1; i < value.Length; i++)
            {
                arc = (arc << 7) | (value[i] & 0x7FL);
                if ((value[i] & 0x80) == 0)
                {
                    text.Append('.').Append(arc);
                    arc = 0;
                }
            }
            return text.ToString();
        }
    }
}
