/*
 * Request body that Sender serializes to JSON and posts to the email service, so the property
 * names become the JSON field names.
 */
namespace EmailsSender.Tools.Models
{
    public class SendEmailDTO
    {
        public int ProductId { get; set; }
        public string ProductIdentifier { get; set; }
        public string ProductVersion { get; set; }
        public string Username { get; set; }
        public string DisplayName { get; set; }

        public Email Email { get; set; }

        public string TemplateName { get; set; }
    }
}
