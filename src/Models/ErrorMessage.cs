/*
 * One error code with its message, read as a JSON array element by Operations.GetErrorMessage.
 */
namespace BKSTNewServiceDemoApp.Models
{
    public class ErrorMessage
    {
        public string Code { get; set; }
        public string Message { get; set; }
    }
}
