namespace EmailsSender.Tools.Models
{
    public class Attachment
    {
        public string FileName { get; set; }
        public byte[] Content { get; set; }

        /// <summary>
        /// One of the <see cref="EmailContentTypes"/> values.
        /// </summary>
        public string ContentType { get; set; }
    }
}
