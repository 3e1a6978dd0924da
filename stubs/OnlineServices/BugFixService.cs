// Stands in for the bug-fix service that Melsatix.Updater downloads from (EndpointConstants, Development:
// http://localhost:62233/). Each folder under bugfixes/ is a version; its bug fix is the folder's files zipped.
using System.IO.Compression;

namespace OnlineServices;

public static class BugFixService
{
    public static void MapBugFixService(this IEndpointRouteBuilder routes)
    {
        routes.MapGet("bugfix/getBugFixesVersions", (string currentVersion) =>
            Results.Json(Versions().Where(version => Version.Parse(version) > Version.Parse(currentVersion))));

        routes.MapGet("bugfix/getBugFixes", (string[] versions) =>
            Results.Json(versions.Where(Versions().Contains).Select(version => new { File = Zip(version), FileName = $"{version}.zip" })));
    }

    private static IEnumerable<string> Versions()
    {
        return Directory.GetDirectories(Store.DataPath("bugfixes")).Select(Path.GetFileName).OrderBy(Version.Parse);
    }

    private static byte[] Zip(string version)
    {
        using var zip = new MemoryStream();
        ZipFile.CreateFromDirectory(Path.Combine(Store.DataPath("bugfixes"), version), zip);
        return zip.ToArray();
    }
}
