using System.Collections.Generic;

namespace BKSTNewServiceDemoApp.Models
{
    /// <summary>
    /// Envelope for the country list. Result is read as a string and Message as a bool, so the JSON
    /// values must match these types.
    /// </summary>
    public class CountyResult
    {
        public string Result { get; set; }
        public bool Message { get; set; }
        public List<CountryData> Data { get; set; }
    }
}
