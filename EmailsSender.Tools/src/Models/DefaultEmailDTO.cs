/*
 * Data holder for a templated email, with no behaviour of its own.
 */
namespace EmailsSender.Tools.Models
{
    public class DefaultEmailDTO
    {
		public string From { get; set; }
		public string Content { get; set; }
		public int ProgramId { get; set; }
        public string TemplateName { get; set; }
    }
}
