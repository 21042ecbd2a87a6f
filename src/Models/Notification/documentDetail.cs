namespace BKSTNewServiceDemoApp.Models.Notification
{
    /// <summary>
    /// One detail row of a notification: the karekod it is about.
    /// </summary>
    public class documentDetail
    {
        public string qrCode { get; set; }
    }
}
