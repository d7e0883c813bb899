/*
 * Sends a mail message over SMTP with SSL through TransperManager, which also holds a mail login
 * record and a list of instrument records. Target, Protocol and InstrumentXml are empty types that
 * serve as parameter and list element types. A caller may replace the login record with
 * set_userInfo before sending.
 */
using System.Collections.Generic;

using System.Text;



using System.Net.Mail;
using System.Net;
using DatabaseLayer;

namespace InsuranceHedge.Network
{
    public class Target
    {
        
    }

    public class Protocol
    {

    }

    public class InstrumentXml
    {

    }

    /// <summary>
    /// Login pair for a mail account, held by TransperManager as MyUserInfo_.
    /// </summary>
    public class MailUserInfo
    {
        public string ID_;
        public string PW_;
    }
    

    public class TransperManager
    {
        public MailUserInfo MyUserInfo_;
        public List<InstrumentXml> InstXmlList_;

        public TransperManager()
        {
            MyUserInfo_ = new MailUserInfo();
            InstXmlList_ = new List<InstrumentXml>();
            
        }

        /// <summary>
        /// Replaces the record created in the constructor with the caller's own instance.
        /// </summary>
        public void set_userInfo(MailUserInfo mailUserInfo)
        {
            MyUserInfo_ = mailUserInfo;
        }

        public void send_instrument(Target target, InstrumentXml instXml)
        {
            // A new client is built on every call, and a send lasting longer than the 10000 ms
            // timeout makes Send throw.
            SmtpClient Server = new SmtpClient();
            Server.Host = "smtp.gmail.com";
            Server.EnableSsl = true;
            Server.Timeout = 10000;
            Server.DeliveryMethod = SmtpDeliveryMethod.Network;
            Server.Credentials = new System.Net.NetworkCredential("sender@mail.example", "<SMTP_PASSWORD>");

            MailMessage mail = new MailMessage();
            mail.From = new MailAddress("sender@mail.example");
            mail.To.Add(new MailAddress("recipient@mail.example"));
            mail.Subject = "test";
            mail.Body = "test";
            mail.BodyEncoding = System.Text.Encoding.UTF8;
            // Asks the server for a delivery status notice only when delivery fails.
            mail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;

            // Send blocks until the server accepts the message, and SMTP errors reach the caller
            // as exceptions.
            Server.Send(mail);
        }

        public void get_instrument()
        {

        }
    }
}
