/*
 * A product record that owns a collection of Error entries, with the collection created on first
 * access.
 */
using System.Collections.Generic;

namespace ErrorReportingService.Tools.Models
{
    public class Product
    {
        public int ProductId { get; set; }
        public string Name { get; set; }
        public byte[] ProductIcon { get; set; }
        private ICollection<Error> errors;
        public virtual ICollection<Error> Errors
        {
            // Creates an empty list on first read, so this getter never returns null. With no
            // setter, callers add errors to the returned collection.
            get => errors ?? (errors = new List<Error>());
        }
    }
}
