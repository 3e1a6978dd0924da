/*
 * Fetches company information from the services host. The encrypted payload travels in a "data"
 * header on a POST with no body, and the JSON reply is deserialized into a CompanyInfoDTO.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using Melsatix.Common.Interfaces.Services;
using Melsatix.Common.Models.CompanyInfoService;
using Telbebex.TransferFiles.Tools.Helpers;

namespace Melsatix.WebServices.CompanyInfoService;

public class CompanyWebService : ICompanyInfoWebService
{
    public CompanyInfoDTO GetCompanyFromService(string encryptedData)
    {
        // Starts as an empty DTO, so an exception from the request or from deserializing hands
        // this instance back instead of throwing.
        CompanyInfoDTO companyInfoDTO = new CompanyInfoDTO();
        try
        {
            HttpClient _client = new HttpClient() { DefaultRequestHeaders = { { "data", encryptedData } } };
            var response = _client.PostAsync($"{ConnectionConsts.ServicesIPAddress}CompanyInfoService/CompanyInfo", null).Result;
            companyInfoDTO = JsonConvert.DeserializeObject<CompanyInfoDTO>(response.Content.ReadAsStringAsync().Result);
        }
        catch (Exception)
        {
        }

        return companyInfoDTO;
    }
}
