/*
 * Tests each web-service helper against a TestListener on its local port. The listener's Respond
 * action shapes the answer, and Requests holds what the helper sent. The tests cover login tokens
 * read from response headers, login failures and the settings message, the company lookup, posting
 * product data, and the two update calls on success and on a server error.
 */
using Melsatix.Common.Interfaces;
using Melsatix.Resources.Constants;
using Melsatix.WebServices.CompanyInfoService;
using Melsatix.WebServices.Helpers;
using Melsatix.WebServices.Interfaces;
using Melsatix.WebServices.ProductIdentifierService;
using Melsatix.WebServices.UpdateService;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Melsatix.Tests
{
    public class WebServicesTests
    {
        /// <summary>
        /// Stores each message with its token, so the tests can check what SSOHelper sent, or that
        /// it sent nothing.
        /// </summary>
        private class RecordingMessenger : IMessengerHelper
        {
            public List<(object Message, object Token)> Sent { get; } = new List<(object, object)>();

            public void Send<TMessage>(TMessage message, object token)
            {
                Sent.Add((message, token));
            }
        }

        [Fact]
        public async Task LoginSSOReturnsTheTokensFromTheAnswersHeaders()
        {
            using var listener = new TestListener(62281);
            // The tokens come from the Authorization and refresh-token response headers. The
            // Authorization value carries a Bearer prefix that the returned access token lacks, so
            // the helper must strip it: "Bearer access-123" becomes "access-123".
            listener.Respond = response =>
            {
                response.Headers.Add("Authorization", "Bearer access-123");
                response.Headers.Add("refresh-token", "refresh-456");
            };
            var messenger = new RecordingMessenger();

            var tokens = await new SSOHelper(messenger).LoginSSO("ivan", "secret");

            Assert.Equal("access-123", tokens.AccessToken);
            Assert.Equal("refresh-456", tokens.RefreshToken);
            var request = Assert.Single(listener.Requests);
            Assert.Equal("/login", request.Path);
            // The credentials are posted as JSON with lower-case property names.
            Assert.Contains("\"username\":\"ivan\"", request.Body);
            Assert.Contains("\"password\":\"secret\"", request.Body);
            Assert.Empty(messenger.Sent);
        }

        /// <summary>
        /// On 404 the helper sends itself as the message with the ShowSettingsFlyout token, and on
        /// 401 it sends nothing. Both cases return null tokens.
        /// </summary>
        [Theory]
        [InlineData(404, true)]
        [InlineData(401, false)]
        public async Task LoginSSOReturnsNullOnAFailureAndAsksForTheSettingsOnlyOnNotFound(int status, bool showsSettings)
        {
            using var listener = new TestListener(62281);
            listener.Respond = response => response.StatusCode = status;
            var messenger = new RecordingMessenger();
            var ssoHelper = new SSOHelper(messenger);

            var tokens = await ssoHelper.LoginSSO("ivan", "wrong");

            Assert.Null(tokens);
            if (showsSettings)
            {
                var sent = Assert.Single(messenger.Sent);
                Assert.Same(ssoHelper, sent.Message);
                Assert.Equal(MessengerConstants.ShowSettingsFlyout, sent.Token);
            }
            else
            {
                Assert.Empty(messenger.Sent);
            }
        }

        [Fact]
        public void GetCompanyFromServiceReadsTheCompanyFromTheAnswer()
        {
            using var listener = new TestListener(62282);
            // The answer body is JSON using the DTO's property names, and the EIK argument goes
            // out in the data request header rather than in the body.
            listener.Respond = response => WriteBody(response, "{\"EIK\":\"121212121\",\"Name\":\"Telbebex\",\"Address\":\"Sofia\"}");

            var company = new CompanyWebService().GetCompanyFromService("121212121");

            Assert.Equal("121212121", company.EIK);
            Assert.Equal("Telbebex", company.Name);
            Assert.Equal("Sofia", company.Address);
            var request = Assert.Single(listener.Requests);
            Assert.Equal("/CompanyInfoService/CompanyInfo", request.Path);
            Assert.Equal("121212121", request.Headers["data"]);
        }

        [Fact]
        public async Task SendProductInformationPostsTheProductData()
        {
            using var listener = new TestListener(62282);
            IProductsIdentificationService service = new ProductsIdentificatorService();

            // The service is called through the interface, so the test also checks that
            // ProductsIdentificatorService fulfils that contract.
            await service.SendProductInformation(new ProductIdentificationDataDTO { Version = "5.2.0", UserID = "ivan", Identifier = 3 });

            var request = Assert.Single(listener.Requests);
            Assert.Equal("/ProductIdentificatorService/api/ProductData", request.Path);
            var received = JsonConvert.DeserializeObject<ProductIdentificationDataDTO>(request.Body);
            Assert.Equal("5.2.0", received.Version);
            Assert.Equal("ivan", received.UserID);
            Assert.Equal(3, received.Identifier);
        }

        [Fact]
        public void CheckForUpdateReadsTheAnswerAndGetLatestUpdateInfoDecodesIt()
        {
            using var listener = new TestListener(62282);
            var information = "[{\"Version\":\"5.3.0\"}]";
            // One Respond serves both calls by looking at the path of the request just recorded,
            // which Listen adds before it calls Respond. Check gets true. The other call gets a
            // JSON string holding the base64 of the information, which GetLatestUpdateInfo must
            // decode back to the original bytes.
            listener.Respond = response => WriteBody(response, listener.Requests[^1].Path.EndsWith("/Check")
                ? "true"
                : $"\"{Convert.ToBase64String(Encoding.UTF8.GetBytes(information))}\"");
            var service = new UpdateInfoService();

            Assert.True(service.CheckForUpdate("5.2.0"));
            Assert.Equal(information, Encoding.UTF8.GetString(service.GetLatestUpdateInfo("5.2.0")));
            // The calls must hit /updateservice/Check and then
            // /updateservice/GetVersionsInformation, each with the version in the data header.
            Assert.Equal(new[] { "/updateservice/Check", "/updateservice/GetVersionsInformation" }, listener.Requests.ConvertAll(r => r.Path));
            Assert.All(listener.Requests, r => Assert.Equal("5.2.0", r.Headers["data"]));
        }

        [Fact]
        public void AFailedAnswerMakesCheckForUpdateFalseAndGetLatestUpdateInfoThrow()
        {
            using var listener = new TestListener(62282);
            // A 500 answer with the body true: CheckForUpdate must go by the status and return
            // false, while GetLatestUpdateInfo throws instead.
            listener.Respond = response => { response.StatusCode = 500; WriteBody(response, "true"); };
            var service = new UpdateInfoService();

            Assert.False(service.CheckForUpdate("5.2.0"));
            Assert.Throws<HttpRequestException>(() => service.GetLatestUpdateInfo("5.2.0"));
        }

        /// <summary>
        /// Writes UTF-8 text to the response. TestListener closes the response after Respond
        /// returns, and that ends the answer.
        /// </summary>
        private static void WriteBody(System.Net.HttpListenerResponse response, string body)
        {
            var bytes = Encoding.UTF8.GetBytes(body);
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
