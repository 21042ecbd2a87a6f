namespace BKSTNewServiceDemoApp
{
    using BKSTNewServiceDemoApp.Properties;
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.Net.Http;

    /// <summary>
    /// The service address and the shared bearer token that Services uses. URL starts from the URL
    /// setting and may be pointed elsewhere.
    /// </summary>
    public static class ServiceAuthorization
    {
        public static string URL = Settings.Default.URL;
        public static string Token;

        /// <summary>
        /// Asks the token endpoint for a new token with the password grant.
        /// </summary>
        public static string GetToken()
        {
            var tokenContent = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "grant_type", "password" },
                { "username", "YOUR_USERNAME" },
                { "Password", "YOUR_PASSWORD" },
            });
            using (var client = new HttpClient())
            {
                var response = client.PostAsync(URL + "/Token", tokenContent).Result;
                return JsonConvert.DeserializeObject<Services.TokenResponse>(response.Content.ReadAsStringAsync().Result).access_token;
            }
        }
    }
}
