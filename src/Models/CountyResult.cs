using System.Collections.Generic;

namespace BKSTNewServiceDemoApp.Models
{
    /// <summary>
    /// Envelope for the country list.
    /// </summary>
    public class CountyResult
    {
        public bool Result { get; set; }
        public string Message { get; set; }
        public List<CountryData> Data { get; set; }
    }
}
