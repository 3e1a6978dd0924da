// Stands in for the mail gateway that EmailsSender.Tools.Sender posts to (Development: http://localhost:62279/).
// It sends nothing: each email is written as a file into received/outbox.
using EmailsSender.Tools.Models;
using System.Text;

namespace OnlineServices;

public static class EmailGateway
{
    public static void MapEmailGateway(this IEndpointRouteBuilder routes)
    {
        routes.MapPost("send", Send);
        routes.MapPost("send/SMTPv2", Send);
        routes.MapPost("send/smpt-typed-attachments", Send);
    }

    private static IResult Send(SendEmailDTO sendEmailDTO)
    {
        var email = sendEmailDTO.Email;
        if (string.IsNullOrWhiteSpace(email?.To))
        {
            return Results.BadRequest("The email has no recipient.");
        }

        var message = new StringBuilder()
            .AppendLine($"To: {email.To}")
            .AppendLine($"Subject: {email.Subject}")
            .AppendLine()
            .AppendLine(email.Body);
        foreach (var attachment in email.Attachments ?? new List<Attachment>())
        {
            message.AppendLine($"Attachment: {attachment.FileName} ({attachment.ContentType}, {attachment.Content?.Length ?? 0} bytes)");
        }

        Store.Write("outbox", message.ToString());
        return Results.Ok();
    }
}
