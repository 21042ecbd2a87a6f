/*
 * Wraps each remote API endpoint in a blocking call that sends a bearer token, reads the reply as
 * UTF-8 and deserializes it with Json.NET into a result envelope. Most methods use the shared
 * Token and URL, while getProductNameFromGTIN and getKarekodStockList1 take a token argument
 * instead. Each call creates and disposes its own WebClient, so no connection or header state
 * carries between calls. HTTP failures reach the caller as exceptions, except in
 * getKarekodStockList1 and getTransactionListDetail, which catch them. Only getKarekodStockList1
 * fetches a fresh token, and it hands that token back by writing it into the open karekodstok
 * form.
 */
namespace BKSTNewServiceDemoApp
{
    using BKSTNewServiceDemoApp.Models;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Http;
    using System.Text;
    using static ServiceAuthorization;
    using System.Windows.Forms;
    using BKSTNewServiceDemoApp.Models.Notification;

    public static class Services
    {
        /// <summary>
        /// Operations.GetUserInfo later parses this result's Data as a JSON object holding UserName
        /// and Comment.
        /// </summary>
        public static JsonTypeResult GetUserInfo()
        {
            using (var client = new WebClient() { })
            {
                // The Authorization header is set on every new client because the client is
                // disposed after its single request.
                client.Headers[HttpRequestHeader.Authorization] = "Bearer " + Token;
                // Sets the text encoding the WebClient uses when turning the downloaded bytes into
                // the returned string.
                client.Encoding = Encoding.UTF8;
                var jsonStr = "";
                // DownloadString throws WebException on a failed request or error status, and
                // nothing here catches it.
                jsonStr = client.DownloadString(URL + "api/main/userInf");
                return JsonConvert.DeserializeObject<JsonTypeResult>(jsonStr);
            }
        }

        /// <summary>
        /// Returns the country list typed as CountyResult, whose Data holds CountryData items.
        /// </summary>
        public static CountyResult GetCountry()
        {
            using (var client = new WebClient() { })
            {
                client.Headers[HttpRequestHeader.Authorization] = "Bearer " + Token;
                client.Encoding = Encoding.UTF8;
                var jsonStr = "";
                jsonStr = client.DownloadString(URL + "api/main/getCountryList");
                return JsonConvert.DeserializeObject<CountyResult>(jsonStr);
            }
        }

        public static JsonTypeResult GetRegisteredPersonList(string TcVergiNo)
        {
            using (var client = new WebClient() { })
            {
                client.Headers[HttpRequestHeader.Authorization] = "Bearer " + Token;
                client.Encoding = Encoding.UTF8;
                var jsonStr = "";
                // TcVergiNo is appended without URL escaping, so callers must pass a value that
                // needs no encoding in a query string.
                jsonStr = client.DownloadString(URL + "api/main/GetRegisteredPerson?IdTaxNo=" + TcVergiNo);
                return JsonConvert.DeserializeObject<JsonTypeResult>(jsonStr);
            }
        }

        public static JsonTypeResult GetRegisteredCompanyList(string TcVergiNo)
        {
            using (var client = new WebClient() { })
            {
                client.Headers[HttpRequestHeader.Authorization] = "Bearer " + Token;
                client.Encoding = Encoding.UTF8;
                var jsonStr = "";
                jsonStr = client.DownloadString(URL + "api/main/getRegisteredCompany?IdTaxNo=" + TcVergiNo);
                return JsonConvert.DeserializeObject<JsonTypeResult>(jsonStr);
            }
        }

        public static JsonTypeResult getCompanyNameFromGln(string GlnNo)
        {
            using (var client = new WebClient() { })
            {
                client.Headers[HttpRequestHeader.Authorization] = "Bearer " + Token;
                client.Encoding = Encoding.UTF8;
                var jsonStr = "";
                jsonStr = client.DownloadString(URL + "api/main/getCompanyNameFromGln?GlnNo=" + GlnNo);
                return JsonConvert.DeserializeObject<JsonTypeResult>(jsonStr);
            }
        }

        /// <summary>
        /// Authenticates with the token argument rather than the shared Token.
        /// </summary>
        public static JsonTypeResult getProductNameFromGTIN(string Gtin, string token)
        {
            using (var client = new WebClient() { })
            {
                client.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
                client.Encoding = Encoding.UTF8;
                var jsonStr = "";
                jsonStr = client.DownloadString(URL + "api/main/getProductName?Gtin=" + Gtin);
                return JsonConvert.DeserializeObject<JsonTypeResult>(jsonStr);
            }
        }

        public static JsonTypeResult getKeyStatus(string Key)
        {
            using (var client = new WebClient() { })
            {
                client.Headers[HttpRequestHeader.Authorization] = "Bearer " + Token;
                client.Encoding = Encoding.UTF8;
                var jsonStr = "";
                // Key is appended unescaped, like the other query values in this class.
                jsonStr = client.DownloadString(URL + "api/main/getKeyStatus?Key=" + Key);
                return JsonConvert.DeserializeObject<JsonTypeResult>(jsonStr);
            }
        }

