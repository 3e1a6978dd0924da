// Part of the stand-in for the maker's online services: reads the data files beside the project and keeps what
// the stand-in receives in received/, which git ignores.
using System.Text.Json;

namespace OnlineServices;

public static class Store
{
    private static readonly object WriteLock = new object();

    public static string DataPath(string name) => Path.Combine(Directory.GetCurrentDirectory(), name);

    public static T Read<T>(string name) => JsonSerializer.Deserialize<T>(File.ReadAllText(DataPath(name)), JsonSerializerOptions.Web);

    public static void Append(string log, object received)
    {
        lock (WriteLock)
        {
            File.AppendAllText(Path.Combine(Received(string.Empty), log), JsonSerializer.Serialize(received) + Environment.NewLine);
        }
    }

    public static void Write(string folder, string text)
    {
        File.WriteAllText(Path.Combine(Received(folder), $"{DateTime.Now:yyyyMMdd-HHmmss}-{Guid.NewGuid():N}.txt"), text);
    }

    private static string Received(string folder)
    {
        return Directory.CreateDirectory(Path.Combine(DataPath("received"), folder)).FullName;
    }
}
