// Stand-in for OBRERA Cloud (see OBRERACloudServer.cs): its users, tokens, tax-code rows,
// download log and received invoices, in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace OBRERACloud
{
    public class Reply
    {
        public int Code { get; set; }
        public string Status { get; set; }
        public string Token { get; set; }
    }

    public class TaxCodeRow
    {
        public string Id { get; set; }
        public string Ms_Thue { get; set; }
        public string Ten_Ct { get; set; }
        public string PasswordHash { get; set; }
    }

    public class LogEntry
    {
        public string PM_Name { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string InvoiceType { get; set; }
        public string Ms_Thue { get; set; }
    }

    public class CloudStore
    {
        private readonly object m_Lock = new object();
        private readonly TimeSpan m_TokenLifetime;
        private readonly Dictionary<string, string> m_Passwords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, (string User, DateTime Expires)> m_Tokens = new Dictionary<string, (string, DateTime)>();
        private readonly Dictionary<string, List<TaxCodeRow>> m_Rows = new Dictionary<string, List<TaxCodeRow>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<LogEntry>> m_Logs = new Dictionary<string, List<LogEntry>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> m_Invoices = new Dictionary<string, string>();

        /// <summary>
        /// The mail the real service would send (new passwords): (to, text), newest last. Also
        /// printed on the console.
        /// </summary>
        public List<(string To, string Text)> Mails { get; } = new List<(string, string)>();

        public CloudStore(TimeSpan tokenLifetime)
        {
            m_TokenLifetime = tokenLifetime;
        }

        public Reply Register(string email)
        {
            lock (m_Lock)
            {
                if (string.IsNullOrWhiteSpace(email))
                    return new Reply { Code = 0, Status = "Chưa nhập email!" };
                if (m_Passwords.ContainsKey(email))
                    return new Reply { Code = 0, Status = "Email đã được đăng ký!" };
                m_Rows[email] = new List<TaxCodeRow>();
                m_Logs[email] = new List<LogEntry>();
                SendPassword(email);
                return new Reply { Code = 1, Status = "Đăng ký thành công! Mật khẩu đã được gửi tới " + email + "." };
            }
        }

        public Reply ForgotPassword(string email)
        {
            lock (m_Lock)
            {
                if (email == null || !m_Passwords.ContainsKey(email))
                    return new Reply { Code = 0, Status = "Email chưa được đăng ký!" };
                SendPassword(email);
                return new Reply { Code = 1, Status = "Mật khẩu mới đã được gửi tới " + email + "." };
            }
        }

        private void SendPassword(string email)
        {
            string password = RandomNumberGenerator.GetString("abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789", 10);
            m_Passwords[email] = password;
            string text = "Mật khẩu OBRERA Cloud của bạn: " + password;
            Mails.Add((email, text));
            Console.WriteLine("Mail to " + email + ": " + text);
        }

        public Reply Authenticate(string userName, string password)
        {
            lock (m_Lock)
            {
                if (userName == null || !m_Passwords.TryGetValue(userName, out string stored) || stored != password)
                    return new Reply { Code = 0, Status = "Email hoặc mật khẩu không đúng!" };
                string token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
                m_Tokens[token] = (userName, DateTime.UtcNow + m_TokenLifetime);
                return new Reply { Code = 200, Status = "Đăng nhập thành công!", Token = token };
            }
        }

        /// <summary>
        /// The user a live token was issued to, else null (unknown or expired).
        /// </summary>
        public string UserOf(string token)
        {
            lock (m_Lock)
            {
                if (token == null || !m_Tokens.TryGetValue(token, out var issued))
                    return null;
                if (issued.Expires <= DateTime.UtcNow)
                {
                    m_Tokens.Remove(token);
                    return null;
                }
                return issued.User;
            }
        }

        public List<TaxCodeRow> Rows(string user)
        {
            lock (m_Lock)
                return m_Rows[user].ToList();
        }

        public Reply Create(string user, TaxCodeRow row)
        {
            lock (m_Lock)
            {
                row.Id = Guid.NewGuid().ToString();
                m_Rows[user].Add(row);
                // The new row's Id travels in Status.
                return new Reply { Code = 1, Status = row.Id };
            }
        }

        public Reply Update(string user, TaxCodeRow row)
        {
            lock (m_Lock)
            {
                TaxCodeRow stored = m_Rows[user].FirstOrDefault(x => x.Id == row.Id);
                if (stored == null)
                    return new Reply { Code = 0, Status = "Không tìm thấy mã số thuế!" };
                stored.Ms_Thue = row.Ms_Thue;
                stored.Ten_Ct = row.Ten_Ct;
                stored.PasswordHash = row.PasswordHash;
                return new Reply { Code = 1 };
            }
        }

        public Reply Delete(string user, string id)
        {
            lock (m_Lock)
            {
                if (m_Rows[user].RemoveAll(x => x.Id == id) == 0)
                    return new Reply { Code = 0, Status = "Không tìm thấy mã số thuế!" };
                return new Reply { Code = 1 };
            }
        }

        public Reply Log(string user, LogEntry entry)
        {
            lock (m_Lock)
            {
                m_Logs[user].Add(entry);
                return new Reply { Code = 1 };
            }
        }

        /// <summary>
        /// Keeps an invoice XML sent through the hub, by account, database, subsidiary and file name.
        /// </summary>
        public void KeepInvoice(string account, string database, string subsidiary, string xmlFilename, string xml)
        {
            lock (m_Lock)
                m_Invoices[account + "|" + database + "|" + subsidiary + "|" + xmlFilename] = xml;
        }
    }
}
