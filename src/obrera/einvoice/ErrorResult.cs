namespace obrera.einvoice
{
    /// <summary>
    /// Placeholder result of a BKAV operation until a ValidationResult replaces it.
    /// </summary>
    public class ErrorResult
    {
    }
}
