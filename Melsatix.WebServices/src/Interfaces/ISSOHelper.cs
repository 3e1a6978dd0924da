/*
 * Contract for logging in with a username and password and getting the token pair.
 */
using Melsatix.Common.Models.Tokens;
using System.Threading.Tasks;

namespace Melsatix.WebServices.Interfaces
{
    public interface ISSOHelper
    {
        Task<TokensModel> LoginSSO(string username, string password);
    }
}
