/*
 * Posts a SendEmailDTO as UTF-8 JSON to one of three endpoints under the base address from
 * EmailsConnectionConsts and returns the raw HTTP response. All three methods share one handler,
 * created in the static constructor, and each call builds a new HttpClient over it. The status
 * code is never checked here, so callers must test for success themselves.
 */
using EmailsSender.Tools.Helpers;
using EmailsSender.Tools.Models;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Security;
using System.Threading.Tasks;

namespace EmailsSender.Tools
{
    public static class Sender
    {
        static HttpClientHandler clientHandler;

		static Sender()
		{
			clientHandler = new HttpClientHandler();
			// The callback accepts the server certificate only when validation reported no SSL
			// policy errors.
			clientHandler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };
		}
		public static async Task<HttpResponseMessage> SendEmail(SendEmailDTO sendEmailDTO)
        {
            var client = new HttpClient(clientHandler);
            StringContent content = new StringContent(JsonConvert.SerializeObject(sendEmailDTO), System.Text.Encoding.UTF8, "application/json");
            // The base address ends in a slash, so appending "send" gives a path directly beneath
            // it.
            var result = await client.PostAsync($"{EmailsConnectionConsts.EmailSenderIPAddress}send", content);
            
            return result;
        }

        public static async Task<HttpResponseMessage> SendEmailSMTP(SendEmailDTO sendEmailDTO)
        {
            var client = new HttpClient(clientHandler);
            StringContent content = new StringContent(JsonConvert.SerializeObject(sendEmailDTO), System.Text.Encoding.UTF8, "application/json");
            // Same request as SendEmail, sent to the SMTPv2 route.
            var result = await client.PostAsync($"{EmailsConnectionConsts.EmailSenderIPAddress}send/SMTPv2", content);

            return result;
        }

        public static async Task<HttpResponseMessage> SendEmailSMTPWithTypedAttachments(SendEmailDTO sendEmailDTO)
        {
            var client = new HttpClient(clientHandler);
            StringContent content = new StringContent(JsonConvert.SerializeObject(sendEmailDTO), System.Text.Encoding.UTF8, "application/json");
            // The path is sent exactly as written, so it must match the service route character
            // for character.
            var result = await client.PostAsync($"{EmailsConnectionConsts.EmailSenderIPAddress}send/smpt-typed-attachments", content);

            return result;
        }
    }
}
