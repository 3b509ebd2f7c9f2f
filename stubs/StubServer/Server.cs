// Stand-in for the provider's services that the wizard calls: the sign-in service (core/), the
// management REST service (management/v1/approve/*) and the SOAP service (EFaturaService.svc, in Soap.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public partial class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        // Where the one-time codes go, in place of the text message.
        readonly TextWriter sms;
        readonly JObject data;
        readonly Dictionary<string, string> codes = new Dictionary<string, string>();
        readonly HashSet<string> tokens = new HashSet<string>();
        // Account applications whose signed file has not come back yet.
        readonly HashSet<string> waiting = new HashSet<string>();
        readonly RandomNumberGenerator random = RandomNumberGenerator.Create();

        public Server(int port, string dataFile = null, TextWriter sms = null)
        {
            this.sms = sms ?? Console.Out;
            data = JObject.Parse(File.ReadAllText(dataFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json")));
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            // One request at a time, so the records need no lock.
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    Handle(context);
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        class Failure : Exception
        {
            public readonly int Status;
            public Failure(int status, string message) : base(message) { Status = status; }
        }

        void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            string path = request.Url.AbsolutePath.Trim('/');
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            // "Bearer <token>" from the REST callers, "jwt <token>" from the SOAP client.
            string authorization = request.Headers["Authorization"] ?? "";
            bool signedIn = tokens.Contains(authorization.Substring(authorization.IndexOf(' ') + 1));
            try
            {
                if (path.Equals("EFaturaService.svc", StringComparison.OrdinalIgnoreCase))
                    Reply(context, 200, "text/xml", Soap(body, signedIn));
                else if (path.StartsWith("core/"))
                    Reply(context, 200, "application/json", SignIn(path.Substring(5), JObject.Parse(body)));
                else if (path.StartsWith("management/v1/approve/"))
                {
                    if (!signedIn)
                        throw new Failure(401, "Oturum bulunamadı, lütfen yeniden giriş yapınız.");
                    string op = path.Substring(22);
                    // The file is answered as bare Base64 text: the caller decodes the whole body.
                    Reply(context, 200, op == "signuseraccount" ? "text/plain" : "application/json", Manage(op, body));
                }
                else
                    throw new Failure(404, "Bulunamadı: " + path);
            }
            catch (SoapFault e)
            {
                Reply(context, 500, "text/xml", e.Envelope);
            }
            catch (Exception e)
            {
                var failure = e as Failure ?? new Failure(e is JsonException ? 400 : 500, e.Message);
                context.Response.Headers["X-Correlation-Id"] = Guid.NewGuid().ToString();
                Reply(context, failure.Status, "application/json", new JObject { ["message"] = failure.Message }.ToString(Formatting.None));
            }
        }

        static void Reply(HttpListenerContext context, int status, string contentType, string text)
        {
            byte[] bytes = new UTF8Encoding(false).GetBytes(text ?? "");
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        // Sign-in: "otp" checks the password and sends a one-time code, "token" trades the three for a token.
        string SignIn(string op, JObject request)
        {
            string username = (string)request["username"] ?? "";
            if (!data["users"].Any(u => (string)u["username"] == username && (string)u["password"] == (string)request["password"]))
                throw new Failure(400, "Kullanıcı adı veya şifre hatalı.");
            if (op == "otp")
            {
                codes[username] = (Number() % 1000000).ToString("D6");
                sms.WriteLine("SMS to {0}: one-time code {1}", username, codes[username]);
                return "{\"success\":true}";
            }
            if (op != "token")
                throw new Failure(404, "Bulunamadı: core/" + op);
            string code;
            if (!codes.TryGetValue(username, out code) || code != (string)request["otp"])
                throw new Failure(400, "Doğrulama kodu hatalı.");
            codes.Remove(username);
            byte[] bytes = new byte[32];
            random.GetBytes(bytes);
            string token = Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            tokens.Add(token);
            return new JObject { ["access_token"] = token, ["token_type"] = "Bearer" }.ToString(Formatting.None);
        }

        uint Number()
        {
            byte[] bytes = new byte[4];
            random.GetBytes(bytes);
            return BitConverter.ToUInt32(bytes, 0);
        }

        JArray Records(string name)
        {
            var records = (JObject)data["records"];
            return (JArray)(records[name] ?? (records[name] = new JArray()));
        }

        // Management store: add<name>, update<name>, get<name> (one record) and get<name>list,
        // getlist<name>, get<name>s (all records), each on the records of that name.
        string Manage(string op, string body)
        {
            if (op == "getwaitingaccountapplications")
                return new JArray(Records("accountapplication").Where(r => waiting.Contains((string)r["Id"])).Select(r => new JObject
                {
                    ["Id"] = r["Id"], ["ApplicationType"] = r["ApplicationType"], ["IsCreateOperation"] = r["IsCreateOperation"]
                })).ToString(Formatting.None);
            if (op == "signuseraccount")
                return SignUserAccount(JObject.Parse(body));
            var match = Regex.Match(op, "^(add|update|getlist|get)([a-z]+?)(list|s)?$");
            if (!match.Success)
                throw new Failure(404, "Bulunamadı: " + op);
            string verb = match.Groups[1].Value, name = match.Groups[2].Value;
            // The customer is read with getcustomer and written with add/updatecustomerdetail.
            if (name == "customerdetail") name = "customer";
            JArray records = Records(name);
            switch (verb)
            {
                case "add":
                    var record = JObject.Parse(body);
                    if (name == "accountapplication")
                    {
                        record["Id"] = Guid.NewGuid().ToString();
                        waiting.Add((string)record["Id"]);
                    }
                    else
                        record["Id"] = records.Select(r => (long)r["Id"]).DefaultIfEmpty().Max() + 1;
                    records.Add(record);
                    return record.ToString(Formatting.None);
                case "update":
                    var changed = JObject.Parse(body);
                    var old = records.FirstOrDefault(r => r["Id"].ToString() == changed["Id"]?.ToString());
                    if (old == null)
                        throw new Failure(404, "Kayıt bulunamadı: " + name + " " + changed["Id"]);
                    old.Replace(changed);
                    return changed.ToString(Formatting.None);
                default:
                    if (verb == "getlist" || match.Groups[3].Success)
                        return records.ToString(Formatting.None);
                    return records.LastOrDefault()?.ToString(Formatting.None) ?? "";
            }
        }
    }
}
