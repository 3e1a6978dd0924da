/*
 * Update payload: a zip archive's bytes and the file name it is saved under.
 */
namespace Melsatix.Updater.Models
{
    public class BugFix
    {
        public byte[] File { get; set; }

        public string FileName { get; set; }
    }
}
