/*
 * Builds the update service addresses: BaseUrl picks a server from the OnlineServices environment
 * variable, and the two path builders return relative query paths carrying the fixed product id.
 * Callers set BaseUrl as an HttpClient base address and request one of those relative paths.
 */
using System;
using System.Collections.Generic;

namespace Melsatix.Updater.Constants
{
    public class EndpointConstants
    {
        private const int productId = 206;

        public static string BaseUrl()
        {
            var onlineServices = Environment.GetEnvironmentVariable("OnlineServices");
            // When the variable is unset, the null-conditional keeps the value null, which matches
            // neither case and falls through to the default server; lowercasing makes the match
            // case-insensitive.
            var lowerCaseOnlineServices = onlineServices?.ToLowerInvariant();

            if (lowerCaseOnlineServices == "development")
            {
                return "http://localhost:62233/";
            }
            else if (lowerCaseOnlineServices == "testing")
            {
                return "http://192.168.60.58:64190/";
            }

            return "https://updates.example/BugfixService/";
        }

        public static string GetVersionsUrl(string currentVersion)
        {
            return string.Format("bugfix/getBugFixesVersions?productId={0}&currentVersion={1}", productId, currentVersion);
        }

        public static string GetBugFixesUrl(IEnumerable<string> versions)
        {
            // Using the separator as the join string repeats the versions key, so ["1.1","1.2"]
            // gives versions=1.1&versions=1.2, while an empty sequence leaves versions= with no
            // value.
            string versionsString = string.Join("&versions=", versions);

            return string.Format("bugfix/getBugFixes?productId={0}&versions={1}", productId, versionsString);
        }
    }
}
