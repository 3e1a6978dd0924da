/*
 * Token values passed to the messenger, such as the request to show settings.
 */
namespace Melsatix.Resources.Constants
{
    public static class MessengerConstants
    {
        public const string ShowSettingsFlyout = "ShowSettingsFlyout";
    }
}
