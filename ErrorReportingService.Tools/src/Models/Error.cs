/*
 * Describes one error to report: its id, the product it came from, message, stack trace and time.
 */
using System;

namespace ErrorReportingService.Tools.Models
{
    public class Error
    {
        public int ErrorId { get; set; }
        public int ProductId { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
        public DateTime Date { get; set; }
    }
}
