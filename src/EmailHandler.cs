/*
 * Builds a MailMessage through property setters and Add methods, then sends it on a background
 * thread using SMTP settings from the application configuration's system.net/mailSettings/smtp
 * section. Callers set the subject, body, recipients, attachments and FromEmailID, then call
 * SendMail. Send checks that FromEmailID is non-empty and that there is at least one To address,
 * but it takes the sender address itself from the configuration section. Once the send has been
 * attempted, the attachments, message and SMTP client are disposed, so an instance cannot send the
 * same message again. Errors other than recipient failures are reported in message boxes.
 */
using System;

using System.Configuration;
using System.Net;
using System.Net.Mail;
using System.Threading;
using System.Linq;
using System.IO;
using System.Net.Configuration;

namespace HoleInOneCommon.DataObjects
{
    public class EmailHandler
    {
        MailMessage mailMessage;
        SmtpClient smtpClient;
        string fromEmailID;
        string fromDisplayName;
        /// <summary>
        /// Gets the email message.
        /// </summary>
        /// <value>The email message.</value>
        private MailMessage EmailMessage
        {
            get
            {
                // Returns a new message that is not stored when the field is null; the constructor
                // assigns a message, so the field starts out non-null.
                if (this.mailMessage == null)
                    return new MailMessage();
                
                return this.mailMessage;
            }
            set
            {
                this.mailMessage = value;
            }
        }

        /// <summary>
        /// Property to set From email id
        /// </summary>
        public string FromEmailID
        {
            get { return fromEmailID; }
            set { fromEmailID = value; }
        }

        /// <summary>
        /// Property to set From display name
        /// </summary>
        public string FromDisplayName
        {
            get { return fromDisplayName; }
            set { fromDisplayName = value; }
        }

        /// <summary>
        /// Property to set mail subject
        /// </summary>
        public string MailSubject
        {
            set
            {
                // An empty or null subject is rejected with an exception instead of sending a
                // message that has no subject.
                if (string.IsNullOrEmpty(value))
                    throw new System.InvalidCastException("Mail subject can not be null or empty");
                EmailMessage.Subject = value;
            }
        }

        /// <summary>
        /// Property to set mail body content
        /// </summary>
        public string MailBody
        {
            set
            {
                // The body has the same non-empty rule as the subject.
                if (string.IsNullOrEmpty(value))
                    throw new System.InvalidCastException("Mail body can not be null or empty");
                EmailMessage.Body = value;
            }
        }

        /// <summary>
        /// Property to set whether body containes html
        /// </summary>
        public bool BodyContainsHTML
        {
            set { EmailMessage.IsBodyHtml = value; }
        }
        
        private Thread emailWorker = null;
        /// <summary>
        /// Initializes a new instance of the <see cref="EmailHandler"/> class.
        /// </summary>
        public EmailHandler()
        {
            this.EmailMessage = new MailMessage();
        }

        /// <summary>
        /// Adds the To address.
        /// </summary>
        /// <param name="toAddress">To address.</param>
        public void AddToAddress(string toAddress)
        {
            // An empty single To address throws, whereas the single CC and BCC methods skip empty
            // input without an error.
            if (!string.IsNullOrEmpty(toAddress))
                EmailMessage.To.Add(toAddress);
            else
                throw new ArgumentNullException("To address can't be null or empty");
        }


        public void AddToAddress(string[] toAddress)
        {

            // The entries are joined with commas because the address collection's Add accepts a
            // comma-separated list; two entries become one string that adds two recipients, and an
            // empty array joins to an empty string and adds nothing.
            string emailWithComma = string.Join(",", toAddress);

            if (!string.IsNullOrEmpty(emailWithComma))
                EmailMessage.To.Add(emailWithComma);
        }

        /// <summary>
        /// Adds the CC address.
        /// </summary>
        /// <param name="ccAddress">The cc address.</param>
        public void AddCCAddress(string ccAddress)
        {
            // Empty or null CC input is ignored without an error.
            if (!string.IsNullOrEmpty(ccAddress))
                EmailMessage.CC.Add(ccAddress);
        }

        public void AddCCAddress(string[] ccAddress)
        {
            // Same comma-joining as the To array overload; an empty array adds nothing.
            string emailWithComma = string.Join(",", ccAddress);
            if (!string.IsNullOrEmpty(emailWithComma))
                EmailMessage.CC.Add(emailWithComma);
        }
        /// <summary>
        /// Adds the BCC address.
        /// </summary>
        /// <param name="bccAddress">The bcc address.</param>
        public void AddBCCAddress(string bccAddress)
        {
            if (!string.IsNullOrEmpty(bccAddress))
                EmailMessage.Bcc.Add(bccAddress);
        }

