namespace obrera.einvoice
{
    /// <summary>
    /// Envelope for command results: Status 0 is success and every other value is an error.
    /// </summary>
    public class BKAVResult
    {
        // Status: 0: OK
        //	Else Error
        public const int Ok = 0;
        public const int Error = 1;
        public int Status { get; set; }

        // Status = 0: Invoice with value type
        // Status   1: error message
        public object Object { get; set; }


        public bool IsOk => Status == BKAVResult.Ok;
        /// <summary>
        /// Any non-zero Status counts as an error, not only the Error constant.
        /// </summary>
        public bool IsError => Status != BKAVResult.Ok;
    }
}
