/*
 * Fixed names used to build temp folder paths and to find the relaunched executable.
 */
namespace Melsatix.Updater.Constants
{
    public class Constants
    {
        public const string Melsatix = "Melsatix";

        public const string Updater = "Updater";

        public const string MelsatixExe = "Melsatix.exe";
    }
}
