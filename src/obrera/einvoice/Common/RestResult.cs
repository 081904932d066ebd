using System.Net;

namespace obrera.einvoice.Common
{
    /// <summary>
    /// Answer of RestTemplateRequest.Post: the HTTP status, the body parsed into T (null when it
    /// does not parse) and the error or status text shown to the user.
    /// </summary>
    public class RestResult<T>
    {
        public HttpStatusCode HttpStatusCode { get; set; }
        public T ResultData { get; set; }
        public string Message { get; set; }
    }
}
