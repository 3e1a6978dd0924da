/*
 * The body SSOHelper serializes as JSON for the login request.
 */
namespace Melsatix.WebServices.Models
{
    public class SSOCredentials
    {
        public string Username { get; set; }    
        public string Password { get; set; }
    }
}
