namespace obrera.einvoice
{
    /// <summary>
    /// A failed BKAV operation's answer: the success flag and the message.
    /// </summary>
    public class ValidationResult<T1, T2>
    {
        public T1 Success { get; }
        public T2 Message { get; }

        public ValidationResult(T1 success, T2 message)
        {
            Success = success;
            Message = message;
        }
    }

    /// <summary>
    /// A BKAV operation's answer with its data.
    /// </summary>
    public class ValidationResult<T1, T2, T3>
    {
        public T1 Success { get; }
        public T2 Message { get; }
        public T3 Data { get; }

        public ValidationResult(T1 success, T2 message, T3 data)
        {
            Success = success;
            Message = message;
            Data = data;
        }
    }
}
