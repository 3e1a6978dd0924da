/*
 * Logs a user in to the single sign-on host by posting the username and password as JSON. The
 * tokens are taken from the reply headers. A non-success status returns null. A 404 in particular
 * also sends ShowSettingsFlyout through the injected messenger, with this helper as the sender.
 */
using Telbebex.TransferFiles.Tools.Helpers;
using Melsatix.Common.Interfaces;
using Melsatix.Common.Models.Tokens;
using Melsatix.Resources.Constants;
using Melsatix.WebServices.Interfaces;
using Melsatix.WebServices.Models;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Melsatix.WebServices.Helpers
{
    public class SSOHelper : ISSOHelper
    {
        public SSOHelper(IMessengerHelper messenger)
        {
            Messenger = messenger;
        }

        public IMessengerHelper Messenger { get; }

        public async Task<TokensModel> LoginSSO(string username, string password)
        {
            try
            {
                HttpClientHandler clientHandler = new();
                HttpClient httpClient = new(clientHandler);
                SSOCredentials loginCredentials = new()
                {
                    Password = password,
                    Username = username
                };
                var response = await httpClient.PostAsJsonAsync($"{ConnectionConsts.SsoIPAddress}login", loginCredentials);

                if (!response.IsSuccessStatusCode)
                {
                    if(response.StatusCode == System.Net.HttpStatusCode.NotFound)
                        Messenger.Send<ISSOHelper>(this, MessengerConstants.ShowSettingsFlyout);
                    return null;
                }
                else
                {
                    // Splitting "Bearer abc" on "Bearer " gives "" and "abc", and the last part is
                    // kept. A value without that prefix is kept whole. If the header is absent,
                    // GetValues throws and the exception reaches the caller.
                    var token = response.Headers.GetValues("Authorization").FirstOrDefault().Split(new string[] { "Bearer " }, StringSplitOptions.None).LastOrDefault();
                    // Taken raw, with no prefix stripping; a missing refresh-token header also
                    // throws.
                    var refreshToken = response.Headers.GetValues("refresh-token").FirstOrDefault();

                    return new TokensModel()
                    {
                        AccessToken = token,
                        RefreshToken = refreshToken
                    };
                }
            }
            catch (Exception)
            {
                // Rethrowing with a bare throw keeps the original stack trace.
                throw;
            }
        }
    }
}
