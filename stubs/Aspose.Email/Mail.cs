// Replacement for the Aspose.Email library, which needs a paid licence: License, MailMessage,
// Attachment and SaveOptions with only the members the form calls, built on MimeKit (MIME),
// MsgKit (writing Outlook MSG files) and MsgReader (reading them).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;
using MimeKit.Text;
using MsgReader.Outlook;

namespace Aspose.Email
{
    /// <summary>
    /// The replacement has no licensed mode and takes no key: SetLicense leaves everything as it was.
    /// </summary>
    public class License
    {
        public void SetLicense(Stream stream)
        {
        }
    }
}

namespace Aspose.Email.Mail
{
    public class SaveOptions
    {
        public static readonly SaveOptions DefaultMsgUnicode = new SaveOptions();
        public static readonly SaveOptions DefaultHtml = new SaveOptions();
        public static readonly SaveOptions DefaultEml = new SaveOptions();
    }

    public class MailMessage
    {
        readonly MimeMessage message;

        internal MailMessage(MimeMessage message)
        {
            this.message = message;
        }

        public string Subject => message.Subject ?? string.Empty;

        public InternetAddressList From => message.From;

        public InternetAddressList To => message.To;

        public DateTime Date => message.Date.LocalDateTime;

        public List<Attachment> Attachments => message.Attachments.OfType<MimePart>().Select(part => new Attachment(part)).ToList();

        /// <summary>
        /// Reads an Outlook MSG file (by its .msg extension), or else a MIME/EML file.
        /// </summary>
        public static MailMessage Load(string path)
        {
            if (!path.EndsWith(".msg", StringComparison.OrdinalIgnoreCase))
            {
                return new MailMessage(MimeMessage.Load(path));
            }
            using (Storage.Message msg = new Storage.Message(path))
            {
                BodyBuilder body = new BodyBuilder { HtmlBody = msg.BodyHtml, TextBody = msg.BodyText };
                foreach (Storage.Attachment attachment in msg.Attachments.OfType<Storage.Attachment>())
                {
                    body.Attachments.Add(attachment.FileName, attachment.Data);
                }
                MimeMessage message = new MimeMessage();
                message.From.AddRange(Addresses(msg.GetEmailSenderRfc822Format()));
                message.To.AddRange(Addresses(msg.GetEmailRecipientsRfc822Format(RecipientType.To)));
                message.Subject = msg.Subject;
                message.Date = msg.SentOn ?? message.Date;
                message.Body = body.ToMessageBody();
                return new MailMessage(message);
            }
        }

        /// <summary>
        /// A message without sender or recipients has an empty list there.
        /// </summary>
        static InternetAddressList Addresses(string text)
        {
            return InternetAddressList.TryParse(text, out InternetAddressList list) ? list : new InternetAddressList();
        }

        /// <summary>
        /// Replaces any file at path with the message as Outlook MSG, as MIME, or as an HTML page
        /// of its body (its HTML part, or else its text part made into HTML).
        /// </summary>
        public void Save(string path, SaveOptions options)
        {
            if (options == SaveOptions.DefaultMsgUnicode)
            {
                using (MemoryStream eml = new MemoryStream())
                using (FileStream msg = File.Create(path))
                {
                    message.WriteTo(eml);
                    eml.Position = 0;
                    MsgKit.Converter.ConvertEmlToMsg(eml, msg);
                }
            }
            else if (options == SaveOptions.DefaultHtml)
            {
                File.WriteAllText(path, message.HtmlBody ?? new TextToHtml().Convert(message.TextBody ?? string.Empty));
            }
            else
            {
                message.WriteTo(path);
            }
        }
    }

    public class Attachment
    {
        readonly MimePart part;

        internal Attachment(MimePart part)
        {
            this.part = part;
        }

        public string Name => part.FileName;

        public void Save(string path)
        {
            using (FileStream file = File.Create(path))
            {
                part.Content.DecodeTo(file);
            }
        }
    }
}
