// Stands in for the update service that Melsatix.WebServices.UpdateService.UpdateInfoService asks
// (Development: http://localhost:62282/). It can't decrypt the data header: it reads it as the client's plain
// version and answers from updates.json.
using Melsatix.WebServices.UpdateService;
using Microsoft.AspNetCore.Mvc;
using System.Text;
using System.Text.Json;

namespace OnlineServices;

public static class UpdateService
{
    public static void MapUpdateService(this IEndpointRouteBuilder routes)
    {
        routes.MapGet("updateservice/Check", ([FromHeader] string data) => Results.Json(NewerUpdates(data).Any()));

        // The newer updates as JSON, that JSON base64-encoded and sent as a JSON string.
        routes.MapGet("updateservice/GetVersionsInformation", ([FromHeader] string data) =>
        {
            var information = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(NewerUpdates(data)));
            return Results.Text($"\"{Convert.ToBase64String(information)}\"", "application/json");
        });
    }

    private static List<UpdateInformation> NewerUpdates(string version)
    {
        return Store.Read<List<UpdateInformation>>("updates.json").Where(update => Version.Parse(update.Version) > Version.Parse(version)).ToList();
    }
}
