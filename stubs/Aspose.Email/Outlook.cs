// Replacement for the Aspose.Email library, which needs a paid licence: the MAPI message and its
// interpreter that the form calls; a mail message keeps its MIME form throughout.
using Aspose.Email.Mail;

namespace Aspose.Email.Outlook
{
    public class MapiMessage
    {
        MailMessage message;

        public string MessageClass => "IPM.Note";

        public static MapiMessage FromMailMessage(MailMessage message)
        {
            return new MapiMessage { message = message };
        }

        internal MailMessage ToMailMessage() => message;
    }

    public class MailMessageInterpretorFactory
    {
        public static readonly MailMessageInterpretorFactory Instance = new MailMessageInterpretorFactory();

        public MailMessageInterpretor GetIntepretor(string messageClass)
        {
            return new MailMessageInterpretor();
        }
    }

    public class MailMessageInterpretor
    {
        public MailMessage Interpret(MapiMessage message)
        {
            return message.ToMailMessage();
        }
    }
}
