/*
 * Declares one seven-member enum whose values run from zero, Login, up to six, QRCode.
 */
using Newtonsoft.Json;
using RestSharp;
using System.Runtime.CompilerServices;
using System.Windows;

namespace obrera.einvoice.Models
{
    public enum APIType
    {
        Login,
        Authentication,
        Captcha,
        Invoice,
        XML,
        Error,
        QRCode
    }

}
