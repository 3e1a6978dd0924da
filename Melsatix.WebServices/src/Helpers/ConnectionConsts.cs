/*
 * Picks the single sign-on and services base addresses once, in the static constructor, from the
 * OnlineServices environment variable. "Development" selects local ports, and any other value or
 * no value selects the public addresses. Changing the variable after first use has no effect.
 */
using System;

namespace Telbebex.TransferFiles.Tools.Helpers
{
    public static class ConnectionConsts
    {
        static ConnectionConsts()
        {
            switch (Environment.GetEnvironmentVariable("OnlineServices"))
            {
                case "Development":
                    SsoIPAddress = "http://localhost:62281/";
                    ServicesIPAddress = "http://localhost:62282/";
                    break;

                default:
                    SsoIPAddress = "https://services.example/SSO/";
                    ServicesIPAddress = "https://services.example/";
                    break;
            }
        }

        public static string SsoIPAddress { get; }

        public static string ServicesIPAddress { get; }
    }
}
