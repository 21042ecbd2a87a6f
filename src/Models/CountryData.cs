/*
 * One country entry: a GUID identifier paired with a country name.
 */
namespace BKSTNewServiceDemoApp.Models
{
    using System;

    public class CountryData
    {
        public Guid ID_COUNTRY { get; set; }
        public string COUNTRY_NAME { get; set; }
    }
}
