/*
 * Result envelope whose Data lists BarcodeStatus entries, each pairing a KAREKOD value with an
 * integer STATUS, alongside a Result flag and Message.
 */
namespace BKSTNewServiceDemoApp.Models
{
	using System.Collections.Generic;

    public class JsonTypeResult2
    {
        public bool Result { get; set; }
        public string Message { get; set; }
        public List<BarcodeStatus> Data { get; set; }
    }

    public class BarcodeStatus
    {
        public string KAREKOD { get; set; }
        public int STATUS { get; set; }
    }
}
