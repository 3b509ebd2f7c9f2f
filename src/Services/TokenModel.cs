/*
 * Two plain property bags with no logic: username, password, client_id and otp in one,
 * access_token in the other.
 */
namespace AccountApplication.Services
{
    public class TokenModel
    {
        public string username { get; set; }
        public string password { get; set; }
        public string client_id { get; set; }
        public string otp { get; set; }
    }

    public class TokenResponseModel
    {
        public string access_token { get; set; }
    }
}
