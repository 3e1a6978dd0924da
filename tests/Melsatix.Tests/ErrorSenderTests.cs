/*
 * Checks that reporting an error posts it as JSON to /api/log/reporterror on local port 62280. A
 * test listener records the request so that its path and fields can be compared with what was
 * sent.
 */
using ErrorReportingService.Tools;
using ErrorReportingService.Tools.Models;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Xunit;

namespace Melsatix.Tests
{
    public class ErrorSenderTests
    {
        [Fact]
        public async Task SendErrorAsyncPostsTheErrorToTheReportingService()
        {
            // The listener also sets OnlineServices to Development, so the sender resolves to this
            // port.
            using var listener = new TestListener(62280);
            var error = new Error { ProductId = 206, Message = "Object reference not set", StackTrace = "at Melsatix.Main()", Date = new DateTime(2026, 12, 11) };

            var response = await ErrorSender.SendErrorAsync(error);

            Assert.True(response.IsSuccessStatusCode);
            var request = Assert.Single(listener.Requests);
            Assert.Equal("/api/log/reporterror", request.Path);
            var received = JsonConvert.DeserializeObject<Error>(request.Body);
            Assert.Equal(206, received.ProductId);
            Assert.Equal("Object reference not set", received.Message);
            Assert.Equal("at Melsatix.Main()", received.StackTrace);
        }
    }
}