        public static JsonTypeResult getKarekodListStockStatus(string Gln, string Key, string karekod)
        {
            using (var client = new WebClient() { })
            {
                client.Headers[HttpRequestHeader.Authorization] = "Bearer " + Token;
                client.Encoding = Encoding.UTF8;
                // Besides the bearer header, UseDefaultCredentials lets the client answer an
                // authentication challenge with the current Windows user's credentials.
                client.UseDefaultCredentials = true;
                var jsonStr = "";

                // The single karekod is wrapped in a one-element documentDetail list, so
                // Operations.GetJson yields a JSON array holding one object whose qrCode is the
                // karekod.
                List<documentDetail> documentDetailList = new List<documentDetail> { new documentDetail { qrCode = karekod } };
                // The JSON array text is placed in the query unescaped, so its brackets, quotes
                // and any characters inside karekod travel raw in the URL.
                jsonStr = client.DownloadString(URL + "api/main/getKarekodListStockStatus?Key=" + Key + "&Gln=" + Gln + "&KarekodList=" + Operations.GetJson(documentDetailList));

                return JsonConvert.DeserializeObject<JsonTypeResult>(jsonStr);
            }
        }


        /// <summary>
        /// Requests the karekod stock list with the given token and, if that first request fails in
        /// any way, obtains a fresh token and retries once.
        /// </summary>
        public static JsonTypeResult1 getKarekodStockList1(string Gln, string Key, string Gtin, string token)
        {
            // Set to 1 by any exception from the first request, not only by an expired token, so
            // every failure triggers a token refresh.
            int tokenControl = 0;
            var jsonStr = "";

            using (var client = new WebClient() { })
            {
                try
                {
                    client.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
                    client.Encoding = Encoding.UTF8;
                    client.UseDefaultCredentials = true;
                    jsonStr = client.DownloadString(URL + "api/main/getKarekodStockList?Key=" + Key + "&Gln=" + Gln + "&Gtin=" + Gtin);
                }
                catch
                {
                    tokenControl = 1;//token süresi dolduğu için yenile
                }
            }
            /*token süresi dolduğu için yenile*/
            if (tokenControl == 1)
            {

                /*YENİ TOKEN (token tekrar alma yeri)*/

                List<KeyValuePair<string, string>> tokenParam = new List<KeyValuePair<string, string>>()
                {

                    new KeyValuePair<string, string>("grant_type", "password"),
                    new KeyValuePair<string, string>("username", "YOUR_USERNAME"),
                    new KeyValuePair<string, string>("Password", "YOUR_PASSWORD"),


                };

                // Encodes the password-grant fields as a form-urlencoded request body.
                var tokenContent = new FormUrlEncodedContent(tokenParam);

                using (var clienttoken = new HttpClient())
                {
                    // Both .Result calls block the calling thread until the token reply has been
                    // posted and read, so the refresh runs synchronously.
                    var response = clienttoken.PostAsync(URL + "/Token", tokenContent).Result;
                    var jsonStringToken = response.Content.ReadAsStringAsync().Result;
                    // Only access_token is used from the reply; if the reply lacks it, token
                    // becomes null and the retry sends a header with no token value.
                    TokenResponse tokenResponse = JsonConvert.DeserializeObject<TokenResponse>(jsonStringToken);
                    // Reassigning the parameter changes only this call's copy; the caller receives
                    // the new token only through the form's token field.
                    token = tokenResponse.access_token;
                    // Requires an open form named karekodstok; with none, activFrm is null and the
                    // next line throws NullReferenceException.
                    var activFrm = (karekodstok)Application.OpenForms["karekodstok"];
                    activFrm.token = token;
                    // Records the Gtin whose request needed a token refresh in the form's
                    // listBox4.
                    activFrm.listBox4.Items.Add(Gtin);
                }

                /*YENİ TOKEN*/

                /*tekrar istek gönderme*/
                using (var client = new WebClient() { })
                {
                    // The retry reuses the fresh token, and any failure here is swallowed, so the
                    // caller gets no exception and receives the deserialization of jsonStr as it
                    // stood before the retry.
                    try
                    {
                        client.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
                        client.Encoding = Encoding.UTF8;
                        client.UseDefaultCredentials = true;
                        jsonStr = client.DownloadString(URL + "api/main/getKarekodStockList?Key=" + Key + "&Gln=" + Gln + "&Gtin=" + Gtin);
                    }
                    catch
                    {
                     
                    }
                }
                /*tekrar istek gönderme*/

                tokenControl = 0;
            }

            /*token süresi dolduğu için yenile*/

            return JsonConvert.DeserializeObject<JsonTypeResult1>(jsonStr);

        }

        /// <summary>
        /// Same endpoint as getKarekodStockList1, but it uses the shared Token, makes no retry and
        /// returns a JsonTypeResult; failures reach the caller.
        /// </summary>
        public static JsonTypeResult getKarekodStockList(string Gln, string Key, string Gtin)
        {
            using (var client = new WebClient() { })
            {
                client.Headers[HttpRequestHeader.Authorization] = "Bearer " + Token;
                client.Encoding = Encoding.UTF8;
                client.UseDefaultCredentials = true;
                var jsonStr = "";
                jsonStr = client.DownloadString(URL + "api/main/getKarekodStockList?Key=" + Key + "&Gln=" + Gln + "&Gtin=" + Gtin);

                return JsonConvert.DeserializeObject<JsonTypeResult>(jsonStr);
            }
        }

