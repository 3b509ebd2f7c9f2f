// Stand-in for the provider's SOAP service (EFaturaService.svc, SOAP 1.1, document/literal in
// http://tempuri.org/) and for its account application files: the server signs each file once, the
// client counter-signs it, and the server checks both signatures when the file comes back.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public partial class Server
    {
        const string Oa = "http://www.openapplications.org/oagis/9";
        const string Xades = "http://uri.etsi.org/01903/v1.3.2#";
        const string CountersignedSignature = "http://uri.etsi.org/01903#CountersignedSignature";

        // The server's own signing key, new at every start.
        readonly RSACryptoServiceProvider key = new RSACryptoServiceProvider(2048);

        class SoapFault : Exception
        {
            public readonly string Envelope;
            public SoapFault(string message) : base(message)
            {
                Envelope = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><s:Fault><faultcode>s:Client</faultcode><faultstring>"
                    + SecurityElement.Escape(message) + "</faultstring></s:Fault></s:Body></s:Envelope>";
            }
        }

        string Soap(string body, bool signedIn)
        {
            var envelope = new XmlDocument();
            envelope.LoadXml(body);
            var operation = (XmlElement)envelope.GetElementsByTagName("Body", "*").Cast<XmlNode>().Single().FirstChild;
            if (!signedIn)
                throw new SoapFault("Oturum geçersiz, lütfen yeniden giriş yapınız.");
            Func<string, string> text = tag => operation.GetElementsByTagName(tag, "*").Cast<XmlNode>().FirstOrDefault()?.InnerText;
            string attributes = "", result;
            switch (operation.LocalName)
            {
                case "Test":
                    result = Response(true, "Servis çalışıyor.");
                    break;
                case "GetUsers":
                    var users = data["aliases"].Where(a => (string)a["Identifier"] == text("Identifier")).ToList();
                    attributes = " PageIndex=\"0\" PageSize=\"" + users.Count + "\" TotalCount=\"" + users.Count + "\" TotalPages=\"1\" HasNextPage=\"false\" HasPreviousPage=\"false\"";
                    result = Response(true, "") + string.Concat(users.Select(u => "<Result><Identifier>" + SecurityElement.Escape((string)u["Identifier"]) + "</Identifier>"
                        + Aliases("SenderboxAliases", u) + Aliases("ReceiverboxAliases", u) + "</Result>"));
                    break;
                case "SendSignedAccountApplicaionFile":
                    string id = text("id"), failure = CheckSignedFile(id, Convert.FromBase64String(text("FileSource") ?? ""));
                    if (failure == null)
                        waiting.Remove(id);
                    result = Response(failure == null, failure ?? "Başvuru alındı.");
                    break;
                default:
                    throw new SoapFault("Bilinmeyen işlem: " + operation.LocalName);
            }
            string name = operation.LocalName;
            return "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><" + name + "Response xmlns=\"http://tempuri.org/\"><"
                + name + "Result" + attributes + ">" + result + "</" + name + "Result></" + name + "Response></s:Body></s:Envelope>";
        }

        static string Response(bool succeeded, string message)
        {
            return "<IsSucceeded>" + (succeeded ? "true" : "false") + "</IsSucceeded><Message>" + SecurityElement.Escape(message) + "</Message>";
        }

        static string Aliases(string name, JToken user)
        {
            return "<" + name + ">" + string.Concat(user[name].Select(a => "<GibUserAlias><Alias>" + SecurityElement.Escape((string)a) + "</Alias></GibUserAlias>")) + "</" + name + ">";
        }

        // signuseraccount: the waiting application's document, signed by the server, zipped, as Base64.
        string SignUserAccount(JObject command)
        {
            string id = command["UserAccountId"]?.ToString();
            var application = Records("accountapplication").FirstOrDefault(r => (string)r["Id"] == id);
            if (application == null || !waiting.Contains(id))
                throw new Failure(404, "Bekleyen başvuru bulunamadı: " + id);
            var customer = Records("customer").Last();
            var doc = new XmlDocument { PreserveWhitespace = true };
            var root = doc.AppendChild(doc.CreateElement("AccountApplication"));
            var area = root.AppendChild(doc.CreateElement("oa", "ApplicationArea", Oa));
            area.AppendChild(doc.CreateElement("oa", "CreationDateTime", Oa)).InnerText = DateTime.UtcNow.ToString("s") + "Z";
            var slot = area.AppendChild(doc.CreateElement("oa", "Signature", Oa));
            area.AppendChild(doc.CreateElement("oa", "BODID", Oa)).InnerText = id;
            var account = root.AppendChild(doc.CreateElement("UserAccount"));
            foreach (var field in new[] { customer["Identifier"], customer["Name"], application["ApplicationType"], application["IsCreateOperation"], command["GeneratePk"], command["GenerateGb"] })
                account.AppendChild(doc.CreateElement(((JProperty)field.Parent).Name)).InnerText = field.Type == JTokenType.String ? (string)field : field.ToString(Newtonsoft.Json.Formatting.None);
            slot.AppendChild(Sign(doc, id));

            var zip = new MemoryStream();
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (var entry = archive.CreateEntry(id + ".xml").Open())
                doc.Save(entry);
            return Convert.ToBase64String(zip.ToArray());
        }

        // An enveloped signature over the whole document in the prefixed form ds:Signature. SignedXml
        // writes no prefix, so the signature value is made again over the prefixed SignedInfo.
        XmlElement Sign(XmlDocument doc, string id)
        {
            var signed = new SignedXml(doc) { SigningKey = key };
            // Exclusive canonicalization keeps namespaces that a counter-signer adds later out of SignedInfo.
            signed.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
            signed.SignedInfo.SignatureMethod = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";
            var reference = new Reference("") { DigestMethod = "http://www.w3.org/2001/04/xmlenc#sha256" };
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigExcC14NTransform());
            signed.AddReference(reference);
            signed.KeyInfo.AddClause(new RSAKeyValue(key));
            signed.ComputeSignature();

            var signature = (XmlElement)doc.ImportNode(Prefixed(signed.GetXml()), true);
            var value = (XmlElement)signature.GetElementsByTagName("ds:SignatureValue")[0];
            value.SetAttribute("Id", "SignatureValue-" + id);
            var signedInfo = new XmlDocument { PreserveWhitespace = true };
            signedInfo.LoadXml(signature.GetElementsByTagName("ds:SignedInfo")[0].OuterXml);
            var c14n = new XmlDsigExcC14NTransform();
            c14n.LoadInput(signedInfo);
            byte[] hash = SHA256.Create().ComputeHash((Stream)c14n.GetOutput(typeof(Stream)));
            value.InnerText = Convert.ToBase64String(key.SignHash(hash, CryptoConfig.MapNameToOID("SHA256")));
            return signature;
        }

        static XmlElement Prefixed(XmlElement element)
        {
            var doc = new XmlDocument { PreserveWhitespace = true };
            var copy = doc.CreateElement("ds", element.LocalName, SignedXml.XmlDsigNamespaceUrl);
            foreach (XmlAttribute attribute in element.Attributes)
                if (attribute.Name != "xmlns")
                    copy.SetAttribute(attribute.Name, attribute.Value);
            foreach (XmlNode child in element.ChildNodes)
                copy.AppendChild(child is XmlElement && child.NamespaceURI == SignedXml.XmlDsigNamespaceUrl
                    ? doc.ImportNode(Prefixed((XmlElement)child), true) : doc.ImportNode(child, true));
            return copy;
        }

        // The returned file must hold the server's signature, still valid, and under it a valid
        // counter-signature whose reference covers the server's signature value. Null when it does.
        string CheckSignedFile(string id, byte[] file)
        {
            try
            {
                var doc = new XmlDocument { PreserveWhitespace = true };
                using (var archive = new ZipArchive(new MemoryStream(file)))
                using (var entry = archive.Entries.First().Open())
                    doc.Load(entry);
                var names = new XmlNamespaceManager(doc.NameTable);
                names.AddNamespace("oa", Oa);
                names.AddNamespace("ds", SignedXml.XmlDsigNamespaceUrl);
                names.AddNamespace("xades", Xades);
                if (doc.SelectSingleNode("//oa:ApplicationArea/oa:BODID", names)?.InnerText != id || !waiting.Contains(id))
                    return "Dosya bekleyen başvuruya ait değil.";
                var own = (XmlElement)doc.SelectSingleNode("//oa:ApplicationArea/oa:Signature/ds:Signature", names);
                var ownCheck = new SignedXml(doc);
                ownCheck.LoadXml(own);
                if (!ownCheck.CheckSignature(key))
                    return "Servis imzası doğrulanamadı.";
                var counter = (XmlElement)own.SelectSingleNode("ds:Object/xades:QualifyingProperties/xades:UnsignedProperties/xades:UnsignedSignatureProperties/xades:CounterSignature/ds:Signature", names);
                if (counter == null)
                    return "Karşı imza bulunamadı.";
                var counterCheck = new SignedXml(doc);
                counterCheck.LoadXml(counter);
                var certificate = counterCheck.KeyInfo.OfType<KeyInfoX509Data>().SelectMany(d => d.Certificates.Cast<X509Certificate2>()).FirstOrDefault();
                string valueId = ((XmlElement)own.SelectSingleNode("ds:SignatureValue", names)).GetAttribute("Id");
                if (!counterCheck.SignedInfo.References.Cast<Reference>().Any(r => r.Type == CountersignedSignature && r.Uri == "#" + valueId))
                    return "Karşı imza servis imzasını kapsamıyor.";
                if (certificate == null || !counterCheck.CheckSignature(certificate, true))
                    return "Karşı imza doğrulanamadı.";
                return null;
            }
            catch (Exception e)
            {
                return "Dosya okunamadı: " + e.Message;
            }
        }
    }
}
