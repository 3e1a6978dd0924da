// Stands in for the company info service that Melsatix.WebServices.CompanyInfoService.CompanyWebService asks
// (Development: http://localhost:62282/). It can't decrypt the data header: it reads it as a plain EIK and looks
// it up in companies.json.
using Melsatix.Common.Models.CompanyInfoService;
using Microsoft.AspNetCore.Mvc;

namespace OnlineServices;

public static class CompanyInfo
{
    public static void MapCompanyInfo(this IEndpointRouteBuilder routes)
    {
        routes.MapPost("CompanyInfoService/CompanyInfo", ([FromHeader] string data) =>
        {
            var company = Store.Read<List<CompanyInfoDTO>>("companies.json").FirstOrDefault(c => c.EIK == data);
            return company == null ? Results.NotFound() : Results.Ok(company);
        });
    }
}
