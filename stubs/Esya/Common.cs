// Stand-in for the e-signature SDK: signers, algorithm names, the licence check and a pair.
using System;
using System.IO;
using System.Security.Cryptography;

using tr.gov.tubitak.uekae.esya.api.common.crypto;

namespace tr.gov.tubitak.uekae.esya.api.common.crypto
{
    /// <summary>Signs bytes with a key that stays with its holder (a card).</summary>
    public abstract class BaseSigner
    {
        /// <summary>The signature of the data, RSA with SHA-256 and PKCS#1 v1.5 padding.</summary>
        public abstract byte[] sign(byte[] data);
    }

    public static class Algorithms
    {
        public const string SIGNATURE_RSA_SHA256 = "RSA-SHA256";
    }
}

namespace tr.gov.tubitak.uekae.esya.api.crypto
{
    public class RsaSigner : BaseSigner
    {
        private readonly RSA key;

        public RsaSigner(RSA key)
        {
            this.key = key;
        }

        public override byte[] sign(byte[] data)
        {
            return key.SignData(data, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        }
    }
}

namespace tr.gov.tubitak.uekae.esya.api.common.util
{
    public static class LicenseUtil
    {
        /// <summary>No licence is accepted: this always throws.</summary>
        public static void setLicenseXml(Stream licenseXml)
        {
            if (licenseXml != null)
                licenseXml.Dispose();
            throw new NotSupportedException("The e-signature library stand-in accepts no licence.");
        }
    }
}

namespace tr.gov.tubitak.uekae.esya.api.common.util.bag
{
    public class Pair<T1, T2>
    {
        private readonly T1 obj1;
        private readonly T2 obj2;

        public Pair(T1 obj1, T2 obj2)
        {
            this.obj1 = obj1;
            this.obj2 = obj2;
        }

        public T1 getmObj1()
        {
            return obj1;
        }

        public T2 getmObj2()
        {
            return obj2;
        }
    }
}
