// Replacement for the Aspose.Email library, which needs a paid licence: the mboxrd reader and
// writer that the form calls, built on MimeKit.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Email.Mail;
using MimeKit;

namespace Aspose.Email.Formats.Mbox
{
    /// <summary>
    /// Reads an mboxrd stream: each line that starts with "From " begins a message, and inside a
    /// message a line of one or more '>' followed by "From " loses one '>'.
    /// </summary>
    public class MboxrdStorageReader : IDisposable
    {
        static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        readonly StreamReader reader;
        readonly bool leaveOpen;
        string line;

        public MboxrdStorageReader(Stream stream, bool leaveOpen)
        {
            reader = new StreamReader(stream, Latin1);
            this.leaveOpen = leaveOpen;
            line = reader.ReadLine();
        }

        /// <summary>
        /// Returns the next message, or null after the last.
        /// </summary>
        public MailMessage ReadNextMessage()
        {
            while (line != null && !line.StartsWith("From "))
            {
                line = reader.ReadLine();
            }
            if (line == null)
            {
                return null;
            }
            StringBuilder text = new StringBuilder();
            while ((line = reader.ReadLine()) != null && !line.StartsWith("From "))
            {
                text.Append(Regex.IsMatch(line, "^>+From ") ? line.Substring(1) : line).Append('\n');
            }
            return new MailMessage(MimeMessage.Load(new MemoryStream(Latin1.GetBytes(text.ToString()))));
        }

        public void Dispose()
        {
            if (!leaveOpen)
            {
                reader.Dispose();
            }
        }
    }

    /// <summary>
    /// Only constructed by the form: it creates the mbox file.
    /// </summary>
    public class MboxrdStorageWriter
    {
        public MboxrdStorageWriter(string path, bool leaveOpen)
        {
            File.Create(path).Dispose();
        }
    }
}
