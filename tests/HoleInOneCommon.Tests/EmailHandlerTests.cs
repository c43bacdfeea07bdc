/*
 * Sends one message through EmailHandler and checks what a local SMTP server received; that server
 * writes each message as a JSON file into a temporary folder. The subject is made unique so that
 * WaitForMail can pick this test's message out of any others in the folder. The attachment is a
 * temporary text file whose bytes are compared after base64 decoding.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using HoleInOneCommon.DataObjects;
using Newtonsoft.Json.Linq;
using Xunit;

namespace HoleInOneCommon.Tests
{
    /// <summary>
    /// Needs the SMTP stand-in (stubs/smtp/start, run by ./test) on the port in App.config; it keeps
    /// what it receives in the temporary folder holeinone-smtp-mail.
    /// </summary>
    public class EmailHandlerTests
    {
        [Fact]
        public void SendMail_DeliversRecipientsSubjectBodyAndAttachment()
        {
            string subject = TestData.Unique("Quote document");
            string attachment = Path.Combine(Path.GetTempPath(), "quote-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(attachment, "Quote Q123 for the golf day");

            var handler = new EmailHandler { FromEmailID = "broker@holeinone.test", MailSubject = subject, MailBody = "Please find your quote attached." };
            handler.AddToAddress("insured@example.test");
            handler.AddCCAddress(new[] { "broker@example.test", "underwriter@example.test" });
            handler.AddFileAttachment(attachment);
            handler.SendMail();

            JObject mail = WaitForMail(subject);
            Assert.Equal("quotes@holeinone.test", (string)mail["mail_from"]);
            // The envelope recipients list the To address first, then both CC addresses in the
            // order they were given.
            Assert.Equal(new[] { "insured@example.test", "broker@example.test", "underwriter@example.test" }, mail["rcpt_tos"].Select(r => (string)r).ToArray());
            Assert.Contains("insured@example.test", (string)mail["to"]);
            Assert.Contains("underwriter@example.test", (string)mail["cc"]);
            Assert.Equal("Please find your quote attached.", ((string)mail["body"]).Trim());
            var file = mail["attachments"].Single();
            Assert.Equal(Path.GetFileName(attachment), (string)file["filename"]);
            Assert.Equal("Quote Q123 for the golf day", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String((string)file["content"])));
        }

        /// <summary>
        /// Polls the folder up to 100 times, 200 ms apart, so it waits about 20 seconds before
        /// throwing. A missing folder counts as empty, and each JSON file is parsed until one has
        /// the matching subject.
        /// </summary>
        private static JObject WaitForMail(string subject)
        {
            string folder = Path.Combine(Path.GetTempPath(), "holeinone-smtp-mail");
            for (int i = 0; i < 100; i++)
            {
                foreach (string file in Directory.Exists(folder) ? Directory.GetFiles(folder, "*.json") : new string[0])
                {
                    JObject mail = JObject.Parse(File.ReadAllText(file));
                    if ((string)mail["subject"] == subject)
                        return mail;
                }
                Thread.Sleep(200);
            }
            throw new TimeoutException("No mail with subject '" + subject + "' reached the SMTP stand-in in " + folder);
        }
    }
}
