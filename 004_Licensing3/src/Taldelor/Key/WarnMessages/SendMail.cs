using System;
using System.Net;
using System.Net.Mail;

namespace Taldelor.Key.WarnMessages
{
    /// <summary>
    /// Sends one warning mail when constructed. With the name-service layer the host name is used,
    /// otherwise the static (numeric) host. A failed send is tried again up to the given number of
    /// retries; the last failure is thrown to the caller.
    /// </summary>
    public class SendMail
    {
        public SendMail(string message, string error, string password, int retries, bool nsLayer, string staticHost,
                        string host, string from, string to)
        {
            string server = nsLayer ? host : staticHost;
            int attempt = 0;
            while (true)
            {
                try
                {
                    using (SmtpClient client = new SmtpClient(server))
                    using (MailMessage mail = new MailMessage(from, to, message, error))
                    {
                        client.Credentials = new NetworkCredential(from, password);
                        client.Send(mail);
                    }
                    return;
                }
                catch (Exception)
                {
                    attempt++;
                    if (attempt > retries)
                    {
                        throw;
                    }
                }
            }
        }
    }
}
