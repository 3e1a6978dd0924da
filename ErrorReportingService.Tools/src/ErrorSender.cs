/*
 * Turns an Error into a JSON body and posts it to the URL from ConnectionConsts, handing the raw
 * HTTP response back to the caller.
 */
using ErrorReportingService.Tools.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using ErrorReportingService.Tools;
using ErrorReportingService.Tools.Helpers;

namespace ErrorReportingService.Tools
{
    public static class ErrorSender
    {
        public static async Task<HttpResponseMessage> SendErrorAsync(Error error)
        {
            var client = new HttpClient();
            var content = new StringContent(JsonConvert.SerializeObject(error), 
                System.Text.Encoding.UTF8, "application/json");
            // The URL is read again on each call. A non-success status code comes back in the
            // response rather than as an exception.
            var result = await client.PostAsync(ConnectionConsts.ErrorSenderIpAddress, content);
            return result;
        }
    }
}
