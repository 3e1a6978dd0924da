/*
 * Drives the three email send methods with one DTO against a local listener on port 62279. It then
 * checks that the request paths came in call order and that every request body carries the same
 * recipient, subject and single typed attachment.
 */
using EmailsSender.Tools;
using EmailsSender.Tools.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace Melsatix.Tests
{
    public class SenderTests
    {
        [Fact]
        public async Task EachSendPostsTheEmailWithItsTypedAttachmentToItsOwnPath()
        {
            using var listener = new TestListener(62279);
            var sendEmailDTO = new SendEmailDTO
            {
                ProductId = 206,
                Email = new Email
                {
                    To = "client@example.com",
                    Subject = "Invoice",
                    Body = "Your invoice is attached.",
                    Attachments = new List<Attachment>
                    {
                        new Attachment { FileName = "invoice.pdf", Content = new byte[] { 1, 2, 3 }, ContentType = EmailContentTypes.PDF }
                    }
                }
            };
            // The three methods share one signature, so they can run in a loop. The listener
            // records requests in arrival order, and the path assertion relies on that order.
            var sends = new Func<SendEmailDTO, Task<HttpResponseMessage>>[] { Sender.SendEmail, Sender.SendEmailSMTP, Sender.SendEmailSMTPWithTypedAttachments };

            foreach (var send in sends)
            {
                var response = await send(sendEmailDTO);
                Assert.True(response.IsSuccessStatusCode);
            }

            // Each method has its own path, including the spelling of the third one as it stands.
            Assert.Equal(new[] { "/send", "/send/SMTPv2", "/send/smpt-typed-attachments" }, listener.Requests.ConvertAll(r => r.Path));
            foreach (var request in listener.Requests)
            {
                Assert.Equal("POST", request.Method);
                var received = JsonConvert.DeserializeObject<SendEmailDTO>(request.Body);
                Assert.Equal("client@example.com", received.Email.To);
                Assert.Equal("Invoice", received.Email.Subject);
                var attachment = Assert.Single(received.Email.Attachments);
                Assert.Equal("invoice.pdf", attachment.FileName);
                // The content bytes must survive the JSON round trip, which Newtonsoft.Json
                // carries as base64.
                Assert.Equal(new byte[] { 1, 2, 3 }, attachment.Content);
                // EmailContentTypes.PDF must serialize as the MIME type application/pdf.
                Assert.Equal("application/pdf", attachment.ContentType);
            }
        }
    }
}
