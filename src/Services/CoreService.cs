using System.IO;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AccountApplication.Services
{
    /// <summary>
    /// Client of the sign-in service, at the base address of the "CoreServiceUrl" setting. A
    /// refusal becomes a NotificationException with the service's message.
    /// </summary>
    public static class CoreService
    {
        /// <summary>
        /// Asks the service to check user name and password and to send the one-time code; true
        /// when it accepted.
        /// </summary>
        public static bool OTP(TokenModel model)
        {
            return JObject.Parse(Send("otp", model)).Value<bool?>("success") == true;
        }

        /// <summary>
        /// Answers the token JSON for the user name, password and one-time code.
        /// </summary>
        public static string GetToken(TokenModel model)
        {
            return Send("token", model);
        }

        private static string Send(string path, TokenModel model)
        {
            try
            {
                return ManagementService.Send(ManagementService.Url("CoreServiceUrl", path), "POST", JsonConvert.SerializeObject(model), null);
            }
            catch (WebException ex) when (ex.Response != null)
            {
                string body;
                using (var reader = new StreamReader(ex.Response.GetResponseStream()))
                    body = reader.ReadToEnd();
                string message = null;
                try
                {
                    message = JObject.Parse(body).Value<string>("message");
                }
                catch (JsonException)
                {
                }
                throw new NotificationException(string.IsNullOrEmpty(message) ? body : message);
            }
        }
    }
}
