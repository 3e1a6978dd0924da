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
                    break;

                default:
                    SsoIPAddress = "https://services.example/SSO/";
                    break;
            }
        }

        public static string SsoIPAddress { get; }
    }
}
