/*
 * The access and refresh tokens that a successful single sign-on login yields.
 */
namespace Melsatix.Common.Models.Tokens
{
    public class TokensModel
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
    }
}
