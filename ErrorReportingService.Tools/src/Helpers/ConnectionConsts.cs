/*
 * Gives the error-reporting URL: a local endpoint when the OnlineServices environment variable
 * equals "Development" exactly (case-sensitive), otherwise the public one, also when unset.
 */
namespace ErrorReportingService.Tools.Helpers
{
    public static class ConnectionConsts
    {
        public static string ErrorSenderIpAddress { get => System.Environment.GetEnvironmentVariable("OnlineServices") == "Development" ? "http://localhost:62280/api/log/reporterror" : "https://errors.example/errorreportingservice/api/log/reporterror"; }
    }
}
