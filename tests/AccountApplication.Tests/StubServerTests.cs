/*
 * Runs the application's CoreService, ManagementService and ServiceManager against
 * StubServer.Server on 127.0.0.1. The fixture starts one server for the test class and captures
 * the one-time codes in a StringWriter. Each test signs in anew, so every test gets its own token,
 * while records and waiting applications persist across tests. The signing round asks for an
 * application file, counter-signs it with the sample card and sends it back over SOAP.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using AccountApplication.Model;
using AccountApplication.Services;
using Newtonsoft.Json;
using tr.gov.tubitak.uekae.esya.api.asn.x509;
using tr.gov.tubitak.uekae.esya.api.common.crypto;
using tr.gov.tubitak.uekae.esya.api.smartcard.pkcs11;
using Xunit;

namespace AccountApplication.Tests
{
    /// <summary>The stub server, once for all tests, on the port the program's settings point at.</summary>
    public class StubServerFixture : IDisposable
    {
        readonly StringWriter sms = new StringWriter();
        readonly StubServer.Server server;

        public StubServerFixture()
        {
            // The port is taken from ManagementServiceUrl, so the program's own service calls
            // reach this listener. Passing sms sends the codes to the writer instead of the
            // console.
            server = new StubServer.Server(new Uri(ConfigurationManager.AppSettings["ManagementServiceUrl"]).Port, sms: sms);
            server.Start();
        }

        public TokenModel User(string password)
        {
            // The stub's sign-in reads only username, password and otp, so client_id has no effect
            // on it.
            return new TokenModel { username = "demo", password = password, client_id = "homeApp" };
        }

        /// <summary>The code the server printed last, in place of the text message.</summary>
        public string LastCode()
        {
            // The six digits at the end of all printed text form the last code: "SMS to demo:
            // one-time code 042517" followed by a newline gives "042517", with the leading zero
            // kept. If nothing has been printed, the result is empty.
            return Regex.Match(sms.ToString(), @"(\d{6})\s*$").Groups[1].Value;
        }

        public string SignIn()
        {
            TokenModel user = User("demo123");
            Assert.True(CoreService.OTP(user));
            user.otp = LastCode();
            return JsonConvert.DeserializeObject<TokenResponseModel>(CoreService.GetToken(user)).access_token;
        }

        public void Dispose()
        {
            server.Dispose();
        }
    }

    public class StubServerTests : IClassFixture<StubServerFixture>
    {
        readonly StubServerFixture fixture;
        readonly string token;

        public StubServerTests(StubServerFixture fixture)
        {
            this.fixture = fixture;
            // xUnit creates a new instance for each test, so this sign-in runs before every test;
            // the stub discards a code once it has been traded for a token.
            token = fixture.SignIn();
        }

        [Fact]
        public void SignInNeedsThePasswordAndThePrintedCode()
        {
            Assert.False(string.IsNullOrEmpty(token));
            // A wrong password gets a 400 from the stub, which CoreService is expected to raise as
            // NotificationException.
            Assert.Throws<NotificationException>(() => CoreService.OTP(fixture.User("wrong")));
            TokenModel user = fixture.User("demo123");
            CoreService.OTP(user);
            // Adding one modulo a million always gives a different six-digit code, e.g. "999999"
            // becomes "000000", so the token call must fail.
            user.otp = ((int.Parse(fixture.LastCode()) + 1) % 1000000).ToString("D6");
            Assert.Throws<NotificationException>(() => CoreService.GetToken(user));
        }

        [Fact]
        public void StoredRecordsRoundTrip()
        {
            var prefix = JsonConvert.DeserializeObject<SimplePrefixModel>(ManagementService.Post("v1/approve/addprefix",
                JsonConvert.SerializeObject(new SimplePrefixModel { Type = 1, IsDefault = true, Prefix = "ABC" }), token));
            // The stub numbers a new record one past the largest Id under its name, or 1 when
            // there are none, so an Id of 0 means none came back.
            Assert.NotEqual(0, prefix.Id);
            prefix.Prefix = "ABD";
            ManagementService.Post("v1/approve/updateprefix", JsonConvert.SerializeObject(prefix), token);
            // The stub splits "getprefixlist" into get, prefix and list, and the list suffix
            // returns every prefix record.
            var prefixes = JsonConvert.DeserializeObject<List<SimplePrefixModel>>(ManagementService.Get("v1/approve/getprefixlist", token));
            Assert.Equal("ABD", prefixes.Single(p => p.Id == prefix.Id).Prefix);

            var customer = JsonConvert.DeserializeObject<CustomerWithDetailsModel>(ManagementService.Get("v1/approve/getcustomer", token));
            Assert.Equal("1234567890", customer.Identifier);
            customer.TaxOffice = "Kadıköy";
            // The stub stores customerdetail writes under customer, so the next getcustomer
            // returns the new tax office.
            ManagementService.Post("v1/approve/updatecustomerdetail", JsonConvert.SerializeObject(customer), token);
            Assert.Equal("Kadıköy", JsonConvert.DeserializeObject<CustomerWithDetailsModel>(ManagementService.Get("v1/approve/getcustomer", token)).TaxOffice);
            // The stub holds no setting records, so this call returns an empty body instead of
            // JSON.
            Assert.Equal("", ManagementService.Get("v1/approve/geteirsaliyecustomersetting", token));
        }

        [Fact]
        public void CallWithoutTokenIsRefusedWithCorrelationId()
        {
            // "unknown" was never issued as a token, so the stub answers 401 and adds a fresh
            // X-Correlation-Id, as it does on every error reply.
            var ex = Assert.Throws<WebException>(() => ManagementService.Get("v1/approve/getcustomer", "unknown"));
            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)ex.Response).StatusCode);
            Assert.False(string.IsNullOrEmpty(ex.Response.Headers["X-Correlation-Id"]));
        }

        [Fact]
        public void SoapServiceTestsAndListsAliases()
        {
            // The stub reads the token after the first space of the Authorization header, so it
            // does not check the word "jwt" itself.
            Assert.True(ServiceManager.Test("jwt", token));
            var user = ServiceManager.GetAliases("jwt", token, "1234567890");
            Assert.Equal("urn:mail:defaultgb@ornek.com.tr", user.SenderboxAliases.Single().Alias);
            Assert.Equal("urn:mail:defaultpk@ornek.com.tr", user.ReceiverboxAliases.Single().Alias);
            // For a bad token the stub returns a SOAP fault with status 500, which the WCF client
            // raises as FaultException.
            Assert.Throws<System.ServiceModel.FaultException>(() => ServiceManager.Test("jwt", "unknown"));
        }

        [Fact]
        public void SigningRoundWithTheSampleCardEndsTheWaiting()
        {
            Guid id;
            byte[] signed = SignedFile(out id);
            // The waiting set lasts as long as the fixture, and other tests add to it, so the test
            // compares counts before and after instead of absolute ones.
            int waiting = Waiting().Count;
            ServiceManager.SendSignedAccountApplicaionFile("jwt", token, id, signed);
            Assert.Equal(waiting - 1, Waiting().Count);
            Assert.DoesNotContain(Waiting(), w => w.Id == id);
        }

        [Fact]
        public void AlteredSignedFileIsRefused()
        {
            Guid id;
            byte[] signed = SignedFile(out id);
            var output = new MemoryStream();
            using (var source = new ZipArchive(new MemoryStream(signed)))
            using (var target = new ZipArchive(output, ZipArchiveMode.Create, true))
            {
                string xml = new StreamReader(source.Entries[0].Open()).ReadToEnd();
                using (var writer = new StreamWriter(target.CreateEntry(source.Entries[0].FullName).Open(), new UTF8Encoding(false)))
                    writer.Write(xml.Replace("Ornek Yazilim", "Baska Yazilim"));
            }
            // Once signed content changes, the stub's check of its own signature fails and the
            // application stays waiting. Assert.Throws matches the exact type, so ServiceManager
            // must throw a plain Exception.
            Assert.Throws<Exception>(() => ServiceManager.SendSignedAccountApplicaionFile("jwt", token, id, output.ToArray()));
            Assert.Contains(Waiting(), w => w.Id == id);
        }

        List<WaitingAccountApplication> Waiting()
        {
            return JsonConvert.DeserializeObject<List<WaitingAccountApplication>>(ManagementService.Get("v1/approve/getwaitingaccountapplications", token));
        }

        /// <summary>A new waiting application's file, as the server gives it, counter-signed with the sample card.</summary>
        byte[] SignedFile(out Guid id)
        {
            // The stub gives the new application a Guid Id and marks it waiting; signuseraccount
            // then builds the file from it and the last customer record.
            var application = JsonConvert.DeserializeObject<EFaturaAccountApplicationViewModel>(ManagementService.Post("v1/approve/addaccountapplication",
                JsonConvert.SerializeObject(new EFaturaAccountApplicationViewModel { ApplicationType = 0, CustomerApplicationId = 2, IsCreateOperation = true }), token));
            id = application.Id;
            var command = new SignUserAccountCommand { UserAccountId = id, GenerateGb = true, GeneratePk = true };
            // signuseraccount answers with bare Base64 text, so the whole body decodes to the zip.
            byte[] zip = Convert.FromBase64String(ManagementService.Post("v1/approve/signuseraccount", JsonConvert.SerializeObject(command), token));

            IBaseSmartCard card = SigningTests.OpenCard();
            var certificate = new ECertificate(card.getSignatureCertificates().First());
            card.login("123456");
            BaseSigner signer = card.getSigner(certificate, Algorithms.SIGNATURE_RSA_SHA256);
            return ServiceManager.SignFile(zip, "oa:ApplicationArea/oa:Signature", certificate, signer);
        }
    }
}
