using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

namespace AccountApplication.Services
{
    /// <summary>
    /// Client of the management REST service, at the base address of the "ManagementServiceUrl"
    /// setting. An HTTP error reaches the caller as the WebException that carries the response.
    /// </summary>
    public static class ManagementService
    {
        public static string Get(string path, string token)
        {
            return Send(Url("ManagementServiceUrl", path), "GET", null, token);
        }

        public static string Post(string path, string json, string token)
        {
            return Send(Url("ManagementServiceUrl", path), "POST", json, token);
        }

        internal static Uri Url(string setting, string path)
        {
            return new Uri(new Uri(ConfigurationManager.AppSettings[setting]), path);
        }

        /// <summary>
        /// Sends the JSON body, if any, with the token as a bearer Authorization header, and answers
        /// the response body as text.
        /// </summary>
        internal static string Send(Uri url, string method, string json, string token)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Accept = "application/json";
            if (!string.IsNullOrEmpty(token))
                request.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
            if (json != null)
            {
                byte[] body = Encoding.UTF8.GetBytes(json);
                request.ContentType = "application/json; charset=utf-8";
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
