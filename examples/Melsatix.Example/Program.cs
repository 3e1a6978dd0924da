/*
 * Calls each library job once, in turn, and prints what comes back: three email sends, an error
 * report, a translation lookup, two single sign-on logins, a company lookup, product
 * identification and the two update queries. Every call goes to the address chosen by the
 * OnlineServices variable, so with Development set they all reach local ports. Main catches no
 * exception, so a call that throws stops the calls after it.
 */
using EmailsSender.Tools;
using EmailsSender.Tools.Models;
using ErrorReportingService.Tools;
using ErrorReportingService.Tools.Models;
using Melsatix.Translation;
using Melsatix.WebServices.CompanyInfoService;
using Melsatix.WebServices.Helpers;
using Melsatix.WebServices.ProductIdentifierService;
using Melsatix.WebServices.UpdateService;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace Melsatix.Example
{
    /// <summary>
    /// Calls each library job, as the Melsatix application does. Run it with OnlineServices=Development against the
    /// stand-in in stubs/OnlineServices.
    /// </summary>
    public static class Program
    {
        public static async Task Main()
        {
            // One DTO with a single PDF attachment is reused by all three send methods, so each
            // gateway path receives the same content.
            var sendEmailDTO = new SendEmailDTO
            {
                ProductId = 206,
                ProductVersion = "5.2.0",
                Username = "ivan",
                Email = new Email
                {
                    To = "client@example.com",
                    Subject = "Invoice 1001",
                    Body = "Your invoice is attached.",
                    Attachments = new List<Attachment>
                    {
                        new Attachment { FileName = "invoice-1001.pdf", Content = Encoding.UTF8.GetBytes("%PDF-1.4"), ContentType = EmailContentTypes.PDF }
                    }
                }
            };
            // Each send posts to its own gateway path, and only the response status code is
            // printed.
            Console.WriteLine($"SendEmail: {(await Sender.SendEmail(sendEmailDTO)).StatusCode}");
            Console.WriteLine($"SendEmailSMTP: {(await Sender.SendEmailSMTP(sendEmailDTO)).StatusCode}");
            Console.WriteLine($"SendEmailSMTPWithTypedAttachments: {(await Sender.SendEmailSMTPWithTypedAttachments(sendEmailDTO)).StatusCode}");

            // Environment.StackTrace gives the current call stack as text, which fills the
            // report's trace field.
            var error = new Error { ProductId = 206, Message = "Example error", StackTrace = Environment.StackTrace, Date = DateTime.Now };
            Console.WriteLine($"SendErrorAsync: {(await ErrorSender.SendErrorAsync(error)).StatusCode}");

            // A key that is missing from the dictionary comes back unchanged, as TranslatorTests
            // checks.
            Console.WriteLine($"GetString(\"Settings\"): {Translator.GetString("Settings")}");

            // SSOHelper reports through the messenger it is given, and ConsoleMessenger prints
            // whatever it receives, for example the request to show settings.
            var ssoHelper = new SSOHelper(new ConsoleMessenger());
            var tokens = await ssoHelper.LoginSSO("ivan", "melsatix-dev");
            Console.WriteLine($"LoginSSO: access token {tokens?.AccessToken}, refresh token {tokens?.RefreshToken}");
            // A failed login gives null instead of tokens, hence the null check in the output.
            tokens = await ssoHelper.LoginSSO("ivan", "wrong password");
            Console.WriteLine($"LoginSSO with a wrong password: {(tokens == null ? "no tokens" : tokens.AccessToken)}");

            // The argument goes out in the request's data header, and the null-conditional reads
            // guard against a null result.
            var company = new CompanyWebService().GetCompanyFromService("121212121");
            Console.WriteLine($"GetCompanyFromService: {company?.EIK} {company?.Name}, {company?.Address}");

            await new ProductsIdentificatorService().SendProductInformation(new ProductIdentificationDataDTO
            {
                ClientTime = DateTime.Now,
                Version = "5.2.0",
                UserID = "ivan",
                OperationSystem = Environment.OSVersion.ToString()
            });
            Console.WriteLine("SendProductInformation: sent");

            var updateInfoService = new UpdateInfoService();
            // Both update calls send the version in the data header. GetLatestUpdateInfo returns
            // raw bytes, which are decoded here as UTF-8 text, and it throws HttpRequestException
            // on a failed answer, which would end Main.
            Console.WriteLine($"CheckForUpdate: {updateInfoService.CheckForUpdate("5.2.0")}");
            Console.WriteLine($"GetLatestUpdateInfo: {Encoding.UTF8.GetString(updateInfoService.GetLatestUpdateInfo("5.2.0"))}");
        }
    }
}
