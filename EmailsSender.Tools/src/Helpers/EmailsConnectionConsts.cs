/*
 * Chooses the base address of the email service from the OnlineServices environment variable and
 * exposes it for Sender to append endpoint paths to. The static constructor runs once, before the
 * first access, so the address stays fixed for the life of the process even if the variable
 * changes later.
 */
using System;

namespace EmailsSender.Tools.Helpers
{
    public static class EmailsConnectionConsts
    {
        static EmailsConnectionConsts()
        {
            // Reads the variable from the current process environment, unlike the
            // GetEnvironmentVariable property, which reads the machine-level value. The string
            // match is case-sensitive, so "testing" falls through to the default.
            switch (Environment.GetEnvironmentVariable("OnlineServices"))
            {
                case EnvironmentVariables.Testing:
                    EmailSenderIPAddress = "http://192.168.60.58/emails/";
                    break;
                case EnvironmentVariables.Production:
                    EmailSenderIPAddress = "https://mail-gateway.example/emails/";
                    break;
                case EnvironmentVariables.MobileTesting:
                    EmailSenderIPAddress = "http://192.168.60.58/emails/";
                    break;
                case EnvironmentVariables.Development:
                    // The Development address has no emails segment, so endpoint paths sit
                    // directly under the service root.
                    EmailSenderIPAddress = "http://localhost:62279/";
                    break;

                // An unset or unrecognized value uses the production address.
                default:
                    EmailSenderIPAddress = "https://mail-gateway.example/emails/";
                    break;
            }
        }

		public static string EmailSenderIPAddress { get; }

        public static string GetEnvironmentVariable => Environment.GetEnvironmentVariable("OnlineServices", EnvironmentVariableTarget.Machine);
    }

    /// <summary>
    /// The names are const so they can serve as case labels in the switch above.
    /// </summary>
    class EnvironmentVariables
    {
        public const string Development = "Development";

        public const string Testing = "Testing";

        public const string Production = "Production";

        public const string MobileTesting = "MobileTesting";
    }
}
