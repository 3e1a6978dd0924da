/*
 * Reports client identification data by serializing it to UTF-8 JSON and posting it to the
 * ProductData endpoint on the services host.
 */
using Newtonsoft.Json;
using Melsatix.WebServices.Interfaces;
using System.Net.Http;
using System.Threading.Tasks;
using Telbebex.TransferFiles.Tools.Helpers;

namespace Melsatix.WebServices.ProductIdentifierService;

public class ProductsIdentificatorService : IProductsIdentificationService
{
    public async Task SendProductInformation(ProductIdentificationDataDTO productIdentificationInfo)
    {
        HttpClient httpClient = new();
        try
        {
            HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(productIdentificationInfo), System.Text.Encoding.UTF8, "application/json");
            // The response status is not read. Exceptions from the request are caught, and the
            // task completes normally, so callers see no failure either way.
            await httpClient.PostAsync($"{ConnectionConsts.ServicesIPAddress}ProductIdentificatorService/api/ProductData", httpContent);
        }
        catch (System.Exception)
        {
            return;
        }
    }
}
