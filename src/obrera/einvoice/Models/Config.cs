using System.Collections.Generic;

namespace obrera.einvoice.Models
{
    /// <summary>
    /// The download tool's settings, kept as JSON by EZInstance.LoadConfig/SaveConfig.
    /// </summary>
    public class Config
    {
        public SelfConfig Self { get; set; } = new SelfConfig();

        // Column letters of the declared-invoice sheet that the comparison reads: form, serial,
        // number, date, partner name, partner tax code, amount before tax, tax. Empty means
        // EHOADON_MakeCompare's default.
        public string A { get; set; }
        public string B { get; set; }
        public string C { get; set; }
        public string D { get; set; }
        public string E { get; set; }
        public string F { get; set; }
        public string G { get; set; }
        public string H { get; set; }
    }

    public class SelfConfig
    {
        /// <summary>
        /// The email last signed in with, in plain text.
        /// </summary>
        public string LatestAccount { get; set; }

        public List<Account> Accounts { get; set; } = new List<Account>();
    }

    /// <summary>
    /// A remembered login; both members are encrypted with Crypto.KEY.
    /// </summary>
    public class Account
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
