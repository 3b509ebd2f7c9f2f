using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.Xml;

using AccountApplication.DalsaNorEFaturaService;
using AccountApplication.Manager;
using tr.gov.tubitak.uekae.esya.api.asn.x509;
using tr.gov.tubitak.uekae.esya.api.common.crypto;

namespace AccountApplication
{
    /// <summary>
    /// Calls of the provider's SOAP service, each with an "Authorization: scheme token" header, and
    /// the counter-signing of account application files.
    /// </summary>
    public static class ServiceManager
    {
        public static bool Test(string scheme, string token)
        {
            return Call(scheme, token, client => client.Test()).IsSucceeded;
        }

        /// <summary>
        /// The registered user with its sender and receiver box aliases, or null when the
        /// identifier is not registered.
        /// </summary>
        public static GibUserWithAlias GetAliases(string scheme, string token, string identifier)
        {
            AllUserWithAliasses users = Call(scheme, token, client => client.GetUsers(new UserQueryModel { Identifier = identifier }));
            return users.Result?.FirstOrDefault(user => user.Identifier == identifier);
        }

        /// <summary>
        /// Counter-signs every XML entry of the zip and answers the new zip. The path names where the
        /// signature stands in the file.
        /// </summary>
        public static byte[] SignFile(byte[] zip, string path, ECertificate certificate, BaseSigner signer)
        {
            using (var output = new MemoryStream())
            {
                using (var source = new ZipArchive(new MemoryStream(zip), ZipArchiveMode.Read))
                using (var target = new ZipArchive(output, ZipArchiveMode.Create, true))
                using (var xadesSigner = new XadesSigner())
                {
                    foreach (ZipArchiveEntry entry in source.Entries)
                    {
                        using (Stream read = entry.Open())
                        using (Stream write = target.CreateEntry(entry.FullName).Open())
                        {
                            if (!entry.Name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                            {
                                read.CopyTo(write);
                                continue;
                            }
                            var document = new XmlDocument { PreserveWhitespace = true };
                            document.Load(read);
                            xadesSigner.Sign(document, path, certificate, signer).Save(write);
                        }
                    }
                }
                return output.ToArray();
            }
        }

        public static void SendSignedAccountApplicaionFile(string scheme, string token, Guid id, byte[] file)
        {
            Response response = Call(scheme, token, client => client.SendSignedAccountApplicaionFile(id, new EFaturaServiceFileModel { FileSource = file }));
            if (!response.IsSucceeded)
                throw new Exception(response.Message);
        }

        private static T Call<T>(string scheme, string token, Func<EFaturaServiceClient, T> operation)
        {
            // The endpoint of App.config is read here rather than found by the client, whose search
            // for the contract type fails under Mono in an assembly that holds WPF types.
            ChannelEndpointElement endpoint = ((ClientSection)ConfigurationManager.GetSection("system.serviceModel/client")).Endpoints[0];
            var client = new EFaturaServiceClient(new BasicHttpBinding(endpoint.BindingConfiguration), new EndpointAddress(endpoint.Address));
            try
            {
                using (new OperationContextScope(client.InnerChannel))
                {
                    var header = new HttpRequestMessageProperty();
                    header.Headers[HttpRequestHeader.Authorization] = scheme + " " + token;
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = header;
                    return operation(client);
                }
            }
            finally
            {
                if (client.State == CommunicationState.Faulted)
                    client.Abort();
                else
                    client.Close();
            }
        }
    }
}
