// Stands in for the error reporting service that ErrorReportingService.Tools.ErrorSender posts to
// (Development: http://localhost:62280/api/log/reporterror). Each error is appended to received/errors.log.
using ErrorReportingService.Tools.Models;

namespace OnlineServices;

public static class ErrorReporting
{
    public static void MapErrorReporting(this IEndpointRouteBuilder routes)
    {
        routes.MapPost("api/log/reporterror", (Error error) =>
        {
            Store.Append("errors.log", error);
            return Results.Ok();
        });
    }
}
