namespace EmailsSender.Tools.Models
{
    /// <summary>
    /// Plain data pair of an email address and a callback string.
    /// </summary>
    public class ResetPasswordDTO
    {
        public string Email { get; set; }
        public string Callback { get; set; }
    }
}
