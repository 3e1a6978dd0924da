/*
 * Holds one outgoing email: recipient, subject, body text and the list of attachments sent with
 * it.
 */
using System.Collections.Generic;

namespace EmailsSender.Tools.Models
{
    public class Email
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<Attachment> Attachments { get; set; }
    }
}
