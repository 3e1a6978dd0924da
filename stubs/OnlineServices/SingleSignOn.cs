// Stands in for the single sign-on service that Melsatix.WebServices.Helpers.SSOHelper logs in to
// (Development: http://localhost:62281/). The users are in users.json; every login gets new tokens.
using Melsatix.WebServices.Models;

namespace OnlineServices;

public static class SingleSignOn
{
    public static void MapSingleSignOn(this IEndpointRouteBuilder routes)
    {
        routes.MapPost("login", (SSOCredentials credentials, HttpResponse response) =>
        {
            var users = Store.Read<List<SSOCredentials>>("users.json");
            if (!users.Any(user => user.Username == credentials.Username && user.Password == credentials.Password))
            {
                return Results.Unauthorized();
            }

            response.Headers.Authorization = $"Bearer {Guid.NewGuid():N}";
            response.Headers["refresh-token"] = Guid.NewGuid().ToString("N");
            return Results.Ok();
        });
    }
}