        public void AddBCCAddress(string[] bccAddress)
        {
            // Same comma-joining as the To array overload, applied to BCC.
            string emailWithComma = string.Join(",", bccAddress);
            if (!string.IsNullOrEmpty(emailWithComma))
                EmailMessage.Bcc.Add(emailWithComma);
        }
        /// <summary>
        /// Adds the file attachment.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public void AddFileAttachment(string filePath)
        {
            // The Attachment constructor opens the file at this path; the attachment is disposed
            // after the send attempt.
            if (!string.IsNullOrEmpty(filePath))
            {
                EmailMessage.Attachments.Add(new Attachment(filePath));
            }
            else
                throw new ArgumentNullException("File path is null or empty");
        }

        public void AddFileAttachment(string filePath, string mediaType)
        {
            // Same as the path-only overload, with the given media type applied to the attachment.
            if (!string.IsNullOrEmpty(filePath))
            {
                EmailMessage.Attachments.Add(new Attachment(filePath, mediaType));
            }
            else
                throw new ArgumentNullException("File path is null or empty");
        }
        public void AddFileAttachment(string filePath, System.Net.Mime.ContentType contentType)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                EmailMessage.Attachments.Add(new Attachment(filePath, contentType));
            }
            else
                throw new ArgumentNullException("File path is null or empty");
        }

        /// <summary>
        /// Adds a ready-made attachment with no null check; it is disposed together with the others
        /// after sending.
        /// </summary>
        public void attchment(Attachment att)
        {
            EmailMessage.Attachments.Add(att);
        }
        /// <summary>
        /// Sends the mail.
        /// </summary>
        public void SendMail()
        {
            try
            {
                // A worker thread is created only when none is held; Send clears the field once it
                // finishes.
                if (emailWorker == null)
                    emailWorker = new Thread(Send);
                // As a background thread, the send does not keep the process alive, so a send
                // still in progress ends if the application exits.
                emailWorker.IsBackground = true;
                emailWorker.Name = "EmailSenderBackgroundWorker";
                emailWorker.Start();
            }
            catch
            {
                // If creating or starting the thread throws, the worker is aborted if it is
                // running and the field is cleared, so the next SendMail call creates a new
                // thread.
                if (emailWorker != null)
                {
                    if (emailWorker.IsAlive)
                        emailWorker.Abort();
                    emailWorker = null;
                }
            }
        }

        /// <summary>
        /// Email Send
        /// </summary>
        private void Send()
        {
            
            try
            {
                if (EmailMessage != null)
                {
                    // FromEmailID is only checked for a value; the actual sender address is the
                    // From setting of the configured SMTP section, shown with a fixed display
                    // name.
                    if (!string.IsNullOrEmpty(this.FromEmailID) && EmailMessage.To.Count > 0)
                        EmailMessage.From = new MailAddress(((System.Net.Configuration.SmtpSection)System.Configuration.ConfigurationManager.GetSection("system.net/mailSettings/smtp")).From, "Example Cover Services");
                    else
                        throw new ArgumentException("Required From and To email addresses are not provided");

                    // A new client is built for each send, with SSL turned on and credentials read
                    // from configuration before sending.
                    smtpClient = new SmtpClient();
                    smtpClient.EnableSsl = true;
                    smtpClient = this.SetCredentials(smtpClient);
                    smtpClient.Send(EmailMessage);
                   

                }
                else
                    throw new InvalidOperationException("EmailMessage parameters not set properly");
            }
            catch (SmtpFailedRecipientException)
            { }
            catch (Exception ex)
            {
                // Any other failure is shown to the user in two message boxes instead of being
                // passed to the caller.
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                System.Windows.Forms.MessageBox.Show("E-Mail Not sent");
            }
            finally
            {
                // Disposing each attachment releases its open file stream, and the message is
                // disposed after its attachments.
                if (EmailMessage.Attachments != null)
                {
                    EmailMessage.Attachments.ToList().ForEach(a => a.Dispose());
                    EmailMessage.Dispose();
                }
                if (smtpClient != null)
                {
                    smtpClient.Dispose();
                    smtpClient = null;
                }
                if (emailWorker != null)
                {
                    // Clearing the worker lets a later SendMail call create a new thread.
                    emailWorker = null;
                }
            }
        }
        /// <summary>
        /// Copies the default-credentials flag and the user name and password from the configured
        /// SMTP section onto the client, and throws when that section is missing.
        /// </summary>
        private SmtpClient SetCredentials(SmtpClient smtpClient)
        {
            if (smtpClient != null)
            {
                var section = (System.Net.Configuration.SmtpSection)System.Configuration.ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                if (section != null)
                {
                    smtpClient.UseDefaultCredentials = section.Network.DefaultCredentials;
                    smtpClient.Credentials = new System.Net.NetworkCredential(section.Network.UserName, section.Network.Password);
                }
                else
                    throw new ConfigurationErrorsException("smtp configuration not specified please add <System.net><mailsettings><smtp> tags to congfig file");
            }

            return smtpClient;
        }

    }
}
