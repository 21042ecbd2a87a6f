namespace BKSTNewServiceDemoApp.Models
{
    /// <summary>
    /// Envelope of most answers. Data holds whatever JSON the service sent: an object, a list or
    /// a plain value.
    /// </summary>
    public class JsonTypeResult
    {
        public bool Result { get; set; }
        public string Message { get; set; }
        public object Data { get; set; }
    }
}
