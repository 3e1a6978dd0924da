/*
 * MIME type strings for email attachment formats, kept as shared static fields so callers pick a
 * format by name instead of repeating the raw type string.
 */
namespace EmailsSender.Tools
{
    public class EmailContentTypes
    {
        /// <summary>
        /// These are static readonly fields rather than const, so they cannot appear in switch case
        /// labels or attribute arguments.
        /// </summary>
        public static readonly string PDF = "application/pdf";

        public static readonly string ImagePNG = "image/png";
        public static readonly string ZIP = "application/zip";
        public static readonly string ZIP7 = "application/x-7z-compressed";
        /// <summary>
        /// XML has two entries because both the application and the text media types are in common
        /// use for XML files.
        /// </summary>
        public static readonly string XML = "application/xml";
        public static readonly string XML2 = "text/xml";
        public static readonly string JSON = "application/json";

        public static readonly string ImageJPG = "image/jpeg";

        public static readonly string CSV = "text/csv";
        public static readonly string Word = "application/msword";
        /// <summary>
        /// WordX and ExcelX are the Open XML formats, while Word and Excel are the older binary
        /// formats.
        /// </summary>
        public static readonly string WordX = "application/vnd.openxmlformats-officedocument.wordprocessingml.document";

        public static readonly string Excel = "application/vnd.ms-excel";
        public static readonly string ExcelX = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

        public static readonly string RAR = "application/vnd.rar";
    }
}