        public static JsonTypeResult getTransactionList(string Gln, string Key, string DocumentNumber, DateTime StartDate, DateTime EndDate, string NotificationType)
        {
            using (var client = new WebClient() { })
            {

                client.Headers[HttpRequestHeader.Authorization] = "Bearer " + Token;
                client.Encoding = Encoding.UTF8;
                var jsonStr = "";
                // StartDate and EndDate go through DateTime.ToString(), so the date text follows
                // the machine's current culture, and its spaces and separators are sent unescaped.
                jsonStr = client.DownloadString(URL + "api/main/getTransactionList?Key=" + Key + "&Gln=" + Gln + "&DocumentNumber=" + DocumentNumber + "&StartDate=" + StartDate.ToString() + "&EndDate=" + EndDate.ToString() + "&NotificationType=" + NotificationType);

                return JsonConvert.DeserializeObject<JsonTypeResult>(jsonStr);
            }
        }

        public static JsonTypeResult getReceivedTransactionList(string Gln, string Key, string DocumentNumber, DateTime StartDate, DateTime EndDate, string NotificationType)
        {
            using (var client = new WebClient() { })
            {
                client.Headers[HttpRequestHeader.Authorization] = "Bearer " + Token;
                client.Encoding = Encoding.UTF8;
                var jsonStr = "";
                // Builds the same query as getTransactionList, with the same culture-dependent
                // dates, against the received-transactions endpoint.
                jsonStr = client.DownloadString(URL + "api/main/getReceivedTransactionList?Key=" + Key + "&Gln=" + Gln + "&DocumentNumber=" + DocumentNumber + "&StartDate=" + StartDate.ToString() + "&EndDate=" + EndDate.ToString() + "&NotificationType=" + NotificationType);
                return JsonConvert.DeserializeObject<JsonTypeResult>(jsonStr);
            }
        }

        /// <summary>
        /// Unlike its siblings, this method never throws for a failed request; callers must check
        /// the returned envelope instead.
        /// </summary>
        public static JsonTypeResult getTransactionListDetail(string Gln, string Key, string HeaderId)
        {
            var jsonStr = "";

            // Any exception, from creating the client or from the request, is swallowed, leaving
            // jsonStr unchanged for the final deserialize.
            try
            {
                using (var client = new WebClient() { })
                {
                    client.Headers[HttpRequestHeader.Authorization] = "Bearer " + Token;
                    client.Encoding = Encoding.UTF8;
                    jsonStr = client.DownloadString(URL + "api/main/getTransactionDetailList?Key=" + Key + "&Gln=" + Gln + "&HeaderId=" + HeaderId);
                }
            }
            catch (Exception)
            {
            }

            return JsonConvert.DeserializeObject<JsonTypeResult>(jsonStr);
        }

        /// <summary>
        /// Sends a document header and its detail in one PUT request and returns the parsed reply.
        /// </summary>
        public static JsonTypeResult sendNotificationAndDetail(string Gln, string Key, string HeaderText, string DetailText)
        {
            byte[] response;
            var jsonStr = "";
            using (var client = new WebClient() { })
            {
                client.Headers[HttpRequestHeader.Authorization] = "Bearer " + Token;
                client.Encoding = Encoding.UTF8;
                // Content-Type is set explicitly because UploadData sends the raw bytes and adds
                // no content type of its own.
                client.Headers["Content-Type"] = "application/json";
                client.Headers["Accept"] = "*/*";

                var requestParameters = new Dictionary<string, object>();
                requestParameters.Add("Gln", Gln);
                requestParameters.Add("Key", Key);
                // HeaderText and DetailText are stored as strings, so JSON text passed in is sent
                // as an escaped string value, not as a nested object.
                requestParameters.Add("DocumentHeader", HeaderText);
                requestParameters.Add("DocumentDetail", DetailText);

                // Indented formatting adds only whitespace; the body always carries the same four
                // keys: Gln, Key, DocumentHeader and DocumentDetail.
                var data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(requestParameters, Formatting.Indented));

                // UploadData with the PUT method returns the raw response bytes, and an error
                // status throws WebException here without being caught.
                response = client.UploadData(URL + "api/main/setTransactionAndDetail", "PUT", data);

                // Decodes the reply as UTF-8 before deserializing it, since UploadData returns
                // bytes rather than text.
                jsonStr = Encoding.UTF8.GetString(response);
            }

            return JsonConvert.DeserializeObject<JsonTypeResult>(jsonStr);
        }

        /// <summary>
        /// Shape of the token endpoint's JSON reply; getKarekodStockList1 reads only access_token,
        /// and token_type and expires_in go unused.
        /// </summary>
        public class TokenResponse
        {
            public string access_token { get; set; }
            public string token_type { get; set; }
            public int expires_in { get; set; }
        }


    }
}
