namespace ErrorReportingService.Tools.Helpers
{
    public static class ConnectionConsts
    {
        public static string ErrorSenderIpAddress { get => "https://errors.example/errorreportingservice/api/log/reporterror"; }
    }
}
