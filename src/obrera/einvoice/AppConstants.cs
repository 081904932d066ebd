/*
 * Declares two enums whose members get implicit integer values from zero, in the order listed.
 */
namespace obrera.einvoice
{
    public enum LoginType
    {
        Login,
        Register,
        ForgotPassword,
        Cancel
    }
    public enum AccountingSoftware
    {
        Other,
        OBRERACloud,
        OBRERASoft,
        Misa
    }
}
