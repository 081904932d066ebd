namespace obrera.einvoice.Models
{
    /// <summary>
    /// OBRERA Cloud's answer to the Plugin calls: Code 200 for a signed-in Authentication, 1 for
    /// the other calls' success; Status is the text shown (the new Id on DmMST_Create).
    /// </summary>
    public class AuthenticationModel
    {
        public int Code { get; set; }
        public string Status { get; set; }
        public string Token { get; set; }
    }
}
