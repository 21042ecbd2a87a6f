/*
 * Json.NET helpers around the Services calls: serializing objects into JSON text and turning
 * user-info or error replies into display text.
 */
namespace BKSTNewServiceDemoApp
{
    using BKSTNewServiceDemoApp.Models;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Properties;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Text;
    using System.Windows.Forms;

    public static class Operations
    {
        public static string GetJson(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static string GetUserInfo()
        {
            // Data must stringify to a JSON object with UserName and Comment; a missing key makes
            // the indexer return null and ToString throw. UserName admin and Comment demo give
            // "admin // demo".
            JObject userInfo = JObject.Parse(Services.GetUserInfo().Data.ToString());
            return userInfo["UserName"].ToString() + " // " + userInfo["Comment"].ToString();
        }

        public static string GetErrorMessage(object jsonData)
        {
            // jsonData must stringify to a JSON array of Code/Message objects;
            // [{"Code":"E1","Message":"Bad"}] yields "E1-Bad\n".
            List<ErrorMessage> ExceptionMessageList = JsonConvert.DeserializeObject<List<ErrorMessage>>(jsonData.ToString());
            StringBuilder sb = new StringBuilder();
            foreach (ErrorMessage errorMessage in ExceptionMessageList)
            {
                sb.Append(errorMessage.Code + "-" + errorMessage.Message + "\n");
            }
            return sb.ToString();
        }
    }
}
